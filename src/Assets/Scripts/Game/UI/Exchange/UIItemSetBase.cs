using UnityEngine;

// A panel that shows a set of items in UIItemSlots (exchange shop, year rewards): the slots
// ask it for the item at their index and tell it when an item is clicked or tried on.
public class UIItemSetBase : MonoBehaviour
{
    public virtual InvGameItem GetItemByIndex(int nIndex)
    {
        return null;
    }

    public virtual void OnClickItem(InvGameItem item)
    {
    }

    public virtual void ShopSwitchEquip(InvGameItem item)
    {
    }
}
