/*
 * Declares an int enum whose final member, EPT_MAX, equals 2, the count before it.
 */
using UnityEngine;

public enum PRICE_TYPE
{
    EPT_MONEY = 0,
    EPT_VIP,

    EPT_MAX,
}
