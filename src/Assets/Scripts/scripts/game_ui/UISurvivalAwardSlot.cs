/*
 * Shows a survival-mode reward slot and picks its item source from its flags. An assigned ItemSets
 * wins first, then the view-reward window, then the public-zone reward window, and otherwise the
 * wave award window, using IsCurWave. Pickup and drop-down are refused.
 */
using UnityEngine;

public class UISurvivalAwardSlot : UIItemSlot
{
    public int indexOfAward;
    public bool IsCurWave;
    public bool IsInPublicZone;
    public bool IsViewReward;
    public override void OnTooltip(bool show)
    {
    }

    public override bool IsCanDrop()
    {
        // A drop is accepted only when the cursor item was picked up from another survival award
        // slot.
        if (s_cursorItem.IsExist)
        {
            if (s_cursorItem.oldPosition.GetSlotType() == (int)ItemSlotType.SURVAIL_AWARD)
            {
                return true;
            }
        }
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ItemSlotType.SURVAIL_AWARD;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            if (ItemSets != null)
            {
                return ItemSets.GetItemByIndex(indexOfAward);
            }
            else if (IsViewReward)
            {
                return GameUISurvivalViewReward.Instance.GetSurvivalAwardItem(indexOfAward);
            }
            else if (IsInPublicZone)
            {
                return GameUISurvivalGetReward.Instance.GetSurvivalAwardItem(indexOfAward);
            }
            else
            {
                return GameUISurvivalAward.Instance.GetSurvivalAwardItem(indexOfAward, IsCurWave);
            }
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
