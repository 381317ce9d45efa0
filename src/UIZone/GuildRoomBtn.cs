/*
 * Turns clicks on a guild room button into calls on UIGuildCopy. The button's inspector-set type
 * picks the handler in SetStatus, and OnClick forwards there only while the button is enabled.
 * SetDisable greys the label and lines with disableColor and hides the background. Awake saves
 * their starting colors so that re-enabling can restore them.
 */
using UnityEngine;

/// <summary>
/// 公会房间 按钮组件
/// </summary>
public class GuildRoomBtn : MonoBehaviour
{
	//VARS
	public UISprite m_background;
	public UISprite m_lines;
	public UILabel m_lblText;
	private bool m_bDisable = false;
	public Color disableColor = new Color(0.218f, 0.218f, 0.218f, 1f);
	/// <summary>
	/// Starting colors of m_lines and the label, captured in Awake before any SetDisable call
	/// overwrites them.
	/// </summary>
	private Color m_oldColor2;
	private Color m_oldTextColor;
	
	public enum Btns
	{
		quit = 0,
		help = 1,
		create = 2,
		join = 3,
		selectL = 4,
		selectR = 5,
		doCreate = 6,
		back = 7,
		closehelp = 8,
	}
	
	public Btns type;
	
	
	//MONOBEHAVIOUR
	void Awake()
	{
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
			// The background is hidden rather than recolored, which is why Awake saves no color
			// for it.
			m_background.enabled = !bValue;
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
	/// Public, so other code can trigger an action directly; doing so bypasses the m_bDisable check
	/// that OnClick applies.
	/// </summary>
	public void SetStatus(Btns temp)
	{
		switch (temp)
		{
			case Btns.quit :
			{
				UIGuildCopy.Instance.OnBtnClose();
				break;
			}
			case Btns.help :
			{
				UIGuildCopy.Instance.OnBtnHelp();
				break;
			}
			case Btns.closehelp :
			{
				UIGuildCopy.Instance.OnBtnCloseHelp();
				break;
			}
			case Btns.create :
			{
				UIGuildCopy.Instance.OnBtnCreate();
				break;
			}
			case Btns.join :
			{
				UIGuildCopy.Instance.OnBtnJoin();
				break;
			}
			case Btns.selectL :
			{
				UIGuildCopy.Instance.OnBtnCopyL();
				break;
			}
			case Btns.selectR :
			{
				UIGuildCopy.Instance.OnBtnCopyR();
				break;
			}
			case Btns.doCreate :
			{
				UIGuildCopy.Instance.OnBtnDoCreate();
				break;
			}			
			case Btns.back :
			{
				UIGuildCopy.Instance.OnBtnBackFromCreate();
				break;
			}
		}
	}
}
