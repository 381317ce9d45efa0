/*
 * One row of the guild member list. Start caches each label's inspector color. SetValue fills the
 * labels from a GuildMemberInfo and paints them with the cached color when PlayerOnLine is 1, or
 * with ColorOffline otherwise; it also stores the IDs that FormBaseInfo_TabB works with after
 * selection. ClearValue empties the labels, hides the profession icon and disables the collider.
 * The first click on a row selects it and shows the member buttons, and a click on an already
 * selected row asks for the member's details.
 */
using UnityEngine;

public class DataRowGuildMember : MonoBehaviour
{
    public UISprite iconProfession;
    public UILabel txtContribution;
    public UILabel txtGrade;
    public UILabel txtLastLogin;
    public UILabel txtPlayerName;
    public UILabel txtPost;
    public UILabel txtProfession;
    public UILabel txtReputation;
    public Transform selectedBG;
    public BoxCollider boxCollider;

    [HideInInspector]
    public int ID;
    [HideInInspector]
    public int PostID;
    [HideInInspector]
    public int PlayerRoleID;
    [HideInInspector]
    public int Profession;

    /// <summary>
    /// Filled by Start; until Start has run they hold the default Color, so a row filled earlier
    /// would be painted with that.
    /// </summary>
    private Color m_ColorContribution;
    private Color m_ColorGrade;
    private Color m_ColorLastLogin;
    private Color m_ColorPlayerName;
    private Color m_ColorPost;
    private Color m_ColorReputation;
    /// <summary>
    /// Color for the text labels of members whose PlayerOnLine is anything other than 1.
    /// </summary>
    public Color ColorOffline = Color.gray;

    public void Start()
    {
        if (txtContribution != null)
        {
            m_ColorContribution = txtContribution.color;
        }
        if (txtGrade != null)
        {
            m_ColorGrade = txtGrade.color;
        }
        if (txtLastLogin != null)
        {
            m_ColorLastLogin = txtLastLogin.color;
        }
        if (txtPlayerName != null)
        {
            m_ColorPlayerName = txtPlayerName.color;
        }
        if (txtPost != null)
        {
            m_ColorPost = txtPost.color;
        }
        if (txtReputation != null)
        {
            m_ColorReputation = txtReputation.color;
        }
    }

    public void On_SelectedRow(GameObject go)
    {
        if (selectedBG != null)
        {
            // An already highlighted row means this is a second click, which sends the detail
            // request. Otherwise other rows are cleared, this row becomes currentRow and the
            // member buttons are shown.
            if (selectedBG.gameObject.activeSelf == true)
            {
                //tell server the player role id for get more infomation
                FormBaseInfo_TabB.Instance.SendCmdGetGuildMemberDetailInfo();
            }
            else
            {
                FormBaseInfo_TabB.Instance.CleanSelectedStyle();
                selectedBG.gameObject.SetActive(true);
                FormBaseInfo_TabB.Instance.currentRow = this;
                CtrlButton_GuildMember.Instance.Show_Button();
            }
        }
    }


    public void SetValue(GuildMemberInfo info)
    {
        ID = info.ID;

        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }
        #region 贡献
        if (txtContribution != null)
        {
            txtContribution.text = info.Contribution;
            if (info.PlayerOnLine == 1)
            {
                txtContribution.color = m_ColorContribution;
            }
            else
            {
                txtContribution.color = ColorOffline;
            }
        }
        #endregion

        #region 等级
        if (txtGrade != null)
        {
            txtGrade.text = info.Grade;
            if (info.PlayerOnLine == 1)
            {
                txtGrade.color = m_ColorGrade;
            }
            else
            {
                txtGrade.color = ColorOffline;
            }
        }
        #endregion

        #region 最后登录时间
        if (txtLastLogin != null)
        {
            // Online members show the localized ONLINE text, and offline ones show LastLogin
            // reduced to yyyy-MM-dd. With an empty LastLogin the label keeps its previous text.
            if (info.PlayerOnLine == 1)
            {
                txtLastLogin.text = GameConfig.GetString("ONLINE");
            }
            else if (info.LastLogin != string.Empty)
            {
                System.DateTime mDateTime = System.DateTime.Parse(info.LastLogin);
                string sTime = mDateTime.ToString("yyyy-MM-dd");
                txtLastLogin.text = sTime;
            }
            if (info.PlayerOnLine == 1)
            {
                txtLastLogin.color = m_ColorLastLogin;
            }
            else
            {
                txtLastLogin.color = ColorOffline;
            }
        }
        #endregion

        #region 玩家名字
        if (txtPlayerName != null)
        {
            txtPlayerName.text = info.PlayerName;
            if (info.PlayerOnLine == 1)
            {
                txtPlayerName.color = m_ColorPlayerName;
            }
            else
            {
                txtPlayerName.color = ColorOffline;
            }
        }
        #endregion

        #region 职位
        if (txtPost != null)
        {
            txtPost.text = FormCommonDatas.Instance.GetDisplayText_Post(info.Post);
            if (info.PlayerOnLine == 1)
            {
                txtPost.color = m_ColorPost;
            }
            else
            {
                txtPost.color = ColorOffline;
            }
        }
        #endregion

        #region 职业
        // A non-numeric profession parses to 0 and still gets a sprite lookup.
        int profession = 0;
        int.TryParse(info.Profession, out profession);

        Profession = profession;

        if (iconProfession != null)
        {
            iconProfession.gameObject.SetActive(true);
            iconProfession.spriteName = FormCommonDatas.Instance.GetProfessionSpriteName(profession);
        }
        if (txtProfession != null)
        {
        }
        #endregion

        #region 声望
        if (txtReputation != null)
        {
            int reputation = 0;
            int.TryParse(info.Reputation, out reputation);
            // The stored reputation is zero-based while the text keys start at 1, so reputation 0,
            // or unparsable text, looks up ID_Guild_Prestige_1.
            txtReputation.text = GameConfig.GetString("ID_Guild_Prestige_" + (reputation + 1).ToString());
            if (info.PlayerOnLine == 1)
            {
                txtReputation.color = m_ColorReputation;
            }
            else
            {
                txtReputation.color = ColorOffline;
            }
        }
        #endregion

        // PostID stays 0 if Post is not numeric, while the post label above shows the display text
        // for the raw string.
        int.TryParse(info.Post, out PostID);
        PlayerRoleID = info.PlayerRoleID;
    }

    /// <summary>
    /// Resets text, icon and collider only; colors, stored IDs and the selection highlight are
    /// kept.
    /// </summary>
    public void ClearValue()
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
        if (txtContribution != null)
        {
            txtContribution.text = string.Empty;
        }
        if (txtGrade != null)
        {
            txtGrade.text = string.Empty;
        }
        if (txtLastLogin != null)
        {
            txtLastLogin.text = string.Empty;
        }
        if (txtPlayerName != null)
        {
            txtPlayerName.text = string.Empty;
        }
        if (txtPost != null)
        {
            txtPost.text = string.Empty;
        }
        if (iconProfession != null)
        {
            iconProfession.gameObject.SetActive(false);
        }
        if (txtProfession != null)
        {
            txtProfession.text = string.Empty;
        }
        if (txtReputation != null)
        {
            txtReputation.text = string.Empty;
        }
    }
}
