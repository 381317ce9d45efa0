/*
 * Item slot on the forge screen. Each instance records itself in one of two static fields when
 * enabled, the normal one or the high one as chosen by m_isNormal, and nulls that field on
 * destroy. It observes no item, shows no tooltip and accepts drops. A drop refreshes its item and
 * then empties the shared cursor item.
 */
using UnityEngine;

public class UIForgeSlot : UIItemSlot
{
    public bool m_isNormal;
    public static UIForgeSlot ms_slotNormal = null;
    public static UIForgeSlot ms_slotHigh = null;

    public UILabel m_equiped;

    private void OnEnable()
    {
        if (m_isNormal)
        {
            UIForgeSlot.ms_slotNormal = this;
        }
        else
        {
            UIForgeSlot.ms_slotHigh = this;
        }
    }

    private void OnDestroy()
    {
        if (m_isNormal)
        {
            UIForgeSlot.ms_slotNormal = null;
        }
        else
        {
            UIForgeSlot.ms_slotHigh = null;
        }
    }

    public void ClearSelect()
    {
    }

    public override void OnTooltip(bool show)
    {
    }

    public override bool IsCanDrop()
    {
        return true;
    }

    public override int GetSlotType()
    {
        return (int)E_SlotType.ST_FORGE_SLOT;
    }

    protected override InvGameItem observedItem
    {
        get {
            return null;
        }
    }

    protected override bool DoPickup()
    {
        // A pickup refreshes the shown item but returns false, so the pickup is reported as not
        // done.
        UpdateItem();
        return false;
    }

    protected override bool DoDropdown()
    {
        UpdateItem();
        // The cursor item is emptied only after UpdateItem has run for this slot.
        UIItemSlot.s_cursorItem.CleanItem();
        return true;
    }
}
