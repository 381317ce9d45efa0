/*
 * Keeps the client's copy of the daily sign-in lists and sends the award requests. A lazily
 * created singleton holds three lists: the slot rewards, the slot states and the continuous-login
 * awards. LoadDictionary fills the first two from an award reply, and LoadDailyAward replaces the
 * third. GetItem and GetState read a slot by index and return null or -1 outside their lists.
 * Clear empties every list and resets both counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Daily sign-in data of the award operation (op 162):
//   key 4 (OP_LOGINAWARD_STATE)   "s0,s1,...": state of each slot (EveryDayReward_TYPE)
//   key 5 (OP_LOGINAWARD_INFO)    "itemId,num;itemId,num;...": reward of each slot
//   key 6 (OP_LOGINAWARD_SUCCESS) result of a claim (EveryDayReward_OVERTYPE)
//   key 7 (OP_PATCHAWARD_INFO)    VIP gold a missed day costs to make up
// and the continuous-login award list (key 115 with 118: { n : { 116 itemId, 117 amount } }).
public class EveryDayRewardData
{
    private static EveryDayRewardData mInstance = null;
    public static EveryDayRewardData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EveryDayRewardData();
            }
            return mInstance;
        }
    }

    private List<EveryDayItem> mItems = new List<EveryDayItem>();
    private List<int> mStates = new List<int>();
    private List<InvGameItem> mDailyAward = new List<InvGameItem>();

    /// <summary>
    /// The VIP gold that making up a missed day costs; filled from key 7 and shown in the box's buy
    /// dialog.
    /// </summary>
    public int ReplacementMoney = 0;
    public int IsShowExp = 0;

    public void Clear()
    {
        mItems.Clear();
        mStates.Clear();
        mDailyAward.Clear();
        ReplacementMoney = 0;
        IsShowExp = 0;
    }

    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        foreach (var item in dict)
        {
            // A null value is skipped, so the list it would fill keeps its old contents.
            if (item.Value == null)
            {
                continue;
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_LOGINAWARD_STATE)
            {
                // Each state key replaces the whole list, one entry per comma-separated field.
                mStates.Clear();
                foreach (string s in item.Value.ToString().Split(','))
                {
                    int state = (int)EveryDayReward_TYPE.reward_noget;
                    int.TryParse(s, out state);
                    mStates.Add(state);
                }
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_LOGINAWARD_INFO)
            {
                mItems.Clear();
                // Example: "101,2;205,1" gives two rewards, item 101 x2 and item 205 x1; a field
                // without a comma keeps num at 0.
                foreach (string s in item.Value.ToString().Split(';'))
                {
                    string[] pair = s.Split(',');
                    int id = 0;
                    int num = 0;
                    int.TryParse(pair[0], out id);
                    if (pair.Length > 1)
                    {
                        int.TryParse(pair[1], out num);
                    }
                    EveryDayItem reward = new EveryDayItem();
                    reward.item = GameConfig.Instance.ItemDatabase.FindItemByID(id);
                    reward.num = num;
                    mItems.Add(reward);
                }
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_LOGINAWARD_SUCCESS)
            {
                int result = 0;
                int.TryParse(item.Value.ToString(), out result);
                // The claim result goes straight to the dialog when the box exists; otherwise it
                // is dropped.
                if (EveryDayRewardBox.instance != null)
                {
                    EveryDayRewardBox.instance.setDialogType(result, null);
                }
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_PATCHAWARD_INFO)
            {
                // On an unparsable value, TryParse sets ReplacementMoney to 0.
                int.TryParse(item.Value.ToString(), out ReplacementMoney);
            }
        }
    }

    public EveryDayItem GetItem(int slot)
    {
        if (slot >= 0 && slot < mItems.Count)
        {
            return mItems[slot];
        }
        return null;
    }

    public int GetState(int slot)
    {
        if (slot >= 0 && slot < mStates.Count)
        {
            return mStates[slot];
        }
        return -1;
    }

    // Claims today's reward (slot) or, with -1, makes up a missed day for ReplacementMoney.
    public void SendCmdReward(int slot)
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        // The slot index is the only parameter of the request.
        data.Add((byte)AWARD_OP_CODE.OP_CLIENT_REQUIRE_LOGIN_AWARD, slot);
        Game.Instance.SendToServer((byte)E_OP_TYPE.OP_AWARD, data, true);
    }

    public void RequestDailyAward()
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data.Add((byte)AWARD_OP_CODE.OP_REQUEST_CONTINUOUS_DATA, 0);
        Game.Instance.SendToServer((byte)E_OP_TYPE.OP_AWARD, data, true);
    }

    public void LoadDailyAward(Hashtable data)
    {
        // The list is emptied first, so a null table leaves no awards.
        mDailyAward.Clear();
        if (data == null)
        {
            return;
        }
        List<int> keys = new List<int>();
        foreach (object key in data.Keys)
        {
            keys.Add(System.Convert.ToInt32(key));
        }
        // Hashtable order is not defined, so the keys are sorted to keep the rows ascending: keys
        // 2, 0, 1 become awards in the order 0, 1, 2.
        keys.Sort();
        foreach (int key in keys)
        {
            Hashtable row = (Hashtable)data[key];
            // Both row values are unboxed straight to int, so they must arrive boxed as int.
            int id = (int)row[(byte)AWARD_OP_CODE.DATA_CONTINUOUS_ITEMID];
            ItemBase baseItem = GameConfig.Instance.ItemDatabase.FindItemByID(id);
            // A row is skipped when the database gives no item for its id.
            if (baseItem == null)
            {
                continue;
            }
            InvGameItem award = new InvGameItem(id, baseItem);
            award.CountOfStack = (int)row[(byte)AWARD_OP_CODE.DATA_CONTINUOUS_AMOUNT];
            mDailyAward.Add(award);
        }
    }

    public InvGameItem[] GetDailyAward()
    {
        // Returns a new array, so callers can't change the stored list through it.
        return mDailyAward.ToArray();
    }
}
