/*
 * Byte lottery parameter keys: NONE is 0, then operation, box and time type, the result item
 * fields, a rarity flag and role name.
 */
using UnityEngine;

public enum LOTTERY_PARAM : byte
{
    NONE = (byte)0x00,
    OP_TYPE = (byte)0x01, 		
	BOX_TYPE = (byte)0x02, 		
	TIME_TYPE = (byte)0x03,
    RESULT_ITEM = (byte)0x04,
    RESULT_ITEM_AMOUNT = (byte)0x05,
    RESULT_ITEM_LIST = (byte)0x06,
    RESULT_ROLE_TIMES = (byte)0x07,
    ISRARE = (byte)0x08,
    ROLE_NAME = (byte)0x09,
}
