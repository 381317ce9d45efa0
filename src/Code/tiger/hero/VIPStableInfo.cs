// The VIP recharge amount shown to the player; reset with the hero's data.
public class VIPStableInfo
{
    private static VIPStableInfo mInstance = null;
    public static VIPStableInfo Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new VIPStableInfo();
            }
            return mInstance;
        }
    }

    public int ShowMoney;
}
