/*
 * Three mail states, int-backed, with byte-cast values 0, 1 and 2.
 */
using UnityEngine;

public enum MAIL_STATE
{
	EMS_NEW					=(byte)0x00,
	EMS_READ 				= (byte)0x01,
	EMS_TOKEN				= (byte)0x02,	
}
