/*
 * Byte results for sending mail: 0 is error and 1 is success, and 2 to 11 (0x0B) cover a bad
 * target or item, content length, shortfalls, a full box, charges, binding, self-sends, the item
 * mail cap and a closed system.
 */
using UnityEngine;

public enum MAIL_SEND_RLT : byte
{
    MSR_ERROR                   		= (byte)0x00,
    MSR_SUCCEED                 		= (byte)0x01,
    MSR_INVALID_TARGET          		= (byte)0x02,	
    MSR_CONTENT_LEN             		= (byte)0x03,
	MSR_INVALID_ITEM            		= (byte)0x04,
	MSR_ITEM_NOTENOUGH					= (byte)0x05,
	MSR_TARGET_BOXFULL                  = (byte)0x06,
	MSR_CHARGE							= (byte)0x07,	
	MSR_ITEM_BAND	                    = (byte)0x08,
    MSR_NO_SELF                 = (byte)0x09,
	MSR_ITEMMAIL_MAX			        = (byte)0x0A,
    MSR_SYSTEM_CLOSED           = (byte)0x0B
}
