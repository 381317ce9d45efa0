/// <summary>
/// Byte lottery operation codes: NONE is zero and the others run 1 to 5.
/// </summary>
public enum CODE_LOTTERY_PARAM : byte
{
    NONE = 0,
    LOTTERY = 1,
    UI_OPEN = 2,
    UI_CLOSE = 3,
    HISTORY_RECORD = 4,
    LOTTERY_RARE = 5,
}
