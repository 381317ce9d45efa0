/*
 * Byte results for agreeing to a mail invite: 0 is error and 1 is success, while 2 to 11 (0x02 to
 * 0x0B) name other outcomes, such as a full friend list or guild, an offline player or an existing
 * guild.
 */
using UnityEngine;

public enum MAIL_AGREEINVITE_RLT : byte
{
	MAR_ERROR                   		= (byte)0x00,
    MAR_SUCCEED                 		= (byte)0x01,
    MAR_INVALID_MAIL            		= (byte)0x02,
    MAR_WRONGTYPE          				= (byte)0x03,
	MAR_NOPLAYER                		= (byte)0x04,
    MAR_FRIENDFULL              		= (byte)0x05,
	MAR_OFFLINE							= (byte)0x06,
	MAR_NOGUID							= (byte)0x07,
	MAR_GUILDFULL						= (byte)0x08,
	MAR_ONAPP							= (byte)0x09,
	MAR_HASGUILD						= (byte)0x0A,
	MAR_TARGETFULL						= (byte)0x0B
}
