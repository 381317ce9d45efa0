/*
 * Copies the online-reward box fields from an award dictionary into this singleton, then raises an
 * UPDATE_ONLINEREWARD_SLOT event through MultiplayManager. Fields persist between calls, so a key
 * missing from a later dictionary keeps its earlier value.
 */
using System.Collections.Generic;

// The online-reward box: what the award operation (op 162) tells about it
// (AWARD_OP_CODE.OP_ONLINEAWARD_TYPE, _TIME and _INFO).
public class UIRewardBoxData
{
    public int AwardType = 0;
    public int AwardTime = 0;
    public string AwardInfo = string.Empty;

    private static UIRewardBoxData mInstance = null;
    public static UIRewardBoxData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UIRewardBoxData();
            }

            return mInstance;
        }
    }

    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        foreach (var item in dict)
        {
            if (item.Value == null)
            {
                continue;
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_ONLINEAWARD_TYPE)
            {
                // TryParse writes 0 when the text does not parse, so "abc" resets AwardType to 0
                // instead of keeping the old value.
                int.TryParse(item.Value.ToString(), out AwardType);
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_ONLINEAWARD_TIME)
            {
                int.TryParse(item.Value.ToString(), out AwardTime);
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_ONLINEAWARD_INFO)
            {
                AwardInfo = item.Value.ToString();
            }
        }

        // Raised after every load, even when no award key was present.
        MultiplayManager.Instance.AddNewEvent(MPETypes.UPDATE_ONLINEREWARD_SLOT);
    }
}
