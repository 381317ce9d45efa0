/*
 * Byte results for a mail detail request: error, success and invalid mail.
 */
using UnityEngine;

public enum MAIL_DETAIL_RLT : byte
{
	MDR_ERROR                   		= (byte)0x00,
    MDR_SUCCEED                 		= (byte)0x01,
    MDR_INVALID_MAIL            		= (byte)0x02,	
}
