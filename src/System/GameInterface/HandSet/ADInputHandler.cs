/*
 * Turns the Android back key, which Unity reports as KeyCode.Escape, into a back action that
 * depends on which screen singleton exists. In the HUD it fires a back-to-main-menu button, in the
 * zone screen a back-to-character button, and on the E_LOGIN_YYY login state it asks before
 * quitting. The button components are added to this object on first use and reused on later
 * presses.
 */
using UnityEngine;

public class ADInputHandler : MonoBehaviour
{
    private HUDButton m_hudButton;
    private MainMenuButton m_mainButton;

    // Use this for initialization
    void Start()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            // Destroy(this) removes only this component, not its GameObject, and Unity carries it
            // out at the end of the frame, so the rest of Start still runs.
            Destroy(this);
        }
        if (AppServerController.Instance == null)
        {
        }
    }

    static GameUIMessageBox.MsgBoxResultHandler dn;
    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android
            && Input.GetKeyDown(KeyCode.Escape))
        {
            bool bChangeYYYLogin = false;
            if (GameUIHUD.Instance != null)
            {
                // On map 401 the back action is refused with a red system message shown for 2
                // seconds, and the early return also skips the SDK exit check below.
                if (Hero.MyHero.SceneMapId == 401)
                {
                    GameUITextLog.Instance.PushTextShow(GameConfig.GetString("UI_NOFUNCTION"), GameUITextLog.SYSTEM_RED, 2f);
                    return;
                }
                if (m_hudButton == null)
                {
                    m_hudButton = gameObject.AddComponent(typeof(HUDButton)) as HUDButton;
                }
                m_hudButton.btnType = HUDButton.HUDButtonType.BACKTOMAINMENU;
                m_hudButton.OnClick();
            }
            else if (GameUIZone.Instance != null)
            {
                if (m_mainButton == null)
                {
                    m_mainButton = gameObject.AddComponent(typeof(MainMenuButton)) as MainMenuButton;
                }
                m_mainButton.mType = MainMenuButton.E_MPBUTTON_TYPE.BACKTOCHARACTER;
                m_mainButton.OnClick();
            }
            else if (GameLoginRoot.Instance != null && GameLoginRoot.Instance.m_curStatus == GameLoginRoot.E_STATUS.E_LOGIN_YYY)
            {
                bChangeYYYLogin = true;
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("QUITAPP"), delegate(bool bYes)
                {
                    if (bYes)
                    {
                        Game.Instance.GameAppExit();
                    }
                    return true;
                }, false);
            }
            // With SDK id "91" any other back press exits the app, even after the HUD or zone
            // action above has run; the login case is excluded because it already asked the
            // player.
            if (Game.Instance.yyy_clientsdk == "91" && !bChangeYYYLogin)
            {
                Game.Instance.GameAppExit();
            }
        }
    }
}
