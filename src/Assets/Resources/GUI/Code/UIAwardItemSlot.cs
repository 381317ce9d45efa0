/*
 * An item slot bound to the hero's award list at indexOfAward. Hovering shows the item's
 * properties and stores the index in the shared lastWatchIndex. It refuses pickup and accepts
 * drops only when the cursor item came from an award slot.
 */
using UnityEngine;

public class UIAwardItemSlot : UIItemSlot
{
    public static int lastWatchIndex = 0;

    public int indexOfAward = 0;

    public override void OnTooltip(bool show)
    {
        if (mItem != null && show)
        {
            UIUnEquip.UnEquiped = 3;

            GameUIEquipProperty.Instance.showitem(mItem, true, false, GameUIEquipProperty.E_WHERE.E_NONE);

            // This field is static, so it holds the index of whichever award slot was hovered last
            // across all instances.
            lastWatchIndex = indexOfAward;
        }
    }

    public override bool IsCanDrop()
    {
        if (s_cursorItem.IsExist && s_cursorItem.oldPosition.GetSlotType() == (int)UIItemSlot.DragFrom.kskAwardItem)
        {
            return true;
        }

        return false;
    }

    public override int GetSlotType()
    {
        return (int)DragFrom.kskAwardItem;
    }

    protected override InvGameItem observedItem
    {
        get { return Hero.MyHero.GetAwardItemByIndex(indexOfAward); }
    }

    protected override bool DoPickup()
    {
        return false;
    }

    protected override bool DoDropdown()
    {
        return true;
    }

}
