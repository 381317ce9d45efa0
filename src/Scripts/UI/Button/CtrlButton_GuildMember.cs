/*
 * Holds the guild member action buttons and exposes the last awakened instance through a static
 * Instance; DataRowGuildMember calls Show_Button when a member row is first selected. Start hides
 * the kick and post buttons. The exit button is shown only through Show_BtnGuildMemberExit or
 * Show_Button.
 */
using UnityEngine;

public class CtrlButton_GuildMember : MonoBehaviour
{
    public GameObject btnGuildMemberExit;//退出、解散
    public GameObject btnGuildMemberKicked;//踢出
    //任免按钮
    public GameObject btnUpdatePost;


    private static CtrlButton_GuildMember _Instance = null;
    public static CtrlButton_GuildMember Instance
    {
        get
        {
            return CtrlButton_GuildMember._Instance;
        }
    }

    /// <summary>
    /// Instance is null until this Awake runs, and a later instance replaces an earlier one.
    /// </summary>
    void Awake()
    {
        CtrlButton_GuildMember._Instance = this;
    }

    void Start()
    {
        Hide_All();
    }

    /// <summary>
    /// The exit button is not touched here, so it keeps whatever state it already has.
    /// </summary>
    public void Hide_All()
    {
        Hide_BtnGuildMemberKicked();
        Hide_BtnUpdatePost();
    }

    #region 退出
    void Hide_BtnGuildMemberExit()
    {
        if (btnGuildMemberExit != null)
        {
            btnGuildMemberExit.SetActive(false);
        }
    }
    public void Show_BtnGuildMemberExit()
    {
        if (btnGuildMemberExit != null)
        {
            btnGuildMemberExit.SetActive(true);
        }
    }
    #endregion

    #region 踢出
    void Hide_BtnGuildMemberKicked()
    {
        if (btnGuildMemberKicked != null)
        {
            btnGuildMemberKicked.SetActive(false);
        }
    }

    void Show_BtnGuildMemberKicked()
    {
        if (btnGuildMemberKicked != null)
        {
            btnGuildMemberKicked.SetActive(true);
        }
    }
    #endregion

    #region 任免
    void Hide_BtnUpdatePost()
    {
        if (btnUpdatePost != null)
        {
            btnUpdatePost.SetActive(false);
        }
    }
    void Show_BtnUpdatePost()
    {
        if (btnUpdatePost != null)
        {
            btnUpdatePost.SetActive(true);
        }
    }
    #endregion


    /// <summary>
    /// Turns on all three buttons together.
    /// </summary>
    public void Show_Button()
    {
        Show_BtnGuildMemberExit();
        Show_BtnGuildMemberKicked();
        Show_BtnUpdatePost();
    }
}
