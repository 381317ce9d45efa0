/*
 * Routes a click to the chat settings: the chosen type shows or hides the SettingChat panel, while
 * the save type hides it and then saves through the HUD chat box.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	public enum BUTTONCLICK_TYPE 
	{
		SETTINGCHATSHOW,
		SETTINGCHATOVER,
		SAVESETTINGCHAT,
	}

	public BUTTONCLICK_TYPE m_type;

    void OnClick ()
    {
		switch( m_type )
		{
		case BUTTONCLICK_TYPE.SETTINGCHATSHOW:
			SettingChat.setSettingChatActive( true );
			break;
		case BUTTONCLICK_TYPE.SETTINGCHATOVER:
			SettingChat.setSettingChatActive( false );
			break;
		case BUTTONCLICK_TYPE.SAVESETTINGCHAT:
			SettingChat.setSettingChatActive( false );
			GameUIHUDChatBox.Instance.saveControlChat();
			break;
		default:
			break;
		}
    }
}
