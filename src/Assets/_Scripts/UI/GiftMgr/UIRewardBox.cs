/*
 * Shows the online reward's remaining time and text from UIRewardBoxData. It redraws on Start,
 * when it is shown, and on each UPDATE_ONLINEREWARD_SLOT event. It asks the server for the reward
 * only when the backpack has room and AwardTime is zero or less.
 */
using UnityEngine;

// The online-reward box of the welfare hub: shows what UIRewardBoxData holds (op 162 keys 1-3)
// and takes the reward (op 162 key AWARD_OP_CODE.OP_CLIENT_REQUIRE_ONLINE_AWARD).
public class UIRewardBox : MonoBehaviour
{
    private static UIRewardBox mInstance = null;
    public static UIRewardBox instance
    {
        get { return mInstance; }
    }

    public GameObject rewardBox;
    public UILabel timeLabel;
    public UILabel infoLabel;
    public UILabel fullLabel;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so a destroyed box gets no more events.
        MultiplayManager.Instance.onMPEvent += MPEventFunction;
        Refresh();
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= MPEventFunction;
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void MPEventFunction(MPEventArgs args)
    {
        if (args.Type == MPETypes.UPDATE_ONLINEREWARD_SLOT)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        if (timeLabel != null)
        {
            int time = UIRewardBoxData.instance.AwardTime;
            // Minutes are not wrapped into hours: 125 gives "02:05" and 3725 gives "62:05".
            timeLabel.text = string.Format("{0:00}:{1:00}", time / 60, time % 60);
        }
        if (infoLabel != null)
        {
            infoLabel.text = UIRewardBoxData.instance.AwardInfo;
        }
    }

    public void SetRewardBoxActive(bool flag)
    {
        if (rewardBox != null)
        {
            rewardBox.SetActive(flag);
        }
        if (flag)
        {
            Refresh();
        }
    }

    // Tells that the bag has no room for the reward.
    public void CheckFullLabel()
    {
        if (fullLabel == null)
        {
            return;
        }
        // The label's text and visibility both follow the full check; a bag with room clears and
        // hides it.
        bool full = Hero.MyHero.HeroBackpack.IsFull();
        fullLabel.text = full ? GameConfig.GetString("BACKPACK_FULL") : string.Empty;
        fullLabel.enabled = full;
    }

    public void GetRewardGoods()
    {
        // The full bag is checked first and reported in a box. The time check after it returns
        // silently.
        if (Hero.MyHero.HeroBackpack.IsFull())
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
            return;
        }
        if (UIRewardBoxData.instance.AwardTime > 0)
        {
            return;
        }
        System.Collections.Generic.Dictionary<byte, object> data = new System.Collections.Generic.Dictionary<byte, object>();
        // The reward type goes under the online-award op code key of op OP_AWARD.
        data.Add((byte)AWARD_OP_CODE.OP_CLIENT_REQUIRE_ONLINE_AWARD, UIRewardBoxData.instance.AwardType);
        Game.Instance.SendToServer((byte)E_OP_TYPE.OP_AWARD, data, true);
    }
}
