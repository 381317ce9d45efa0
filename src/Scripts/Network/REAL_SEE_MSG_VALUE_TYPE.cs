// Keys of a fighter's table in a melee fight result (values of MELEE_DATA's player keys).
public enum REAL_SEE_MSG_VALUE_TYPE : byte
{
    ERSMVT_ROLEID = (byte)MELEE_DATA.PLAYER_ID,
    ERSMVT_ROLENAME = (byte)MELEE_DATA.PLAYER_NAME,
    ERSMVT_LEVEL = (byte)MELEE_DATA.PLAYER_LEVEL,
    ERSMVT_FACEID = (byte)MELEE_DATA.PLAYER_FACE,
    ERSMVT_TYPE = (byte)MELEE_DATA.PLAYER_TYPE,
    ERSMVT_SEX = (byte)MELEE_DATA.PLAYER_SEX,
}
