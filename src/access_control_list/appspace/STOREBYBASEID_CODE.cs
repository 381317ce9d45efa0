/*
 * Byte codes naming store operations: price info and buy result.
 */
using UnityEngine;


public enum STOREBYBASEID_CODE : byte
{
    NONE = 0,         //无
    OP_PRICE_INFO = 1,
    OP_BUY_RESULT = 2,
}
