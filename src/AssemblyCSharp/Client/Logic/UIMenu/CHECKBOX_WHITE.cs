/*
 * Greys out a checkbox-like widget by tinting its background, lines and label with disableColor,
 * and restores the colors captured in Awake. The widget starts disabled.
 */
using UnityEngine;

public class CHECKBOX_WHITE : MonoBehaviour {
	#region Member Variables
	public UISprite m_background;
	public UISprite m_lines;
	public UILabel m_lblText;
	public Color disableColor = new Color(0.0f, 0.0f, 0.17f, 1.0f);
    private Color m_oldColor;
    private Color m_oldColor2;
    private Color m_oldTextColor;
	#endregion
	void Awake()
	{
        if (m_background)
        {
            m_oldColor = m_background.color;
			if(m_lines)
			{
				m_oldColor2 = m_lines.color;
			}
        }
		if(m_lblText)
		{
			m_oldTextColor = m_lblText.color;
		}
	}
    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            // Passing false restores the colors saved in Awake, so SetDisable must not run before
            // Awake.
            m_background.color = bValue ? disableColor : m_oldColor;
        }
		if(m_lblText)
		{
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		if(m_lines)
		{
			m_lines.color = bValue ? disableColor : m_oldColor2;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Start disables the widget, so it shows greyed until a caller passes false.
		SetDisable (true);
	}
}
