/*
 * Routes in-room PVP button clicks to the in-room panel by button type. A disabled button is
 * greyed out and its clicks are ignored.
 */
using UnityEngine;

public class PVPInRoomButton : MonoBehaviour {

    public enum E_BUTTON_TYPE
    {
        HELP,
        START,
        CLOSE,
        CHANGETEAM,
        FRIEDN,
		USE_DRUG,
    }

    public E_BUTTON_TYPE mType;
    public UISprite m_background;
    public UILabel m_lblText;

    private bool m_bDisable = false;
    Color m_oldColor;
    Color m_oldTextColor;
    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);

    /// <summary>
    /// The original colours are captured once here, so SetDisable(false) restores these Awake-time
    /// colours and not any colour set later.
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

    /// <summary>
    /// The background and the label are each optional, and a missing one is skipped. The disabled
    /// flag is set either way.
    /// </summary>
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
        // FRIEDN and unmatched types do nothing.
        switch (mType)
        {
            case E_BUTTON_TYPE.HELP:
                GameUIPVPInRoom.Instance.OnBtnHelp();
                break;
            case E_BUTTON_TYPE.START:
                GameUIPVPInRoom.Instance.OnBtnStart();
                break;
            case E_BUTTON_TYPE.CLOSE:
                GameUIPVPInRoom.Instance.OnBtnClose();
                break;
            case E_BUTTON_TYPE.CHANGETEAM:
                GameUIPVPInRoom.Instance.OnBtnChangeTeam();
                break;
            case E_BUTTON_TYPE.FRIEDN:
                break;
            case E_BUTTON_TYPE.USE_DRUG:
				GameUIPVPInRoom.Instance.OnBtnSetDrug();
                break;
            default:
                break;
        }
    }
}
