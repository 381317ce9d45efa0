/*
 * Byte lottery score operations: none, list, timing gift take and wild state.
 */
using UnityEngine;

public enum LOTTERYSCORE_OP_CODE : byte
{
	NONE = (byte)0x00,
	LIST = (byte)0x01,
	TIMINGGIFT_TAKE = (byte)0x02,
	WILD_STATE = (byte)0x03,
}
