/// <summary>
/// Byte keys numbered 0 to 4, starting with DE_OP_START.
/// </summary>
public enum DE_DATA : byte
{
    DE_OP_START = 0,
    DE_OP_CODE = 1,
    DE_OP_AWARD = 2,
    DE_EVENT_STRING = 3,
    DE_CS_REQUEST_AWARD = 4,    
}
