/*
 * Runs the login-screen action chosen by its inspector-set type, mostly by forwarding to the
 * login, server-selector, settings, ladder and app-server singletons. Every click first clears
 * LoginSDKButton.isReturnAccountServer. Register and pay only show a no-function notice.
 * JPN_NOTICE has no click action and instead turns off its parent's UIAnchor when enabled.
 */
using UnityEngine;

public class LoginButtonLogin : MonoBehaviour {
	public enum BUTTON_TYPE{
        ACCOUNTLOGIN = 0,//PC
		NEWGAME,
		BACKTOLOGIN,
		SHOWSETTINGS,
		CONFRIMSETTINGS,
		SHOWLADDER,
		HIDELADDER,
		REGISTER,
        WEBLOGIN,//WEB
        TESTYYYLOGIN,//WEBTEST
        PAY,
		BUTTON_LOAD_CANCEL,
		CHANGEACCOUNT,
		ENTERGAMESERVER,
        USERCENTER,
		SERVERITEMUP,
		SERVERITEMDOWN,
		RETRYUPDATER,
        RULE_AGREE,
        RULE_DISAGREE,
        RULE_CHECK,
        SOGOU_SWITCH,
        JPN_NOTICE,
	}
	public BUTTON_TYPE m_type;

    /// <summary>
    /// Disabling the parent UIAnchor stops it from repositioning the notice; the check runs again
    /// on every enable.
    /// </summary>
    void OnEnable()
    {
        if ( m_type == BUTTON_TYPE.JPN_NOTICE )
        {
            if (transform.parent != null)
            {
                UIAnchor uiAnchor = transform.parent.GetComponent<UIAnchor>();
                if (uiAnchor != null)
                {
                    uiAnchor.enabled = false;
                }
            }
        }
    }
    
	void OnClick()
	{
        // Cleared before the switch, so it is false after any click on this component, whatever
        // the type.
        LoginSDKButton.isReturnAccountServer = false;
		switch(m_type)
		{
            case BUTTON_TYPE.ACCOUNTLOGIN://PC
                GameLoginRoot.Instance.PCLogin();
                break;
			case BUTTON_TYPE.NEWGAME:
				MultiplayManager.Instance.InitRoomInfo();
				break;
			case BUTTON_TYPE.BACKTOLOGIN:
				// Switches the UI back to account input before dropping the server connection.
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_INPUTACCOUNT);
				Game.Instance.Disconnect();
				break;
			case BUTTON_TYPE.SHOWSETTINGS:
				GameUISettings.Instance.SetShow(true);
				break;
			case BUTTON_TYPE.CONFRIMSETTINGS:
				GameUISettings.Instance.SetShow(false);
				break;
			case BUTTON_TYPE.SHOWLADDER:
				GameUILadder.Instance.SetShow(true);
				break;
			case BUTTON_TYPE.HIDELADDER:
				GameUILadder.Instance.SetShow(false);
				break;
			// Registration is not offered here; the button only shows the localized no-function
			// notice.
			case BUTTON_TYPE.REGISTER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
				break;
            case BUTTON_TYPE.WEBLOGIN://WEB
                GameUILogin.Instance.WebLogin();
                break;
            case BUTTON_TYPE.USERCENTER:
                AppServerController.Instance.UserCenter();
                break;
            case BUTTON_TYPE.TESTYYYLOGIN://WEBTEST
                // This test type writes a fixed client version, SDK name and user id into Game and
                // sends nothing.
                Game.Instance.yyy_clientver = 0;
                Game.Instance.yyy_clientsdk = "PC";
                Game.Instance.yyy_uid = 12345678;
                break;
            case BUTTON_TYPE.PAY:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                break;
			case BUTTON_TYPE.BUTTON_LOAD_CANCEL:
				GameLoginRoot.Instance.ButtonCancel();
				break;
			case BUTTON_TYPE.CHANGEACCOUNT:
				GameLoginRoot.Instance.ReturnAccountLogin();
				break;
			case BUTTON_TYPE.ENTERGAMESERVER:
				GameUIServerSelector.Instance.EnterServer();
				break;
			// These move the server list back or forward by one page.
			case BUTTON_TYPE.SERVERITEMUP:
				GameUIServerSelector.Instance.PrevPageOfItemList();
				break;
			case BUTTON_TYPE.SERVERITEMDOWN:
				GameUIServerSelector.Instance.NextPageOfItemList();
				break;
			case BUTTON_TYPE.RETRYUPDATER:
                AppServerController.Instance.RunUpdater();
				break;
            case BUTTON_TYPE.RULE_AGREE:
                GameUILogin.Instance.RuleAgree();
                break;
            case BUTTON_TYPE.RULE_DISAGREE:
                GameUILogin.Instance.RuleDisagree();
                break;
            case BUTTON_TYPE.RULE_CHECK:
                GameUILogin.Instance.RuleCheck();
                break;
            case BUTTON_TYPE.SOGOU_SWITCH:
                AppServerController.Instance.switchAccount();
                break;
            // No click behaviour; this type matters only in OnEnable.
            case BUTTON_TYPE.JPN_NOTICE:
                break;
            default:
                break;
		}
	}
}
