/*
 * Kinds of item slot: mail sending (0) and warehouse (1).
 */
using UnityEngine;

public enum ITEM_SLOT_TYPE
{
	MAILSEND = 0,
	WAREHOUSE = 1,
}
