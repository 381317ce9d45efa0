/*
 * Button that can be greyed out. Awake remembers the original background and text colors,
 * SetDisable swaps them for disableColor or restores them, and OnClick raises onClickHandler only
 * while the button is enabled.
 */
using UnityEngine;

public class UIButtonEvent : MonoBehaviour
{
    public delegate void OnClickHandler();

    public UISprite m_background;

    public UILabel m_lblText;

    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);

    private bool m_bDisable;

    private Color m_oldColor;

    private Color m_oldTextColor;

    public event OnClickHandler onClickHandler;

    /// <summary>
    /// The original colors must be captured here, before any SetDisable call, because re-enabling
    /// restores these saved values.
    /// </summary>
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

        if (onClickHandler != null)
        {
            onClickHandler();
        }
    }
}
