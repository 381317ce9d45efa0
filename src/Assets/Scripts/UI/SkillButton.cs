/*
 * A paging or try/buy button for the skill panel that forwards clicks to GameUISkill and can be
 * greyed out. Awake records the background and label colours so that SetDisable(false) can restore
 * them.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        NEXTPAGE,    
        PREVPAGE,     
        TRYBUY,       //试用/购买
    }

    public UISprite m_background;

    public UILabel m_lblText;

    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);

    public BUTTON_TYPE mType;

    private bool m_bDisable = false;

    private Color m_oldColor;
    private Color m_oldTextColor;

    void Awake()
    {
        if(m_background)
            m_oldColor = m_background.color;
        if(m_lblText)
            m_oldTextColor = m_lblText.color;
        m_bDisable = false;
    }

    /// <summary>
    /// Disabling swaps both colours to disableColor, which is mid grey by default; re-enabling
    /// restores the colours captured in Awake.
    /// </summary>
    public void SetDisable(bool bValue)
    {
        if(m_background)
            m_background.color = bValue ? disableColor : m_oldColor;
        if(m_lblText)
            m_lblText.color = bValue ? disableColor : m_oldTextColor;
        m_bDisable = bValue;
    }

    public void OnClick()
    {
        // Clicks do nothing while the button is disabled.
        if (m_bDisable == true)
        {
            return;
        }
        switch (mType)
        {
            case BUTTON_TYPE.NEXTPAGE:
                GameUISkill.Instance.NextPage();
                break;
            case BUTTON_TYPE.PREVPAGE:
                GameUISkill.Instance.PrevPage();
                break;
            case BUTTON_TYPE.TRYBUY:
                GameUISkill.Instance.TryBuy();
                break;
            default:
                break;
        }
    }
}
