/// <summary>
/// Result codes for one skill cast attempt, stored as short; SUCCESS is zero.
/// </summary>
public enum CAST_SKILL_RESULT : short
{
    SUCCESS = 0,
    IN_SKILLCD,
    NO_MP,
    SKILLID_ERROR,
}
