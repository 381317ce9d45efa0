/// <summary>
/// Byte keys 0 to 2 for an ID with start and end times.
/// </summary>
public enum ACTIVE_DATA : byte
{
    ID,
    START_TIME,
    END_TIME,
}
