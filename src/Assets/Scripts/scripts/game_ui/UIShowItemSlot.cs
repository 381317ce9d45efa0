/*
 * A display-only item slot that shows whatever item the caller assigns to shownItem. Pickup,
 * dropping onto it and drop-down are all refused, and the tooltip does nothing.
 */
using UnityEngine;

public class UIShowItemSlot : UIItemSlot
{
    public InvGameItem shownItem;
    public override void OnTooltip(bool show)
    {
        if (mItem != null)
        {
        }
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ItemSlotType.SHOW;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return shownItem;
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
}
