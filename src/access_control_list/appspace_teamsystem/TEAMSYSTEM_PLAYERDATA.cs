using UnityEngine;

public enum TEAMSYSTEM_PLAYERDATA : byte
{
	IS_LEADER 		= 0x00,			//是否是队长
	ID				= 0x01,			//ID
	NAME			= 0x02,			//玩家名字
	LV				= 0x03,			//等级
	GS				= 0x04,			//GS值
	ROLE			= 0x05,			//玩家种类
	FACEID			= 0x06,			//头像
	SEX				= 0x07,			//性别
}
