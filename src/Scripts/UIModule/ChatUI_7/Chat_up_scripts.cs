/*
 * Click handler that steps backwards through chat entries. Each click asks the chat box to recall
 * entry m_current_index, then decrements it. The index wraps back to getCurrentChatCount() after
 * passing 0, or whenever the chat box flags a refresh.
 */
using UnityEngine;

public class Chat_up_scripts : MonoBehaviour {
	// Use this for initialization
	void Start () {
		m_current_index = GameUIHUDChatBox.Instance.getCurrentChatCount();
	}

	public void OnClick()
	{
		if (GameUIHUDChatBox.Instance.getRefreshChatUp())
		{
			m_current_index = GameUIHUDChatBox.Instance.getCurrentChatCount();
		}
		
		if (m_current_index >= 0)
		{
			GameUIHUDChatBox.Instance.chatUpEvent(m_current_index);
			m_current_index--;
			
			if(m_current_index < 0)
			{
				m_current_index = GameUIHUDChatBox.Instance.getCurrentChatCount();
			}
		}

		GameUIHUDChatBox.Instance.setRefreshChatUp(false);
	}

	private int m_current_index = -1;
}
