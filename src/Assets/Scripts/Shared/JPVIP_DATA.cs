/*
 * Byte-valued keys from 0 to 6, each naming one JPVIP data field.
 */
using UnityEngine;

public enum JPVIP_DATA : byte
{
	OP_CODE=0,
	INT_VALUE=1, 
	HASHTABLE=2,
	ISOPENVIP=3,
	ISTAKEGIFT=4,
	LEFTTIME=5,
	INT_RLT=6
}
