/*
 * Shows the items of ItemListTemp.Instance.ItemList as slots in a grid. It first grows or shrinks
 * the grid's children to the count from InsetStoneCalCulate.GetDiamondUpgradeAmount, then binds
 * each item to the child at the same position. Each slot's check widget is collected into
 * UIInsetStonePanel.Instance.UIinsetstoneSlotcheck, which is cleared at the start. After binding,
 * the panel's DisableUIInsetstoneSlot is called. The binding loop reads children by position, so
 * it expects no more items than that count.
 */
using UnityEngine;

public class DiamondUpgradeGrid : MonoBehaviour {

    public GameObject m_template;

    public void RefreshGrid()
    {
        int addSlotCount = 0;
        int diamondSlot = InsetStoneCalCulate.GetDiamondUpgradeAmount();
       
        UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Clear();//强化转移界面里存储的全部item的容器
        // With 5 children and an amount of 3, two children are destroyed from the front; with 2
        // children and an amount of 5, three are added from m_template.
        int postSlot = transform.childCount;
        if (diamondSlot > postSlot)
        {
            addSlotCount = diamondSlot - postSlot;
            if (addSlotCount > 0)
            {
                for (int i = 0; i < addSlotCount; i++)
                {
                    NGUITools.AddChild(gameObject, m_template);
                }
            }
        }
        else if (postSlot > diamondSlot)
        {
            addSlotCount = postSlot - diamondSlot;
            if (addSlotCount > 0)
            {
                for (int i = 0; i < addSlotCount; i++)
                {
                    // DestroyImmediate makes childCount and GetChild(0) change at once; a deferred
                    // Destroy would hit the same first child on every pass.
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }
        }

        int idx = 0;
        if (m_template != null)
        {
            InsetStoneSlot slotitem = null;
            // Items are bound in the dictionary's enumeration order to children 0, 1, 2 and so on,
            // and any children past the item count keep their old contents.
            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
           {
            
                GameObject child = transform.GetChild(idx).gameObject;
                idx++;
                slotitem = child.GetComponent<InsetStoneSlot>();
                if (slotitem != null)
                {
                    UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Add(slotitem.UIcheck);
                }
                slotitem.slot = item.ItemUID;
                slotitem.icon.atlas = item.baseItem.iconAtlas;
                slotitem.icon.spriteName = item.baseItem.iconName;
                slotitem.icon.MakePixelPerfect();
                slotitem.background.color = item != null ? item.ItemColor : Color.white;
                if (item != null)
                {
                    slotitem.background.enabled = true;
                }else{
                    slotitem.background.enabled = false;
                }
                // Equipped items show E, but for stackable items the label is overwritten below
                // with a count.
                if (item.IsOnEquip)
                {
                    slotitem.label.text = "E";
                }
                else
                {
                    slotitem.label.text = string.Empty;
                }
                if (slotitem.UIIsBing != null)
                {
                    if (item.BindFlag == 1)
                    {
                        slotitem.UIIsBing.enabled = true;
                    }
                    else
                    {
                        slotitem.UIIsBing.enabled = false;
                    }
                }
                // A stackable item shows a count from Hero for its base item uid, with the flag
                // argument true only when this item's BindFlag is 1.
                if (item.IsStackable()){
                    if (item.BindFlag == 1)
                    {
                        slotitem.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, true).ToString();
                    }
                    else
                    {
                        slotitem.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, false).ToString();
                    }
                }
            }
           
                
        }
        UIInsetStonePanel.Instance.DisableUIInsetstoneSlot();
        // Has the UITable lay the children out again after the adds and removals.
        GetComponent<UITable>().repositionNow = true;
    }
}
