/*
 * Shows or hides a menu button based on its type and the client SDK string, and changes the look
 * of the community button. On click it sends each type to its own action: an AppServerController
 * call, the Kakao panel, or a message box.
 */
using UnityEngine;

public class SDKButton : MonoBehaviour {
	
	public enum E_TYPE
	{
		E_FORUM,
		E_COMMUNITY,
		E_APP,
		E_Service,
	}
	
	public UISprite m_background;
	public UILabel m_label;
	
	public E_TYPE m_type;
	
	// Use this for initialization
	void Start ()
	{
		// App and Service buttons are always shown and keep the sprite and label they were set up
		// with.
		if (m_type == E_TYPE.E_APP || m_type == E_TYPE.E_Service)
		{
			this.gameObject.SetActive(true);
			
			return;
		}

		//在这改动按钮
		if (Game.Instance.yyy_clientsdk == "UMI" && m_type == E_TYPE.E_COMMUNITY)
		{
			m_background.spriteName = "sdkUMI";
			m_label.text = GameConfig.GetString("LBL_USERCENTER");
		}
		else if (Game.Instance.yyy_clientsdk == "YYW" && m_type == E_TYPE.E_COMMUNITY)
		{
			m_background.spriteName = "sdkYYW";
			m_label.text = GameConfig.GetString("LBL_USERCENTER");
		}
		else if (Game.Instance.yyy_clientsdk == "PP" && m_type == E_TYPE.E_COMMUNITY)
        {
			m_background.spriteName = "sdkpp";
			m_label.text = GameConfig.GetString("LBL_USERCENTER");
        }		
		else if (Game.Instance.yyy_clientsdk == "KoKakao" && m_type == E_TYPE.E_COMMUNITY)
        {
			m_background.spriteName = "sdkKakao";
			m_label.text = GameConfig.GetString("LBL_USERCENTER");
        }	
		else if (Game.Instance.yyy_clientsdk == "KuaiYong" && m_type == E_TYPE.E_COMMUNITY && !AppServerController.Instance.userIsOlder())
        {
			m_background.spriteName = "sdkYYW";
			m_label.text = GameConfig.GetString("LBL_USERCENTER");
        }
		else
		{	
			// Every other type and SDK pair is hidden, and that includes every E_FORUM button.
			this.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		if (m_type == E_TYPE.E_COMMUNITY)
		{
			// A community click with an SDK value that matches none of these branches does
			// nothing.
			if (Game.Instance.yyy_clientsdk == "91")
			{
				AppServerController.Instance.Community();
			}
			else if (Game.Instance.yyy_clientsdk == "UMI" || Game.Instance.yyy_clientsdk == "YYW" || Game.Instance.yyy_clientsdk == "PP")
			{
				AppServerController.Instance.UserCenter();
			}
			else if (Game.Instance.yyy_clientsdk == "KoKakao")
			{
				GameUIKakao.Instance.SetShow(true);
			}
			else if (Game.Instance.yyy_clientsdk == "Sogou")
			{
				AppServerController.Instance.switchAccount();
			}
			else if (Game.Instance.yyy_clientsdk == "KuaiYong")
			{
				AppServerController.Instance.setting();
			}
			
		}
		else if (m_type == E_TYPE.E_APP)
		{
			// Both message boxes pass a null callback, so OK only closes them.
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"),null);
		}
		else if (m_type == E_TYPE.E_Service)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SB_SERVERICE"),null);
		}
	}
}
