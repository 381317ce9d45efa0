/*
 * Byte results for a mail invite: 0 is error and 1 is success, while 2 to 6 name player, capacity,
 * permission or offline problems.
 */
using UnityEngine;

public enum MAIL_INVITE_RLT : byte
{
	MIR_ERROR                   		= (byte)0x00,
    MIR_SUCCEED                 		= (byte)0x01,
    MIR_NOPLAYER                		= (byte)0x02,
    MIR_FRIENDFULL              		= (byte)0x03,
	MIR_GUILDFULL                		= (byte)0x04,
	MIR_GUILDNOPOWER             		= (byte)0x05,
	MIR_OFFLINE							= (byte)0x06
}
