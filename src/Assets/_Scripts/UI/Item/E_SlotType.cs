/// <summary>
/// 锻造、修理、宝石界面物品格子的类型（UIItemSlot.GetSlotType）
/// </summary>
public enum E_SlotType
{
    /// <summary>
    /// Values count from 0 in this order, so ST_WEAR is 4.
    /// </summary>
    ST_FORGE_SLOT,
    ST_FORGE_STORAGE,
    ST_FORGE_EQUIPMENT,
    ST_FIX,
    ST_WEAR,
}
