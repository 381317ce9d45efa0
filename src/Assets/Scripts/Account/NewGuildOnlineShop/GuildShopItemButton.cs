/*
 * Sends clicks on guild-shop controls to the shop singleton according to the button's configured
 * type. Buying a stackable viewed item first opens a number-only input box whose answer comes back
 * through messBox. A non-stackable item is confirmed directly. Nothing happens when no item is
 * being viewed.
 */
using UnityEngine;

public class GuildShopItemButton : MonoBehaviour
{

    public enum BUTTON_TYPE
    {
        SELECTSORT,
        SHOWDUMMY,
        SHOWATTRIBUTES,
        BUYITEM,
        NEXTPAGE,
        PREVPAGE,
    }

    //为按钮赋予类型
    public int nSort;
    public BUTTON_TYPE mType;

    private void OnClick()
    {
        switch (mType)
        {
            case BUTTON_TYPE.SELECTSORT:

                // The page index is reset before the category changes, so the chosen category
                // opens on its first page.
                GuildOnlineShop.Instance.m_curPageForShown = 0;
                GuildOnlineShop.Instance.SelectSort(nSort);
                break;
            case BUTTON_TYPE.SHOWDUMMY:
                GuildOnlineShop.Instance.ShowDummy();
                break;
            case BUTTON_TYPE.SHOWATTRIBUTES:
                GuildOnlineShop.Instance.ShowAttributes();
                break;
            case BUTTON_TYPE.BUYITEM:
                if (GuildOnlineShop.Instance.m_viewItem != null && GuildOnlineShop.Instance.m_viewItem.IsStackable())
                {
                    // The box starts at a quantity of 1 and accepts only numbers; messBox receives
                    // the confirm flag and the typed text.
                    GameUIMessageBox.DoInputBox(GameConfig.GetString("LBL_BUYNUM"), messBox, GameConfig.GetString("UICONFIRM"), "1", INPUT_TYPE.OnlyNumber, 5);
                }
                else if (GuildOnlineShop.Instance.m_viewItem != null)
                {
                    GuildOnlineShop.Instance.ConfirmBuyItem();

                }

                break;
            case BUTTON_TYPE.NEXTPAGE:
                GuildOnlineShop.Instance.NextPageOfShown();
                break;
            case BUTTON_TYPE.PREVPAGE:
                GuildOnlineShop.Instance.PrevPageOfShown();
                break;

        }
    }



    /// <summary>
    /// A cancelled box, empty text or "0" ends without buying. Otherwise the parsed value is made
    /// positive and capped at 99999, then stored in the shop's static amount and passed to the
    /// second-stage confirm; for example "-20" becomes 20 and "250000" becomes 99999.
    /// </summary>
    bool messBox(bool b, string amount)
    {
        if (!b || amount == string.Empty || amount == "0")
        {
            return true;
        }
        int am0;

        int.TryParse(amount, out am0);
        am0 = Mathf.Abs(am0);
        if (am0 > 99999)
        {
            am0 = 99999;
            amount = "99999";
        }
        GuildOnlineShop.amount = am0;
        GuildOnlineShop.Instance.ConfirmBuyItem2(am0);
        return true;
    }
}
