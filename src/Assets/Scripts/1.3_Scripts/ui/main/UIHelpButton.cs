/*
 * The help topic lives in a static field, so SetTeachingHelp works even before any button exists,
 * and a button created later shows that topic when clicked. Only the most recently awakened button
 * is reachable through m_Instance.
 */
using UnityEngine;

/// <summary>
/// 界面上的帮助按钮：打开某个界面时设置当前帮助主题，点击按钮显示该主题的帮助说明；
/// 新手引导中（bShow 为 true）直接显示。
/// </summary>
public class UIHelpButton : MonoBehaviour
{
    public GameObject m_ExplainPanel;   //帮助说明面板
    public UILabel m_lblExplain;        //帮助说明文字

    private static HelpButtonType s_curHelpType = HelpButtonType.help_Close;
    private static UIHelpButton s_instance = null;

    // the help button of the open screen (GameUIMainMenu closes its explain panel)
    public static UIHelpButton m_Instance
    {
        get { return s_instance; }
    }

    public static HelpButtonType CurHelpType
    {
        get { return s_curHelpType; }
    }

    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        // Another button may have awoken since, so clear the reference only if it still points
        // here.
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    public static void SetTeachingHelp(HelpButtonType type, bool bShow)
    {
        s_curHelpType = type;
        if (s_instance == null)
        {
            return;
        }
        if (bShow)
        {
            s_instance.ShowHelp();
        }
        else if (s_instance.m_ExplainPanel != null)
        {
            s_instance.m_ExplainPanel.SetActive(false);
        }
    }

    void OnClick()
    {
        ShowHelp();
    }

    void ShowHelp()
    {
        if (m_ExplainPanel == null)
        {
            return;
        }
        // help_Close means there is no topic, so a click hides the panel instead of showing it.
        if (s_curHelpType == HelpButtonType.help_Close)
        {
            m_ExplainPanel.SetActive(false);
            return;
        }
        if (m_lblExplain != null)
        {
            // Help text is looked up by the enum member's name, so a member X reads the key "X".
            m_lblExplain.text = GameConfig.GetHlepString(s_curHelpType.ToString());
        }
        m_ExplainPanel.SetActive(true);
    }
}
