/*
 * Byte result codes for JPVIP replies, with 1 as success and 0 as error.
 */
using UnityEngine;

public enum JPVIP_MSG_RESULT : byte
{
	EJMR_ERROR = 0,
	EJMR_SUCCEED = 1,
	EJMR_NOTVIP = 2,
	EJMR_HASTAKEN = 3,
	EJMR_HAS_NO_AUTO = 4,
}
