/// <summary>
/// Byte room stage codes: NONE is zero and the others run 1 to 6.
/// </summary>
public enum CODE_NIAN_ROOM_TYPE : byte
{
    NONE = 0,
    LOAD_FINISH = 1,
    NIAN_START = 2,
    NIAN_IDLE = 3,
    NIAN_GAMEPLAY = 4,
    NIAN_GAMEOVER = 5,
    NIAN_GAMEENDING = 6,
}
