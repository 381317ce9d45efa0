/*
 * Keeps the client's guild state and sends guild and VIP mall requests to the game server. Request
 * methods build a byte-keyed parameter dictionary and send it through Game.Instance.SendToServer.
 * ProcessOperationResponse switches on the reply's sub-operation code, unpacks nested Hashtables
 * into GuildInfo, GuildMemberInfo, GuildSkillInfo and GuildEventInfo objects held in shared lists
 * and the guildInfo field, and hands them to the guild forms. Several replies chain into a new
 * request, such as a create reply asking for guild info or a kick reply reloading the member list.
 * Failure codes become localized text through ShowErrorBox, and callers reach all of this through
 * the lazily created Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System;
using Hashtable = System.Collections.Hashtable;

// 工会消息处理类
public class GuildlMsgHandler
{
    /// <summary>
    /// Backing field for Instance; it stays null until Instance is first read.
    /// </summary>
    static GuildlMsgHandler m_Instance;

    // 是否是可靠发送
    bool bSendReliable = true;
    public int SkillTableMaxPage = 10;
    
    /// <summary>
    /// Shared by two replies. The applicant list reply and the member list reply both clear it and
    /// refill it, and the reject-all reply clears it as well, so its contents reflect whichever of
    /// those replies arrived last.
    /// </summary>
    public List<GuildMemberInfo> WaitList = new List<GuildMemberInfo>();
    /// <summary>
    /// Skills of the current page, built from the skill list reply. A skill contribution reply
    /// patches progress in place on entries with a matching SkillID.
    /// </summary>
    public List<GuildSkillInfo> GuildSkillList = new List<GuildSkillInfo>();

    /// <summary>
    /// The player's own guild. The info, contribution, holy and skill replies overwrite fields on
    /// this same object rather than replacing it, so anyone holding the reference sees each change.
    /// Only a successful exit swaps in a new, empty GuildInfo.
    /// </summary>
    GuildInfo guildInfo = new GuildInfo();
    /// <summary>
    /// RequestGuild_Create reads this as the name to create. Name validation sends its argument but
    /// does not store it here, so a caller must set CurrentGuildName before sending the create
    /// request.
    /// </summary>
    string currentGuildName = string.Empty;

    /// <summary>
    /// One page of guilds from the guild list reply. It is cleared at the start of each such reply,
    /// so an empty reply leaves it empty.
    /// </summary>
    public List<GuildInfo> GuildInfoList = new List<GuildInfo>();
    /// <summary>
    /// At most three recent events, taken from the guild info reply in the order of its three fixed
    /// event slots.
    /// </summary>
    public List<GuildEventInfo> GuildEventInStart = new List<GuildEventInfo>();

    /// <summary>
    /// Page count from the event list reply. It starts at 1, a negative reply value is replaced by
    /// 1, and zero is kept as sent.
    /// </summary>
    public int m_nMaxEventPage = 1;
    /// <summary>
    /// One page of guild events from the event list reply, sorted by descending ID.
    /// </summary>
    public List<GuildEventInfo> GuildEventInTab = new List<GuildEventInfo>();

    //------------------------------------------------------------------------
    public GuildlMsgHandler()
    {
    }

    //------------------------------------------------------------------------
    public GuildInfo GuildInfo
    {
        set
        {
            guildInfo = value;
        }
        get
        {
            return guildInfo;
        }
    }

    //------------------------------------------------------------------------
    public string CurrentGuildName
    {
        set
        {
            currentGuildName = value;
        }
        get
        {
            return currentGuildName;
        }
    }

	//------------------------------------------------------------------------
    public static GuildlMsgHandler Instance
	{
		// Creates the shared handler on first access, without a lock. The constructor is public,
		// so an instance made with new keeps its own fields apart from this one.
		get
		{
			if( m_Instance == null )
			{
				m_Instance = new GuildlMsgHandler();
			}
			
			return m_Instance;
		}
	}

    /// <summary>
    /// 清空UI数据
    /// </summary>
    //------------------------------------------------------------------------
    public void ClearData()
    {
        // Empties the five lists only. guildInfo, CurrentGuildName and m_nMaxEventPage keep their
        // values.
        WaitList.Clear();
        GuildSkillList.Clear();
        GuildInfoList.Clear();
        GuildEventInStart.Clear();
        GuildEventInTab.Clear();
    }

    //------------------------------------------------------------------------
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // A reply with no parameter table, or an empty one, is ignored, because every case below
        // starts from the sub-operation code key.
        if (operationResponse.Parameters == null)
        {
            return;
        }
        if (operationResponse.Parameters.Count <= 0)
        {
            return;
        }
        
        Dictionary<byte, object> parameter = operationResponse.Parameters;

        // The dictionary indexer throws KeyNotFoundException when the sub-operation key is absent,
        // and this unboxing cast needs a boxed byte. Each (int) cast in the cases below likewise
        // needs a boxed int.
        byte subOpCode = (byte)parameter[(byte)(ParameterCode.SubOperationCode)];

        // Sub-operation codes without a case fall out of the switch with no effect.
        switch (subOpCode)
        {
            case (byte)SubOperationCode.Guild_Guild_List: // 获取工会列表
                {
                    // Cleared before parsing, so a reply with no guilds hands an empty list to the
                    // grid.
                    GuildInfoList.Clear();

                    Hashtable guildInfoHashtable = (Hashtable)parameter[(byte)ParameterCode.GuildList];
                    if (guildInfoHashtable.Count > 0)
                    {
                        GuildInfo info;
                        // Only the Hashtable values are read and the outer keys are ignored.
                        // Hashtable enumeration order is not guaranteed, so the grid order follows
                        // the table's internal order rather than the order the server inserted
                        // entries.
                        foreach (var item in guildInfoHashtable.Values)
                        {
                            Hashtable guildInfoTable = (Hashtable)item;
                            // A new GuildInfo is made for each entry, unlike the guild info reply,
                            // which fills the shared guildInfo. Entries here are independent of
                            // the player's own guild.
                            info = new GuildInfo();
                            info.ID = (int)guildInfoTable[(byte)ParameterCode.GuildID];
                            info.Name = (string)guildInfoTable[(byte)ParameterCode.GuildName];
                            info.Grade = (int)guildInfoTable[(byte)ParameterCode.GuildGrade];
                            info.MaxMember = (int)guildInfoTable[(byte)ParameterCode.GuildMaxMember];
                            info.MemberCount = (int)guildInfoTable[(byte)ParameterCode.GuildMemeberCount];
                            info.Introduction = (string)guildInfoTable[(byte)ParameterCode.GuildIntroduction];
                            info.LeaveMessage = (string)guildInfoTable[(byte)ParameterCode.GuildLeaveMessage];
                            info.GuildPoints = (int)guildInfoTable[(byte)ParameterCode.GuildPoints];
                            info.HolyID = (int)guildInfoTable[(byte)ParameterCode.GuildHolyID];
                            info.HolyLevel = (int)guildInfoTable[(byte)ParameterCode.GuildHolyLevel];
                            info.HolyValue = (int)guildInfoTable[(byte)ParameterCode.GuildHolyValue];

                            // The holy name comes from local config keyed by both holy ID and
                            // level. The result is read directly, so the config must hold an entry
                            // for every pair the server sends.
                            GuildHolyInfo guildHoly = GuildHolyDetailConfigDB.Instance.GetInfo(info.HolyID, info.HolyLevel);
                            info.HolyName = guildHoly.Name;

                            GuildInfoList.Add(info);
                        }
                    }

                    // The value read here comes from the TotalPageCount parameter, and it is what
                    // the grid receives as its page argument.
                    int currentPage = (int)parameter[(byte)ParameterCode.TotalPageCount];

                    FormGuild.Instance.ShowGridView(GuildInfoList, currentPage);

                    break;
                }
            case (byte)SubOperationCode.Guild_Get_Info: // 获取工会信息
                {

                    // Without the member table, the whole reply is dropped with return, so neither
                    // the guild fields nor the base info form are updated.
                    if (!parameter.ContainsKey((byte)ParameterCode.GuildMemberInfo))
                    {
                        return;
                    }

                    Hashtable hashMemberInfo = (Hashtable)parameter[(byte)ParameterCode.GuildMemberInfo];
                    if (hashMemberInfo.Count > 0)
                    {
                        // Post is kept as a string on guildInfo and parsed back with int.Parse
                        // further down, before the purview is set.
                        int post = (int)hashMemberInfo[(byte)ParameterCode.GuildMemberPost];
                        guildInfo.Contribution = (int)hashMemberInfo[(byte)ParameterCode.GuildMemberContribution];
                        guildInfo.NextContribution = (int)hashMemberInfo[(byte)ParameterCode.GuildMemberNextContribution];
                        guildInfo.Prestige = (int)hashMemberInfo[(byte)ParameterCode.GuildMemberPrestige];
                        // The prestige text key is built from one above the stored prestige. A
                        // prestige of 0 reads "ID_Guild_Prestige_1", and a prestige of 4 reads
                        // "ID_Guild_Prestige_5".
                        guildInfo.PrestigeText = GameConfig.GetString("ID_Guild_Prestige_" + (guildInfo.Prestige + 1).ToString());
                        guildInfo.Post = post.ToString();
                    }

                    // Unlike the member table, the guild table is read without a ContainsKey
                    // check, so the reply must carry it whenever it carries member info.
                    Hashtable hashGuildinfo = (Hashtable)parameter[(byte)ParameterCode.GuildInfo];
                    if (hashGuildinfo.Count > 0)
                    {
                        guildInfo.ID = (int)hashGuildinfo[(byte)ParameterCode.GuildID];
                        guildInfo.Name = (string)hashGuildinfo[(byte)ParameterCode.GuildName];
                        guildInfo.Grade = (int)hashGuildinfo[(byte)ParameterCode.GuildGrade];
                        guildInfo.MaxMember = (int)hashGuildinfo[(byte)ParameterCode.GuildMaxMember];
                        guildInfo.MemberCount = (int)hashGuildinfo[(byte)ParameterCode.GuildMemeberCount];
                        guildInfo.Introduction = (string)hashGuildinfo[(byte)ParameterCode.GuildIntroduction];
                        guildInfo.LeaveMessage = (string)hashGuildinfo[(byte)ParameterCode.GuildLeaveMessage];
                        guildInfo.GuildPoints = (int)hashGuildinfo[(byte)ParameterCode.GuildPoints];
                        // GuildPointsLevel is read here but not in the guild list reply, which
                        // does not set it.
                        guildInfo.GuildPointsLevel = (int)hashGuildinfo[(byte)ParameterCode.GuildPointLV];
                        guildInfo.HolyID = (int)hashGuildinfo[(byte)ParameterCode.GuildHolyID];
                        guildInfo.HolyLevel = (int)hashGuildinfo[(byte)ParameterCode.GuildHolyLevel];
                        guildInfo.HolyValue = (int)hashGuildinfo[(byte)ParameterCode.GuildHolyValue];

                        // The name and the effect text both come from the same config entry for
                        // the current holy ID and level.
                        GuildHolyInfo guildHolyInfo = GuildHolyDetailConfigDB.Instance.GetInfo(guildInfo.HolyID, guildInfo.HolyLevel);
                        guildInfo.HolyName = guildHolyInfo.Name;
                        guildInfo.HolyEffect = guildHolyInfo.EffectText;

                        // The three event slots are rebuilt from scratch each time a non-empty
                        // guild table arrives. Each slot is optional and read the same way, and
                        // they fill the list in slot order: one, two, three.
                        GuildEventInStart.Clear();
                        if (hashGuildinfo.ContainsKey((byte)ParameterCode.LastEventOne))
                        {
                            Hashtable hashEvent = (Hashtable)hashGuildinfo[(byte)ParameterCode.LastEventOne];
                            GuildEventInfo oneEvent = new GuildEventInfo();
                            oneEvent.Name = (string)hashEvent[(byte)ParameterCode.GuildEventName];
                            oneEvent.EventID = (int)hashEvent[(byte)ParameterCode.GuildEventID];
                            oneEvent.EventParameter = (int)hashEvent[(byte)ParameterCode.GuildEventParameter];
                            oneEvent.InsertTimeString = (string)hashEvent[(byte)ParameterCode.GuildEventTimeStampString];
                            GuildEventInStart.Add(oneEvent);
                        }
                        if (hashGuildinfo.ContainsKey((byte)ParameterCode.LastEventTwo))
                        {
                            Hashtable hashEvent = (Hashtable)hashGuildinfo[(byte)ParameterCode.LastEventTwo];
                            GuildEventInfo oneEvent = new GuildEventInfo();
                            oneEvent.Name = (string)hashEvent[(byte)ParameterCode.GuildEventName];
                            oneEvent.EventID = (int)hashEvent[(byte)ParameterCode.GuildEventID];
                            oneEvent.EventParameter = (int)hashEvent[(byte)ParameterCode.GuildEventParameter];
                            oneEvent.InsertTimeString = (string)hashEvent[(byte)ParameterCode.GuildEventTimeStampString];
                            GuildEventInStart.Add(oneEvent);
                        }
                        if (hashGuildinfo.ContainsKey((byte)ParameterCode.LastEventThr))
                        {
                            Hashtable hashEvent = (Hashtable)hashGuildinfo[(byte)ParameterCode.LastEventThr];
                            GuildEventInfo oneEvent = new GuildEventInfo();
                            oneEvent.Name = (string)hashEvent[(byte)ParameterCode.GuildEventName];
                            oneEvent.EventID = (int)hashEvent[(byte)ParameterCode.GuildEventID];
                            oneEvent.EventParameter = (int)hashEvent[(byte)ParameterCode.GuildEventParameter];
                            oneEvent.InsertTimeString = (string)hashEvent[(byte)ParameterCode.GuildEventTimeStampString];
                            GuildEventInStart.Add(oneEvent);
                        }
                    }

                    // Uses the Post set from the member table above. If that table was empty in
                    // this reply, the value left from an earlier reply is parsed instead.
                    Hero.MyHero.RoleGuildInfo.SetNewPurview(int.Parse(guildInfo.Post));

                    // Passes the shared guildInfo through the property, so the form gets the
                    // object that was just filled in place.
                    FormBaseInfo.Instance.ShowGuildInfo(GuildInfo);

                    break;
                }
            case (byte)SubOperationCode.Guild_Getmember_Info: // 个人工会请求工会信息
                {
                    break;
                }
            case (byte)SubOperationCode.Guild_Validate_Name:
                {
                    // A successful validation opens the holy form with four zero arguments. Any
                    // other result goes to the create-specific error box, whose callback reopens
                    // the guild view.
                    int ncreatResult = (int)parameter[(byte)ParameterCode.Result];
                    if (ncreatResult == (int)ErrorCode.SUCCESS)
                    {
                        FormHoly.Instance.Show(0, 0, 0, 0);
                    }
                    else
                    {
                        ShowCreatGuildErrorBox(ncreatResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Create: // 创建工会
                {
                    // This case treats any positive result as a created guild and asks for the
                    // full guild info, whose reply fills guildInfo and shows the base info form.
                    // Zero or negative results go to the generic error box.
                    int nCreateResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nCreateResult > 0)
                    {
                        RequestGuild_Get_Info();
                    }
                    else
                    {
                        ShowErrorBox(nCreateResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Join: // 申请加入工会
                {
                    int nApplicationResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nApplicationResult == (int)ErrorCode.SUCCESS)
                    {
                        // The apply status is set to 2 before the confirmation box and the apply
                        // button refresh.
                        Hero.MyHero.MyGuild.GuildApply = 2;

                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplySent"), null);

                        FormGuild.Instance.UpdateApplyButton();

                    }
                    else
                    {
                        ShowErrorBox(nApplicationResult);
                    }

                    break;
                }
            case (byte)SubOperationCode.Guild_Join_Cancle: // 取消申请加入工会
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // Cancelling sets the apply status back to 0 before the button refresh.
                        Hero.MyHero.MyGuild.GuildApply = 0;

                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplyJoinCancelSuccess"), null);

                        FormGuild.Instance.UpdateApplyButton();
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }

                    break;
                }
            case (byte)SubOperationCode.Guild_Wait_List: // 浏览工会申请列表
                {
                    // WaitList is cleared before the page count is checked, so a zero count hands
                    // an empty list to the form together with that zero count.
                    WaitList.Clear();
                    // The value comes from TotalPageCount. The GuildMemberInfo table is read only
                    // when that value is nonzero.
                    int count = (int)parameter[(byte)ParameterCode.TotalPageCount];
                    if (count != 0)
                    {
                        Hashtable hashWaitList = (Hashtable)parameter[(byte)ParameterCode.GuildMemberInfo];
                        if (hashWaitList.Count > 0)
                        {
                            foreach (var item in hashWaitList.Values)
                            {
                                Hashtable hashPlayer = (Hashtable)item;

                                GuildMemberInfo info = new GuildMemberInfo();

                                info.PlayerRoleID = (int)hashPlayer[(byte)ParameterCode.PlayerRoleID];
                                // Name, profession and grade are stored through ToString, so any
                                // boxed type the server sends is accepted for them, while the role
                                // ID cast needs a boxed int.
                                info.PlayerName = (hashPlayer[(byte)ParameterCode.GuildMemberName]).ToString();
                                info.Profession = (hashPlayer[(byte)ParameterCode.GuildMemberProfession]).ToString();
                                info.Grade = (hashPlayer[(byte)ParameterCode.GuildMemberGrade]).ToString();

                                WaitList.Add(info);
                            }
                        }
                    }
                    FormHandleApplication.Instance.ShowGridView(WaitList, count);
                    break;
                }
            case (byte)SubOperationCode.Guild_Application: // 处理玩家申请
                {
                    int nApplicationResult = (int)parameter[(byte)ParameterCode.Result];
                    // A result of either 1 or 28 reloads the first applicant page. Every other
                    // value goes to ShowErrorBox.
                    if (nApplicationResult == 1 || nApplicationResult == 28)
                    {
                        // The argument is 1-based; RequestGuild_Wait_List turns it into page index
                        // 0.
                        RequestGuild_Wait_List(1);
                    }
                    else
                    {
                        ShowErrorBox(nApplicationResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Dissolution: // 解散工会
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // The guild UI is closed only when a GuildMain instance exists. guildInfo
                        // and the apply status are left as they were, unlike in the exit reply.
                        if (GuildMain.Instance)
                        {
                            GuildMain.Instance.CloseGuildUI();
                        }
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Member_List: // 浏览工会成员列表
                {
                    // Fills the same WaitList used by the applicant reply, replacing any
                    // applicants held there.
                    int currentPage = (int)parameter[(byte)ParameterCode.TotalPageCount];
                    WaitList.Clear();
                    Hashtable hashMember = (Hashtable)parameter[(byte)ParameterCode.GuildMemberInfo];
                    if (hashMember.Count > 0)
                    {
                        foreach (var item in hashMember.Values)
                        {
                            Hashtable hashPlayer = (Hashtable)item;
                            GuildMemberInfo memberInof = new GuildMemberInfo();

                            // Post, grade, contribution and prestige arrive as ints and are stored
                            // as strings on GuildMemberInfo.
                            int post = (int)hashPlayer[(byte)ParameterCode.GuildMemberPost];
                            int grade = (int)hashPlayer[(byte)ParameterCode.GuildMemberGrade];
                            int contribution = (int)hashPlayer[(byte)ParameterCode.GuildMemberContribution];
                            memberInof.Contribution = contribution.ToString();
                            memberInof.Profession = (hashPlayer[(byte)ParameterCode.GuildMemberProfession]).ToString();
                            memberInof.Grade = grade.ToString();
                            memberInof.Post = post.ToString();
                            memberInof.LastLogin = (string)hashPlayer[(byte)ParameterCode.GuildMemberLastLogin]; // 上次登陆时间
                            int Reputation = (int)hashPlayer[(byte)ParameterCode.GuildMemberPrestige];
                            memberInof.Reputation = Reputation.ToString();
                            memberInof.PlayerName = (string)hashPlayer[(byte)ParameterCode.GuildMemberName];
                            memberInof.PlayerRoleID = (int)hashPlayer[(byte)ParameterCode.PlayerRoleID];
                            // Online state is optional; a member without the key is recorded with
                            // 0.
                            if (hashPlayer.ContainsKey((byte)ParameterCode.GuildMemberOnline))
                            {
                                memberInof.PlayerOnLine = (int)hashPlayer[(byte)ParameterCode.GuildMemberOnline];
                            }
                            else
                            {
                                memberInof.PlayerOnLine = 0;
                            }
                            WaitList.Add(memberInof);
                        }
                    }
                    // The value from TotalPageCount is passed as the grid's page argument.
                    FormBaseInfo_TabB.Instance.ShowGridView(WaitList, currentPage);
                    break;
                }
            case (byte)SubOperationCode.Guild_Exit: // 退出工会
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // A new, empty GuildInfo replaces the old object, so references taken
                        // earlier from the GuildInfo property keep the former guild's data.
                        guildInfo = null;
                        guildInfo = new GuildInfo();


                        if (GuildMain.Instance)
                        {
                            GuildMain.Instance.CloseGuildUI();
                        }
                        // The status becomes Perfect, the same value the self-detail reply checks
                        // before showing the ApplyDenied message.
                        Hero.MyHero.MyGuild.GuildApply = Enum_PlayerRole_GuildStatus.Perfect;
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Kickout: // 剔除帮众
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // Reloads page 1 of the member list after a kick, whatever page was open.
                        RequestGuild_Member_List(1);
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Member_Detail: // 查看帮众信息
                {
                    break;
                }
            case (byte)SubOperationCode.Guild_Leave_Message: // 设置离帮言语
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // Success refreshes the form with a null argument only.
                        // guildInfo.LeaveMessage is not changed here, so it holds the old text
                        // until the next guild info reply.
                        FormGuildBaseInfo_TabF.Instance.UpdateLeaveMessage(null);
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Introduction: // 设置介绍内容
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // Follows the same pattern for the introduction: the form is refreshed
                        // with null, and guildInfo.Introduction waits for the next guild info
                        // reply.
                        FormGuildBaseInfo_TabF.Instance.UpdateIntroduction(null);
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Update_Post: // 任命职务
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // The post value in the reply is read before the member list is requested.
                        // A post of 1 also sets the local purview to 3, and after that PurviewBO
                        // rechecks purview if an instance exists.
                        int nNewPost = (int)parameter[(byte)ParameterCode.GuildMemberPost];
                        RequestGuild_Member_List(1);
                        if (nNewPost == 1)
                        {
                            Hero.MyHero.RoleGuildInfo.SetNewPurview(3);
                        }
                        if (PurviewBO.Instance)
                        {
                            PurviewBO.Instance.CheckPurview();
                        }
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Change_Holy: // 改变神器
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // Only HolyID is updated locally. The holy view is refreshed through
                        // GuildHoly_Click before the holy selection form is hidden.
                        guildInfo.HolyID = (int)parameter[(byte)ParameterCode.GuildHolyID];
                        FormBaseInfo.Instance.GuildHoly_Click();
                        FormHoly.Instance.form.SetActive(false);
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Contribute_Holy: // 会继续提升次元晶体
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // All eight values come from the top level of the reply, not from a nested
                        // table as in the guild info reply. They overwrite both the guild totals
                        // and the player's own contribution and prestige.
                        guildInfo.HolyLevel = (int)parameter[(byte)ParameterCode.GuildHolyLevel];
                        guildInfo.HolyValue = (int)parameter[(byte)ParameterCode.GuildHolyValue];
                        guildInfo.GuildPoints = (int)parameter[(byte)ParameterCode.GuildPoints];
                        guildInfo.GuildPointsLevel = (int)parameter[(byte)ParameterCode.GuildPointLV];
                        guildInfo.Grade = (int)parameter[(byte)ParameterCode.GuildGrade];
                        guildInfo.Contribution = (int)parameter[(byte)ParameterCode.GuildMemberContribution];
                        guildInfo.NextContribution = (int)parameter[(byte)ParameterCode.GuildMemberNextContribution];
                        guildInfo.Prestige = (int)parameter[(byte)ParameterCode.GuildMemberPrestige];

                        FormBaseInfo.Instance.GuildHoly_Click();
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Contribute_Skill: // 捐献工会技能
                {
                    int nResult = (int)parameter[(byte)ParameterCode.Result];
                    if (nResult == (int)ErrorCode.SUCCESS)
                    {
                        // The skill ID and its new progress value identify which cached skill rows
                        // to patch.
                        int nSkillID = (int)parameter[(byte)ParameterCode.GuildSkillID];
                        int nSkillValue = (int)parameter[(byte)ParameterCode.GuildSkillProcess];

                        guildInfo.GuildPoints = (int)parameter[(byte)ParameterCode.GuildPoints];
                        guildInfo.GuildPointsLevel = (int)parameter[(byte)ParameterCode.GuildPointLV];
                        guildInfo.Grade = (int)parameter[(byte)ParameterCode.GuildGrade];

                        guildInfo.Contribution = (int)parameter[(byte)ParameterCode.GuildMemberContribution];
                        guildInfo.NextContribution = (int)parameter[(byte)ParameterCode.GuildMemberNextContribution];
                        guildInfo.Prestige = (int)parameter[(byte)ParameterCode.GuildMemberPrestige];

                        // Every entry with a matching SkillID gets the new progress, and nothing
                        // is added when no entry matches. The list is rebuilt anyway when the
                        // skill list reply to the request below arrives.
                        if (GuildSkillList.Count > 0)
                        {
                            foreach (GuildSkillInfo info in GuildSkillList)
                            {
                                if (info.SkillID == nSkillID)
                                {
                                    info.CurrentCompleted = nSkillValue;
                                }
                            }
                        }
                        // Re-requests the current page of the skill tab's grid. When that tab has
                        // no instance, page 1 is used.
                        int skillTablePage = 1;
                        if (FormGuildBaseInfo_Tab_Skill.Instance != null)
                            skillTablePage = FormGuildBaseInfo_Tab_Skill.Instance.dataGridViewPaging.currentPage;
                        RequestGuild_Guild_SkillList(skillTablePage);
                    }
                    else
                    {
                        ShowErrorBox(nResult);
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Member_SelfDetail: // 获取工会成员自身信息
                {
                    // Both parts of this reply are optional. When the post is present, it updates
                    // guildInfo.Post and the purview in one step.
                    if (parameter.ContainsKey((byte)ParameterCode.GuildMemberPost))
                    {
                        int nMemberPost = (int)parameter[(byte)ParameterCode.GuildMemberPost];
                        guildInfo.Post = nMemberPost.ToString();
                        Hero.MyHero.RoleGuildInfo.SetNewPurview(nMemberPost);
                    }

                    if (parameter.ContainsKey((byte)ParameterCode.GuildMemberApplication))
                    {
                        // The status is stored before the checks. Each of the four listed statuses
                        // that matches shows its own message and closes the guild UI, and any
                        // other value is only stored.
                        int nPlayerStatus = (int)parameter[(byte)ParameterCode.GuildMemberApplication];
                        Hero.MyHero.MyGuild.GuildApply = nPlayerStatus;

                        if (nPlayerStatus == Enum_PlayerRole_GuildStatus.Perfect)
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplyDenied"), null);
                            if (GuildMain.Instance)
                            {
                                GuildMain.Instance.CloseGuildUI();
                            }
                        }
                        if (nPlayerStatus == Enum_PlayerRole_GuildStatus.HasJoined)
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplyOK"), null);
                            if (GuildMain.Instance)
                            {
                                GuildMain.Instance.CloseGuildUI();
                            }
                        }
                        if (nPlayerStatus == Enum_PlayerRole_GuildStatus.ApplicationStatus)
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplyIng"), null);
                            if (GuildMain.Instance)
                            {
                                GuildMain.Instance.CloseGuildUI();
                            }
                        }
                        if (nPlayerStatus == Enum_PlayerRole_GuildStatus.MoreThanTheMaximum)
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_MaxPerson"), null);
                            if (GuildMain.Instance)
                            {
                                GuildMain.Instance.CloseGuildUI();
                            }
                        }
                    }

                    break;
                }
            case (byte)SubOperationCode.Guild_Wait_List_Cancel:
                {//拒绝加入公会
                    // Closes the guild UI without reading any parameter.
                    if (GuildMain.Instance)
                    {
                        GuildMain.Instance.CloseGuildUI();
                    }
                    break;
                }
            case (byte)SubOperationCode.Guild_Refresh_List:
            {//解散工会
                // Also closes the guild UI without reading any parameter.
                if (GuildMain.Instance)
                {
                    GuildMain.Instance.CloseGuildUI();
                }
                break;
            }
            case (byte)SubOperationCode.Guild_Skill_List:
            {
                // Cleared first. The grid refresh below runs only when the reply's skill table is
                // non-empty, so an empty reply clears the list without redrawing the tab.
                GuildSkillList.Clear();
                int currentPage = (int)parameter[(byte)ParameterCode.TotalPageCount];

                Hashtable skillList = (Hashtable)parameter[(byte)ParameterCode.GuildSkillList];
                if (skillList.Count > 0)
                {
                    foreach (var item in skillList.Values)
                    {
                        Hashtable skillInfo = (Hashtable)item;
                        GuildSkillInfo info = new GuildSkillInfo();

                        info.SkillID = (int)skillInfo[(byte)ParameterCode.GuildSkillID];
                        info.CurrentCompleted = (int)skillInfo[(byte)ParameterCode.GuildSkillProcess];
                        info.IsCompleted = (int)skillInfo[(byte)ParameterCode.GuildSkillIsCompleted];
                        // SkillLevelMax is optional in each entry and is left unset when absent.
                        if (skillInfo.ContainsKey((byte)ParameterCode.GuildSkillLevelMax))
                        {
                            info.SkillLevelMax = (int)skillInfo[(byte)ParameterCode.GuildSkillLevelMax];
                        }
                        // Static data such as cost, name, level requirements and effect come from
                        // local config for the skill ID, while progress and completion come from
                        // the reply.
                        GuildSkillInfo skill = GuildSkillConfigDB.Instance.GetInfo(info.SkillID);
                        info.ID = info.SkillID;
                        info.CurrencyValue = skill.CurrencyValue;
                        info.Currency = skill.Currency;
                        info.Name = skill.Name;
                        info.NeedGuildLevel = skill.NeedGuildLevel;
                        info.NeedReputationLevel = skill.NeedReputationLevel;
                        info.PreSkill = skill.PreSkill;
                        // The prerequisite name needs a second config lookup by PreSkill, so the
                        // config must also hold an entry for that value.
                        info.PreSkillName = GuildSkillConfigDB.Instance.GetInfo(info.PreSkill).Name;
                        info.Effect = skill.Effect;

                        GuildSkillList.Add(info);
                    }

                    // The page argument here is the TotalPageCount value, and it is passed first,
                    // whereas the other grids take the list first.
                    FormGuildBaseInfo_Tab_Skill.Instance.ShowGridView(currentPage, GuildSkillList);
                }
                break;
            }
            case (byte)SubOperationCode.Guild_JoinOne_All:
            {
            // The guild ID from this reply is written to the hero even when it is 0.
            int nGuildID = (int)parameter[(byte)(ParameterCode.GuildID)];
            int nResult = (int)parameter[(byte)ParameterCode.GuildJoinResult];
            Hero.MyHero.MyGuild.GuildID = nGuildID;
            // With a guild ID of 0, the three listed failure results change nothing further,
            // KickOut or a result of 0 closes the guild UI, and other results are ignored. A
            // nonzero ID marks the hero as joined, and only the Outside result adds the message
            // and closes the UI.
            if (nGuildID == 0)
            {
                if ((nResult == (int)(ErrorCode.Guild_Refresh_List_FailedToInvite))
                    || (nResult == (int)(ErrorCode.Guild_Refresh_List_UnProcesseds)) ||
                    (nResult == (int)(ErrorCode.Guild_Refresh_List_NotExsit)))
                {
                }
                else if (nResult == (int)ErrorCode.Guild_Refresh_List_KickOut || nResult == 0)
                {
                    if (GuildMain.Instance)
                    {
                        GuildMain.Instance.CloseGuildUI();
                    }
                }
            }
            else
            {
                Hero.MyHero.MyGuild.GuildApply = Enum_PlayerRole_GuildStatus.HasJoined;
                if (nResult == (int)ErrorCode.Guild_Refresh_List_Outside)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_ApplyOK"), null);
                    if (GuildMain.Instance)
                    {
                        GuildMain.Instance.CloseGuildUI();
                    }
                }
            }
            break;
            }
            case (byte)SubOperationCode.Guild_Event_List:
            {
                // Negative page counts become 1; a count of 0 is kept as sent.
                m_nMaxEventPage = (int)parameter[(byte) ParameterCode.TotalPageCount];
                if (m_nMaxEventPage < 0)
                {
                    m_nMaxEventPage = 1;
                }

                Hashtable hasEventList = (Hashtable)parameter[(byte)ParameterCode.GuildEventList];
                
                GuildEventInTab.Clear();
                if (hasEventList.Count > 0)
                {
                    // Each key is the event's ID and must be a boxed int, because it is cast with
                    // (int) both to index the table and to set EventOne.ID.
                    foreach (var id in hasEventList.Keys)
                    {
                        Hashtable hashOneInfo = (Hashtable)hasEventList[(int)id];
                        GuildEventInfo EventOne = new GuildEventInfo();
                        EventOne.ID = (int)id;
                        EventOne.Name = (string)hashOneInfo[(byte)ParameterCode.GuildEventName];
                        EventOne.EventID = (int)hashOneInfo[(byte)ParameterCode.GuildEventID];
                        EventOne.EventParameter = (int)hashOneInfo[(byte)ParameterCode.GuildEventParameter];
                        EventOne.InsertTimeString = (string)hashOneInfo[(byte)ParameterCode.GuildEventTimeStampString];
                        GuildEventInTab.Add(EventOne);
                    }
                    // Sorted highest ID first, so IDs 3, 7 and 5 end up as 7, 5, 3.
                    GuildEventInTab.Sort(SortEventByID);
                }
                // The event form is refreshed even when the reply had no events, after
                // GuildEventInTab has been cleared.
                FormBaseInfo.Instance.Refresh_form_Event();

                break;
            }
            case (byte)SubOperationCode.Guild_Back_Wait_List_Cancel:
            {
                // Handles the sub-operation code that SendCmd_AcceptAll sends. A result of 1
                // reloads the first applicant page, while 0, 2 and the up-to-eight limit code each
                // go to ShowErrorBox. Any other value is dropped without a message.
                int nResult = (int)parameter[(byte)(ParameterCode.Result)];
                if (nResult == 1)
                {
                    RequestGuild_Wait_List(1);
                }
                else if (nResult == (int)ErrorCode.Guild_Agree_UpToEightLimit)
                {
                    ShowErrorBox(nResult);
                }
                else if (nResult == 0)
                {
                    ShowErrorBox(nResult);
                }
                else if (nResult == 2)
                {
                    ShowErrorBox(nResult);
                }

                break;
            }
            case (byte)SubOperationCode.Guild_Back_Exit:
            {
                // Handles the code sent by SendCmd_RejectAll. A result of 1 empties WaitList
                // locally and shows it as page 1 without asking the server again, 0 and 2 go to
                // ShowErrorBox, and other values do nothing.
                int nResult = (int)parameter[(byte)(ParameterCode.Result)];
                if (nResult == 1)
                {
                    WaitList.Clear();
                    FormHandleApplication.Instance.ShowGridView(WaitList, 1);
                }
                else if (nResult == 0)
                {
                    ShowErrorBox(nResult);
                }
                else if (nResult == 2)
                {
                    ShowErrorBox(nResult);
                }

                break;
            }
        }

    }

    /// <summary>
    /// Comparison for List.Sort that orders by descending ID. It returns b.ID - a.ID, so when a has
    /// ID 9 and b has ID 4 the result is -5 and a comes first.
    /// </summary>
    public static int SortEventByID(GuildEventInfo a, GuildEventInfo b)
    {
        return b.ID - a.ID;
    }

    public void RequestGuild_Guild_SkillList(int currentPage)
    {
        // Every guild request follows this shape: a new dictionary carries the sub-operation code
        // plus its arguments and is sent under the Guild operation code with bSendReliable. Here
        // the page is passed as given, with no 1-based conversion.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Skill_List);
        sendParams.Add((byte)ParameterCode.CurrentPage, currentPage);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 显示工会界面
    /// </summary>
    //------------------------------------------------------------------------
    public void ShowGuild()
    {
        // A positive guild ID opens the base info form empty, and the guild info reply fills it
        // when it arrives. Otherwise the guild list grid is shown empty and page 0 is requested.
        if (Hero.MyHero.MyGuild.GuildID > 0)
        {
            FormBaseInfo.Instance.ShowGuildInfo(null);
            RequestGuild_Get_Info();
        }
        else
        {
            FormGuild.Instance.ShowGridView(null, 1);
            RequestGuild_Guild_List(0);
        }
    }
    /// <summary>
    /// 请求工会列表
    /// </summary>
    /// <param name="currentPage"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Guild_List(int currentPage)
    {
        // The page is sent unchanged, and ShowGuild passes 0 for the first page. The wait, member
        // and event requests instead take 1-based pages and subtract one.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Guild_List);
        sendParams.Add((byte)ParameterCode.CurrentPage, currentPage);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 请求工会信息
    /// </summary>
    //------------------------------------------------------------------------
    public void RequestGuild_Get_Info()
    {
        // Carries only the sub-operation code. The guild info case handles the reply, and a
        // successful create also leads through this request.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Get_Info);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 请求个人工会信息
    /// </summary>
    //------------------------------------------------------------------------
    public void RequestGuild_Getmember_Info()
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Getmember_Info);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary> 
    /// 检查工会名
    /// </summary>
    /// <param name="sname"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Validate_Name(string sname)
    {
        // Only the name is checked here; it is not stored in CurrentGuildName.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Validate_Name);
        sendParams.Add((byte)ParameterCode.GuildName, sname);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 创建工会
    /// </summary>
    //------------------------------------------------------------------------
    public void RequestGuild_Create(int holyID)
    {
        // The guild name comes from CurrentGuildName rather than from a parameter, and it is sent
        // together with the chosen holy ID.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.GuildName, CurrentGuildName);
        sendParams.Add((byte)ParameterCode.GuildHolyID, holyID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Create);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 加入工会
    /// </summary>
    /// <param name="nGuildID"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Join(int nGuildID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.GuildID, nGuildID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Join);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 取消加入工会
    /// </summary>
    /// <param name="nGuildID"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Join_Cancel(int nGuildID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.GuildID, nGuildID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Join_Cancle);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 浏览申请列表
    /// </summary>
    /// <param name="mPageIndex"> PageIndex base 1</param>
    //------------------------------------------------------------------------
    public void RequestGuild_Wait_List(int mPageIndex)
    {
        // Converts the 1-based page to a 0-based index: page 1 becomes 0 and page 3 becomes 2,
        // while a page of 0 would send -1.
        int nPageIndex = mPageIndex - 1; // PageIndex base 0
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.CurrentPage, nPageIndex);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Wait_List);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 处理申请
    /// </summary>
    /// <param name="nPlayerID"></param>
    /// <param name="nApplication"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Application(int nPlayerID, int nApplication)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // nApplication is passed through as the GuildApplication value, and a reply of 1 or 28
        // refreshes the applicant list.
        sendParams.Add((byte)ParameterCode.PlayerRoleID, nPlayerID);
        sendParams.Add((byte)ParameterCode.GuildApplication, nApplication);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Application);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 解散工会
    /// </summary>
    //------------------------------------------------------------------------
    public void RequestGuild_Dissolution()
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Dissolution);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 请求成员列表
    /// </summary>
    /// <param name="nPage">nPage base 1</param>
    //------------------------------------------------------------------------
    public void RequestGuild_Member_List(int nPage)
    {
        // Applies the same 1-based to 0-based shift as the applicant list, so page 1 is sent as 0.
        int nPageIndex = nPage - 1;
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.CurrentPage, nPageIndex);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Member_List);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 请求工会动态
    /// </summary>
    /// <param name="nPage">nPage base 1</param>
    public void RequestGuild_Event_List(int nPage)
    {
        // Applies the same shift for the event list. The reply fills GuildEventInTab and
        // m_nMaxEventPage.
        int nPageIndex = nPage - 1;
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.CurrentPage, nPageIndex);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Event_List);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 退出工会
    /// </summary>
    //------------------------------------------------------------------------
    public void RequestGuild_Exit()
    {
        // On success, the reply replaces guildInfo with an empty object and sets the apply status
        // to Perfect.
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Exit);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 剔除帮众
    /// </summary>
    /// <param name="nTargetID"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Kickout(int nTargetID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Sends the target's role ID; a successful reply reloads member page 1.
        sendParams.Add((byte)ParameterCode.PlayerRoleID, nTargetID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Kickout);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 成员信息
    /// </summary>
    /// <param name="nTargetID"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Member_Detail(int nTargetID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.PlayerRoleID, nTargetID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Member_Detail);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 留言
    /// </summary>
    /// <param name="scontent"></param>
    public void RequestGuild_Leave_Message(string scontent)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Only the text is sent. A successful reply refreshes the form but does not copy the text
        // into guildInfo.
        sendParams.Add((byte)ParameterCode.GuildLeaveMessage, scontent);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Leave_Message);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 介绍
    /// </summary>
    /// <param name="scontent"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Introduction(string scontent)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Works the same way as the leave message: only the text is sent, and the reply does not
        // update guildInfo.Introduction.
        sendParams.Add((byte)ParameterCode.GuildIntroduction, scontent);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Introduction);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 职位修改
    /// </summary>
    /// <param name="nTargetID"></param>
    /// <param name="nPost"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Update_Post(int nTargetID, int nPost)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Both the target role and the new post are sent. The post value in the reply decides
        // whether the local purview changes.
        sendParams.Add((byte)ParameterCode.PlayerRoleID, nTargetID);
        sendParams.Add((byte)ParameterCode.GuildMemberPost, nPost);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Update_Post);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 更换次元水晶
    /// </summary>
    /// <param name="holyID"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Change_Holy(int holyID)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // A successful reply copies the returned holy ID into guildInfo.HolyID.
        sendParams.Add((byte)ParameterCode.GuildHolyID, holyID);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Change_Holy);

        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 捐出次元水晶
    /// </summary>
    /// <param name="nValue"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Contribute_Holy(int nValue)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Only the amount is sent. The reply returns fresh holy, point, grade, contribution and
        // prestige values that overwrite guildInfo.
        sendParams.Add((byte)ParameterCode.GuildContributeValue, nValue);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Contribute_Holy);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 捐献技能
    /// </summary>
    /// <param name="nSkillID"></param>
    /// <param name="nValue"></param>
    //------------------------------------------------------------------------
    public void RequestGuild_Contribute_Skill(int nSkillID, int nValue)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Sends the skill ID and the amount. On success, the reply patches matching GuildSkillList
        // rows and then re-requests the open skill page.
        sendParams.Add((byte)ParameterCode.GuildSkillID, nSkillID);
        sendParams.Add((byte)ParameterCode.GuildContributeValue, nValue);
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Contribute_Skill);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, bSendReliable);
    }

    /// <summary>
    /// 请求vip奖励表
    /// </summary>
    //------------------------------------------------------------------------
    public void SendCmd_GetDataTable_VipConfig()
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Goes under the Mall operation code instead of Guild, with the mall sub-operation code
        // itself as the parameter key and 0 as its value. It always sends reliably instead of
        // using bSendReliable.
        sendParams.Add((byte)MallSubOperationCode.GetDataTable_VipConfig, 0);

        Game.Instance.SendToServer((byte)ClientOperationCode.Mall, sendParams, true);
    }

    /// <summary>
    /// 领取vip礼包
    /// </summary>
    /// <param name="level"></param>
   //------------------------------------------------------------------------
    public void SendCmd_GetGoods_VipConfig(int level)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // The level is narrowed with (byte), which in the default unchecked context keeps only the
        // low eight bits. Values from 0 to 255 pass through intact, and 300 would be sent as 44.
        sendParams.Add((byte)MallSubOperationCode.GetGoods_VipConfig, (byte)level);

        Game.Instance.SendToServer((byte)ClientOperationCode.Mall, sendParams, true);
    }

    /// <summary>
    /// 一键同意加入
    /// </summary>
    //------------------------------------------------------------------------
    public void SendCmd_AcceptAll(List<int> allId)
    {
        // An empty list sends nothing, so no reply arrives and the applicant view stays as it is.
        if (allId.Count <= 0)
        {
            return;
        }
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Back_Wait_List_Cancel);
        // Each ID becomes a Hashtable key with value 0. A repeated ID makes Hashtable.Add throw
        // ArgumentException before anything is sent.
        var hash = new Hashtable();
        foreach (var item in allId)
        {
            hash.Add(item, 0);
        }
        sendParams.Add((byte)ParameterCode.GuildMemberInfo, hash);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, true);
    }

    /// <summary>
    /// 一键拒绝加入
    /// </summary>
    //------------------------------------------------------------------------
    public void SendCmd_RejectAll()
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();
        // Carries only the sub-operation code and is sent reliably; a reply of 1 empties the local
        // applicant list.
        sendParams.Add((byte)ParameterCode.SubOperationCode, (byte)SubOperationCode.Guild_Back_Exit);
        Game.Instance.SendToServer((byte)ClientOperationCode.Guild, sendParams, true);
    }
    /// <summary>
    /// 创建工会检查
    /// </summary>
    /// <returns></returns>
    private bool CreatGuildError_Click()
    {
        // Callback of the create error box. It hides the holy form if one is present and reopens
        // the guild view through the shared Instance's ShowGuild, which for a player without a
        // guild shows the list and requests page 0, then returns true to whatever invokes the
        // callback.
        if (FormHoly.Instance.form)
        {
            FormHoly.Instance.form.SetActive(false);
        }
        Instance.ShowGuild();
        return true;
    }
    /// <summary>
    /// 创建工会错误提示
    /// </summary>
    /// <param name="nErrorCode"></param>
    //------------------------------------------------------------------------
    public void ShowCreatGuildErrorBox(int nErrorCode)
    {
        // Starts from the generic guild error text, and two name errors get their own text. Every
        // code keeps CreatGuildError_Click as the callback.
        string sErrorCode = GameConfig.GetString("GUILD_MSG_ERROR");
        switch (nErrorCode)
        {
            case (int)ErrorCode.Guild_Create_Invalid_Name: //名称无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Create_UI_2");
                    break;
                }
            case (int)ErrorCode.Guild_Create_Char_No_Allow: //名称无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Create_8");
                    break;
                }
        }

        GameUIMessageBox.DoMessageOKBox(sErrorCode, CreatGuildError_Click);
    }
    /// <summary>
    /// 错误信息
    /// </summary>
    /// <param name="nErrorCode"></param>
    //------------------------------------------------------------------------
    public void ShowErrorBox(int nErrorCode)
    {
        // Unknown codes keep the generic guild error text. The cases below only swap the text key,
        // and several codes share a key.
        string sErrorCode = GameConfig.GetString("GUILD_MSG_ERROR");
        switch (nErrorCode)
        {
            case (int)ErrorCode.Exception:
                {
                    sErrorCode = GameConfig.GetString("GUILD_MSG_ERROR");
                    break;
                }
            case (int)ErrorCode.Guild_GetBaseInfo_Failure:
                {
                    sErrorCode = GameConfig.GetString("GUILD_MSG_ERROR");
                    break;
                }
            case (int)ErrorCode.Guild_Exit_KickedOut:
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
                    break;
                }
            case (int)ErrorCode.Guild_Update_Post_SamePost:
                { //任命的职位与原来相同
                    sErrorCode = GameConfig.GetString("ID_Guild_Msg_Same");
                    break;
                }
            case (int)ErrorCode.Guild_Update_Post_Invalid:
                {//会长只能任命副会长，禀讨／一般成员和副会长只能任命禀／讨／一般
                    sErrorCode = GameConfig.GetString("ID_Guild_Msg_Maxlength");
                    break;
                }
            case (int)ErrorCode.Guild_Leave_Message_Invalid:
                {  //设置公告内容过长
                    sErrorCode = GameConfig.GetString("ID_Guild_Msg_Maxlength");
                    break;
                }
            case (int)ErrorCode.Guild_Introduction_Invalid:
                { //设置帮派宣言过长
                    sErrorCode = GameConfig.GetString("ID_Guild_Msg_Maxlength");
                    break;
                }
            case (int)ErrorCode.Guild_GetMember_Info_NotInGuild:
                {//不在工会内
                    sErrorCode = GameConfig.GetString("ID_Guild_EGHR_NotGuildMember");
                    break;
                }
            case (int)ErrorCode.Guild_Update_Post_PostSame:
                {//任命的职位与原来相同
                    sErrorCode = GameConfig.GetString("ID_Guild_PostSame");
                    break;
                }
            case (int)ErrorCode.Guild_ChangeHoly_NotChair:
                {// 只有会长才能转换次元水晶
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
                    break;
                }
            case (int)ErrorCode.Guild_ContributeHoly_NotInGuild:
                {// 你已经不在公会内，不能捐赠
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
                    break;
                }
            case (int)ErrorCode.Guild_ContributeHoly_SameHoly:
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_EGHR_HolySame");
                    break;
                }
            case (int)ErrorCode.Guild_HolyInfo_MoneyNotEnough:
            {
                // For this code, the OK box below still opens in addition to DoNotEnoughVipGold,
                // carrying the generic text because sErrorCode is not changed.
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
                    break;
                }
            case (int)ErrorCode.Guild_HolyInfo_NeedLVHigher:
            {
                    sErrorCode = GameConfig.GetString("ID_Guild_MaxLevel");
                    break;
                }
            case (int)ErrorCode.Guild_HolyInfo_WrongType:
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_HolyTypeError");
                    break;
                }
            case (int)ErrorCode.Guild_HolyInfo_NoDetail:
                {// 数据库没有找到该配置
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Holy_3");
                    break;
                }
            case (int)ErrorCode.Guild_HolyInfo_NoSuchSkill:
                {// 数据中没有该技能
                    sErrorCode = GameConfig.GetString("ID_Guild_InvalidSkill");
                    break;
                }
            case (int)ErrorCode.Guild_Skill_AlreadHigh:
                {//已经是高级的技能了
                    sErrorCode = GameConfig.GetString("ID_Guild_MaxLevel");
                    break;
                }
            case (int)ErrorCode.Guild_Bind_Not_Enough_Money:
                {//你绑定元宝不足
                    sErrorCode = GameConfig.GetString("MAIL_TAKE_NOMONEY");
                    break;
                }
            case (int)ErrorCode.Guild_Agree_NotEnough_Gold:
                {//你元宝不足
                    sErrorCode = GameConfig.GetString("100001");
                    break;
                }
            case (int)ErrorCode.Guild_Agree_HasGuild:
                {
                    sErrorCode = GameConfig.GetString("MAIL_AGREE_HASGUILD");
                    break;
                }
            case (int)ErrorCode.Guild_Agree_NotInGuild:
                {//你没有公会无法批准别人加入
                    sErrorCode = GameConfig.GetString("MAIL_AGREE_NOGUILD");
                    break;
                }
            case (int)ErrorCode.Guild_Create_Invalid_Name: //名称无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Create_UI_2");
                    break;
                }
            case (int)ErrorCode.Guild_Create_Char_No_Allow: //名称无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Create_8");
                    break;
                }
            case (int)ErrorCode.Guild_Create_Name_TooLong: //名称无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Create_6");
                    break;
                }
            case (int)ErrorCode.Guild_Skill_Invalid: //工会技能无效
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Skill_1");
                    break;
                }
            case (int)ErrorCode.Guild_Agree_LevelTooLow: //等级太低
                {
                    sErrorCode = GameConfig.GetString("MAIL_AGREE_HASGUILD");
                    break;
                }
            case (int)ErrorCode.Guild_Agree_UpToEightLimit: //上限8
                {
                    sErrorCode = GameConfig.GetString("MAIL_AGREE_GUILDFULL");
                    break;
                }
            case (int)ErrorCode.Guild_Wait_List_Deny:
                {//拒绝加入公会
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_ApplyDenied");
                    break;
                }
            case (int)ErrorCode.Guild_Wait_List_NotAdmin:
                {//您不是管理员，只有管理员才有权操作
                    sErrorCode = GameConfig.GetString("ID_Guild_EGHR_NotGuildMember");
                    break;
                }
            case (int)ErrorCode.Guild_Wait_List_ChairNoExit://会长不能退出
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_ChairmanCannotExit");
                    break;
                }
            case (int)ErrorCode.Guild_Skill_PreSkill_Invalid:
                {
                    sErrorCode = GameConfig.GetString("ID_Guild_Message_Skill_1");
                    break;
                }
        }
        // Every code, including the money case, ends in one OK box with no callback.
        GameUIMessageBox.DoMessageOKBox(sErrorCode, null);
    }

    /// <summary>
    /// 报错
    /// </summary>
    /// <param name="msg"></param>
    //------------------------------------------------------------------------
    public void ShowErrorBox(string msg)
    {
        // Shows caller-supplied text directly, with no code lookup and no callback.
        GameUIMessageBox.DoMessageOKBox(msg, null);
    }
}
