/*
 * Byte operation codes 0 to 4 for JPVIP info, gift taking, updates and turning auto off or on.
 */
using UnityEngine;

public enum JPVIP_OP_CODE : byte
{
	INFO = 0,
	TAKE_GIFT = 1,
	UPDATE = 2,
	CANCEL_AUTO = 3,
	OPEN_AUTO = 4,
}
