/*
 * Byte results for using an invite code; unlike most result enums here, 0 means OK.
 */
using UnityEngine;

public enum IC_RESULT : byte
{
	OK = (byte)0x00,
	BAG_NO_ROOM = (byte)0x01,
	NONEXIST_CODE = (byte)0x02,
	HAD_USED_TWO = (byte)0x03,
};
