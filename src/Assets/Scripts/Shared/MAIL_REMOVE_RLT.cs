/*
 * Byte mail removal results; the member names overlap MAIL_REJECT_RLT, but the two types stay
 * separate.
 */
using UnityEngine;

public enum MAIL_REMOVE_RLT : byte
{
	MRR_ERROR                   		= (byte)0x00,
    MRR_SUCCEED                 		= (byte)0x01,
    MRR_INVALID_MAIL            		= (byte)0x02,
    MRR_HASITEM			        		= (byte)0x03,
}
