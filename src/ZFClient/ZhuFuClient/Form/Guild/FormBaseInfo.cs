/*
 * Runs the guild information window: a main form with six tab panels and several pop-up sub-forms,
 * all turned on and off with SetActive on GameObjects assigned in the Inspector. Each tab handler
 * follows one pattern. HideAllTab closes every panel and sub-form, then the chosen panel opens,
 * and most tabs then send a page-1 request through GuildlMsgHandler. The static Instance, set in
 * Awake, is how FormBaseInfoTabCtrl, FormBaseInfo_TabB and other scripts reach this window.
 * GetGuildInfo turns a code-keyed server reply into a TableValue_Guild, and ShowGuildInfo opens
 * the window on its base-info tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormBaseInfo : MonoBehaviour {
    /// <summary>
    /// private instance
    /// </summary>
    private static FormBaseInfo _Instance = null;
    //目前单位实例
    /// <summary>
    /// static instance
    /// </summary>
    public static FormBaseInfo Instance
    {
        get { return _Instance; }
    }
    ///<summary>
    ///主窗体
    ///</summary>
    public GameObject mainForm;
    ///<summary>
    ///标签1
    ///</summary>
    public GameObject tab_1;
    ///<summary>
    ///标签2
    ///</summary>
    public GameObject tab_2;
    ///<summary>
    ///标签2详细信息
    ///</summary>
    public GameObject tab_2_detail;
    ///<summary>
    ///标签3
    ///</summary>
    public GameObject tab_3;
    ///<summary>
    ///标签4
    ///</summary>
    public GameObject tab_4;

    /// <summary>
    /// 公会商店
    /// </summary>
    public GameObject tab_5;

    /// <summary>
    /// 操作标签
    /// </summary>
    public GameObject tab_6;

    /// <summary>
    /// Panel with a Form_EventDataTable somewhere in its children; Refresh_form_Event reads it
    /// without a null check, so it must be assigned before that is called.
    /// </summary>
    public GameObject form_event_list;

    /// <summary>
    /// 投票输入提示
    /// </summary>
    public GameObject formTextBoxMultiline;

    /// <summary>
    /// Sub-form panels; every Show/Hide helper null-checks its field, so an unassigned panel is
    /// skipped without error.
    /// </summary>
    public GameObject formHandleApplication;
    public GameObject formUpdatePost;
    public GameObject formPostDict;
    public GameObject panelButtonGuildMember;
    public GameObject form_holyContribution;
    public GameObject form_SkillContribution;

    /// <summary>
    /// Pending application row that the accept and reject commands act on; other code sets it, and
    /// it must be non-null before SendCmdApplicationYes or SendCmdApplicationFail runs.
    /// </summary>
    [HideInInspector]
    public DataRowWaitApply currentDataRowWaitApply;

    void Awake()
    {
        // Registers the singleton in Awake so that Start methods of other scene objects can
        // already reach it.
        _Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The window starts with every tab and sub-form closed and the main form hidden; it opens
        // only through SetShow(true), for example from ShowGuildInfo. HideAllTab calls
        // CtrlButton_GuildMember.Instance, so that singleton must be set before this Start runs.
        HideAllTab();
        SetShow(false);
    }

    public void Show_form_event_list()
    {
        if (form_event_list != null)
        {
            // The panel is activated before ShowGridView so the table component is live, and then
            // event page 1 is requested from the server.
            form_event_list.SetActive(true);
            Form_EventDataTable fe = form_event_list.GetComponentInChildren<Form_EventDataTable>();
            if (fe != null)
            {
                fe.ShowGridView(1);
            }
            GuildlMsgHandler.Instance.RequestGuild_Event_List(1);
        }
    }

    public void Refresh_form_Event()
    {
        Form_EventDataTable fe = form_event_list.GetComponentInChildren<Form_EventDataTable>();
        if (fe != null)
        {
            fe.ShowGridView(1);
        }
    }

    public void Hide_form_event_list()
    {
        if (form_event_list != null)
        {
            form_event_list.SetActive(false);
        }
    }
    public Form_SkillContribution Show_form_SkillContribution()
    {
        // Returns the component so the caller can fill it; returns null when the field is
        // unassigned.
        Form_SkillContribution fc = null;
        if (form_SkillContribution != null)
        {
            form_SkillContribution.SetActive(true);
            fc = form_SkillContribution.GetComponent<Form_SkillContribution>();
        }
        return fc;
    }
    public void Hide_form_SkillContribution()
    {
        if (form_SkillContribution != null)
        {
            form_SkillContribution.SetActive(false);
        }
    }
    public void Hide_FormBaseInfoAll()
    {
        // Hides the member button bar along with mainForm; the tab panels keep whatever state they
        // had.
        Hide_PanelButtonGuildMember();
        if (mainForm != null)
        {
            mainForm.SetActive(false);
        }
    }
    public void Hide_FormHolyContribution()
    {
        if (form_holyContribution != null)
        {
            form_holyContribution.SetActive(false);
        }
    }
    public void Show_FormHolyContribution(GuildHolyInfo info)
    {
        if (form_holyContribution != null)
        {
            // Does nothing if the panel is unassigned; if the panel has no Form_HolyContribution
            // it still opens, but without data.
            form_holyContribution.SetActive(true);
            Form_HolyContribution fc = form_holyContribution.GetComponent<Form_HolyContribution>();
            if (fc != null)
            {
                fc.SetValue(info);
            }
        }
    }

    public void Hide_panel_GuildShop()
    {
        if (tab_5 != null)
        {
            // Hiding tab_5 here also closes the GuildOnlineShop window. Hide_GuildShop hides only
            // the panel and leaves that window as it is.
            tab_5.SetActive(false);

            // 关闭公会商店窗体
            GuildOnlineShop.Instance.SetShow(false);
        }
    }

    public void Show_panel_GuildShop()
    {
        if (tab_5 != null)
        {
            // Shows only the panel; GuildShop_Click opens the GuildOnlineShop window separately,
            // after this call.
            tab_5.SetActive(true);
        }
    }

    	/// <summary>
	/// 控制公会按钮的显示与隐藏
	/// </summary>
	void Hide_PanelButtonGuildMember()
	{
        if (panelButtonGuildMember != null)
        {
            panelButtonGuildMember.SetActive(false);
        }
	}
	
	public void Show_PanelButtonGuildMember()
	{
        if (panelButtonGuildMember != null)
        {
            panelButtonGuildMember.SetActive(true);
        }
	}

    /// <summary>
    /// 显示公会信息主窗体
    /// </summary>
    /// <param name="bShow"></param>
    public void SetShow(bool bShow)
    {
        if (mainForm != null)
        {
            mainForm.SetActive(bShow);
        }
    }

    #region 删除公会 第一步
    /// <summary>
    /// 删除公会 第一步
    /// </summary>
    public void DeleteGuild()
    {
        // The confirmation text is a GameConfig format string with the guild name filled in, read
        // from the base-info tab's name label. DeleteGuild_Click runs when the box is answered.
        string msg = GameConfig.GetString("ID_Guild_Message_DeleteGuildConfirm_1");
        string guildName = FormGuildBaseInfo_TabA.Instance.txtName.text;
        msg = string.Format(msg, guildName);
        GameUIMessageBox.DoMessageBox(msg,DeleteGuild_Click);
    }
    #endregion

    #region 删除公会 第二步 确认是否删除
    /// <summary>
    /// 删除公会 第二步 确认是否删除
    /// </summary>
    /// <param name="b"></param>
    /// <returns></returns>
    bool DeleteGuild_Click(bool b)
    {
        // Only a Yes answer leads to the second confirmation; a No ends the flow with nothing
        // sent.
        if (b)
        {
            string msg = GameConfig.GetString("ID_Guild_Message_DeleteGuildConfirm_2");
            GameUIMessageBox.DoMessageBox(msg, DeleteGuild_Reconfirmed_Click);
        }
        return false;
    }
    #endregion

    #region 删除公会 第三步 进入无公会状态 并发送删除公会指令二次确认
    /// <summary>
    /// 删除公会 第三步 进入无公会状态 并发送删除公会指令二次确认
    /// </summary>
    /// <param name="b"></param>
    /// <returns></returns>
    bool DeleteGuild_Reconfirmed_Click(bool b)
    {
        if (b)
        {
            // The main menu switches to the public-zone state before the dissolution request goes
            // out, and this switch does not depend on the server's reply.
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
            GuildlMsgHandler.Instance.RequestGuild_Dissolution();
        }
        return true;
    }
    #endregion

    #region 响应删除公会
    /// <summary>
    /// 响应删除公会
    /// </summary>
    /// <param name="info"></param>
    public void DeleteGuildSuccess(MessageEventInfo info)
    { }
    #endregion   

    #region  显示公会信息窗体标签切换
    /// <summary>
    /// 公会信息
    /// </summary>
    public void BaseInfo_Click()
    {
        // Clears the guild-info teaching help flag, then resets the tabs and shows tab 1, which
        // rebinds its UI every time.
        UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Info, false);
        HideAllTab();
        Show_BaseInfo();
    }

    /// <summary>
    /// 公会成员
    /// </summary>
    public void GuildMember_Click()
    {
        // HideAllTab also hides the member button bar, so the bar is shown again after tab 2
        // opens. Member page 1 is requested and the pager is reset to page 1, so the grid and the
        // pager agree.
        HideAllTab();
        Show_GuildMember();
        Show_PanelButtonGuildMember();
        CtrlButton_GuildMember.Instance.Show_BtnGuildMemberExit();
        GuildlMsgHandler.Instance.RequestGuild_Member_List(1);
        FormBaseInfo_TabB.Instance.InitDefaultData();
        CtrlButton_GuildMember.Instance.Hide_All();
    }

    /// <summary>
    /// 隐藏所有标签
    /// </summary>
    public void HideAllTab()
    {
        // Closes every tab panel and every sub-form, so each *_Click handler can call this first
        // and then open exactly one. Hide_GuildShop and Hide_panel_GuildShop both hide tab_5, but
        // only the latter also closes GuildOnlineShop. A new panel must be added here, or it will
        // stay open when the user switches tabs.
        Hide_BaseInfo();
        Hide_GuildMember();
        Hide_GuildMemberDetail();
        Hide_PanelButtonGuildMember();
        Hide_GuildHoly();
        Hide_GuildSkill();
        Hide_GuildShop();
        Hide_ManageOperation();
        
        Hide_FormHandleApplication();
        
        Hide_FormTextBoxMultiline();
        Hide_FormUpdatePost();
        // 关闭公会商店界面
        Hide_panel_GuildShop();
		
		CtrlButton_GuildMember.Instance.Hide_All();
        
        Hide_FormHolyContribution();
        Hide_form_SkillContribution();

        Hide_form_event_list();
    }

    /// <summary>
    /// 公会圣物 Show/Hide
    /// </summary>
    public void GuildHoly_Click()
    {
        HideAllTab();
        Show_GuildHoly();
        // Looks up the config entry for the current holy level and for the next one; for example,
        // HolyLevel 3 reads levels 3 and 4. The current entry must exist, because detail is used
        // without a check.
        GuildHolyInfo detail = GuildHolyDetailConfigDB.Instance.GetInfo(GuildlMsgHandler.Instance.GuildInfo.HolyID, GuildlMsgHandler.Instance.GuildInfo.HolyLevel);
        GuildHolyInfo nextInfo = GuildHolyDetailConfigDB.Instance.GetInfo(GuildlMsgHandler.Instance.GuildInfo.HolyID, GuildlMsgHandler.Instance.GuildInfo.HolyLevel+1);
        // At the top level there is no next entry, so the next-level effect, the required guild
        // level and the cost keep the values from the current entry.
        if(nextInfo!=null)
        {
            detail.NextLevelEffect = nextInfo.EffectText;
            detail.UpgradeNeedGuildLevel = nextInfo.UpgradeNeedGuildLevel;
            detail.CurrencyValue = nextInfo.CurrencyValue;
        }
        // The guild grade and the holy value collected so far come from the live guild info, not
        // from the config table.
        detail.CurrentGuildLevel = GuildlMsgHandler.Instance.GuildInfo.Grade.ToString();
        detail.CurrentCompleted = GuildlMsgHandler.Instance.GuildInfo.HolyValue;
        FormBaseInfo_Tab_Holy.Instance.SetValue(detail);
    }

    /// <summary>
    /// 公会商店 Show/Hide
    /// </summary>
    public void GuildShop_Click()
    {
        HideAllTab();
        // Shows tab_5 first and then the shop window; Hide_panel_GuildShop reverses both steps.
        Show_panel_GuildShop();

        // 显示公会商店窗体
        GuildOnlineShop.Instance.SetShow(true);
    }

    /// <summary>
    /// 公会技能
    /// </summary>
    public void GuildSkill_Click()
    {
        HideAllTab();
        // Show_GuildSkill also requests page 1 of the skill list.
        Show_GuildSkill();
    }

    public void Show_FormPostDict()
 	{
        if (formPostDict != null)
        {
            formPostDict.SetActive(true);
        }
 	}
   
    public void Hide_FormPostDict()
    {
        if (formPostDict != null)
        {
            formPostDict.SetActive(false);
        }
    }

    public void Show_FormUpdatePost()
    {
        if (formUpdatePost != null)
        {
            formUpdatePost.SetActive(true);
            
        }
    }

    public void Show_FormUpdatePost_InitData(DataRowGuildMember dr)
    {
        if (formUpdatePost != null)
        {
            // Fills the post editor from the given member row without activating it;
            // FormBaseInfo_TabB calls Show_FormUpdatePost just before this.
            FormUpdatePost fm = formUpdatePost.GetComponent<FormUpdatePost>();
            if (fm != null)
            {
                fm.SetValue(dr);
            }
        }
    }

    public void Hide_FormUpdatePost()
    {
        if (formUpdatePost != null)
        {
            // Closing the post editor also clears the member grid's selection, so a later kick or
            // post change asks the user to pick a row again.
            formUpdatePost.SetActive(false);
            FormBaseInfo_TabB.Instance.ClearSelectedRow();
        }
    }
    /// <summary>
    /// 显示公会圣物窗体标签
    /// </summary>
    void Show_GuildHoly()
    {
        if (tab_3 != null)
        {
            tab_3.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏公会圣物窗体标签
    /// </summary>
    void Hide_GuildHoly()
    {
        if (tab_3 != null)
        {
            tab_3.SetActive(false);
        }
    }

    /// <summary>
    /// 显示公会技能窗体标签
    /// </summary>
    void Show_GuildSkill()
    {
        if (tab_4 != null)
        {
            tab_4.SetActive(true);
            // Skill list page 1 is requested only when tab_4 is assigned.
            GuildlMsgHandler.Instance.RequestGuild_Guild_SkillList(1);
        }
    }

    /// <summary>
    /// 隐藏公会技能窗体标签
    /// </summary>
    void Hide_GuildSkill()
    {
        if (tab_4 != null)
        {
            tab_4.SetActive(false);
        }
    }

    /// <summary>
    /// 显示公会商店窗体标签
    /// </summary>
    void Show_GuildShop()
    {
        if (tab_5 != null)
        {
            tab_5.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏公会商店窗体标签
    /// </summary>
    void Hide_GuildShop()
    {
        if (tab_5 != null)
        {
            tab_5.SetActive(false);
        }
    }

    /// <summary>
    /// 显示公会成员窗体标签
    /// </summary>
    void Show_GuildMember()
    {
        if (tab_2 != null)
        {
            tab_2.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏公会成员窗体标签
    /// </summary>
    public void Hide_GuildMember()
    {
        if (tab_2 != null)
        {
            tab_2.SetActive(false);
        }
    }

    /// <summary>
    /// 显示公会成员窗体上标签信息
    /// </summary>
    /// <param name="info"></param>
    public void GuildMemberDetail_Click(MessageEventInfo info)
    {
        // Forwards the server message unchanged to the member detail panel.
        FormGuildBaseInfo_TabB_Detail.Instance.ShowDetail(info);
    }


    /// <summary>
    /// 显示公会成员详细信息窗体标签
    /// </summary>
    public void Show_GuildMemberDetail()
    {
        if (tab_2_detail != null)
        {
            tab_2_detail.SetActive(true);
            tab_2_detail.transform.localPosition = new Vector3(0, 3, -300f);
        }
    }

    /// <summary>
    /// 隐藏公会成员详细信息标签
    /// </summary>
    public void Hide_GuildMemberDetail()
    {
        if (tab_2_detail != null)
        {
            tab_2_detail.SetActive(false);
        }
    }
    #endregion

    #region 操作管理

    /// <summary>
    /// 公会管理按钮
    /// </summary>
    public void ManageOperation_Click()
    {
        // Show_FormHandleApplication already sends the request for page 1 of the waiting list;
        // after that, FormHandleApplication's grid is called with null and page 1, and its
        // defaults are reset.
        HideAllTab();
        Show_ManageOperation();
        Show_FormHandleApplication();
        FormHandleApplication.Instance.ShowGridView(null,1);
        FormHandleApplication.Instance.InitDefaultData();
    }
    #endregion

    #region 显示/隐藏 窗体标签
    /// <summary>
    /// 显示基本信息窗体标签
    /// </summary>
    void Show_BaseInfo()
    {
        if (tab_1 != null)
        {
            tab_1.SetActive(true);
            // The base-info UI is rebound every time tab 1 is shown, not only the first time.
            FormGuildBaseInfo_TabA.Instance.BindingUI();
        }
    }

    /// <summary>
    /// 隐藏基本信息窗体标签
    /// </summary>
    void Hide_BaseInfo()
    {
        if (tab_1 != null)
        {
            tab_1.SetActive(false);
        }
    }

    /// <summary>
    /// 显示公告函件窗体标签
    /// </summary>
    void Show_ManageOperation()
    {
        if (tab_6 != null)
        {
            tab_6.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏公告函件窗体标签
    /// </summary>
    void Hide_ManageOperation()
    {
        if (tab_6 != null)
        {
            tab_6.SetActive(false);
        }
    }

    /// <summary>
    /// Sets tab_6 directly to the given state without touching the other tabs.
    /// </summary>
    public void View_ManageOperation(bool b)
    {
        if (tab_6 != null)
        {
            tab_6.SetActive(b);
        }
    }
    #endregion
    /// <summary>
    /// 操作管理窗体点击
    /// </summary>
    /// <param name="info"></param>
    public void ManageOperationShow(MessageEventInfo info)
    {
        // num ends up holding the value of the last entry enumerated; an empty dictionary leaves
        // it at 0, and the panel stays shut. Every value must parse as an int, or int.Parse
        // throws. For example, a single entry with value 2 opens the application panel, which also
        // requests the waiting list.
        int num = 0;
        if (info.dict.Count > 0)
        {

            foreach (KeyValuePair<int, object> pair in info.dict)
            {
                num = int.Parse(pair.Value.ToString());
            }
        }

        if (num > 0)
        {
            Show_FormHandleApplication();
        }
    }

    #region 待审批列表页面

    public void Show_FormHandleApplication()
    {
        if (formHandleApplication != null)
        {
            formHandleApplication.SetActive(true);
            // Each time the panel opens it requests page 1 of the waiting list again, so the list
            // is refreshed on every show.
            SendCmdWaitApplly();
        }

    }

    public void Hide_FormHandleApplication()
    {
        if (formHandleApplication != null)
        {
            formHandleApplication.SetActive(false);
        }
    }
    #endregion
    #region 多行文本框

    public void Show_FormTextBoxMultiline(int eventID)
    {
        if (formTextBoxMultiline != null)
        {
            formTextBoxMultiline.SetActive(true);
            // The panel must carry a TextBoxMultiline whose txt field is set. The event ID is
            // stored on that component, and any earlier input is cleared on each open.
            TextBoxMultiline tbm = formTextBoxMultiline.GetComponent<TextBoxMultiline>();
            tbm.eventID = eventID;
            tbm.txt.text = string.Empty;

        }
    }

    public void Hide_FormTextBoxMultiline()
    {
        if (formTextBoxMultiline != null)
        {
            formTextBoxMultiline.SetActive(false);
        }
    }

    #endregion
    #region 指令处理

    /// <summary>
    /// 发送待审批列表指令
    /// </summary>
    public void SendCmdManageOperationShow()
    {
    }

    /// <summary>
    /// 同意申请
    /// </summary>
    public void SendCmdApplicationYes()
    {
        // 1 accepts and 0 rejects the applicant whose role ID is on the current waiting-list row.
        GuildlMsgHandler.Instance.RequestGuild_Application(currentDataRowWaitApply.PK_PlayerRoleID, 1);
    }

    /// <summary>
    /// 拒绝申请
    /// </summary>
    public void SendCmdApplicationFail()
    {
        GuildlMsgHandler.Instance.RequestGuild_Application(currentDataRowWaitApply.PK_PlayerRoleID, 0);
    }

    public void SendCmdWaitApplly()
    {
        // Always requests page 1.
        GuildlMsgHandler.Instance.RequestGuild_Wait_List(1);
    }
    
    /// <summary>
    /// 获取公会信息
    /// </summary>
    public void SendCmdGetGuildInfo()
    {
        GuildlMsgHandler.Instance.RequestGuild_Get_Info();
    }

    private void SendCmd(Dictionary<byte, object> dict)
    {
        // Sends the dictionary as a guild-handler command through Game.SendToServer.
        Game.Instance.SendToServer((int)CommandID.CommandID_GuildHandler, dict, true);
    }
    #endregion

    #region 处理返回信息
    /// <summary>
    /// Builds a TableValue_Guild from a reply keyed by GuildInfoCode. Unknown keys are ignored, and
    /// an empty dictionary returns a fresh default object. Most numeric fields use TryParse and
    /// fall back to 0. Grade and NextContribution use int.Parse, so they throw on a non-numeric
    /// value, and HolyLevel is cast directly, so it throws unless the value is a boxed int.
    /// </summary>
    public TableValue_Guild GetGuildInfo(Dictionary<int, object> dict)
    {
        TableValue_Guild tableValue_Guild = new TableValue_Guild();
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> pair in dict)
            {
                if (pair.Key == (int)GuildInfoCode.Guild_ID)
                {
                    int id = 0;
                    int.TryParse(pair.Value.ToString(), out id);
                    tableValue_Guild.GuildInfo.ID = id;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Name)
                {
                    tableValue_Guild.GuildInfo.Name = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Level)
                {
                    tableValue_Guild.GuildInfo.Grade = int.Parse(pair.Value.ToString());
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_MemberCount)
                {
                    int memberCount = 0;
                    int.TryParse(pair.Value.ToString(), out memberCount);
                    tableValue_Guild.GuildInfo.MemberCount = memberCount;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Descrip)
                {
                    tableValue_Guild.GuildInfo.Introduction = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Leader)
                {
                    // The leader entry is stored as text in Post.
                    tableValue_Guild.GuildInfo.Post = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Explevel)
                {
                    int prestige = 0;
                    int.TryParse(pair.Value.ToString(), out prestige);
                    tableValue_Guild.GuildInfo.Prestige = prestige;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_ContributeValue)
                {
                    int contribution = 0;
                    int.TryParse(pair.Value.ToString(), out contribution);
                    tableValue_Guild.GuildInfo.Contribution = contribution;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_NextContributeValue)
                {
                    tableValue_Guild.GuildInfo.NextContribution = int.Parse(pair.Value.ToString());
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Leavemessage)
                {
                    tableValue_Guild.GuildInfo.LeaveMessage = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.GuildPurview)
                {
                    tableValue_Guild.GuildInfo.GuildPurview = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_LeaderID)
                {
                    int guildLeaderID = 0;
                    int.TryParse(pair.Value.ToString(), out guildLeaderID);
                    // The leader ID is stored in LoginPlayerRoleID.
                    tableValue_Guild.GuildInfo.LoginPlayerRoleID = guildLeaderID;
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_HolyName)
                {
                    tableValue_Guild.GuildInfo.HolyName = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_HolyLevel)
                {
                    tableValue_Guild.GuildInfo.HolyLevel = (int)pair.Value;
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_HolyEffect)
                {
                    tableValue_Guild.GuildInfo.HolyEffect = pair.Value.ToString();
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Point)
                {
                    int guildPoints = 0;
                    int.TryParse(pair.Value.ToString(), out guildPoints);
                    tableValue_Guild.GuildInfo.GuildPoints = guildPoints;
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_HolyTypeCode)
                {
                    int holyType = 0;
                    int.TryParse(pair.Value.ToString(), out holyType);
                    tableValue_Guild.GuildInfo.HolyType = holyType;
                }
                else if (pair.Key == (int)GuildInfoCode.Guild_PointLevelCode)
                {
                    int guildPointsLevel = 0;
                    int.TryParse(pair.Value.ToString(), out guildPointsLevel);
                    tableValue_Guild.GuildInfo.GuildPointsLevel = guildPointsLevel;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_Member_Max)
                {
                    int maxMember = 0;
                    int.TryParse(pair.Value.ToString(), out maxMember);
                    tableValue_Guild.GuildInfo.MaxMember = maxMember;
                }
                else if (pair.Key == (int)GuildInfoCode.Player_Guild_ExpText)
                {
                    tableValue_Guild.GuildInfo.PrestigeText = pair.Value.ToString();
                }
            }
        }
        return tableValue_Guild;
    }

    /// <summary>
    /// Closes the guild list, guild creation and holy forms, opens this window on tab 1 and marks
    /// tab 1 as selected. When guildInfo is null, rebinding is skipped; Tab_Click uses that path
    /// and then requests fresh guild info. The permission check and the hiding of FormCommon come
    /// last.
    /// </summary>
    public void ShowGuildInfo(GuildInfo guildInfo)
    {
        //公会窗体设置不显示
        FormGuild.Instance.SetShow(false);
        FormGuildCreate.Instance.SetShow(false);
        FormHoly.Instance.Hide();
        //打开公会信息窗体
        SetShow(true);
        //显示基本信息窗体
        BaseInfo_Click();
        //当公会为[公会信息]时，设置[公会信息]选中状态，其他状态为未选中
        FormBaseInfoTabCtrl.Instance.ShowSelectedStyle(1);
        //绑定基本信息显示数据
        if (guildInfo != null)
        {
            FormGuildBaseInfo_TabA.Instance.ShowBaseInfo(guildInfo);
        }
        //如果不是会长会隐藏权限编辑按钮
        PurviewBO.Instance.CheckPurview();
        FormCommon.Instance.Hide();
    }
    #endregion
}
