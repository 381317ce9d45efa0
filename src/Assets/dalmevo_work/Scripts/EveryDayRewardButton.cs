/*
 * Shows one daily sign-in slot's button and turns its click into a request or a prompt.
 * setButtonType stores the state it is given, and OnClick later reads that stored state. Only
 * reward_today sends EveryDayRewardData.SendCmdReward with the slot's index, and only
 * reward_compensation opens the box's buy dialog.
 */
using UnityEngine;

// The button of one daily sign-in slot (EveryDayRewardSlot): its look follows the slot's
// state (EveryDayReward_TYPE); today's reward is taken at once, a missed day asks first.
public class EveryDayRewardButton : MonoBehaviour
{
    public EveryDayRewardSlot rewardSlot;
    public UILabel label;
    public BoxCollider box_collider;
    public UISprite background;

    /// <summary>
    /// Stays -1 until setButtonType is first called, so a click before then does nothing.
    /// </summary>
    private int mState = -1;

    public void setButtonType(int state)
    {
        mState = state;
        // Only these two states can be clicked; any other state disables the collider and greys
        // the background.
        bool open = state == (int)EveryDayReward_TYPE.reward_today || state == (int)EveryDayReward_TYPE.reward_compensation;
        if (box_collider != null)
        {
            box_collider.enabled = open;
        }
        if (background != null)
        {
            background.color = open ? Color.white : Color.grey;
        }
        if (label == null)
        {
            return;
        }
        switch ((EveryDayReward_TYPE)state)
        {
            case EveryDayReward_TYPE.reward_get:
                label.text = GameConfig.GetString("DayRewardHave");
                break;
            case EveryDayReward_TYPE.reward_today:
                label.text = GameConfig.GetString("GETREWARDBOXBUTTON");
                break;
            case EveryDayReward_TYPE.reward_compensation:
                label.text = GameConfig.GetString("DayRewardPastDue");
                break;
            default:
                label.text = GameConfig.GetString("DayRewardNo");
                break;
        }
    }

    void OnClick()
    {
        if (mState == (int)EveryDayReward_TYPE.reward_today)
        {
            // Without a linked slot, slot 0 is claimed.
            EveryDayRewardData.instance.SendCmdReward(rewardSlot != null ? rewardSlot.slot : 0);
        }
        else if (mState == (int)EveryDayReward_TYPE.reward_compensation && EveryDayRewardBox.instance != null)
        {
            EveryDayRewardBox.instance.setDialogType((int)EveryDayReward_OVERTYPE.buy, null);
        }
    }
}
