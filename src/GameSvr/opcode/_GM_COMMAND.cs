/// <summary>
/// Byte enums for GM command data indices and op codes, each reserving 0 as NONE.
/// </summary>
public enum GM_COMMAND_DATA : byte
{
    NONE = 0,
    OP_CODE,
    ITEMID,
    ITEMAmount,
    ITEMLEVEL,
}

public enum GM_OP_CODE : byte
{
    NONE = 0,
    CREATE_ITEM,
    REFREASH_LADDER,
    AUCTION_TIMEOUT,
    ACTIVE_MELEE,
    STOP_MELLEE,
    TEST_VIPUP,
    CLEARCD,
}
