/*
 * Drives one reward row in the gift panel. Refresh picks the task to show, then NetRefresh
 * registers the row with UIGoftPanel, sets its label and icon, fetches the progress record for the
 * task and decides whether the claim button is enabled. The button's colour, collider and text are
 * set only through ButtonState, which NetRefresh, the weekend timer and ShowReceive all call.
 * ShowReward expands the task's reward id into a flat ItemInfo list, following nested gift entries
 * and role-specific actions, and hands it to GameUILevelReward.
 */
using System.Collections.Generic;
using UnityEngine;
public class GiftItem : MonoBehaviour
{
    public UILabel title;
    public UILabel left_label;
    public GetReward_Button m_GetReward_Button;
    public UISprite iconSprite;
    public UISlicedSprite labelBg;
    public ActiveTaskInfo activeTaskInfo;
    private GiftInfo giftInfo;
    List<ItemInfo> iteminfos = new List<ItemInfo>();
    List<int> ids = new List<int>();
    public UILabel newContent;
    [HideInInspector]
    public bool isExtraAdd;
    /// <summary>
    /// Sizes the background to the text: the new width is the label's relative width times its x
    /// scale plus 60. For example, relative width 5 at scale 20 gives 160. The background keeps its
    /// own y and z scale.
    /// </summary>
    void SetLabelShow()
    {
        left_label.text = activeTaskInfo.describe;
        Vector3 labelScaleVect = left_label.transform.localScale;
        labelScaleVect.x = left_label.relativeSize.x * labelScaleVect.x + 60;
        labelBg.transform.localScale = new Vector3(labelScaleVect.x, labelBg.transform.localScale.y, labelBg.transform.localScale.z);
    }

    /// <summary>
    /// Defaults to the box sprite; only a task that gives gems and no item switches to the gold
    /// sprite with a fixed 64x48 scale.
    /// </summary>
    void SetIconShow()
    {
        iconSprite.spriteName = "onlinebox";
        if (activeTaskInfo.taskItem == 0 && activeTaskInfo.taskGem > 0)
        {
            iconSprite.spriteName = "bigVipGold";
            iconSprite.transform.localScale = new Vector3(64, 48, 1);
        }
    }

    /// <summary>
    /// With a group (ati), the row shows the group's first task, title and describe;
    /// activeTaskInfos[0] throws if that list is empty. Without a group, the given task is used,
    /// the title is left unchanged and newContent is cleared.
    /// </summary>
    public void Refresh(ActiveTaskInfo activeTaskInfo, GiftTaskInfo ati)
    {
        this.activeTaskInfo = ati != null ? ati.activeTaskInfos[0] : activeTaskInfo;
        if (title != null && ati != null)
        {
            title.text = ati.title;
        }
        if (newContent != null)
        {
            newContent.text = string.Empty;
            if (ati != null && ati.describe != string.Empty && ati.describe != null)
            {
                newContent.text = ati.describe;
            }
        }
        NetRefresh();
    }

    public void NetRefresh()
    {
        isExtraAdd = false;
        // Registers this row by task id, replacing any row registered earlier under the same id.
        UIGoftPanel.instance.giftItems[activeTaskInfo.taskId] = this;
        SetLabelShow();
        SetIconShow();
        giftInfo = UIGiftNetMsg.Instance.findDataById(activeTaskInfo.taskId);
		bool isOpen = false;
		// A first-paid task opens only for VIP level 6 or higher when no progress record exists
		// yet.
		if (activeTaskInfo.taskType == GIFT_TASK_TYPE.FIRST_PAID) {
			if(Hero.MyHero.VipLevel >= 6 && giftInfo == null){
				isOpen = true;
			}
		}
		else if (giftInfo == null && activeTaskInfo.taskType == GIFT_TASK_TYPE.WEEK_END)
		{
			// A weekend row with no record polls UpdateButtonState every second from here on.
			// During the weekend, NetRefresh returns before reaching ButtonState, leaving the
			// timer to enable the button.
			InvokeRepeating("UpdateButtonState", 0f, 1.0f);
            if (Activetaskconfig.isWeekEnd())
            {
                return;
            }
        }
        else if (giftInfo == null && (activeTaskInfo.taskType == GIFT_TASK_TYPE.BUY_GEM || activeTaskInfo.taskType == GIFT_TASK_TYPE.PAY_GEM))
		{
			isOpen = true;
		}
		else if (giftInfo != null && activeTaskInfo.meetPhase (giftInfo.phase) && !giftInfo.isComplete) {
            if (activeTaskInfo.taskType == GIFT_TASK_TYPE.PEIRCHER_GEM || activeTaskInfo.taskType == GIFT_TASK_TYPE.LEVEL)
            {
                if (activeTaskInfo.meetExtraGet(giftInfo.phase)) {
                    isExtraAdd = true;
                }
            }
			isOpen = true;
		}
		ButtonState (isOpen, isExtraAdd);
    }

