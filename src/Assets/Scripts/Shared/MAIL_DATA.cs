using UnityEngine;

public enum MAIL_DATA : byte
{
    OP_CODE         	= (byte)0x00,
    SENDER          	= (byte)0x01,
    RECEIVER        	= (byte)0x02,
    CONTENT         	= (byte)0x03,
    ITEMS           	= (byte)0x04,
    MAIL_UID        	= (byte)0x05,
    ITEM_IDX        	= (byte)0x06,
	MAIL_BASE			= (byte)0x07,
	MAILTYPE			= (byte)0x08,
	MAILTIME			= (byte)0x09,
	MAILSTATE			= (byte)0x0A,
	HASITEM				= (byte)0x0B,
	ITEMID				= (byte)0x0C,
	ITEMNUM				= (byte)0x0D,
	PRICE				= (byte)0x0E,
	PRICETYPE			= (byte)0x0F,
	MAIL_LIST			= (byte)0x10,
	RESULT				= (byte)0x11,
	CLEARTYPE			= (byte)0x12
}
