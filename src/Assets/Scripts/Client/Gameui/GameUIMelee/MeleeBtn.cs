/*
 * Clickable button in the melee room interface, whose inspector-set type picks the action. Awake
 * records the background and label colours so SetDisable can grey the button out and later restore
 * them. OnClick ignores clicks while disabled, sends CLOSE, HELP and JOIN to GameUIMelee, and
 * passes VISTE to the MeleeRoomsItem on the parent object.
 */
using UnityEngine;

public class MeleeBtn : MonoBehaviour
{
	public enum E_BUTTON_TYPE
    {
		CLOSE,
		HELP,
		JOIN,
		VISTE,
	}

	public E_BUTTON_TYPE mType;
	public UISprite m_background;
	public UILabel m_lblText;
	private bool m_bDisable;
	/// <summary>
	/// Captured in Awake; if SetDisable(false) runs before Awake, these are still default colours.
	/// </summary>
	private Color m_oldColor;
	private Color m_oldTextColor;
	/// <summary>
	/// The same grey tint is applied to both the background and the text.
	/// </summary>
	public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);
	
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

		m_bDisable = false;
	}

	public void SetDisable(bool bValue)
    {
		if (m_background)
        {
			m_background.color = bValue ? disableColor : m_oldColor;
		}
		if (m_lblText)
        {
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		m_bDisable = bValue;
	}

	public void OnClick()
    {
		if (m_bDisable)
        {
			return;
		}
		switch (mType)
        {
		case E_BUTTON_TYPE.CLOSE:
			GameUIMelee.Instance.OnBtnClose();
			break;
		case E_BUTTON_TYPE.HELP:
			GameUIMelee.Instance.OnBtnHelp();
			break;
		case E_BUTTON_TYPE.JOIN:
			GameUIMelee.Instance.OnBtnJoin();
			break;
		case E_BUTTON_TYPE.VISTE:
			// With no parent, or no MeleeRoomsItem on the parent, a visit click does nothing.
			if (this.transform.parent != null)
            {
				MeleeRoomsItem item = this.transform.parent.gameObject.GetComponent<MeleeRoomsItem>();
                if (item != null)
                {
					item.OnBtnViste();
				}
			}
			break;
		default:
			break;
		}
	}
}
