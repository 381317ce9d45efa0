/*
 * Internal byte keys 0 to 5 for lottery score data fields.
 */
using UnityEngine;

internal enum LOTTERYSCORE_DATA : byte
{
	OP_CODE 		= (byte)0x00,
	INT_VALUE 		= (byte)0x01,
	SCORE 			= (byte)0x02, 
	LADDER			= (byte)0x03,
	LADDERLIST 		= (byte)0x04, 
	MAXPAGE 		= (byte)0x05,  
}
