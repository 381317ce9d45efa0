/*
 * Forwards a click to the award window according to the show value set on the button. Three values
 * pick the copper, silver or gold box, and the others close the chooser, start the award, close it
 * or collect the result.
 */
using UnityEngine;

public class ButtonAward : MonoBehaviour
{
    public enum ButtonType
    {
        ChooseCopper = 0,
        ChooseSilver,
        ChooseGold,
        ChooseClose,

        AwardClose,
        AwardStart,
        ResultGet,
    }
    public ButtonType show;

    /// <summary>
    /// Each of the seven values maps to exactly one GameUIAward call; ChooseClose hides the window
    /// through SetShow(false), while AwardClose uses its own handler.
    /// </summary>
    public void OnClick()
    {
        switch (show)
        {
            case ButtonType.ChooseCopper:
                GameUIAward.Instance.ButtonChooseBox(GameUIAward.BoxState.Copper);
                break;
            case ButtonType.ChooseSilver:
                GameUIAward.Instance.ButtonChooseBox(GameUIAward.BoxState.Silver);
                break;
            case ButtonType.ChooseGold:
                GameUIAward.Instance.ButtonChooseBox(GameUIAward.BoxState.Gold);
                break;
            case ButtonType.ChooseClose:
                GameUIAward.Instance.SetShow(false);
                break;
            case ButtonType.AwardStart:
                GameUIAward.Instance.ButtonStartAword();
                break;
            case ButtonType.AwardClose:
                GameUIAward.Instance.ButtonAwardClose();
                break;
            case ButtonType.ResultGet:
                GameUIAward.Instance.ButtonResultGet();
                break;
        }
    }
}
