/*
 * Runs the first-consumption reward panel. On each enable it hides the reward dialog and pulls the
 * button state and pay amount from FirstConsumptionData's shared instance. A static instance, set
 * in Awake, lets that data class push later changes in through SetButton, SetLabelNum and
 * SetDialog while this panel exists.
 */
using UnityEngine;

public class FirstConsumptionBox : MonoBehaviour
{
    public GameObject RewardDialog;
    public GameObject packFull;
    public GameObject success;
    public GameObject rewardList;
    public GameObject OpenButton;
    public GameObject CloseButton;

    public UILabel labelButton;
    public UILabel labelNum;

    /// <summary>
    /// Holds the last instance to run Awake and is never cleared here, so callers test it with
    /// Unity's object truth check before use.
    /// </summary>
    private static FirstConsumptionBox mInstance = null;
    public static FirstConsumptionBox instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnEnable()
    {
        RewardDialog.SetActive(false);
        // The data singleton creates itself on demand, so before any server data arrives the panel
        // shows the defaults: status 2 and amount 521.
        SetButton(FirstConsumptionData.instance.GetRewardButtonStatus);
        SetLabelNum(FirstConsumptionData.instance.PayNum.ToString());
    }

    public void SetLabelNum(string testString)
    {
        labelNum.text = testString + GameConfig.GetString("FirstPayCurMoney");
    }

    /// <summary>
    /// State 1 shows OpenButton and any other value shows CloseButton. Only state 2 takes the
    /// DayRewardHave text; every other state takes DayRewardNo, so state 0 shows CloseButton with
    /// the DayRewardNo text.
    /// </summary>
    public void SetButton(int state)
    {
        if (state == 1)
        {
            OpenButton.SetActive(true);
            CloseButton.SetActive(false);
        }
        else
        {
            OpenButton.SetActive(false);
            CloseButton.SetActive(true);
        }

        if (state == 2)
        {
            labelButton.text = GameConfig.GetString("DayRewardHave");
        }
        else
        {
            labelButton.text = GameConfig.GetString("DayRewardNo");
        }
    }

    /// <summary>
    /// Passing false hides the whole dialog and leaves the three sub-views as they were. An unknown
    /// type also leaves them unchanged.
    /// </summary>
    public void SetDialog(bool flag, FirstConsumptionType type)
    {
        RewardDialog.SetActive(flag);
        if (flag)
        {
            switch (type)
            {
                case FirstConsumptionType.packFull:
                    packFull.SetActive(true);
                    rewardList.SetActive(false);
                    success.SetActive(false);
                    break;
                case FirstConsumptionType.rewardList:
                    packFull.SetActive(false);
                    rewardList.SetActive(true);
                    success.SetActive(false);
                    break;
                case FirstConsumptionType.success:
                    packFull.SetActive(false);
                    rewardList.SetActive(false);
                    success.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }
}
