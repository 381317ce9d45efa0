/*
 * Handles clicks on forge-screen buttons, each configured with one E_BTNTYPE. Disabling a button
 * greys its sprite and label and makes clicks do nothing. Of the listed types, only SHOWFORGEPANEL
 * and SHOWENHANCEPANEL react, by opening an OK message box with the UI_NOFUNCTION text.
 */
using UnityEngine;

public class ForgeButton : MonoBehaviour
{
    public enum E_BTNTYPE
    {
        FORGE1,
        FORGE2,
        ENHANCE,
        HIDEFORGE,
        SHOWDUMMY,
        SHOWATTR,
        SHOWFORGEPANEL,
        SHOWENHANCEPANEL,
        SHOWREPAIRPANEL,
        FORGE,
        REPAIR,
        REPAIRALL,
    }

    public UISprite m_background;
    public UILabel m_lblText;
    public E_BTNTYPE mType;
    private bool m_bDisable;
    /// <summary>
    /// These colours are captured in Awake. Re-enabling restores them, so any colour changes made
    /// to the widgets after Awake are overwritten.
    /// </summary>
    private Color m_oldColor;
    private Color m_oldTextColor;
    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    void Awake()
    {
        if (m_background) m_oldColor = m_background.color;
        if (m_lblText) m_oldTextColor = m_lblText.color;
        m_bDisable = false;
    }

    /// <summary>
    /// Both widgets use the same disableColor. The flag is stored even when neither widget is
    /// assigned, so clicks are still blocked.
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

    void OnClick()
    {
        if (m_bDisable)
        {
            return;
        }

        switch (mType)
        {
            case E_BTNTYPE.FORGE1:
                break;

            case E_BTNTYPE.FORGE2:
                break;

            case E_BTNTYPE.HIDEFORGE:
                break;

            case E_BTNTYPE.SHOWFORGEPANEL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                break;

            case E_BTNTYPE.SHOWENHANCEPANEL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                break;

            case E_BTNTYPE.SHOWREPAIRPANEL:
                break;

            case E_BTNTYPE.ENHANCE:
                break;

            case E_BTNTYPE.FORGE:
                break;

            case E_BTNTYPE.REPAIR:
                break;

            case E_BTNTYPE.REPAIRALL:
                break;

            default:
                break;
        }
    }
}
