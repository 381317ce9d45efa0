using UnityEngine;

public enum MAIL_OP_CODE : byte
{
    NONE            		= (byte)0x00,
    MAIL_LIST             	= (byte)0x01,
    MAIL_SEND               = (byte)0x02,
    MAIL_REMOVE            	= (byte)0x03,
    MAIL_DETAIL           	= (byte)0x04,
	MAIL_ARRIVIE			= (byte)0x05,
	MAIL_TAKEITEM			= (byte)0x06,
	MAIL_CLEAR				= (byte)0x07,
	MAIL_REJECT				= (byte)0x08,
	MAIL_AGREEINVITE		= (byte)0x09,
	MAIL_INVITEFRIEND		= (byte)0x0A,
	MAIL_INVITEGUILD		= (byte)0x0B
}
