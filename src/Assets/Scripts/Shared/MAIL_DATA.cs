/*
 * Byte keys under the enum name MAIL_VALUE_CODE, numbered 0 to 18 (0x12); OP_CODE takes 0, and
 * each other key names one mail field, such as sender, content, item data, state, the mail list or
 * the result.
 */
using UnityEngine;

public enum MAIL_VALUE_CODE : byte
{
    OP_CODE         	= (byte)0x00,
    MSC_SENDER          	= (byte)0x01,
    MSC_RECEIVER        	= (byte)0x02,
    MSC_CONTENT         	= (byte)0x03,
    ITEMS           	= (byte)0x04,
    MSC_UID        	= (byte)0x05,
    ITEM_IDX        	= (byte)0x06,
	MAIL_BASE			= (byte)0x07,
	MSC_TYPE			= (byte)0x08,
	MSC_BORNTIME			= (byte)0x09,
	MSC_STATE			= (byte)0x0A,
	HASITEM				= (byte)0x0B,
	MSC_ITEMID				= (byte)0x0C,
	MSC_ITEMNUM				= (byte)0x0D,
	MSC_ITEMPRICE				= (byte)0x0E,
	MSC_ITEMPRICE_TYPE			= (byte)0x0F,
	MAIL_LIST			= (byte)0x10,
	RESULT				= (byte)0x11,
	MSC_CONTROL			= (byte)0x12
}
