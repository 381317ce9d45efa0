/*
 * Shows a guild's base information on one tab and records who is viewing it. Most labels are
 * hidden from the Inspector and are found at runtime by BindingUI, which matches each child
 * GOInfo's ID to a label field. ShowBaseInfo then writes a GuildInfo into whichever labels are set
 * and skips null ones, so calling it before BindingUI leaves those labels blank. ShowBaseInfo also
 * stores the guild ID in currentGuildID, which the skill and application forms read when they
 * build requests, and it passes the viewer's role ID and post to GuildMain.
 */
using UnityEngine;
using System.Xml.Serialization;

public class FormGuildBaseInfo_TabA : MonoBehaviour
{
    public UILabel txtName;
    [HideInInspector]
    public UILabel txtGrade;
    [HideInInspector]
    public UILabel txtGuildPoints;
    [HideInInspector]
    public UILabel txtMemberCount;
    [HideInInspector]
    public UILabel txtPost;
    [HideInInspector]
    public UILabel txtReputation;

    [HideInInspector]
    public UILabel txtContribution;
    [HideInInspector]
    public UILabel txtNextContribution;

    public UILabel txtLeaveMessage;

    public UISprite holyIcon;
    public UILabel holyName;
    public UILabel holyLevel;
    public UILabel holyEffect;

    [HideInInspector]
    public int currentGuildID = 0;
    public Form_EventDataTable_Start form_EventDataTable_Start;

    /// <summary>
    /// Singleton slot filled in Awake. Instance is null until this component wakes, and a later
    /// instance overwrites an earlier one.
    /// </summary>
    private static FormGuildBaseInfo_TabA _Instance = null;
    public static FormGuildBaseInfo_TabA Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }
    /// <summary>
    /// 绑定UI(因UI操作过多，使用此方法绑定较方便)
    /// </summary>
    public void BindingUI()
    {
        if (transform != null)
        {
            // The search includes this object itself, and with the default overload only active
            // objects are found. If two GOInfo share an ID, the one met later wins. A GOInfo
            // without a UILabel sets its field to null.
            GOInfo[] goList = transform.GetComponentsInChildren<GOInfo>();
            foreach (GOInfo rGOInfo in goList)
            {
                if (rGOInfo.ID == Enum_UI_BaseInfo.Level)
                {
                    txtGrade = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.GuildPoints)
                {
                    txtGuildPoints = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.MemberCount)
                {
                    txtMemberCount = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.Post)
                {
                    txtPost = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.Reputation)
                {
                    txtReputation = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.Contribution)
                {
                    txtContribution = rGOInfo.transform.GetComponent<UILabel>();
                }
                else if (rGOInfo.ID == Enum_UI_BaseInfo.NextContribution)
                {
                    txtNextContribution = rGOInfo.transform.GetComponent<UILabel>();
                }
            }
        }
    }
    public void ShowBaseInfo(GuildInfo info)
    {
        currentGuildID = info.ID;

        if (txtContribution != null)
        {
            txtContribution.text = info.Contribution.ToString();
        }
        if (txtGrade != null)
        {
            txtGrade.text = info.Grade.ToString();
        }
        if (txtGuildPoints != null)
        {
            // Shows progress toward the next guild level, so 340 points of 500 displays as
            // "340/500".
            txtGuildPoints.text = info.GuildPoints.ToString() + "/" + info.GuildPointsLevel.ToString();
        }
        if (txtMemberCount != null)
        {

            txtMemberCount.text = info.MemberCount.ToString() + "/" + info.MaxMember.ToString();
        }
        if (txtName != null)
        {
            txtName.text = info.Name;
        }
        if (txtNextContribution != null)
        {
            txtNextContribution.text = info.NextContribution.ToString();
        }
        int iPost = 0;
        // A non-numeric post leaves iPost at 0. The label still uses the raw string, while
        // GuildMain gets the parsed number.
        int.TryParse(info.Post, out iPost);
        if (txtPost != null)
        {
            txtPost.text = FormCommonDatas.Instance.GetDisplayText_Post(info.Post);
        }
        if (txtReputation != null)
        {
            txtReputation.text = info.PrestigeText;
        }
        if (txtLeaveMessage != null)
        {
            txtLeaveMessage.text = info.LeaveMessage;
        }
        // Runs whatever labels are bound, so the viewer's role and post are updated on every call.
        GuildMain.Instance.LoginPlayerRoleID = info.LoginPlayerRoleID;
        GuildMain.Instance.LoginPlayerPost = iPost;

        if (holyName != null)
        {
            holyName.text = info.HolyName;
        }
        if (holyIcon != null)
        {
            holyIcon.spriteName = FormCommonDatas.Instance.GetHolyIconSpriteName(info.HolyID);
        }
        if (holyLevel != null)
        {
            holyLevel.text = info.HolyLevel.ToString();
        }
        if (holyEffect != null)
        {
            holyEffect.text = info.HolyEffect;
        }

        // The event table is refreshed only after all base info has been written.
        if (form_EventDataTable_Start != null)
        {
            form_EventDataTable_Start.ShowGridView();
        }
    }
}
