/*
 * Byte mail operation ids under the name MAIL_OPERTAION_ID: NONE is 0, and 1 to 11 cover listing,
 * sending, removing, detail, new, taking, clearing, rejecting and invites.
 */
using UnityEngine;

public enum MAIL_OPERTAION_ID : byte
{
    NONE            		= (byte)0x00,
    MOI_LIST             	= (byte)0x01,
    MOI_SEND               = (byte)0x02,
    MOI_REMOVE            	= (byte)0x03,
    MOI_DETAIL           	= (byte)0x04,
	MOI_NEW			= (byte)0x05,
	MOI_TAKE			= (byte)0x06,
	MOI_CLEAR				= (byte)0x07,
	MOI_REJECT_MAIL				= (byte)0x08,
	MOI_AGREE_INVITE		= (byte)0x09,
	MOI_INVITE		= (byte)0x0A,
	MOI_INVITE_GUILD		= (byte)0x0B
}
