/*
 * Sends a click on an exchange panel button to the action chosen by mType, mostly calls on
 * GameUIExchange.Instance; the close button switches the main menu to the public zone status.
 */
using UnityEngine;

public class ExchangeItemButton : MonoBehaviour 
{
    public int nSort;

    public enum BUTTON_TYPE
    {
        SELECTSORT,
        SHOWDUMMY,
        SHOWATTRIBUTES,
        BUYITEM,
        CLOSEEXCHANGE,
        NEXTPAGE,
        PREVPAGE,
    }
    public BUTTON_TYPE mType = BUTTON_TYPE.SELECTSORT;

    void OnClick()
    {
        switch (mType)
        {
            case BUTTON_TYPE.SELECTSORT:
                // The page is reset first so that SelectSort works out the page buttons for page
                // 0.
                GameUIExchange.Instance.m_curPageForShown = 0;
                GameUIExchange.Instance.SelectSort(nSort);
                break;
            case BUTTON_TYPE.SHOWDUMMY:
                GameUIExchange.Instance.ShowDummy();
                break;
            case BUTTON_TYPE.SHOWATTRIBUTES:
                GameUIExchange.Instance.ShowAttributes();
                break;
            case BUTTON_TYPE.CLOSEEXCHANGE:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                break;
            case BUTTON_TYPE.BUYITEM:
                // Stackable items ask for a quantity, starting at 1, and go through
                // ConfirmBuyItem2; other items go straight to the single-item confirm.
                if (GameUIExchange.Instance.m_viewItem != null && GameUIExchange.Instance.m_viewItem.IsStackable())
                {
                    GameUIMessageBox.DoInputBox(GameConfig.GetString("LBL_BUYNUM"), HandlerMsgBox, GameConfig.GetString("UICONFIRM"), "1", INPUT_TYPE.OnlyNumber, 5);
                }
                else if (GameUIExchange.Instance.m_viewItem != null)
                {
                    GameUIExchange.Instance.ConfirmBuyItem();
                }
                break;
            case BUTTON_TYPE.NEXTPAGE:
                GameUIExchange.Instance.NextPageOfShown();
                break;
            case BUTTON_TYPE.PREVPAGE:
                GameUIExchange.Instance.PrevPageOfShown();
                break;
            default:
                break;
        }
    }

    private bool HandlerMsgBox(bool b, string amount)
    {
        // Cancel, an empty entry or exactly "0" ends without buying.
        if (!b || amount == string.Empty || amount == "0")
        {
            return true;
        }
        int n = 0;
        int.TryParse(amount, out n);
        // A failed parse leaves 0, a negative entry becomes positive, and anything above 99999 is
        // capped, so 123456 becomes 99999.
        n = Mathf.Abs(n);
        if (n > 99999)
        {
            n = 99999;
            amount = "99999";
        }
        // Stored before the call because the later confirm callback reads this static value.
        GameUIExchange.amount = n;
        GameUIExchange.Instance.ConfirmBuyItem2(n);
        return true;
    }
}
