/*
 * Click handler for the welfare-screen buttons, where the type set in the inspector picks the
 * action. Some cases switch the main menu state. Others toggle GameUIGetFuli panels: offline-exp
 * and activeness open the detail panel with only their own sub-panel shown and hide the normal
 * panel, while the online case opens the reward box instead. close_return shows GameUIGetFuli
 * again and hides the reward box.
 */
using UnityEngine;

public class UIGetFuli : MonoBehaviour
{
    public ToBeAHero type;

    private void OnClick()
    {
        switch (type)
        {
            case ToBeAHero.onlineget:
                UIRewardBox.instance.SetRewardBoxActive(true);
                UIRewardBox.instance.CheckFullLabel();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_OnlineReward, false);
                GameUIGetFuli.Instance.m_normalPanel.SetActive(false);
                break;
            case ToBeAHero.dayonline:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_DAILYAWARD);
                break;
            case ToBeAHero.offlineexp:
                GameUIGetFuli.Instance.m_DetailPanel.SetActive(true);
                GameUIGetFuli.Instance.m_everydayonline.SetActive(false);
                GameUIGetFuli.Instance.m_activeness.SetActive(false);
                GameUIGetFuli.Instance.m_offlineexp.SetActive(true);
                GameUIGetFuli.Instance.m_normalPanel.SetActive(false);
                break;
            case ToBeAHero.activeness:
                GameUIGetFuli.Instance.m_DetailPanel.SetActive(true);
                GameUIGetFuli.Instance.m_everydayonline.SetActive(false);
                GameUIGetFuli.Instance.m_activeness.SetActive(true);
                GameUIGetFuli.Instance.m_offlineexp.SetActive(false);
                GameUIGetFuli.Instance.m_normalPanel.SetActive(false);
                // Only the activeness path refreshes the mission grids when its panel opens.
                DayEventManager.Instance.RefreshMissionGrids();
                break;
            case ToBeAHero.Quit:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                break;
            case ToBeAHero.close_return:
                GameUIGetFuli.Instance.SetShow(true);
                if (UIRewardBox.instance != null)
                {
                    UIRewardBox.instance.SetRewardBoxActive(false);
                }
                break;
            case ToBeAHero.vipgoft:
                // vipgoft first returns the menu to the public-zone state and then shows the
                // panel.
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                UIGoftPanel.instance.SetShow(true);
                break;
        }
    }

    /// <summary>
    /// Unity stores inspector enum fields as their numbers (Quit = 0, onlineget = 1, and so on), so
    /// reordering or inserting members changes what existing objects select.
    /// </summary>
    public enum ToBeAHero
    {
        Quit,
        onlineget,
        dayonline,
        activeness,
        offlineexp,
        close_return,
        vipgoft
    }
}
