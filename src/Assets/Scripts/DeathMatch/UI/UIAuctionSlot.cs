/*
 * Specialises an item slot for the item the hero is trying to auction. The slot displays
 * Hero.MyHero's try-auction item, accepts any dragged item, and swaps it with the current one. The
 * static ms_slot tracks the most recently enabled instance and is set to null when any instance is
 * destroyed.
 */
using UnityEngine;

public class UIAuctionSlot : UIItemSlot{

    //仅用于新手指引，拍卖界面出现时锁按钮使用
    public static UIAuctionSlot ms_slot = null;

    void OnEnable()
    {
        ms_slot = this;
    }

    void OnDestroy()
    {
        ms_slot = null;
    }

    public override void OnTooltip(bool show)
    {
        GameUIEquipProperty.Instance.showitem(show ? mItem : null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
    }

    public override bool IsCanDrop()
    {
        if (UIItemSlot.s_cursorItem.IsExist && UIItemSlot.s_cursorItem.IsItem)
        {
            return true;
        }
        return false;
    }

    public override int GetSlotType()
    {
        return 12;
    }

    protected override InvGameItem observedItem
    {
        get { return Hero.MyHero.GetTryAuctionItem(); }
    }

    /// <summary>
    /// Removes the auction item and returns it to the hero through PickupDropItem. If there is
    /// nothing to remove, it only redraws and reports failure.
    /// </summary>
    protected override bool DoPickup()
    {
        InvGameItem itemTemp = Hero.MyHero.ReplaceAuctionItem(null);
        if (itemTemp != null)
        {
            Hero.MyHero.PickupDropItem(itemTemp, true);
            return true;
        }
        UpdateItem();
        return false;
    }

    /// <summary>
    /// The dragged item replaces the current one, and its stack count is stored as the amount to
    /// auction. Any displaced item goes back to the hero, and the cursor is emptied in both cases.
    /// </summary>
    protected override bool DoDropdown()
    {
        InvGameItem itemTemp = Hero.MyHero.ReplaceAuctionItem(UIItemSlot.s_cursorItem.draggedItem);
        Hero.MyHero.m_tryAuctionItemAmont = UIItemSlot.s_cursorItem.draggedItem.CountOfStack;
        UpdateItem();
        if (itemTemp == null)
        {     
            UIItemSlot.s_cursorItem.CleanItem();
            return true;          
        }  
        Hero.MyHero.PickupDropItem(itemTemp, true);
        UIItemSlot.s_cursorItem.CleanItem();
        return true;
    }
}
