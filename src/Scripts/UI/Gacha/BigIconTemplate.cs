/*
 * Shows one big-prize icon on the gacha screen and opens its details on click. IconNum is a
 * 1-based index into the copper, silver or gold big-prize list, chosen by GameUIGaQia's current
 * ChooseType. Zero or less hides the icon. The item found is wrapped as kItem, which OnClick hands
 * to the detail view.
 */
using UnityEngine;

public class BigIconTemplate : MonoBehaviour
{
    public UISprite quality;
    public UISprite Icon;
    public UILabel Num;
    public int IconNum;

    public InvGameItem kItem
    {
        get;
        set;
    }

    void OnEnable()
    {
        SetDate();
    }
    public  void SetDate()
    {
        if (IconNum > 0)
        {
            SetIcon(IconNum);
        }
        else
        {
            quality.enabled = false;
            Icon.enabled = false;
            Num.enabled = false;
        }
    }
    void SetIcon(int index)
    {
        // For example, IconNum 3 with Silver selected reads GetSilverList()[2]. If no choice type
        // matches, this fresh object is used as is.
        GaqiaBigManagerBase data = new GaqiaBigManagerBase() ;

        if (GameUIGaQia.Instance.ChooseType== GameUIGaQia.Gaqia_Choose.Copper)
        {
             data = GameConfig.Instance.GaqiabigDB.GetCopperList()[index - 1];
        }
        else if (GameUIGaQia.Instance.ChooseType == GameUIGaQia.Gaqia_Choose.Silver)
        {
             data = GameConfig.Instance.GaqiabigDB.GetSilverList()[index - 1];
        }
        else if (GameUIGaQia.Instance.ChooseType == GameUIGaQia.Gaqia_Choose.Gold)
        {
             data = GameConfig.Instance.GaqiabigDB.GetGoldList()[index - 1];
        }

        if (data!=null)
        {
            ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID( data.UID);
            kItem = InvGameItem.createNewItem( item.uid, 0, false);
            Icon.atlas = item.iconAtlas;
            // Widgets are shown only when the item has an atlas; otherwise they keep their
            // previous state. The count label is always left empty.
            if (Icon.atlas != null)
            {
                Icon.spriteName = item.iconName;
                Icon.MakePixelPerfect();

                quality.color = Tools.GetColorByQuality(item.quality);
                Num.text = string.Empty;

                quality.enabled = true;
                Icon.enabled = true;
                Num.enabled = true;
            }
        }
    }

    void OnClick()
    {
        if (kItem != null)
        {
            GameUIGaQia.Instance.Show_FormDetailInfo();
            GameUIGaQia.Instance.boUIEquipProperty.ShowItemDetails(kItem, true);
        }
    }
  
}
