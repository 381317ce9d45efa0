/*
 * Health group kinds numbered 0 to 5; EHG_MAX, at 6, counts them.
 */
using UnityEngine;


public enum eHealthGroup
    {
        EPG_NORMAL = 0,
        EPG_PLAYER,
        EPG_GROUPA,
        EPG_GROUPB,
        EPG_GROUPALL,
        EPG_MONSTER,
        EHG_MAX,
    }
