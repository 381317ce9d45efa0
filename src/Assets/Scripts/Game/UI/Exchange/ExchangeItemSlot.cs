/*
 * Shows one exchange shop item in a grid cell and forwards its clicks to the panel set in
 * ItemSets. When it starts, each slot registers itself in the static ms_slots under its shop
 * index. That registry lets ClearSelectedStatus turn off every highlight before the clicked slot
 * lights up. The item comes from ItemSets.GetItemByIndex with the slot's index, and Refresh writes
 * either its price or FREE.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeItemSlot : UIItemSlot 
{
    public static InGameDummy mDummy;
    /// <summary>
    /// Keyed by nIndexOfShop; a later slot with the same index replaces the earlier entry.
    /// </summary>
    public static Dictionary<int, ExchangeItemSlot> ms_slots = new Dictionary<int, ExchangeItemSlot>();

    public int nIndexOfShop;

    public UILabel m_lblPrice;
    public UISprite m_imgGold;
    public UISprite m_imgSelected;

    public static void ClearSelectedStatus()
    {
        foreach (var kvp in ms_slots)
        {
            kvp.Value.m_imgSelected.enabled = false;
        }
    }

	void Start() 
    {
        // Start runs after ExchangeGrid.RefreshSlots has set nIndexOfShop on a new clone, so the
        // key is the slot's grid position.
        ms_slots[nIndexOfShop] = this;
        m_imgSelected.enabled = false;
        Refresh();
	}

    void OnDestroy()
    {
        // Empties the map for every slot, not only for this one.
        ms_slots.Clear();
    }

    public void OnClick()
    {
        if (mItem == null)
        {
            return;
        }
        if (ItemSets != null)
        {
            ItemSets.OnClickItem(mItem);
        }
        ClearSelectedStatus();
        m_imgSelected.enabled = true;
        ShopSwitchEquip(mItem);
    }

    public void ShopSwitchEquip(InvGameItem item)
    {
        if (ItemSets != null)
        {
            ItemSets.ShopSwitchEquip(item);
        }
    }

    public override void OnTooltip(bool show)
    {

    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return 18;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            if (ItemSets != null)
            {
                return ItemSets.GetItemByIndex(nIndexOfShop);
            }
            return null;
        }
    }

    protected override bool DoPickup()
    {
        return false;
    }

    protected override bool DoDropdown()
    {
        return false;
    }

    public static InvGameItem temp_item;
    public void Clean()
    {
        m_lblPrice.text = string.Empty;
        m_imgGold.enabled = false;
        m_imgSelected.enabled = false;
        label.text = string.Empty;
    }
    public void Refresh()
    {
        UpdateItem();
        if (mItem != null)
        {
            if (mItem.ShopExchangePrice > 0)
            {
                m_lblPrice.text = mItem.ShopExchangePrice.ToString();
                m_imgGold.enabled = true;
            }
            else
            {
                m_lblPrice.text = "FREE";
                m_imgGold.enabled = false;
            }

            // Items of type 101 keep their price but hide the name label.
            if (mItem.GetItemType() == 101)
            {
                this.label.enabled = false;
            }
        }
        else
        {
            icon.enabled = false;
            Clean();
        }
    }
}
