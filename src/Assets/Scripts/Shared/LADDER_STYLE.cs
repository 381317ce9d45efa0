/*
 * Byte ladder categories numbered 0 to 7; LADDER_MAX at 8 equals the count of categories before
 * it.
 */
using UnityEngine;


public enum LADDER_STYLE : byte
{
    LADDER_EQUIPMENT = (byte)0x00,
    LADDER_LEVEL = (byte)0x01,
    LADDER_GUILDSCORE = (byte)0x02,
    LADDER_WILDKILLER = (byte)0x03,
	LADDER_WILLBEKILL = (byte)0x04,
	LADDER_WEEKWILLKILL = (byte)0x05,
	LADDER_SURVIVAL = (byte)0x06,
	LADDER_DROP = (byte)0x07,
    LADDER_MAX = (byte)0x08
}
