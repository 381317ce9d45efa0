// Rules of a melee room (MeleeRoomHead.m_nGameStyle 0-2, shown as MELEE_STYLE0-2; MELEE_GOTWINERSTYLE1/2).
public enum MELEE_MSG_GAMESTYLE
{
    EMMG_UPPER = 1,
    EMMG_HIGHER = 2,
}
