/*
 * Byte results for rejecting a mail: 0 is error, 1 is success, and 2 to 5 are specific refusals.
 */
using UnityEngine;

public enum MAIL_REJECT_RLT : byte
{
	MRR_ERROR                   		= (byte)0x00,
    MRR_SUCCEED                 		= (byte)0x01,
    MRR_INVALID_MAIL            		= (byte)0x02,
    MRR_NOITEM			        		= (byte)0x03,
    MRR_PLAYERMAIL_ONLY         		= (byte)0x04,
    MRR_SELFMAIL			    		= (byte)0x05,
}
