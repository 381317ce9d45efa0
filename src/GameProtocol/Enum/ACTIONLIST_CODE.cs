/// <summary>
/// Byte action list codes: NONE is 0 and LIST is 1.
/// </summary>
public enum ACTIONLIST_CODE : byte
{
    NONE = 0,
    LIST = 1,
}
