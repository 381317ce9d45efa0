/// <summary>
/// Byte enums: a two-value reward code and indices 0 to 3 of festival data fields.
/// </summary>
public enum FESTIVAL_REWARD_CODE : byte
{
    RETURN,
    REFRESH,
};

public enum FESTIVAL_DATA : byte {
    OP_CODE = 0,
    ITEM_ID,
    ITEM_AMOUNT,
    GOLD_AMOUNT,
};
