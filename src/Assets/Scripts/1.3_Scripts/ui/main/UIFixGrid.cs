/*
 * Builds the repair tab's item grid. It has UIFixCalculate rebuild the shared item list, makes the
 * number of child slot objects match it, and binds each listed item to a slot in list order. Each
 * slot's checkmark sprite is handed to UIFixPanel, which hides them all once binding is done.
 */
using UnityEngine;

public class UIFixGrid : MonoBehaviour
{
    public GameObject m_template;

	public void RefreshGrid () 
    {
        int AddNum = 0;
        int ItemAmount = UIFixCalculate.Calcul_Fix_ItemAmount();        
        // Drops checkmarks from the previous refresh so the panel's list holds only the current
        // slots.
        UIFixPanel.Instance.UIfixSlotcheck.Clear();
        int transformChildCount = this.transform.childCount;
        if (ItemAmount > transformChildCount)
        {
            AddNum = ItemAmount - transformChildCount;
            if (AddNum > 0)
            {
                for (int i = 0; i < AddNum; i++)
                {
                    NGUITools.AddChild(this.gameObject, m_template);
                }
            }
        }
        else if (transformChildCount > ItemAmount)
        {
            AddNum = transformChildCount - ItemAmount;
            if (AddNum > 0)
            {
                for (int i = 0; i < AddNum; i++)
                {
                    // DestroyImmediate detaches the child at once, so GetChild(0) returns the next
                    // remaining child on each pass; deferred destruction would keep returning the
                    // same object.
                    DestroyImmediate(this.transform.GetChild(0).gameObject);
                }
            }
        }

        int k = 0;
        if (m_template != null && this.transform.childCount > 0)
        {
            UIFixSlot slottemp = null;
            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
            {
                // Slot k gets the k-th item in the list's enumeration order; the child count was
                // just matched to the item count, so every item has a slot.
                GameObject gobj = this.transform.GetChild(k).gameObject;
                k++;               
                slottemp = gobj.GetComponent<UIFixSlot>();
                if (null != slottemp)
                {
                    UIFixPanel.Instance.UIfixSlotcheck.Add(slottemp.UIcheck);
                }
                // The slot stores the ItemUID, which GetItem later uses as the key into the same
                // shared list.
                slottemp.slot = item.ItemUID;
                slottemp.icon.enabled = true;
                slottemp.icon.atlas = item.baseItem.iconAtlas;
                slottemp.icon.spriteName = item.baseItem.iconName;
                slottemp.icon.MakePixelPerfect();                 
                slottemp.background.color = item != null ? item.ItemColor : Color.white;
                if (item != null)
                {
                    slottemp.background.enabled = true;
                }
                else
                {
                    slottemp.background.enabled = false;
                }
                // Equipped items are marked with an E so they stand apart from backpack items in
                // the mixed list.
                if (item.IsOnEquip)
                {
                   slottemp.label.text = "E";
                }
                else
                {
                   slottemp.label.text = string.Empty;
                }
            }
        }
        UIFixPanel.Instance.DisableUIfixSlot();
        this.GetComponent<UITable>().repositionNow = true;        
	}
    public InvGameItem GetItem(int slot)
    {
        Debug.Log("FixGird....");
        return ItemListTemp.Instance.ItemList[slot];
    }
}
