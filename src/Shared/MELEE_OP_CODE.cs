using UnityEngine;

public enum MELEE_OP_CODE : byte
{
	MELEE_WARN0					= (byte)0x00,	//客户端活动开始警告
	MELEE_WARN1					= (byte)0x01,	//5分钟警告
	MELEE_START					= (byte)0x02,	//全服公告开始
	
	MELEE_JOINWAIT				= (byte)0x03,	//参赛
	MELEE_UIOPEN				= (byte)0x04,	//打开窗口
	MELEE_ROOMLIST				= (byte)0x05,	//当前房间
	MELEE_RECORDS				= (byte)0x06,	//声援表
	MELEE_WINNER				= (byte)0x07,	//胜者
	
	MELEE_GAMESTARTFIGHT		= (byte)0x08,	//战斗开始
	MELEE_GAMERESULT			= (byte)0x09,	//战斗结果
    MELEE_VISTERGAME            = (byte)0x0A,    //观看
    MELEE_ROOMRETURN            = (byte)0x0B,    //房间返回
    MELEE_GAMECANCEL            = (byte)0x0C,    //放弃请求
}
