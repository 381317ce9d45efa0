/*
 * Dispatches clicks on the New Year event's buttons. Each button carries this component with a
 * type chosen in the inspector. OnClick routes that type to one of three panels: the tab
 * controller UIYearAction, the activity panel UIYearPanelAction or the exchange panel
 * UIYearPanelExchange. It reaches them through their static Instance properties, so a button only
 * works while its target panel has registered itself.
 */
using UnityEngine;
using Engine.Utility;

public class Btn_YearAction : MonoBehaviour
{
    public enum Btn_type
    {
        Quit,
        TabAction,TabExchange,
        BuyTimes,
        Start,
        ShowAward,
        CloseAward,
        Exchange_Pre,
        Exchange_Next,
        DoExchange,
    }

    /// <summary>
    /// Defaults to Quit, so a button whose type is never set in the inspector closes the event
    /// window.
    /// </summary>
    public Btn_type mytype = Btn_type.Quit;

    void OnClick()
    {
        switch (mytype)
        {
            // Quit picks the menu to return to: with a live PublicZoneController the main menu
            // goes back to its public-zone status, otherwise the HUD returns to the main HUD.
            case Btn_type.Quit:
                {
                    if (PublicZoneController.Instance != null)
                    {
                        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                    }
                    else
                    {
                        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                    }
                }
                break;

            case Btn_type.TabAction:
                {
                    UIYearAction.Instance.OnClickTab(E_YearPanel.E_ActionPanel);

                }
                break;
            case Btn_type.TabExchange:
                {
                    UIYearAction.Instance.OnClickTab(E_YearPanel.E_ExchangePanel);
                }
                break;

                case Btn_type.BuyTimes:
                {
                    UIYearPanelAction.Instance.OnBuyTimes();
                }break;

                case Btn_type.Start:
                {
                    UIYearPanelAction.Instance.OnStart();
                }break;

                case Btn_type.ShowAward:
                {
                    UIYearPanelAction.Instance.OnShowAward();
                }break;
                case Btn_type.CloseAward:
                {
                    UIYearPanelAction.Instance.OnCloseAward();
                }break;

                case Btn_type.Exchange_Pre:
                {
                    UIYearPanelExchange.Instance.OnBtnPre();                
                }break;

                case Btn_type.Exchange_Next:
                {
                    UIYearPanelExchange.Instance.OnBtnNext();
                }break;

            
            case Btn_type.DoExchange:
                {
                    UIYearPanelExchange.Instance.OnBtnExchange();
                }
                break;

        }
    }
}
