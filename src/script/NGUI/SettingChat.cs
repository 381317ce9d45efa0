/*
 * Lets other code show or hide the chat settings panel through a static call, which does nothing
 * while no SettingChat exists.
 */
using UnityEngine;

public class SettingChat : MonoBehaviour
{
	// 聊天设置面板
	public GameObject m_settingPanel;

	private static SettingChat m_Instance = null;

	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	public static void setSettingChatActive(bool bActive)
	{
		if (m_Instance == null)
		{
			return;
		}
		m_Instance.m_settingPanel.SetActive(bActive);
	}
}
