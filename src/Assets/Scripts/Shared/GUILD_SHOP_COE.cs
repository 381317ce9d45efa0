/*
 * Byte-backed guild shop codes: NONE, shop list and buy item.
 */
using UnityEngine;

public enum GUILD_SHOP_COE : byte
{
	NONE = (byte)0x00,
	OP_SHOP_LIST = (byte)0x01,
	OP_BUY_ITEM = (byte)0x02,
}
