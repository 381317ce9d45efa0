/*
 * Turns clicks on a guild waiting-room button into calls on UIGuildInWaiting, chosen in SetStatus
 * by the button's inspector-set type. OnClick ignores clicks while the button is disabled.
 * SetDisable paints the background, label and lines with disableColor. Awake saves each part's
 * starting color so re-enabling restores it.
 */
using UnityEngine;

/// <summary>
/// 公会组队 按钮组件
/// </summary>
public class GuildWaitBtn : MonoBehaviour
{
	//VARS
	public UISprite m_background;
	public UISprite m_lines;
	public UILabel m_lblText;
	private bool m_bDisable = false;
	public Color disableColor = new Color(0.218f, 0.218f, 0.218f, 1f);
	/// <summary>
	/// Saved in Awake only when the part exists, and SetDisable likewise skips missing parts, so
	/// any of the three may be left unassigned.
	/// </summary>
	private Color m_oldColor;
	private Color m_oldColor2;
	private Color m_oldTextColor;
	
	public enum Btns
	{
		quit = 0,
		help = 1,
		start = 2,
		kick = 3,
		back = 4,
		closehelp = 5,
	}

	public Btns type;
	

	//MONOBEHAVIOUR
	void Awake()
	{
		if (m_background)
		{
			m_oldColor = m_background.color;
		}
		if (m_lblText)
		{
			m_oldTextColor = m_lblText.color;
		}
		if (m_lines != null)
		{
			m_oldColor2 = m_lines.color;
		}
		m_bDisable = false;
	}	

	//METHOD
	/// <summary>
	/// 置灰
	/// </summary>
	/// <param name="bValue"></param>
	public void SetDisable(bool bValue)
	{
		if (m_background != null)
		{
			m_background.color = bValue ? disableColor : m_oldColor;
		}
		if (m_lblText != null)
		{
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		if (m_lines != null)
		{
			m_lines.color = bValue ? disableColor : m_oldColor2;
		}
		m_bDisable = bValue;
	}
	
	// EVENTS
	private void OnClick()
	{
		// if disabled or in cd continue
		if (m_bDisable)
			return;

		SetStatus(type);
	}

	/// <summary>
	/// Also callable directly, which skips the disabled check in OnClick; every Btns value has a
	/// case.
	/// </summary>
	public void SetStatus(Btns temp)
	{
		switch (temp)
		{
			case Btns.quit :
			{
				UIGuildInWaiting.Instance.OnBtnClose();
				break;
			}
			case Btns.help :
			{
				UIGuildInWaiting.Instance.OnBtnHelp();
				break;
			}
			case Btns.closehelp :
			{
				UIGuildInWaiting.Instance.OnBtnCloseHelp();
				break;
			}
			case Btns.start :
			{
				UIGuildInWaiting.Instance.OnBtnStart();
				break;
			}
			case Btns.kick :
			{
				UIGuildInWaiting.Instance.OnBtnKick();
				break;
			}
			case Btns.back :
			{
				UIGuildInWaiting.Instance.OnBtnBack();
				break;
			}
		}
	}
}
