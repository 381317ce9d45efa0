// Keys of one shop good's Hashtable in the shop list (op 230, param 0), read by
// OnlineShopManager.SetData.
public enum SC_PROTOCAL_ITEM : byte
{
    ST = 0,
    ITEM,
    COUNT,
    G_PRICE,
    VIP_PRICE,
    STR,
    STOCK,
    DISCOUNT,
    HOT,
}
