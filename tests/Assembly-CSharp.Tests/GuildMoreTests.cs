/*
 * Tests that drive a guild member's window through its real UI components and a simulated server.
 * Each test first opens the window through OpenWindow, which runs GuildTradeTest's Get_Info
 * exchange. It then clicks tabs, rows and buttons, checks the op 184 sub-operations they send, and
 * feeds server answers through Answer until the UI reaches the expected state. Member builds rows
 * for the member-list answer. The dungeon tests work with ops 158 and 177 instead. A test only
 * inspects a request after the UI action that sends it, and only checks an answer after the
 * request it replies to.
 */
using System.Collections;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The guild window of a member, as the main city's UI root holds it: tabs, info, members and applications.
    public abstract class GuildMoreTest : GuildTradeTest
    {
        /// <summary>
        /// Set only by OpenWindow, so it stays null until a test calls OpenWindow.
        /// </summary>
        protected FormBaseInfo window;

        /// <summary>
        /// The defaults match OpenGuildWindow's, so OpenWindow() opens guild "Dawn" at grade 3 with
        /// relic type 1 at level 2. Only post and the relic values vary between tests.
        /// </summary>
        protected void OpenWindow(int post = 1, int holyId = 1, int holyLevel = 2, int holyValue = 0)
        {
            window = OpenGuildWindow(post, holyId, holyLevel, holyValue);
        }

        /// <summary>
        /// One member entry for a Guild_Member_List answer, with contribution 40 and prestige 1
        /// fixed. When online is 1 the row shows the ONLINE text. When it is 0 the row shows
        /// lastLogin cut to its day in grey: Member(9, "Ann", 3, 2, 25, 0, "2015-03-04 10:20:00")
        /// gives "2015-03-04".
        /// </summary>
        protected static Hashtable Member(int roleId, string name, int post, int profession, int grade, int online, string lastLogin)
        {
            return Table(ParameterCode.PlayerRoleID, roleId, ParameterCode.GuildMemberName, name, ParameterCode.GuildMemberPost, post,
                ParameterCode.GuildMemberProfession, profession, ParameterCode.GuildMemberGrade, grade, ParameterCode.GuildMemberContribution, 40,
                ParameterCode.GuildMemberLastLogin, lastLogin, ParameterCode.GuildMemberPrestige, 1, ParameterCode.GuildMemberOnline, online);
        }
    }

    /// <summary>
    /// Window-level behaviour: the first tab after Get_Info, the two notice editors, and how a tab
    /// click switches tabs and asks for that tab's data.
    /// </summary>
    public class GuildMoreWindowTests : GuildMoreTest
    {
        [Fact]
        public void GuildInfoAnswerOpensTheWindowOnTheBaseInfoTab()
        {
            // Post 2 makes txtPost read "Administrator" and gives the hero post 2's purview row,
            // which is checked at the end.
            OpenWindow(post: 2);
            FormGuildBaseInfo_TabA tabA = FormGuildBaseInfo_TabA.Instance;

            Assert.True(window.tab_1.activeSelf);
            Assert.False(window.tab_2.activeSelf);
            Assert.True(FormBaseInfoTabCtrl.Instance.tabCheckedBgLst[0].gameObject.activeSelf);
            Assert.Equal("Dawn", tabA.txtName.text);
            Assert.Equal("3", tabA.txtGrade.text);
            // Each shown value comes from OpenGuildWindow's answer. "50/200" is GuildPoints 50
            // over GuildPointLV 200, "8/30" is member count over maximum, and "70" and "100" are
            // the member's contribution and next contribution.
            Assert.Equal("50/200", tabA.txtGuildPoints.text);
            Assert.Equal("8/30", tabA.txtMemberCount.text);
            Assert.Equal("Administrator", tabA.txtPost.text);
            Assert.Equal("Known", tabA.txtReputation.text);
            Assert.Equal("70", tabA.txtContribution.text);
            Assert.Equal("100", tabA.txtNextContribution.text);
            Assert.Equal("Be kind", tabA.txtLeaveMessage.text);
            // The default relic level 2 picks type 1's level-2 row, whose effect text the table
            // tests also read.
            Assert.Equal("Qinglong", tabA.holyName.text);
            Assert.Equal("Attack power of all members +2%", tabA.holyEffect.text);
            // The first event row comes from the LastEventOne entry in the Get_Info answer.
            Assert.Equal("Ann", tabA.form_EventDataTable_Start.dataGridView[0].GetComponent<DataRowGuildEvent>().PlayerRoleID_Txt.text);
            Assert.Equal(2, GuildMain.Instance.LoginPlayerPost);
            // Opening the window also sets the hero's rights from the post, the same list
            // SetNewPurview(2) gives in GuildTableTests.
            Assert.Equal(new List<int> { 1, 4, 6, 7, 8 }, Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList);
        }

        [Fact]
        public void NoticeButtonsOpenTheTextBoxAndSendTheTypedTextAsItsKind()
        {
            OpenWindow();
            FormGuildBaseInfo_TabF notices = FormGuildBaseInfo_TabF.Instance;
            TextBoxMultiline textBox = window.formTextBoxMultiline.GetComponent<TextBoxMultiline>();
            // Counts the Get_Info requests that have reached the server. A rise in this count is
            // the sign that the notices were read again.
            System.Func<int> infoAsks = () => GuildAsks(SubOperationCode.Guild_Get_Info);
            Assert.False(window.formTextBoxMultiline.activeSelf);
            Assert.Equal(1, infoAsks()); // on opening

            notices.UpdateLeaveMessage_Click();
            Assert.True(window.formTextBoxMultiline.activeSelf);
            textBox.txt.text = "Raid at nine";
            // SendMessage calls the OK_Click handler by name, the way a UI click would reach it.
            textBox.SendMessage("OK_Click", textBox.gameObject);
            Assert.False(window.formTextBoxMultiline.activeSelf);
            Assert.Equal("Raid at nine", Sent(SentGuild(SubOperationCode.Guild_Leave_Message), ParameterCode.GuildLeaveMessage));
            // A successful answer makes the window ask for the guild info a second time while the
            // base-info tab stays shown.
            Answer(184, Guild(SubOperationCode.Guild_Leave_Message, ParameterCode.Result, (int)ErrorCode.SUCCESS), () => infoAsks() == 2); // the notices are asked again
            Assert.True(window.tab_1.activeSelf);
            // The Guild_Leave_Message_Invalid code is turned into its own message in the OK box.
            Answer(184, Guild(SubOperationCode.Guild_Leave_Message, ParameterCode.Result, (int)ErrorCode.Guild_Leave_Message_Invalid),
                () => GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Assert.Equal("The text is too long.", GameUIMessageBox.Instance.m_txtOkBox.text);

            notices.UpdateIntroduction_Click();
            // Opening the introduction editor clears the text that was typed for the notice.
            Assert.Equal("", textBox.txt.text);
            textBox.SendMessage("OK_Click", textBox.gameObject); // nothing typed: closed, nothing sent
            Assert.False(window.formTextBoxMultiline.activeSelf);
            // Gives the network a few frames, so that any request sent would have reached the
            // server before the count is read.
            Host.Run(3);
            Assert.Equal(0, GuildAsks(SubOperationCode.Guild_Introduction));
            notices.UpdateIntroduction_Click();
            textBox.txt.text = "Friendly guild";
            textBox.SendMessage("OK_Click", textBox.gameObject);
            Assert.Equal("Friendly guild", Sent(SentGuild(SubOperationCode.Guild_Introduction), ParameterCode.GuildIntroduction));
            // The third info request confirms that the introduction's success is handled the same
            // way as the notice's.
            Answer(184, Guild(SubOperationCode.Guild_Introduction, ParameterCode.Result, (int)ErrorCode.SUCCESS), () => infoAsks() == 3);
        }

        [Fact]
        public void ATabClickMarksItsTabAndAsksItsData()
        {
            OpenWindow();
            FormBaseInfoTabCtrl tabs = FormBaseInfoTabCtrl.Instance;

            // Tab 4 is the tech tab, which GuildMoreSkillTests also opens with TabName_4.
            ClickTab(FormBaseInfoTabCtrl.TabName_4);

            Assert.True(window.tab_4.activeSelf);
            Assert.False(window.tab_1.activeSelf);
            // The checked and plain background lists are zero-based, so tab 4 is index 3. Exactly
            // one of the two backgrounds is active for each tab.
            Assert.True(tabs.tabCheckedBgLst[3].gameObject.activeSelf && !tabs.tabBgLst[3].gameObject.activeSelf);
            Assert.True(!tabs.tabCheckedBgLst[0].gameObject.activeSelf && tabs.tabBgLst[0].gameObject.activeSelf);
            // The skill list is asked for with CurrentPage 1, while the member and application
            // lists send 0.
            Assert.Equal(1, Sent(SentGuild(SubOperationCode.Guild_Skill_List), ParameterCode.CurrentPage));
        }
    }

    // The member tab: the server's member list on the rows, choosing a member, kicking, appointing, the detail.
    public class GuildMoreMemberTests : GuildMoreTest
    {
        /// <summary>
        /// The member grid's rows, read before the tab is clicked and then reused after the answer
        /// fills them.
        /// </summary>
        List<DataRowGuildMember> rows;

        /// <summary>
        /// Opens the window as an administrator, shows the member tab, and answers its page-0
        /// request with two members on a two-page list.
        /// </summary>
        void ShowMembers()
        {
            OpenWindow(post: 2);
            // Role 5 matches the "Me" entry, so that row counts as the player's own when kicking.
            GuildMain.Instance.LoginPlayerRoleID = 5; // the player's own role (the guild's info doesn't name it)
            rows = Rows<DataRowGuildMember>(FormBaseInfo_TabB.Instance);
            ClickTab(FormBaseInfoTabCtrl.TabName_2);
            Assert.True(window.tab_2.activeSelf);
            Assert.Equal(0, Sent(SentGuild(SubOperationCode.Guild_Member_List), ParameterCode.CurrentPage));
            // "Me" is online with post 2, and "Ann" is offline with post 3, profession 2 and role
            // 9.
            Hashtable members = new Hashtable { { 0, Member(5, "Me", 2, 1, 30, 1, "") }, { 1, Member(9, "Ann", 3, 2, 25, 0, "2015-03-04 10:20:00") } };
            // The wait holds once the second row has a name. Hashtable order is not fixed, so the
            // tests find rows by name through Row rather than by index.
            Answer(184, Guild(SubOperationCode.Guild_Member_List, ParameterCode.GuildMemberInfo, members, ParameterCode.TotalPageCount, 2),
                () => rows[1].txtPlayerName.text != "");
        }

        /// <summary>
        /// Returns null when no row shows that name.
        /// </summary>
        DataRowGuildMember Row(string name)
        {
            return rows.Find(r => r.txtPlayerName.text == name);
        }

        [Fact]
        public void MemberListAnswerFillsTheRowsOfflineInGreyWithTheLastLoginDay()
        {
            ShowMembers();
            DataRowGuildMember me = Row("Me"), ann = Row("Ann");

            // An online member shows the ONLINE text in place of a date and keeps a non-grey name.
            Assert.Equal(GameConfig.GetString("ONLINE"), me.txtLastLogin.text);
            Assert.NotEqual(Color.gray, me.txtPlayerName.color);
            Assert.Equal("2015-03-04", ann.txtLastLogin.text);
            Assert.Equal(Color.gray, ann.txtPlayerName.color);
            // Post 3 reads as the General post, and prestige 1 shows the text under
            // ID_Guild_Prestige_2.
            Assert.Equal(GameConfig.GetString("ID_Guild_Post_General"), ann.txtPost.text);
            Assert.Equal(GameConfig.GetString("ID_Guild_Prestige_2"), ann.txtReputation.text);
            // The grid holds more rows than the answer filled. The unused third row keeps an empty
            // name.
            Assert.Equal("", rows[2].txtPlayerName.text);
            // Page 0 on the wire is shown as 1, over TotalPageCount 2.
            Assert.Equal("1/2", FormBaseInfo_TabB.Instance.dataGridViewPaging.txtCurrentPage.text);
        }

        [Fact]
        public void KickingALowerMemberAsksThenSendsItButNotOneself()
        {
            ShowMembers();
            GameObject kick = CtrlButton_GuildMember.Instance.btnGuildMemberKicked;
            // The kick button stays hidden until a row is chosen. Calling the kick command
            // directly with no row asks the player to choose one.
            Assert.False(kick.activeSelf);
            FormBaseInfo_TabB.Instance.SendCmdGuildMemberKickedOut();
            Assert.Equal(GameConfig.GetString("MSGBOX_SELECTROLE"), GameUIMessageBox.Instance.m_txtOkBox.text);

            // The row handler accepts a null sender.
            Row("Me").On_SelectedRow(null);
            Assert.True(kick.activeSelf);
            kick.SendMessage("OnClick");
            // Kicking the player's own row shows KickedOut_4 in the OK box and sends nothing.
            Assert.Equal(GameConfig.GetString("ID_Guild_Message_KickedOut_4"), GameUIMessageBox.Instance.m_txtOkBox.text);

            Row("Ann").On_SelectedRow(null);
            // Choosing Ann clears Me's selection, so only one row is selected at a time.
            Assert.False(Row("Me").selectedBG.gameObject.activeSelf);
            kick.SendMessage("OnClick");
            // Kicking another member first asks for confirmation. Only DoBtnYes sends the Kickout
            // with Ann's role 9.
            Assert.Equal(GameConfig.GetString("ID_Guild_Message_KickedOut_2"), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal(9, Sent(SentGuild(SubOperationCode.Guild_Kickout), ParameterCode.PlayerRoleID));
            // The member-list request count is taken before the answer, so the wait can see a new
            // request.
            int asks = GuildAsks(SubOperationCode.Guild_Member_List);
            Answer(184, Guild(SubOperationCode.Guild_Kickout, ParameterCode.Result, (int)ErrorCode.SUCCESS),
                () => GuildAsks(SubOperationCode.Guild_Member_List) > asks); // the list asked again, from its first page
            Assert.Equal(0, Sent(SentGuild(SubOperationCode.Guild_Member_List), ParameterCode.CurrentPage));
        }

        [Fact]
        public void MemberDetailShowsTheChosenRowsNameAndClass()
        {
            ShowMembers();
            FormGuildBaseInfo_TabB_Detail detail = FormGuildBaseInfo_TabB_Detail.Instance;
            Row("Ann").On_SelectedRow(null);

            // Opens the detail through the window's handler with an empty event info. The detail
            // reads the chosen row.
            window.GuildMemberDetail_Click(new MessageEventInfo());

            Assert.Equal("Ann", detail.txtRoleName.text);
            // Ann's profession 2 picks the class sprite.
            Assert.Equal(FormCommonDatas.Instance.GetProfessionSpriteName(2), detail.iconProfession.spriteName);
            Assert.Equal("LV " + Hero.MyHero.Level, detail.txtGrade.text); // the stats shown are the player's own
        }

        [Fact]
        public void AppointingAPostPicksItFromTheListAndSendsIt()
        {
            ShowMembers();
            FormUpdatePost form = window.formUpdatePost.GetComponent<FormUpdatePost>();
            FormPostDict dict = window.formPostDict.GetComponent<FormPostDict>();
            Row("Ann").On_SelectedRow(null);

            // The appoint button opens the post form for the chosen row, here Ann.
            CtrlButton_GuildMember.Instance.btnUpdatePost.SendMessage("OnClick");
            Assert.True(window.formUpdatePost.activeSelf);
            Assert.Equal("Ann", form.txtPlayerName.text);
            form.SendMessage("OnSelect_Click", form.gameObject);
            Assert.True(window.formPostDict.activeSelf);
            // The post list's item is the child named by FormPostDict.Administrator. Choosing it
            // closes the list and writes the post's name into the form.
            dict.SendMessage("SelectDictItem_Click", dict.transform.FindChild(FormPostDict.Administrator).gameObject);
            Assert.False(window.formPostDict.activeSelf);
            Assert.Equal(GameConfig.GetString("ID_Guild_Post_Administrator"), form.txtCurrentSelectPost.text);

            form.SendMessage("OK_Click", form.gameObject);
            SentOperation sent = SentGuild(SubOperationCode.Guild_Update_Post);
            Assert.Equal(9, Sent(sent, ParameterCode.PlayerRoleID));
            // Administrator goes out as post 2, the same number that shows "Administrator" in the
            // base-info tab.
            Assert.Equal(2, Sent(sent, ParameterCode.GuildMemberPost));
            Assert.False(window.formUpdatePost.activeSelf);
            // After sending, the form closes and the member tab forgets its chosen row, so a
            // second appointment needs a new choice.
            Assert.Null(FormBaseInfo_TabB.Instance.currentRow);
        }
    }

    // The management tab: the join applications, accepting one or all.
    public class GuildMoreApplicationTests : GuildMoreTest
    {
        /// <summary>
        /// Opens the management tab, lists two applicants, accepts one, then accepts all.
        /// </summary>
        [Fact]
        public void ManagementTabListsTheApplicantsAndAcceptsOneOrAll()
        {
            OpenWindow();
            FormHandleApplication form = FormHandleApplication.Instance;
            List<DataRowWaitApply> rows = Rows<DataRowWaitApply>(form);

            ClickTab(FormBaseInfoTabCtrl.TabName_6);
            Assert.True(window.tab_6.activeSelf);
            Assert.True(window.formHandleApplication.activeSelf);
            // This also waits for the page request, which must be sent before the answer below.
            Assert.Equal(0, Sent(SentGuild(SubOperationCode.Guild_Wait_List), ParameterCode.CurrentPage)); // pages count from 0 on the wire
            // The accept-all button stays hidden until an answer brings applicants. Its showing is
            // what the wait below looks for.
            Assert.False(form.m_BtnAcceptAll.activeSelf);

            Hashtable applicants = new Hashtable
            {
                { 0, Table(ParameterCode.PlayerRoleID, 21, ParameterCode.GuildMemberName, "Kim", ParameterCode.GuildMemberProfession, 3, ParameterCode.GuildMemberGrade, 12) },
                { 1, Table(ParameterCode.PlayerRoleID, 22, ParameterCode.GuildMemberName, "Lee", ParameterCode.GuildMemberProfession, 1, ParameterCode.GuildMemberGrade, 14) },
            };
            Answer(184, Guild(SubOperationCode.Guild_Wait_List, ParameterCode.TotalPageCount, 1, ParameterCode.GuildMemberInfo, applicants),
                () => form.m_BtnAcceptAll.activeSelf);
            // With two applicants the third row is hidden, unlike the member grid, which keeps
            // empty rows shown.
            Assert.False(rows[2].gameObject.activeSelf);
            DataRowWaitApply lee = rows.Find(r => r.txtName.text == "Lee");
            Assert.Equal("14", lee.txtGrade.text);
            // Each row's accept button appears only once that row is selected.
            Assert.False(lee.btnApplyOK.activeSelf);

            lee.On_SelectedRow(null);
            Assert.True(lee.btnApplyOK.activeSelf);
            lee.btnApplyOK.SendMessage("OnClick");
            SentOperation yes = SentGuild(SubOperationCode.Guild_Application);
            Assert.Equal(22, Sent(yes, ParameterCode.PlayerRoleID));
            // Accepting one applicant sends that role id with GuildApplication 1.
            Assert.Equal(1, Sent(yes, ParameterCode.GuildApplication));

            form.m_BtnAcceptAll.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            // Accept-all is sent as Guild_Back_Wait_List_Cancel, with a hashtable keyed by the
            // role ids of every listed applicant: here 21 and 22 and nothing else.
            Hashtable all = (Hashtable)Sent(SentGuild(SubOperationCode.Guild_Back_Wait_List_Cancel), ParameterCode.GuildMemberInfo);
            Assert.True(all.ContainsKey(21) && all.ContainsKey(22) && all.Count == 2);
        }
    }
    // The server's answers to handling applications: a yes re-reads the list, a refusal shows why.
    public class GuildMoreApplicationAnswerTests : GuildMoreTest
    {
        /// <summary>
        /// Handles answers to application requests without opening the management tab first.
        /// </summary>
        [Fact]
        public void AcceptedApplicationReReadsTheListAndAFullGuildRefusesAcceptAll()
        {
            OpenWindow();

            // An application answer with Result 1 makes the client ask for the wait list again
            // from page 0.
            Answer(184, Guild(SubOperationCode.Guild_Application, ParameterCode.Result, 1), () => SentGuild(SubOperationCode.Guild_Wait_List) != null);
            Assert.Equal(0, Sent(SentGuild(SubOperationCode.Guild_Wait_List), ParameterCode.CurrentPage));

            // This code is shown as "The guild is full.", the same text that a failed join shows
            // in GuildHandlerTests.
            Answer(184, Guild(SubOperationCode.Guild_Back_Wait_List_Cancel, ParameterCode.Result, (int)ErrorCode.Guild_Agree_UpToEightLimit),
                () => GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Assert.Equal("The guild is full.", GameUIMessageBox.Instance.m_txtOkBox.text);
        }
    }

    // The holy relic tab, choosing or changing the relic, contributing guild tokens (item 530001) to it.
    public class GuildMoreHolyTests : GuildMoreTest
    {
        [Fact]
        public void HolyTabShowsTheRelicTheNextLevelAndTheProgress()
        {
            // At relic level 1 the tab shows the next level's row. For type 1 that row's cost is
            // 300 (the table test's GetInfo(1, 2)), so progress 120 reads "120/300" beside the
            // "+2%" effect.
            OpenWindow(holyId: 1, holyLevel: 1, holyValue: 120);
            FormBaseInfo_Tab_Holy tab = FormBaseInfo_Tab_Holy.Instance;
            // The hero's gold and the 5 guild tokens from the bag answer appear unchanged in the
            // tab.
            Hero.MyHero.Gold = 900;
            BagHolds(530001, 5);

            ClickTab(FormBaseInfoTabCtrl.TabName_3);

            Assert.True(window.tab_3.activeSelf);
            Assert.Equal("Qinglong", tab.Name.text);
            Assert.Equal("1", tab.Grade.text);
            Assert.Equal("Attack power of all members +2%", tab.NextLevelEffect.text);
            Assert.Equal("120/300", tab.CurrentCompleted.text);
            // The guild level comes from grade 3 in the Get_Info answer.
            Assert.Equal("3", tab.CurrentGuildLevel.text);
            Assert.Equal("900", tab.CurrentPlayerGold.text);
            Assert.Equal("5", tab.CurrentPlayerProps.text);
        }

        [Fact]
        public void ContributionRefusesMoreTokensThanHeldAndSendsTheAmount()
        {
            OpenWindow(holyId: 1, holyLevel: 1, holyValue: 120);
            Form_HolyContribution form = window.form_holyContribution.GetComponent<Form_HolyContribution>();
            BagHolds(530001, 5);
            ClickTab(FormBaseInfoTabCtrl.TabName_3);

            FormBaseInfo_Tab_Holy.Instance.Contribution_Click();
            Assert.True(window.form_holyContribution.activeSelf);
            Assert.Equal("120/300", form.CurrentCompleted.text);
            // Zero is refused with the Skill_3 message.
            form.CurrencyValue.text = "0";
            form.SendMessage("On_OK_Click", form.gameObject);
            Assert.Equal(GameConfig.GetString("ID_Guild_Message_Skill_3"), GameUIMessageBox.Instance.m_txtOkBox.text);
            // Six tokens with only five held gives the Holy_3 message, and the form stays open.
            form.CurrencyValue.text = "6";
            form.SendMessage("On_OK_Click", form.gameObject);
            Assert.Equal(GameConfig.GetString("ID_Guild_Message_Holy_3"), GameUIMessageBox.Instance.m_txtOkBox.text);
            Assert.True(window.form_holyContribution.activeSelf);

            // Exactly the held amount is sent as GuildContributeValue, and the form closes.
            form.CurrencyValue.text = "5";
            form.SendMessage("On_OK_Click", form.gameObject);
            Assert.Equal(5, Sent(SentGuild(SubOperationCode.Guild_Contribute_Holy), ParameterCode.GuildContributeValue));
            Assert.False(window.form_holyContribution.activeSelf);
        }

        [Fact]
        public void ChangingTheRelicLocksTheCurrentOneAndAsksDiamondsForAnother()
        {
            // The guild's current relic is type 2, so the type-1 row is the one that can be
            // chosen.
            OpenWindow(holyId: 2, holyLevel: 1);
            FormHoly holy = FormHoly.Instance;
            FormSelectHoly select = holy.form.GetComponent<FormSelectHoly>();
            List<DataRowHoly> rows = Rows<DataRowHoly>(select);
            // 100 diamonds falls short of the change price, while 500 is enough, as the steps
            // below show.
            Hero.MyHero.VipGold = 100;
            ClickTab(FormBaseInfoTabCtrl.TabName_3);

            FormBaseInfo_Tab_Holy.Instance.UpdateHoly_Click();
            Assert.True(holy.form.activeSelf);
            DataRowHoly current = rows.Find(r => r.HolyType == 2), other = rows.Find(r => r.HolyType == 1);
            Assert.True(current.currentHoly.activeSelf);
            // The current relic's row is marked and has its collider turned off, so it cannot be
            // clicked. It still starts as the form's chosen row.
            Assert.False(current.boxCollider.enabled);
            Assert.Same(current, select.currentRow);
            Assert.True(select.BtnSelectedUpdate.activeSelf);
            // Rows of other relics show their level-1 effect from the detail table.
            Assert.Equal(GuildHolyDetailConfigDB.Instance.GetInfo(1, 1).EffectText, other.txtEffectText.text);

            // Choosing the other row shows its name and clears the current row's selection.
            other.On_SelectedRow(other.gameObject);
            Assert.Equal("Qinglong", select.currentName.text);
            Assert.False(current.selectedBG.gameObject.activeSelf);
            select.SendMessage("Holy_Update_Click", select.gameObject);
            // With too few diamonds the change stops at the not-enough-money box, before any
            // confirmation.
            Assert.True(GameUIMessageBox.Instance.m_notEnoughMoneyBox.activeSelf);

            Hero.MyHero.VipGold = 500;
            select.SendMessage("Holy_Update_Click", select.gameObject);
            // The confirmation text formats the price 500. The change is only sent after DoBtnYes.
            Assert.Equal(string.Format(GameConfig.GetString("ID_Guild_Holy_Msg_1"), 500), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal(1, Sent(SentGuild(SubOperationCode.Guild_Change_Holy), ParameterCode.GuildHolyID));

            // Rows are filled in key order, so rows[0] has type 1 and rows[1] has type 2. The row
            // matching the guild's relic, type 2, becomes currentRow again.
            select.ShowGridView(new MessageEventInfo { dict = { { 1, "1,Qinglong,a,1" }, { 2, "2,Suzaku,b,2" } } }); // rows the server sends
            Assert.Equal(new[] { 1, 2 }, new[] { rows[0].HolyType, rows[1].HolyType });
            Assert.Same(rows[1], select.currentRow); // the guild's own relic chosen
        }
    }
    // The tech tab: the guild's skills two to a page, contributing gold, tokens or diamonds to one.
    public class GuildMoreSkillTests : GuildMoreTest
    {
        /// <summary>
        /// The tech tab and its grid rows, set by ShowSkills.
        /// </summary>
        FormGuildBaseInfo_Tab_Skill tab;
        List<DataRowSkill> rows;

        /// <summary>
        /// Holds 40 diamonds and 5 tokens, opens the tech tab, and answers with two skills: ID 3
        /// with process 4000 and a top level of 5, and ID 2 with process 0.
        /// </summary>
        void ShowSkills()
        {
            OpenWindow();
            Hero.MyHero.VipGold = 40;
            BagHolds(530001, 5);
            tab = FormGuildBaseInfo_Tab_Skill.Instance;
            rows = Rows<DataRowSkill>(tab);
            ClickTab(FormBaseInfoTabCtrl.TabName_4);
            Hashtable skills = new Hashtable
            {
                { 0, Table(ParameterCode.GuildSkillID, 3, ParameterCode.GuildSkillProcess, 4000, ParameterCode.GuildSkillIsCompleted, 0, ParameterCode.GuildSkillLevelMax, 5) },
                { 1, Table(ParameterCode.GuildSkillID, 2, ParameterCode.GuildSkillProcess, 0, ParameterCode.GuildSkillIsCompleted, 0) },
            };
            // The wait holds once the second row is shown.
            Answer(184, Guild(SubOperationCode.Guild_Skill_List, ParameterCode.TotalPageCount, 2, ParameterCode.GuildSkillList, skills),
                () => rows[1].gameObject.activeSelf);
        }

        [Fact]
        public void SkillListAnswerFillsTwoRowsWithTableNamesCostsAndTheHud()
        {
            ShowSkills();
            DataRowSkill agility = rows.Find(r => r.ID == 3);

            // GuildSkillLevelMax 5 is added to the table name as "[MAX" + "LEV" + "5]", using the
            // configured strings.
            Assert.Equal("Agility[" + GameConfig.GetString("LBL_MAX") + GameConfig.GetString("TIP_LEV") + "5]", agility.Name.text);
            // PreSkill 1 is looked up in the skill table, which gives "Power".
            Assert.Equal("Power", agility.PreSkill.text);
            Assert.Equal("2", agility.NeedGuildLevel.text);
            // Process 4000 is shown over the skill table's cost 10000, and this skill shows the
            // gold icon.
            Assert.Equal("4000/10000", agility.CurrentCompleted.text);
            Assert.True(agility.skillGold.activeSelf && !agility.skillVipGold.activeSelf);
            Assert.Equal("3", tab.txtGuildCurrentLevel.text);
            Assert.Equal("40", tab.txtDiamond.text);
            // The diamond and token counts come from ShowSkills' values. The guild level comes
            // from Get_Info.
            Assert.Equal("5", tab.txtProps.text); // the bag's guild tokens
            Assert.Equal("1/2", tab.dataGridViewPaging.txtCurrentPage.text);
        }

        [Fact]
        public void ContributingToASkillChecksTheCurrencyThenSendsAndReloadsThePage()
        {
            ShowSkills();
            Form_SkillContribution form = window.form_SkillContribution.GetComponent<Form_SkillContribution>();
            DataRowSkill intellect = rows.Find(r => r.ID == 2);

            // With no row chosen, the contribute button opens nothing.
            tab.Completed_Click();
            Assert.False(window.form_SkillContribution.activeSelf);
            intellect.On_SelectedRow(intellect.gameObject);
            CodeDB.Instance.baseInfoTabSkill.Completed_Click(); // the tab's contribute button
            Assert.True(window.form_SkillContribution.activeSelf);
            // Skill 2 shows its process 0 over a cost of 20 and uses the guild-token sprite, so
            // its checks are made against the 5 tokens held.
            Assert.Equal("0/20", form.CurrentCompleted.text);
            Assert.Equal("tipGuildItem", form.spriteCurrency.spriteName);

            // Six tokens is more than held and gives the same Holy_3 message the relic
            // contribution uses.
            form.CurrencyValue.text = "6";
            form.SendMessage("On_OK_Click", form.gameObject);
            Assert.Equal(GameConfig.GetString("ID_Guild_Message_Holy_3"), GameUIMessageBox.Instance.m_txtOkBox.text);
            form.CurrencyValue.text = "5";
            form.SendMessage("On_OK_Click", form.gameObject);
            SentOperation sent = SentGuild(SubOperationCode.Guild_Contribute_Skill);
            Assert.Equal(2, Sent(sent, ParameterCode.GuildSkillID));
            Assert.Equal(5, Sent(sent, ParameterCode.GuildContributeValue));
            Assert.False(window.form_SkillContribution.activeSelf);

            // The success answer carries the guild's new totals. The client reads them,
            // GuildPoints 60 as checked below, and asks for the same page again with CurrentPage
            // 1.
            Answer(184, Guild(SubOperationCode.Guild_Contribute_Skill, ParameterCode.Result, (int)ErrorCode.SUCCESS, ParameterCode.GuildSkillID, 2,
                ParameterCode.GuildSkillProcess, 5, ParameterCode.GuildPoints, 60, ParameterCode.GuildPointLV, 200, ParameterCode.GuildGrade, 3,
                ParameterCode.GuildMemberContribution, 10, ParameterCode.GuildMemberNextContribution, 100, ParameterCode.GuildMemberPrestige, 1),
                () => GuildAsks(SubOperationCode.Guild_Skill_List) == 2); // the page asked again
            Assert.Equal(1, Sent(SentGuild(SubOperationCode.Guild_Skill_List), ParameterCode.CurrentPage));
            Assert.Equal(60, GuildlMsgHandler.Instance.GuildInfo.GuildPoints);
        }
    }

    // The guild's event log: five events a page, newest first.
    public class GuildMoreEventTests : GuildMoreTest
    {
        [Fact]
        public void EventListAnswerShowsTheNewestFirstWithThePostOfAnAppointment()
        {
            // Opens the event log and answers one page of two events out of three pages.
            OpenWindow();
            Form_EventDataTable form = window.form_event_list.GetComponent<Form_EventDataTable>();
            List<DataRowGuildEvent> rows = Rows<DataRowGuildEvent>(form);

            // Showing the log sends an Event_List request, which must go out before the answer.
            window.Show_form_event_list();
            Assert.True(window.form_event_list.activeSelf);
            Assert.NotNull(SentGuild(SubOperationCode.Guild_Event_List));

            // Ann's event (id 1) is older than Bob's appointment (id 3, parameter 2), so Bob is
            // listed first.
            Hashtable events = new Hashtable { { 7, GuildEvent("Ann", 1, 0, "2015-03-04 10:20:30") }, { 9, GuildEvent("Bob", 3, 2, "2015-03-05 08:00:15") } };
            Answer(184, Guild(SubOperationCode.Guild_Event_List, ParameterCode.TotalPageCount, 3, ParameterCode.GuildEventList, events),
                () => rows[1].gameObject.activeSelf);

            Assert.Equal("Bob", rows[0].PlayerRoleID_Txt.text);
            // Event 3 reads its parameter as a post, and post 2 gives "Administrator".
            Assert.Equal("was appointed Administrator.", rows[0].EventID_Txt.text);
            // The timestamp is cut to minutes: "08:00:15" shows as "08:00".
            Assert.Equal("2015-03-05 08:00", rows[0].InsertTime.text);
            Assert.Equal("Ann", rows[1].PlayerRoleID_Txt.text);
            Assert.Equal(GameConfig.GetString("ID_Guild_EnumEvent_1"), rows[1].EventID_Txt.text);
            Assert.False(rows[2].gameObject.activeSelf);
            // Row backgrounds alternate: the first row's line background is on and the second's is
            // off.
            Assert.True(rows[0].transform.FindChild("rowLineBg").gameObject.activeSelf);
            Assert.False(rows[1].transform.FindChild("rowLineBg").gameObject.activeSelf);
            Assert.Equal("1/3", form.dataGridViewPaging.txtCurrentPage.text);
        }
    }
    // The guild dungeon: its lobby of rooms (op 158) and its waiting room (op 177).
    public class GuildMoreDungeonTests : GuildTradeTest
    {
        /// <summary>
        /// MembersInRoom is cleared so the waiting room's members do not carry into the next test.
        /// </summary>
        public override void Dispose()
        {
            MultiplayManager.Instance.MembersInRoom.Clear();
            base.Dispose();
        }

        /// <summary>
        /// One room entry of a lobby answer, keyed by the GuildRoomKey bytes.
        /// </summary>
        static Hashtable Room(int id, string leader, int map, int players)
        {
            return new Hashtable { { (byte)GuildRoomKey.EGRK_ID, id }, { (byte)GuildRoomKey.EGRK_LEADER_NAME, leader },
                { (byte)GuildRoomKey.EGRK_MAP_ID, map }, { (byte)GuildRoomKey.EGRK_PLAYER_NUM, players } };
        }

        // The lobby from the main city, the player at level 15.
        static UIGuildCopy Lobby()
        {
            // Level 15 is between map 701's minimum of 10 and map 702's minimum of 20. That
            // decides which room can be joined or created.
            EnterTheMainCity();
            Hero.MyHero.myRoleData.Level = 15;
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GUILDCOPY);
            return UIGuildCopy.Instance;
        }

        [Fact]
        public void LobbyListsTheServerRoomsAndJoinsOnlyAChosenRoomOfTheRightLevel()
        {
            UIGuildCopy lobby = Lobby();
            GameUIMessageBox box = GameUIMessageBox.Instance;

            Assert.True(lobby.m_MainPanal.activeSelf);
            Dictionary<byte, object> ask = WaitSent(158).Parameters;
            // The lobby's first request asks for the room list.
            Assert.Equal((byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_ROOM_LIST, ask[0]);

            Hashtable rooms = new Hashtable { { 0, Room(31, "Ann", 701, 2) }, { 1, Room(32, "Bob", 702, 1) } };
            // The wait holds once the grid holds two slots.
            Answer(158, new Dictionary<byte, object> { { 0, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_ROOM_LIST }, { 2, 8 }, { 4, rooms } },
                () => lobby.m_RoomGrid.GetComponentsInChildren<UIGuildRoomSlot>().Length == 2);
            UIGuildRoomSlot[] slots = lobby.m_RoomGrid.GetComponentsInChildren<UIGuildRoomSlot>();
            UIGuildRoomSlot ann = System.Array.Find(slots, x => x.m_LeaderName.text == "Ann"), bob = System.Array.Find(slots, x => x.m_LeaderName.text == "Bob");
            Assert.Equal("Guild Lair", ann.m_RoomName.text);
            // Ann's room shows its 2 players over 4, and level 10 from map 701's table row.
            Assert.Equal("2/4", ann.m_Number.text);
            Assert.Equal("10", ann.m_Level.text);
            // Bob's room is on map 702, whose table difficulty 2 gives DIFFNAME2.
            Assert.Equal(GameConfig.GetString("DIFFNAME2"), bob.m_RoomHard.text);
            Assert.False(ann.m_Check.enabled);

            // Joining with no room chosen is refused and sends nothing.
            lobby.OnBtnJoin();
            Assert.Equal(GameConfig.GetString("MSG_SELECTROOM"), box.m_txtOkBox.text);
            bob.SendMessage("OnClick");
            Assert.True(bob.m_Check.enabled);
            // Bob's room needs level 20, so the level-15 hero is refused with MSG_LEVELLSEE.
            lobby.OnBtnJoin();
            Assert.Equal(GameConfig.GetString("MSG_LEVELLSEE"), box.m_txtOkBox.text);
            ann.SendMessage("OnClick");
            // Choosing Ann unchecks Bob: only one room is checked at a time.
            Assert.False(bob.m_Check.enabled);
            lobby.OnBtnJoin();
            // The join sends the chosen room's id 31.
            Assert.Equal(31, WaitSent(158, p => (byte)p[0] == (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_JOIN_ROOM).Parameters[(byte)GuildRoomKey.EGRK_ID]);

            // The full-room result is shown as GUILDR_J_FULL.
            Answer(158, new Dictionary<byte, object> { { 0, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_JOIN_ROOM }, { 7, (byte)JOIN_GUILDROOM_RLT.JGRR_FULL } },
                () => box.m_txtOkBox.text == GameConfig.GetString("GUILDR_J_FULL"));
        }

        [Fact]
        public void CreatePanelStepsThroughTheDungeonsAndRefusesOneAboveTheLevel()
        {
            UIGuildCopy lobby = Lobby();
            GameUIMessageBox box = GameUIMessageBox.Instance;

            // The create panel replaces the main panel and starts at the first dungeon. Its level
            // is green because 15 reaches it, and the left arrow is off because no dungeon comes
            // before it.
            lobby.OnBtnCreate();
            Assert.True(lobby.m_CreatePanal.activeSelf);
            Assert.False(lobby.m_MainPanal.activeSelf);
            Assert.Equal(GameConfig.GetString("DIFFNAME1"), lobby.m_CopyHard.text);
            Assert.Equal(Color.green, lobby.m_CopyLevel.color);
            Assert.False(lobby.m_SelectL.m_background.enabled);
            Assert.True(lobby.m_SelectR.m_background.enabled);

            // The map table holds two sets, since index 2 is null in the table test. Stepping
            // right reaches the last one: level 20 in red with the lock icon, and the right arrow
            // turns off.
            lobby.m_SelectR.SendMessage("OnClick");
            Assert.Equal("20", lobby.m_CopyLevel.text);
            Assert.Equal(Color.red, lobby.m_CopyLevel.color);
            Assert.Equal("lock_mini", lobby.m_CheckIcon.spriteName);
            Assert.False(lobby.m_SelectR.m_background.enabled);
            // Creating a dungeon above the hero's level is refused like a join.
            lobby.OnBtnDoCreate();
            Assert.Equal(GameConfig.GetString("MSG_LEVELLSEE"), box.m_txtOkBox.text);

            lobby.m_SelectL.SendMessage("OnClick");
            lobby.OnBtnDoCreate();
            // Stepping back and creating sends the first dungeon's map 701.
            Assert.Equal(701, WaitSent(158, p => (byte)p[0] == (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_CREATE_ROOM).Parameters[(byte)GuildRoomKey.EGRK_MAP_ID]);
            // This result is shown as GUILDR_C_NOTIMES.
            Answer(158, new Dictionary<byte, object> { { 0, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_CREATE_ROOM }, { 7, (byte)CREATE_GUILDROOM_RLT.CGRR_TIMESENOUGH } },
                () => box.m_txtOkBox.text == GameConfig.GetString("GUILDR_C_NOTIMES"));
        }

        [Fact]
        public void WaitingRoomListsTheMembersAndOnlyTheLeaderKicksOrStarts()
        {
            EnterTheMainCity();
            EnterMap(201); // a map's UI root
            GameUIMessageBox box = GameUIMessageBox.Instance;
            // This op 177 answer sets up the waiting room. The members then come from the player
            // details, and the wait below holds once both are known.
            Answer(177, new Dictionary<byte, object> { { 244, (byte)0 }, { 1, 55 }, { 3, 1 }, { 4, 1 }, { 5, new Hashtable { { 8, 1 } } } });
            WorldMorePlayerTests.PlayerDetail(55, "Ann"); // the room's members as the server details them: the hero and Bob
            WorldMorePlayerTests.PlayerDetail(8, "Bob", new Hashtable { { (byte)PlayerPropertityType.PROPERTITY_LEVEL, 18 }, { (byte)PlayerPropertityType.PROP_EQUIP_SCORE, 900 } });
            Assert.True(RunUntil(() => MultiplayManager.Instance.MembersInRoom.Count == 2));
            UIGuildInWaiting room = UIGuildInWaiting.Instance;

            // Showing the room fills its grid with one slot for each member.
            room.SetShow(true);
            UIGuildWaitPlayerSlot[] slots = room.m_PlayerGrid.GetComponentsInChildren<UIGuildWaitPlayerSlot>();
            Assert.Equal(2, slots.Length);
            UIGuildWaitPlayerSlot bobSlot = System.Array.Find(slots, x => x.m_PlayerName.text == "Bob");
            // Bob's slot shows his equipment score 900 as "GS: 900", his level 18, and his class
            // face.
            Assert.Equal("GS: 900", bobSlot.m_GS.text);
            Assert.Equal("LV.18", bobSlot.m_LV.text);
            Assert.Equal("ladder-mage-icon", bobSlot.m_PlayerFace.spriteName);

            // Before the leader-change event the hero is not leader, so starting is refused.
            room.OnBtnStart();
            Assert.Equal(GameConfig.GetString("MSGBOX_LEADERONLY"), box.m_txtOkBox.text);
            // After this server event, role 55, the hero, is the leader, which the wait below
            // confirms.
            Peer.ServerEvent(new EventData { Code = (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_LEADER_CHANGE, Parameters = { { 2, 8 }, { 0, 55 } } });
            Assert.True(RunUntil(() => MultiplayManager.Instance.GetPlayerByID(55).IsLeader == 1));
            // As leader, kicking with no slot chosen asks for a role first.
            room.OnBtnKick();
            Assert.Equal(GameConfig.GetString("MSGBOX_SELECTROLE"), box.m_txtOkBox.text);
            bobSlot.SendMessage("OnClick");
            room.OnBtnKick();
            // Kicking a chosen member asks for confirmation. DoBtnYes sends the kick with Bob's
            // role 8.
            Assert.Equal(GameConfig.GetString("MSG_CONFIRMKICK"), box.m_txtContent.text);
            box.DoBtnYes();
            Assert.Equal(8, WaitSent(177, p => (byte)p[244] == 20).Parameters[2]); // the kick

            // A confirmed start sends a separate op 177 request.
            room.OnBtnStart();
            box.DoBtnYes();
            Assert.NotNull(WaitSent(177, p => (byte)p[244] == 21));
        }
    }
}
