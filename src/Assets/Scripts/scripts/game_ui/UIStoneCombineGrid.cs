/*
 * Builds the stone grid of the combine panel. RefreshGrid resizes the children to
 * GetStoneCombineAmount, cloning the template to add children or destroying them from the front.
 * It then fills each child's InsetStoneSlot from ItemListTemp's items in enumeration order and
 * rebuilds the panel's list of check widgets along the way. Finally it lets the panel update its
 * slot states and asks the UITable to reposition.
 */
using UnityEngine;

public class UIStoneCombineGrid : MonoBehaviour {
    public GameObject m_template;
    

	
    public void RefreshGrid()
    {
        int counttoAdd = 0;
        int styonebagSlotMax = InsetStoneCalCulate.GetStoneCombineAmount();             
        // The list is emptied first, so it holds only the checks of slots filled in this pass.
        UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Clear();
        int now_count = transform.childCount;
        if (styonebagSlotMax > now_count)
        {
            counttoAdd = styonebagSlotMax - now_count;
            if (counttoAdd > 0)
            {
                for (int i = 0; i < counttoAdd; i++)
                {
                    Transform child = (NGUITools.AddChild(gameObject, m_template)).transform;
                }
            }
        }
        else if (now_count > styonebagSlotMax)
        {
            counttoAdd = now_count - styonebagSlotMax;
            if (counttoAdd > 0)
            {
                for (int i = 0; i < counttoAdd; i++)
                {
                    // DestroyImmediate removes the child at once, so the next GetChild(0) reaches
                    // a different child; a delayed destroy would hit the same child each time.
                    Object.DestroyImmediate(this.gameObject.transform.GetChild(0).gameObject);
                    
                }
            }
        }
        int num = 0;
        if (m_template != null && transform.childCount > 0)
        {
            InsetStoneSlot slot;
            // Relies on ItemListTemp holding no more items than there are children, because
            // GetChild(num) is indexed by item count.
            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
            {
                GameObject go = transform.GetChild(num).gameObject;
                num++;
                slot = go.GetComponent<InsetStoneSlot>();
                if (slot != null)
                {
                    UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Add(slot.UIcheck);
                }
                // The slot stores the item's UID, which identifies which stone it shows.
                slot.slot = item.ItemUID;
                slot.icon.enabled = true;
                slot.icon.atlas = item.baseItem.iconAtlas;
                slot.icon.spriteName = item.baseItem.iconName;
                slot.icon.MakePixelPerfect();
                slot.background.color = item != null ? item.ItemColor : Color.white;
                if (item != null)
                {
                    slot.background.enabled = true;
                }
                else
                {
                    slot.background.enabled = false;
                }
                if (item.IsOnEquip)
                {
                    // "E" marks a stone that is currently equipped.
                    slot.label.text = "E";
                }
                else
                {
                    slot.label.text = string.Empty;
                }
                if (slot.UIIsBing != null)
                {
                    slot.UIIsBing.enabled = false;
                }
                // For stackable stones, the count replaces the "E" mark. BindFlag 1 counts bound
                // copies of the same base uid and shows the bound marker; any other flag counts
                // unbound copies.
                if (item.IsStackable())
                {
                    if (item.BindFlag == 1)
                    {
                        slot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, true).ToString();
                        if (slot.UIIsBing != null)
                        {
                            slot.UIIsBing.enabled = true;
                        }
                    }
                    else
                    {
                        slot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, false).ToString();
                    }
                }
	        }
        }

        UIInsetStonePanel.Instance.DisableUIInsetstoneSlot();
        

        // Asks the UITable to lay out the added or removed children again.
        GetComponent<UITable>().repositionNow = true;
    }
}
