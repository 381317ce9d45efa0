using UnityEngine;

// The daily sign-in box: its dialog tells the result of a claim (EveryDayReward_OVERTYPE:
// ok, full, buy, seven, fail, noVipGold), one child object a type; the "buy" dialog asks
// to make up a missed day for EveryDayRewardData.ReplacementMoney VIP gold.
public class EveryDayRewardBox : MonoBehaviour
{
    private static EveryDayRewardBox mInstance = null;
    public static EveryDayRewardBox instance
    {
        get { return mInstance; }
    }

    public GameObject dialog;
    public GameObject[] dialogTypes;
    public UILabel dialogLabel;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void setDialogType(int type, EveryDayItem item)
    {
        dialog.SetActive(true);
        if (dialogTypes != null)
        {
            for (int i = 0; i < dialogTypes.Length; i++)
            {
                if (dialogTypes[i] != null)
                {
                    dialogTypes[i].SetActive(i == type);
                }
            }
        }
        if (dialogLabel == null)
        {
            return;
        }
        switch ((EveryDayReward_OVERTYPE)type)
        {
            case EveryDayReward_OVERTYPE.ok:
                dialogLabel.text = (item != null && item.item != null) ? item.item.name + " x" + item.num : GameConfig.GetString("DayRewardHave");
                break;
            case EveryDayReward_OVERTYPE.full:
                dialogLabel.text = GameConfig.GetString("BACKPACK_FULL");
                break;
            case EveryDayReward_OVERTYPE.buy:
                dialogLabel.text = string.Format(GameConfig.GetString("DayRewardNeedMoney"), EveryDayRewardData.instance.ReplacementMoney);
                break;
            case EveryDayReward_OVERTYPE.noVipGold:
                dialogLabel.text = GameConfig.GetString("NOT_ENOUGH_DIAMONDS");
                break;
            default:
                dialogLabel.text = GameConfig.GetString("DayRewardNo");
                break;
        }
    }
}
