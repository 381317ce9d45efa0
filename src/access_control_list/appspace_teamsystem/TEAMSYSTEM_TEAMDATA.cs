using UnityEngine;

public enum TEAMSYSTEM_TEAMDATA : byte
{
	PLAYERS				= 0x00,			//玩家信息的字典
	TEAM_TITLE			= 0x01,			//队伍信息的标题字符串
	DIFFICULTY			= 0x02,			//队伍难度
	PASS				= 0x03,			//通关方式
	SENCE				= 0x04,			//房间所在场景
	ROOM_ID				= 0x05,			//房间id
	SHOW_WAIT			= 0x06,			//是否显示队伍等待
}
