/*
 * Dispatches gacha-screen button clicks by Btntype to GameUIGaQia or the main menu. The
 * close-begin and close-gacha buttons both return the main menu to the public-zone status. Closing
 * the result panel switches the gacha UI back to its main panel. The choose buttons call the
 * copper, silver or gold choice, the searching buttons call SearchingOne, SearchingTen or
 * SearchingFifty, and btnPrev and btnDown page the item list.
 */
using UnityEngine;

public class ButtonGaqia : MonoBehaviour
{
    public enum BtnGaqia
    {
        none,
        closeBeginPanel,
        chooseCopper,
        chooseSilver,
        chooseGold,
        closeResultPanel,
        closeGaqiaPanel,
        searchingOne,
        searchingTen,
        searchingFifty,
        btnPrev,
        btnDown,
    }

    public BtnGaqia Btntype;

    void Start()
    {
    }

    void OnClick()
    {
        switch (Btntype)
        {
            case BtnGaqia.closeBeginPanel:
            case BtnGaqia.closeGaqiaPanel:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                break;

            case BtnGaqia.chooseCopper:
                GameUIGaQia.Instance.ChooseCopper();
                break;

            case BtnGaqia.chooseSilver:
                GameUIGaQia.Instance.ChooseSilver();
                break;

            case BtnGaqia.chooseGold:
                GameUIGaQia.Instance.ChooseGold();
                break;

            case BtnGaqia.closeResultPanel:
                GameUIGaQia.Instance.SetStatus(GameUIGaQia.GaqiaPanelType.gaqia_panel);
                break;

            case BtnGaqia.searchingOne:
                GameUIGaQia.Instance.SearchingOne();
                break;

            case BtnGaqia.searchingTen:
                GameUIGaQia.Instance.SearchingTen();
                break;

            case BtnGaqia.searchingFifty:
                GameUIGaQia.Instance.SearchingFifty();
                break;

            case BtnGaqia.btnPrev:
                GameUIGaQia.Instance.PrevPageOfItemList();
                break;

            case BtnGaqia.btnDown:
                GameUIGaQia.Instance.NextPageOfItemList();
                break;
            
            // A button left at the default none shows a message box, so a missing type shows up
            // when clicked.
            case BtnGaqia.none:
                GameUIMessageBox.DoMessageOKBox("Gaqia Button didn't get a type!", null);
                break;

            default: break;
        }
    }
}
