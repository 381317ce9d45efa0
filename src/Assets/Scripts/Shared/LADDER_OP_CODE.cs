/*
 * Byte ladder requests: none, full list, own entry and friends.
 */
using UnityEngine;

public enum LADDER_OP_CODE : byte
{
	NONE		= (byte)0x00,
	OP_LADDER_ASK_LIST	= (byte)0x01,
	OP_LADDER_ASK_OWN	= (byte)0x02,
	OP_LADDER_ASK_FRIEND	= (byte)0x03,
}
