/*
 * Byte keys 0 to 9 naming ladder fields: role name, type, level, list type, the two list values
 * and the drop fields.
 */
using UnityEngine;

public enum LadderData : byte
{
	ROLE_NAME		 = (byte)0x00,
	ROLE_TYPE		 = (byte)0x01,
	ROLE_LEVEL		 = (byte)0x02,
	TOP_LIST_TYPE	 = (byte)0x03,
	TOP_LIST_VALUE	 = (byte)0x04,
	TOP_LIST_VALUE2	 = (byte)0x05,
    DROP_GREEN = (byte)0x06,
    DROP_ORANGE = (byte)0x07,
    DROP_VIOLET = (byte)0x08,
	DROP_MF = (byte)0x09
}