    void UpdateButtonState()
    {
        if (Activetaskconfig.isWeekEnd() && giftInfo == null)
        {
            ButtonState(true);
        }
        else
        {
            ButtonState(false);
        }
    }

    /// <summary>
    /// Open buttons are white and clickable; closed ones are grey with the collider off. isExtra
    /// only swaps the label text.
    /// </summary>
    public void ButtonState(bool open = false, bool isExtra = false)
    {
        Color state = open ? Color.white : Color.grey;
        m_GetReward_Button.background.color = state;
        m_GetReward_Button.btn_label.color = state;
        m_GetReward_Button.box_collider.enabled = open;
        if (isExtra)
        {
            m_GetReward_Button.btn_label.text = GameConfig.GetString("DayRewardPastDue");
        }
        else
        {
            m_GetReward_Button.btn_label.text = GameConfig.GetString("GETREWARDBOXBUTTON");
        }
    }

    /// <summary>
    /// Runs after a claim: locks the button and shows one of two messages, depending on whether the
    /// task pays gems.
    /// </summary>
    public void ShowReceive()
    {
        isExtraAdd = false;
        ButtonState(false, false);
        if (activeTaskInfo.taskGem > 0)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KAKAO_VOUCHER_OK"), null);
        }
        else
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SURVIVAL_TIP_REWARD"), null);
        }
    }

    /// <summary>
    /// Shows nothing when the task has no item. Clearing both lists and zeroing i starts a fresh
    /// expansion, so the ten-step cap in recursion applies per call.
    /// </summary>
    void ShowReward()
    {
        if (activeTaskInfo.taskItem == 0)
        {
            return;
        }
        iteminfos.Clear();
        ids.Clear();
        i = 0;
        analysisGift(activeTaskInfo.taskItem);
        GameUILevelReward.Instance.SetShowGift(true, iteminfos);
    }

    /// <summary>
    /// A gift entry adds its gold under the fixed id 777777 plus up to four reward/amount pairs. An
    /// id with no gift entry is treated as a plain item with the task's taskNum.
    /// </summary>
    private void analysisGift(int id)
    {
        var gift = GameConfig.Instance.GiftDB.FindDataByID(id);
        if (gift != null)
        {
            if (gift.gold != 0)
            {
                recursion(777777, gift.gold);
            }
            recursion(gift.RewardOne, gift.AmountOne);
            recursion(gift.RewardTwo, gift.AmountTwo);
            recursion(gift.RewardThree, gift.AmountThree);
            recursion(gift.RewardFour, gift.AmountFour);
        }
        else
        {
            ItemBaseRecursion(id, activeTaskInfo.taskNum);
        }
    }
    /// <summary>
    /// Ordinary items are added as they are. Extended-interface items are resolved through their
    /// action: param1 is used for beginners or when any of param2 to param4 is "0"; otherwise mage,
    /// warrior and archer use param2, param3 and param4. Any other role adds nothing.
    /// </summary>
    private void ItemBaseRecursion(int id, int num)
    {
        ItemBase ib = GameConfig.Instance.ItemDatabase.FindItemByID(id);
        if (ib.type != (int)e_ItemType.E_EXTENDED_INTERFACE)
        {
            ItemInfo ii = new ItemInfo();
            ii.id = id;
            ii.num = num;
            iteminfos.Add(ii);
        }
        else
        {
            ActionBase av = GameConfig.Instance.ActionDB.FindActionByID(ib.actionID);
            if (av != null)
            {
                if (av.param2 == "0" || av.param3 == "0" || av.param4 == "0" || Hero.MyHero.RoleType == (int)e_RoleType.ROLE_BEGINNER)
                {
                    analysisGift(int.Parse(av.param1));
                }
                else if (Hero.MyHero.RoleType == (int)e_RoleType.ROLE_MAGE)
                {
                    analysisGift(int.Parse(av.param2));
                }
                else if (Hero.MyHero.RoleType == (int)e_RoleType.ROLE_WARRIOR)
                {
                    analysisGift(int.Parse(av.param3));
                }
                else if (Hero.MyHero.RoleType == (int)e_RoleType.ROLE_ARCHER)
                {
                    analysisGift(int.Parse(av.param4));
                }
            }
        }
    }
    /// <summary>
    /// Counts nested gift expansions within one ShowReward. The counter rises for every nested gift
    /// id, and expansion stops once ten have been counted. DAY_OF_LOGIN tasks never expand nested
    /// gifts, so those ids add nothing, and id 0 is skipped before any lookup.
    /// </summary>
    int i = 0;
    private void recursion(int id, int num)
    {
        if (id == 0)
        {
            return;
        }
        var gift = GameConfig.Instance.GiftDB.FindDataByID(id);
        if (gift == null)
        {
            ItemBaseRecursion(id, num);
        }
        else if (i++ < 10 && activeTaskInfo.taskType != GIFT_TASK_TYPE.DAY_OF_LOGIN)
        {
            analysisGift(id);
        }
    }
}
