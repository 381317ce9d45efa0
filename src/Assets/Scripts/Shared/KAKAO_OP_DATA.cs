using UnityEngine;

public enum KAKAO_OP_DATA : byte
{
	NONE				= (byte)0x00,
	OP_CODE				= (byte)0x01,
	OP_CSP_SEND_DATA	= (byte)0x02,
	OP_PLAYER_DATA		= (byte)0x03,
	OP_ACCOUNT_ID		= (byte)0x04,
	OP_INDEX			= (byte)0x05,
	OP_ROLE_NAME		= (byte)0x06,
	OP_INVITE_KAKAOID	= (byte)0x07,
	OP_INVITE_CODE		= (byte)0x08,
};
