public enum ESkillCancelType
{
    ESCT_CANT = 0,
    ESCT_MOVEORATTACK = 1,      // this sklll can be canceled by move or attack.
    ESCT_UPSKILLKEY = 2,        // this skill can be canceled by pressing another skillkey
    ESCT_UPATTACKKEY = 3,       // this skill can be canceled by pressing attack again
    ESCT_COUNT,
}

public enum ETargetType
{
    TAGTYPE_NOTARGET    = 0,
    TAGTYPE_ENEMY       = 1,
    TAGTYPE_SELF        = 2,
    TAGTYPE_TEAM        = 3,
    TAGTYPE_COUNT       = 4,
}

public enum ESkillRangeType
{
    ESRT_LINE = 0,
    ESRT_FAN = 1,
    ESRT_CIRCLE = 2,
    ESRT_RECT = 3,
    ESRT_COUNT = 4,
}

public enum ESkillSpecialType
{
    ESST_NORMAL = 0,
    ESST_HALO = 1,          // AOE beside skillrange, include a center && push ranage
    ESST_BEHITTED = 2,      // AOE not used to damage, just attach.
    ESST_COUNT = 3,
}

public enum ESkillCastCondition
{
    ESCC_None,
    ESCC_Bead,
    ESCC_BeadSpell,
    ESCC_ActiveCheck,       //For extype3 skill trigger
    ESCC_COUNT,
}
