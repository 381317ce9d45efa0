/*
 * Displays one gift task row. Refresh first hides every reward slot and disables the claim button.
 * It then looks up the task's reward as a gift entry with up to four reward items, or failing that
 * as a single item, and fills one slot per reward. RefreshLabel separately sets the two labels and
 * toggles the button object.
 */
using UnityEngine;
public class GoftItem : MonoBehaviour
{
    public DayActiveRewardItem[] items;
    public GetReward_Button getReward_Button;
    public UILabel describe;
    public UILabel content;
    public GameObject buttonGo;
    public ActiveTaskInfo activeTaskInfo;
    /// <summary>
    /// Hides all four widgets of a slot and greys out the claim button, so any slot Refresh does
    /// not fill stays invisible.
    /// </summary>
    private void Init(DayActiveRewardItem item)
    {
        item.background.enabled = false;
        item.Icon.enabled = false;
        item.name.enabled = false;
        item.Num.enabled = false;
        ButtonState(false);
    }

    /// <summary>
    /// When open, the button is white and its collider takes clicks; when closed, it is grey and
    /// unclickable. The label text is reset in both cases.
    /// </summary>
    public void ButtonState(bool open = false)
    {
        Color state = open ? Color.white : Color.grey;
        getReward_Button.background.color = state;
        getReward_Button.btn_label.color = state;
        getReward_Button.box_collider.enabled = open;
        getReward_Button.btn_label.text = GameConfig.GetString("GETREWARDBOXBUTTON");
    }

    public void RefreshLabel(TaskInfo info)
    {
        describe.text = info.time;
        content.text = info.content;
        buttonGo.SetActive(info.hidden);
    }

    public void Refresh(ActiveTaskInfo ati)
    {
        activeTaskInfo = ati;
        foreach (DayActiveRewardItem i in items)
        {
            Init(i);
        }
        // Shows progress as zero over the step count, e.g. "0/5" when taskStep is 5. WEEK_END
        // tasks keep the previous describe text.
        if (ati.taskType != GIFT_TASK_TYPE.WEEK_END)
        {
            describe.text = string.Format("{0}/{1}", 0, ati.taskStep);
        }
        // A zero taskItem leaves every slot hidden and the button disabled.
        if (ati.taskItem == 0)
        {
            return;
        }
        GiftBase gb = GameConfig.Instance.GiftDB.FindDataByID(ati.taskItem);
        if (gb != null)
        {
            // A zero reward id leaves its fixed slot hidden, and slot indexes run to 3, so items
            // needs four entries.
            if (gb.RewardOne != 0)
            {
                ItemBase ib1 = GameConfig.Instance.ItemDatabase.FindItemByID(gb.RewardOne);
                setSlot(items[0], ib1, gb.AmountOne);
            }
            if (gb.RewardTwo != 0)
            {
                ItemBase ib2 = GameConfig.Instance.ItemDatabase.FindItemByID(gb.RewardTwo);
                setSlot(items[1], ib2, gb.AmountTwo);
            }
            if (gb.RewardThree != 0)
            {
                ItemBase ib3 = GameConfig.Instance.ItemDatabase.FindItemByID(gb.RewardThree);
                setSlot(items[2], ib3, gb.AmountThree);
            }
            if (gb.RewardFour != 0)
            {
                ItemBase ib4 = GameConfig.Instance.ItemDatabase.FindItemByID(gb.RewardFour);
                setSlot(items[3], ib4, gb.AmountFour);
            }
        }
        else
        {
            // With no matching gift, taskItem is read as an item id and shown in the first slot,
            // with taskNum as its count.
            ItemBase bi = GameConfig.Instance.ItemDatabase.FindItemByID(ati.taskItem);
            if (bi == null)
            {
                return;
            }
            setSlot(items[0], bi, ati.taskNum);
        }
    }

    private void setSlot(DayActiveRewardItem sl, ItemBase bi, int db)
    {
        sl.background.color = bi != null ? Tools.GetColorByQuality(bi.quality) : Color.white;
        sl.Icon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(bi.iconName);
        sl.Icon.spriteName = bi.iconName;
        sl.Icon.MakePixelPerfect();
        sl.name.text = bi.name;
        sl.Num.text = db.ToString();
        sl.background.enabled = true;
        sl.Icon.enabled = true;
        sl.name.enabled = true;
        sl.Num.enabled = true;
        // Filling any slot re-enables the claim button.
        ButtonState(true);
    }
}
