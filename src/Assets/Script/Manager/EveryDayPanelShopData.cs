using System.Collections.Generic;

// The item offer of the daily panel: what the award operation (op 162) tells about it
// (AWARD_OP_CODE.OP_BUYITEN_INFO, and OP_BUYITEN_SUCESS once bought).
public class EveryDayPanelShopData
{
    public string ShopInfo = string.Empty;
    public bool IsBought = false;

    private static EveryDayPanelShopData mInstance = null;
    public static EveryDayPanelShopData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EveryDayPanelShopData();
            }

            return mInstance;
        }
    }

    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        foreach (var item in dict)
        {
            if (item.Key == (byte)AWARD_OP_CODE.OP_BUYITEN_INFO && item.Value != null)
            {
                ShopInfo = item.Value.ToString();
                IsBought = false;
            }

            if (item.Key == (byte)AWARD_OP_CODE.OP_BUYITEN_SUCESS)
            {
                IsBought = true;
            }
        }
    }
}
