/*
 * Closes the item-award window on click. If the hero still holds award items, a message box asks
 * first, and confirming clears those items before closing.
 */
using UnityEngine;

public class AwardItemButton : MonoBehaviour
{
    public enum ButtonType
    {
        CONFIRMAWARD,
    };

    public ButtonType btnType;

    public void OnClick()
    {
        CheckAwardIsInBackpage();
    }

    private void CheckAwardIsInBackpage()
    {
        if (Hero.MyHero.GetAwardItemCount() > 0)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("LBL_AWARDFULL"), new GameUIMessageBox.MsgBoxResultHandler(GiveUpCheck), false);
        }
        else
        {
            GameUIItemAward.Instance.OnClose();
            GameUIItemAward.Instance.SetShow(false);
        }
    }

    /// <summary>
    /// Only a true answer discards the items and closes the window; the method returns true either
    /// way.
    /// </summary>
    private bool GiveUpCheck(bool b)
    {
        if (b == true)
        {
            Hero.MyHero.ClearAwardItem();
            GameUIItemAward.Instance.SetShow(false);
            GameUIItemAward.Instance.OnClose();
        }
        return true;
    }
}
