using UnityEngine;

public enum JPVIP_OP_CODE : byte
{
	REQUEST_INFO = 0,
	TAKE_GIFT = 1,
	NEW_INFO = 2,
	CANCEL_AUTO = 3,
	OPEN_AUTO = 4,
}
