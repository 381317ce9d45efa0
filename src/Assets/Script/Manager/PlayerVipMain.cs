using System.Collections.Generic;

// Handler of the VIP data operation (op 156): keeps the hero's VIP level and VIP gold,
// sent under the keys the role-info answer (op 247) uses for them.
public class PlayerVipMain
{
    private static PlayerVipMain mInstance = null;

    public static PlayerVipMain Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PlayerVipMain();
            }
            return mInstance;
        }
    }

    public void ProcessVipData(Dictionary<byte, object> dict)
    {
        if (dict.ContainsKey((byte)E_GET_ROLE_INFO.VIP_LEVEL))
        {
            Hero.MyHero.VipLevel = (int)dict[(byte)E_GET_ROLE_INFO.VIP_LEVEL];
        }

        if (dict.ContainsKey((byte)E_GET_ROLE_INFO.ACCOUNT_MONEY))
        {
            Hero.MyHero.VipGold = (int)dict[(byte)E_GET_ROLE_INFO.ACCOUNT_MONEY];
        }
    }
}
