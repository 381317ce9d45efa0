/*
 * A score-screen button that routes clicks by btnType to GameUIScore or GameUITicket. SetDisable
 * greys it out and makes clicks ignored.
 */
using UnityEngine;

public class ScoreButton : MonoBehaviour
{
    public enum ButtonType
    {
        CONFIREMSCORE = 0,
        CONFIREMSURVIVCALSCORE,
        CONFIREMTICKET,
        CLOSETICKET
    }


    public UISprite m_background;
    public UILabel m_lblText;
    public ButtonType btnType;

    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

    Color m_oldColor;
    Color m_oldTextColor;
    bool m_bDisable = false;

    /// <summary>
    /// Record the original colors that SetDisable(false) restores.
    /// </summary>
    void Awake()
    {
        if (m_background)
            m_oldColor = m_background.color;
        if (m_lblText)
            m_oldTextColor = m_lblText.color;
        m_bDisable = false;
    }

    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            // The background and label both take disableColor while disabled; each part is skipped
            // if unassigned.
            m_background.color = bValue ? disableColor : m_oldColor;
        }
        if (m_lblText)
        {
            m_lblText.color = bValue ? disableColor : m_oldTextColor;
        }
        m_bDisable = bValue;
    }

    /// <summary>
    /// Clicks are ignored while disabled.
    /// </summary>
    void OnClick()
    {
        if (m_bDisable)
        {
            return;
        }
        switch (btnType)
        {
            case ButtonType.CONFIREMSCORE:
                GameUIScore.Instance.ConfrimScore();
                break;
            case ButtonType.CONFIREMSURVIVCALSCORE:
                break;
            case ButtonType.CONFIREMTICKET:
                GameUIScore.Instance.ConfrimTicket();
                break;
            case ButtonType.CLOSETICKET:
                GameUITicket.Instance.CloseTicketPanel();
                break;
        }
    }
}
