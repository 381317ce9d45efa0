/// <summary>
/// 按物品类型（ItemBase.type / InvGameItem.GetItemType()）区分的物品种类
/// </summary>
public static class ItemType
{
    public const int ITEM_USEITEM = (int)EItemType.EIT_DRUG;       //可放入快捷栏使用的药品
    public const int ITEM_TYPE_BOTTLE = (int)EItemType.EIT_Money;  //钱币：格子里不显示数量
}
