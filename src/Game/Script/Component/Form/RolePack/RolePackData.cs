/// <summary>
/// EQ_ALL is -1, outside the real range of 0 to 5, and MAXCOUNT 6 counts the real qualities.
/// </summary>
public enum EQuality
{
    EQ_ALL = -1,
    EQ_White = 0,
    EQ_Blue = 1,
    EQ_Yellow = 2,
    EQ_Violet = 3,
    EQ_Orange = 4,
    EQ_Green = 5,
    MAXCOUNT = 6
}
