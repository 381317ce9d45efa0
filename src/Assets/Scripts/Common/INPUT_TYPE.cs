/*
 * Two input kinds: NullType as 0 and OnlyNumber as 1.
 */
using UnityEngine;

public enum INPUT_TYPE
{
    NullType = 0,
    OnlyNumber = 1,
}
