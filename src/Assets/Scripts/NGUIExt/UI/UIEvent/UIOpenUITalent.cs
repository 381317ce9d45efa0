/*
 * Drives one talent panel button whose action is set by mType. Awake caches the original
 * background and text colors, so SetDisable can tint both with disableColor and later restore
 * them. While the button is disabled, clicks are ignored. Otherwise a click calls the matching
 * GameUITalent action or switches screens.
 */
using UnityEngine;
using Engine;

public class TalentButton : MonoBehaviour
{
    public UISprite m_background = null;
    public UILabel m_lblText = null;
    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    public enum E_TALENTBUTTON_TYPE
    {
        TALENTRESET = 0,
        TALENTADD,
        TALENTFINISH,
        TALENTCLOSE,
        TALENTFORGETTALENT,
    }

    public E_TALENTBUTTON_TYPE mType;

    private bool m_bDisable=false;
    private Color m_oldColor;
    private Color m_oldTextColor;

    private void Awake()
    {
        // Colors are cached only for assigned widgets, and SetDisable also skips unassigned ones,
        // so a missing widget is never touched.
        if (m_background)
            m_oldColor = m_background.color;

        if (m_lblText)
            m_oldTextColor = m_lblText.color;

        m_bDisable = false;
    }

    public void SetDisable(bool bValue)
    {
        if (m_background)
            m_background.color = bValue ? disableColor : m_oldColor;

        if (m_lblText)
            m_lblText.color = bValue ? disableColor : m_oldTextColor;

        m_bDisable = bValue;
    }

    private void OnClick()
    {
        if (m_bDisable)
            return;

        switch (mType)
        {
            case E_TALENTBUTTON_TYPE.TALENTRESET:
                GameUITalent.Instance.Reset();
                break;
            case E_TALENTBUTTON_TYPE.TALENTADD:
                GameUITalent.Instance.AddCurSelect();
                break;
            case E_TALENTBUTTON_TYPE.TALENTFINISH:
                {
                    GameUITalent.Instance.Finish();

                    // Whether a PublicZoneController instance exists decides what follows Finish.
                    // If it exists, the main menu switches to its public zone view; if not, the
                    // HUD switches to its main view.
                    if (PublicZoneController.Instance != null)
                    {
                        //城中
                        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                    }
                    else
                    {
                        //关卡
                        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                    }
                }
                break;
            case E_TALENTBUTTON_TYPE.TALENTCLOSE:
                // Close switches the main menu to its game-start view regardless of where the
                // panel is open.
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
                break;
            case E_TALENTBUTTON_TYPE.TALENTFORGETTALENT:
                GameUITalent.Instance.ForgetTalent();
                break;
            default:
                break;
        }
    }
}
