/*
 * Int-backed melee result codes despite their byte-cast values: 0 is error, 1 is success, and 2 to
 * 5 are refusals.
 */
using UnityEngine;

public enum MELEE_MSG_RESULT
{
	EMMR_ERROR					=	(byte)0x00,
	EMMR_SUCCEED				=	(byte)0x01,
	EMMR_NOTACTIVE				=	(byte)0x02,		//没开始
	EMMR_ACTIONEND				=	(byte)0x03,		//阶段已经结束
	EMMR_GAMING					=	(byte)0x04,		//已经参赛
	EMMR_MAXPLAYER				=	(byte)0x05,		//已满额
}
