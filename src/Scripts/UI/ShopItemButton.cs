/*
 * Dispatches clicks on shop buttons, by their configured type, to the shop, the main menu or
 * message boxes. Buying a stackable item first asks for a quantity through an input box whose
 * result comes back in messBox. A non-stackable item is bought directly, and nothing happens when
 * no item is in view.
 */
using UnityEngine;

public class ShopItemButton : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        SELECTSORT,    // item分页
        SHOWDUMMY,     //  显示服装
        SHOWATTRIBUTES,//  显示属性
        BUYITEM,       //  购买服装
        TRYDRESS,      //  试穿
        CLOSEBUY,      //  关闭
        CLOSESHOP,     //  关闭
        SHOWSHOP,     //   商城
        NEXTPAGE,     //   下一页
        PREVPAGE,     //   前一页
        YYYPAY,       //   充值
    }

    public int nSort;

    public BUTTON_TYPE mType;

    void OnClick()
    {
        switch (mType)
        {
            case BUTTON_TYPE.SELECTSORT:
                // Resetting the page before SelectSort makes a newly chosen category open on its
                // first page.
                GameUIShop.Instance.m_curPageForShown = 0;
                GameUIShop.Instance.SelectSort(nSort);
                break;
            case BUTTON_TYPE.SHOWDUMMY:
                GameUIShop.Instance.ShowDummy();
                break;
            case BUTTON_TYPE.SHOWATTRIBUTES:
                GameUIShop.Instance.ShowAttributes();
                break;
            case BUTTON_TYPE.TRYDRESS:
                break;
            case BUTTON_TYPE.CLOSEBUY:
                break;
            case BUTTON_TYPE.CLOSESHOP:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
                break;
            case BUTTON_TYPE.SHOWSHOP:
                break;
            case BUTTON_TYPE.BUYITEM:
                if(GameUIShop.Instance.m_viewItem != null && GameUIShop.Instance.m_viewItem.IsStackable())
                { 
                    GameUIMessageBox.DoInputBox(GameConfig.GetString("LBL_BUYNUM"),new GameUIMessageBox.InputBoxResultHandler(messBox),
                                        GameConfig.GetString("UICONFIRM"), "1", INPUT_TYPE.OnlyNumber, 5);
                }
                else if(GameUIShop.Instance.m_viewItem != null)
                {
                    GameUIShop.Instance.ConfirmBuyItem();
                }
                break;
            case BUTTON_TYPE.NEXTPAGE:
                GameUIShop.Instance.NextPageOfShown();
                break;
            case BUTTON_TYPE.PREVPAGE:
                GameUIShop.Instance.PrevPageOfShown();
                break;
            case BUTTON_TYPE.YYYPAY:
                // Payment runs only when a public zone controller exists; otherwise a notice is
                // shown.
                if (PublicZoneController.Instance != null)
                {
                    GameUIShop.Instance.YYYPay();
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ONLYPUBLICCANPAY"), null);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns true on every path. Cancel, an empty entry or "0" buys nothing. Any other text is
    /// parsed, made positive and capped, so "-12" buys 12 and "250000" buys 99999. Text that fails
    /// to parse becomes 0 and is still passed on.
    /// </summary>
    private bool messBox(bool b, string amount)
    {
        if (!b || amount == string.Empty || amount == "0")
        {
            return true;
        }
        int t;
        int.TryParse(amount, out t);
        t = Mathf.Abs(t);
        if (t > 99999)
        {
            t = 99999;
            amount = "99999";
        }
        // The count is stored in the static GameUIShop.amount as well as passed to
        // ConfirmBuyItem2.
        GameUIShop.amount = t;
        GameUIShop.Instance.ConfirmBuyItem2(t);

        return true;
    }

}
