/*
 * Fills the left-hand detail panel of stone combining, which other code reaches through the static
 * Instance set in Awake. setshow(true) renders the item property into the labels: the price in
 * coins or diamonds, the owned count against the three needed, and the name of the upgraded
 * result. It then enables the combine button only when both the price and the count are met.
 * Initialize blanks every label and flag first, so values from a previous item never remain.
 */
using UnityEngine;

public class UIStoneCombineLeftshow : MonoBehaviour 
{
    /// <summary>
    /// Number of copies needed for one combine.
    /// </summary>
    public const int needNum = 3;
    public static UIStoneCombineLeftshow mInstance;
    public static UIStoneCombineLeftshow Instance
    {
        get { return mInstance; }
    }

    public GameObject leftshowpanel;

    public UISprite Icon;
    public UIWidget IconColor;
    public UILabel itemName;
    public UILabel itemNum;
    public UILabel lbl_pricetitle;
    public UILabel lbl_price;
    public UILabel lbl_combineresulttitle;
    public UILabel lbl_combineresult;
    public UILabel lbl_dissatisfy;

    public GameObject Explain;
    public UISprite coins;
    public UISprite diamonds;
    #region just for equipment

    /// <summary>
    /// The item shown when setshow(true) is called; callers set it before showing the panel.
    /// </summary>
    public InvGameItem item
    {
        get;
        set;
    }
    /// <summary>
    /// True when the last price was in coins, false when it was in diamonds.
    /// </summary>
    public bool iscoins
    {
        get;
        set;
    }

    /// <summary>
    /// Whether the hero could afford the last price shown.
    /// </summary>
    public bool enoughtprice
    {
        get;
        set;
    }
    #endregion
    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        // The panel starts hidden and blank.
        setshow(false);       
        Initialize();
    }

    public void setshow(bool b)
    {
        // Data is filled in before the panel is activated, so it never shows stale text.
        if (b)
        {
            setdata(item);
        }
        if (leftshowpanel.activeSelf != b)
        {
            leftshowpanel.SetActive(b);
        }
    }


    public void setdata(InvGameItem Item)
    {
        Initialize();
        bool isenoughtprice = false;
        bool isenoughtitem = false;
        // A null item leaves every label blank and does not change the combine button.
        if (Item != null)
        {
            #region just for equipment

            Icon.atlas = Item.baseItem.iconAtlas;
            Icon.spriteName = Item.baseItem.iconName;
            Icon.MakePixelPerfect();

            IconColor.color = Item != null ? Item.baseItem.iconColor : Color.white;
            if (Item != null)
            {
                IconColor.enabled = true;
            }
            else
            {
                IconColor.enabled = false;
            }

            itemName.text = Item.nameHtml;
            int price = 0;
            // The bool result picks the currency: true checks the price against Gold, and false
            // checks it against VipGold. The price output is used either way, and the check is
            // made against the panel's equipment item, not Item.
            if (InsetStoneCalCulate.GetStoneCombinePrice(UIInsetStonePanel.Instance.kItem_equip,out price))
            {
                if (price > Hero.MyHero.Gold)
                {
                    enoughtprice = false;
                    // The bracketed hex prefixes are NGUI color tags: red marks a shortfall and
                    // yellow marks an affordable price.
                    lbl_price.text = "[ed1c24]" + price.ToString();
                    lbl_dissatisfy.text = "[ed1c24]" + GameConfig.GetString("LBL_UNFULLFILLMONEY");
                }
                else
                {
                    enoughtprice = true;
                    isenoughtprice = true;
                    lbl_price.text = "[f6ff00]" + price.ToString();
                }
                iscoins = true;
                coins.enabled = true;
                diamonds.enabled = false;
            }
            else
            {
                if (price > Hero.MyHero.VipGold)
                {
                    enoughtprice = false;
                    lbl_price.text = "[ed1c24]" + price.ToString();
                    lbl_dissatisfy.text = "[ed1c24]" + GameConfig.GetString("NOT_ENOUGH_DIAMONDS");
                }
                else
                {
                    enoughtprice = true;
                    isenoughtprice = true;
                    lbl_price.text = "[f6ff00]" + price.ToString();
                }
                iscoins = false;
                coins.enabled = false;
                diamonds.enabled = true;
            }
            
            int amount = Hero.MyHero.HeroBackpack.GetItemAmount(Item.baseItem.uid);
            // For example, owning 2 shows a red "2/3" with the chip message, and owning 5 shows
            // "5/3".
            if (amount < needNum)
            {
                itemNum.text = "[ed1c24]" + amount.ToString() + "/" + needNum.ToString();
                // If both money and chips are short, the chip message replaces the money message.
                lbl_dissatisfy.text = "[ed1c24]" + GameConfig.GetString("LBL_UNFULLFILLCHIP");
            }
            else
            {
                isenoughtitem = true;
                itemNum.text = amount.ToString() + "/" + needNum.ToString();
            }
            lbl_pricetitle.text = GameConfig.GetString("LBL_COMBINEPRICE");
            lbl_combineresulttitle.text = GameConfig.GetString("LBL_COMBINERESULT");
            if (InsetStoneCalCulate.GetUplevelItem(Item) != null)
            { 
                lbl_combineresult.text = InsetStoneCalCulate.GetUplevelItem(Item).nameHtml;
            }
            else
            {
                lbl_combineresult.text = string.Empty;
            }
            // Both conditions must hold for the combine button to be enabled; otherwise it is
            // disabled.
            if (isenoughtprice && isenoughtitem)
            {
                UIInsetStonePanel.Instance.Btn_stoneCombine.GetComponent<Btn_InsetStoneTip>().SetDisable(false);
            }
            else
            {
                UIInsetStonePanel.Instance.Btn_stoneCombine.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
            }
            #endregion     

        }
    }

    private void Initialize()
    {
        itemName.text = string.Empty;
        itemNum.text = string.Empty;
        lbl_pricetitle.text = string.Empty;
        lbl_price.text = string.Empty;
        lbl_combineresulttitle.text = string.Empty;
        lbl_combineresult.text = string.Empty;
        lbl_dissatisfy.text = string.Empty;
        coins.enabled = false;
        diamonds.enabled = false;
        iscoins = false;
        enoughtprice = false;
    }
}
