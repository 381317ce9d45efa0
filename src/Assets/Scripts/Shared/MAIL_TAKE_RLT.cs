/*
 * Byte results for taking a mail's contents: 0 is error, 1 is success, and 2 to 6 name why taking
 * fails.
 */
using UnityEngine;

public enum MAIL_TAKE_RLT : byte
{
    MTR_ERROR                   		= (byte)0x00,
    MTR_SUCCEED                 		= (byte)0x01,
    MTR_INVALID_MAIL            		= (byte)0x02,
    MTR_NOITEM			        		= (byte)0x03,
    MTR_HASTOKEN                		= (byte)0x04,
    MTR_FULL			        		= (byte)0x05,
	MTR_NOTENOUGH_MONEY					= (byte)0x06
}
