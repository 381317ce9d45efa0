/// <summary>
/// Byte keys for a ladder request: OP_CODE is 0, the rest follow from 1 to 4.
/// </summary>
public enum ASK_LADDER : byte
{
    OP_CODE = 0,
    LADDER_TYPE,
    LADDER_STARTIDX,
    LADDER_NUM,
    LADDER_INFO,
}
