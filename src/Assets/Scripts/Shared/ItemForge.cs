/*
 * Short-backed forge result codes, with 0 as NONE and 1 as SUCCESS.
 */
using UnityEngine;

public enum ITEM_FORGE_RETURN_CODE : short
{
	NONE = 0,	
	SUCCESS = 1,
	FAIL = 2,
	GETDOWN = 3,
	NO_RESULT = 4,
}
