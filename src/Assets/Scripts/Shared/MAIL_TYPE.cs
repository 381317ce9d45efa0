/*
 * Int mail categories numbered 0 to 4; EMT_MAX at 5 counts them.
 */
using UnityEngine;

public enum MAIL_TYPE
{
	EMT_PLAYER   		     = 0,
	EMT_GUILD	  			 = 0x01,
	EMT_FRIEND	 			 = 0x02,
	EMT_SYSTEM   		     = 0x03,
	EMT_SYSTEM_GAIN   		= 0x04,
	EMT_MAX					 = 0x05
}
