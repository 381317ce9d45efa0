/*
 * Groups two assembly-internal integer constants in a static, non-instantiable class.
 */
using UnityEngine;


internal static class MeleeParam_Const
{
    internal const int GAMEROOM_ID = 998;
    internal const int GAMEROOM_STYLECODE = 999;
}
