/*
 * Byte keys 0 to 19 (0x13) naming melee data fields: an op code, int and string values, round,
 * winner, loser, fighters, action state and detail, rooms, records, player identity fields, place
 * position and game history.
 */
using UnityEngine;

public enum MELEE_DATA : byte
{
	OP_CODE 				=	(byte)0x00,  
	INT_VALUE				=	(byte)0x01,
	GAME_TURN				=	(byte)0x02,		//比赛回合数
	WINNER					=	(byte)0x03,		//获胜者
	LOSER					=	(byte)0x04,		//失败者
	FIGHTERS				=	(byte)0x05,		//参战者
	WINORDRAW				=	(byte)0x06,		//是否分出胜负
	ACTION_STATE			=	(byte)0x07,		//动作阶段  开始 进行 结束
	ACTION_DETAIL           =   (byte)0x08,      //动作细节
	GAMEROOMS				=	(byte)0x09,
	RECORDS					=	(byte)0x0A,		//suppoting list
	STR_VALUE				=	(byte)0x0B,
	PLAYER_ID				=	(byte)0x0C,
	PLAYER_NAME				=	(byte)0x0D,
	PLAYER_LEVEL			=	(byte)0x0E,
	PLAYER_FACE				=	(byte)0x0F,
	PLAYER_TYPE				=	(byte)0x10,
	PLAYER_SEX				=	(byte)0x11,
	PLACE_POS				=	(byte)0x12,
    GAMEHISTORY             =   (byte)0x13,
}
