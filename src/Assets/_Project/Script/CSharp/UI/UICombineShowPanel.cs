/*
 * Left-hand detail panel for combining chips into an item. setshow fills the fields from the item
 * property before showing the panel, and setdata writes the icon, the name, the owned and required
 * chip counts, the combine price checked against the hero's currency, and a description of the
 * result. The dissatisfy label carries a warning when chips or money fall short. Awake publishes
 * the component as the static Instance.
 */
using UnityEngine;

public class UICombineShowPanel : MonoBehaviour
{
    public GameObject leftshowpanel;
    public UISprite Icon;
    public UIWidget IconColor;
    public UILabel itemName;
    public UILabel itemNum;
    public UILabel Details;
    public UILabel dissatisfy;
    public GameObject Explain;

    public InvGameItem item { get; set; }

    public static UICombineShowPanel mInstance;

    public static UICombineShowPanel Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        setshow( false );
    }

    public void setshow(bool b)
    {
        if (b)
        {
            setdata( item );
        }

        // Activation is changed only when it differs from the current state.
        if (leftshowpanel.activeSelf != b)
        {
            leftshowpanel.SetActive( b );
        }
    }

    public void setdata(InvGameItem Item)
    {
        if (Item != null)
        {
            Icon.atlas = Item.baseItem.iconAtlas;
            Icon.spriteName = Item.baseItem.iconName;
            Icon.MakePixelPerfect();
            IconColor.color = (Item != null ? Item.baseItem.iconColor : Color.white);

            if (Item != null)
            {
                IconColor.enabled = true;
            }
            else
            {
                IconColor.enabled = false;
            }

            itemName.text = Item.nameHtml;

            // Owned chips are counted in the hero's backpack by the item's base uid, and the
            // required count comes from UIFixCalculate.
            int nChipOwnedAmount = Hero.MyHero.HeroBackpack.GetItemAmount(Item.baseItem.uid) ;
            int nChipNeedAmount = UIFixCalculate.GetNeedChipNum(Item);
            // When chips are short, both the count and the warning get the color tag prefix; for
            // example, owning 3 of 5 shows 3/5 with the tag.
            if (nChipOwnedAmount < nChipNeedAmount)
            {
                itemNum.text = "[ed1c24]" + nChipOwnedAmount.ToString() + "/" + nChipNeedAmount.ToString();
                dissatisfy.text = "[ed1c24]" +  GameConfig.GetString("LBL_UNFULLFILLCHIP") /*"作为合成需要的碎片数量不足"*/;
            }
            else
            {
                itemNum.text = nChipOwnedAmount.ToString() + "/" + nChipNeedAmount.ToString();
                dissatisfy.text = string.Empty;
            }


            Details.text = string.Empty;
            Details.text += GameConfig.GetString("LBL_COMBINEPRICE") + "\n"/*"作为合成所花费代价"*/;
            // Item type 102 is priced in Gold, and types 114 and 115 are priced in VipGold with
            // the diamond label; any other type adds no price line. The money check overwrites
            // dissatisfy, so a chip warning is replaced by the money warning, or cleared when the
            // money suffices.
            if ( Item.GetItemType() == 102 )
            {
                if ( UIFixCalculate.GetEquipChipCombinePrice( Item ) > Hero.MyHero.Gold )
                {
                    Details.text += "[ed1c24]" + UIFixCalculate.GetEquipChipCombinePrice( Item ) + "\n";
                    dissatisfy.text = "[ed1c24]" +  GameConfig.GetString("LBL_UNFULLFILLMONEY");
                }
                else
                {
                    Details.text += "[f6ff00]" + UIFixCalculate.GetEquipChipCombinePrice( Item ) + "G[-]\n";
                    dissatisfy.text = string.Empty;
                }
            }
            else if( Item.GetItemType() == 114 || Item.GetItemType() == 115 )
            {
                if( UIFixCalculate.GetWingChipCombinePrice( Item ) > Hero.MyHero.VipGold )
                {
                    Details.text += "[ed1c24]" + UIFixCalculate.GetWingChipCombinePrice( Item ) + GameConfig.GetString("LBL_DIAMOND") + "\n";
                    dissatisfy.text = "[ed1c24]" +  GameConfig.GetString("LBL_UNFULLFILLMONEY");
                }
                else
                {
                    Details.text += "[f6ff00]" + UIFixCalculate.GetWingChipCombinePrice( Item ) + GameConfig.GetString("LBL_DIAMOND") + "[-]\n";
                    dissatisfy.text = string.Empty;
                }

            }


            // For type 102 the result line shows the equip level and the quality, and for 114 and
            // 115 only the quality, each followed by a localized suffix.
            Details.text += GameConfig.GetString("LBL_COMBINERESULT") + ": \n";
            if (Item.GetItemType() == 102)
            {
                Details.text += "[f6ff00]" + UIFixCalculate.GetCombineEquipLV(Item) ;
                Details.text += UIFixCalculate.GetCombineQuality(Item) ;
                Details.text += GameConfig.GetString("LBL_EQUIP")/*"阶装备"*/;
            }
            else if ( Item.GetItemType() == 114 )
            {
                Details.text += "[f6ff00]" + UIFixCalculate.GetCombineQuality( Item ) + GameConfig.GetString("LBL_WING")/*"阶翅膀"*/;
            }
            else if ( Item.GetItemType() == 115 )
            {
                Details.text += "[f6ff00]" + UIFixCalculate.GetCombineQuality( Item ) + GameConfig.GetString("LBL_FASHION")/*"阶时装"*/;
            }


        }
    }
}
