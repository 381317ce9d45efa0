/*
 * Shows one wash stone's icon, owned count against one needed, and the identify price. Awake
 * registers the instance and resets the toggle and coin mode; setData redraws the labels, and
 * OnActivate flips stone use before redrawing.
 */
using UnityEngine;

public class WashStoneTip : MonoBehaviour
{
    public static WashStoneTip mInstance;

    //Icon
    public UISprite Icon;
    //数量
    public UILabel Num;
    //鉴定需要的钱
    public UILabel Price;

    public static WashStoneTip Instace
    {
        get { return mInstance; }
    }

    void Awake()
    {
        // Each Awake overwrites the static, so Instace returns the last awakened panel.
        mInstance = this;
        ischecked = false;
        // Static flag shared with WashCalculate; true makes setData quote the price in money.
        WashCalculate.iscoins = true;
    }
	public InvGameItem tItem
	{
		get;
		set;
	}
    const int EIT_WashSTONE = 480002;
    public bool ischecked
    {
        get;
        set;
    }

    public void setData()
    {
        //白银鉴定石
        ItemBase it = GameConfig.Instance.ItemDatabase.FindItemByID(EIT_WashSTONE);

        InvGameItem wItem = new InvGameItem(InvGameItem.GetItemUID(), it);

        //图标

        Icon.atlas = wItem.baseItem.iconAtlas;
        Icon.spriteName = wItem.baseItem.iconName;
        Icon.MakePixelPerfect();
        //数量
        Num.text = Hero.MyHero.HeroBackpack.GetItemAmount(wItem.baseItem.uid).ToString() + "/1";
        //扣除费用
        if (ischecked&&Hero.MyHero.HeroBackpack.GetItemAmount(wItem.baseItem.uid)>=1)
        {
            Price.text = GameConfig.GetString("LBL_IDENTIFYRESULT") + " [c81919]0[-]";
        }
        else if (UIEnhancePanel.Instance.kItem != null)
        {
            string washPrice = WashCalculate.GetWashyPrice(UIEnhancePanel.Instance.kItem).ToString();
            if (WashCalculate.iscoins == true)
            {
                Price.text = GameConfig.GetString("LBL_IDENTIFYRESULT") + washPrice + GameConfig.GetString("LBL_MONEY");
            }
            else
            {
                Price.text = GameConfig.GetString("LBL_IDENTIFYRESULT") + washPrice + GameConfig.GetString("LBL_DIAMOND");
            }
        }
    }

    /// <summary>
    /// 消耗鉴定石按钮
    /// </summary>
    void OnActivate()
    {
        // Flip first so setData prices the new state.
        ischecked = !ischecked;
        setData();
    }
}
