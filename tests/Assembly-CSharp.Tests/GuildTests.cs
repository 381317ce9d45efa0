/*
 * Shared test base plus tests of the guild hub. GuildTradeTest enters the main city, opens the
 * guild list or window, and builds op 184 parameter dictionaries keyed by ParameterCode bytes. It
 * also pushes server answers through Answer and finds what the client sent through WaitSent,
 * SentGuild and GuildAsks. A typical test clicks a UI element, reads the request it sent, answers
 * it, and waits until the UI changes. The test classes below cover the guild list and join,
 * creation, the config tables and post rights, paging, and the guild shop.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // What the guild and trade tests share: a connected Game with the network handler placed, the server's answers,
    // the message box, and the grid rows a scene would hold.
    public abstract class GuildTradeTest : HostTest
    {
        /// <summary>
        /// GuildlMsgHandler's private static instance is cleared through reflection, and Hero's
        /// static instance is nulled, so the next test starts with no guild or hero state. The base
        /// class disposes last.
        /// </summary>
        public override void Dispose()
        {
            typeof(GuildlMsgHandler).GetField("m_Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Hero.mInstance = null;
            base.Dispose();
        }

        /// <summary>
        /// NetMsgHandler is placed before connecting, so server answers have a handler to reach.
        /// </summary>
        protected static void Connect()
        {
            Place<NetMsgHandler>();
            HostTest.Connect();
        }

        // The server's answer to op, run through NetMsgHandler until done() holds.
        protected static void Answer(byte op, Dictionary<byte, object> parameters, Func done, short returnCode = 0)
        {
            // Lets the requests go out before the answer, so the answer cannot arrive ahead of
            // them.
            Host.Run(2); // the stand-in's echoes of the requests come first
            Peer.ServerRespond(new OperationResponse { OperationCode = op, ReturnCode = returnCode, Parameters = parameters });
            // If done() never holds within RunUntil's limit, the assertion fails the test.
            Assert.True(RunUntil(() => done()));
        }

        /// <summary>
        /// A parameterless true-or-false condition, checked each step while Answer waits.
        /// </summary>
        public delegate bool Func();

        // From the start into the main city, the main menu's guild button pressed (a member of guild 12 by the server's word when
        // guildId is given), and a list's rows as the UI root holds them.
        protected static void OpenGuild(int guildId = 0)
        {
            EnterTheMainCity();
            // A positive guildId answers JoinOne_All with a join result of 0 and waits until the
            // hero's guild id matches. With 0 the hero has no guild, so the guild button opens the
            // guild list.
            if (guildId > 0)
                Answer(184, Guild(SubOperationCode.Guild_JoinOne_All, ParameterCode.GuildID, guildId, ParameterCode.GuildJoinResult, 0),
                    () => Hero.MyHero.MyGuild.GuildID == guildId);
            // A MainMenuButton set up as SHOW_GUILD is clicked as the main menu's would be.
            Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.SHOW_GUILD).OnClick();
        }

        // The guild window of a member of guild 12 and the server's Get_Info answer: the player's post, the guild Dawn at grade 3 with
        // its relic and its last event.
        protected static FormBaseInfo OpenGuildWindow(int post = 1, int holyId = 1, int holyLevel = 2, int holyValue = 0)
        {
            // Being in guild 12, the button opens the base-info window, which asks for Get_Info.
            // Both are checked before answering.
            OpenGuild(12);
            Assert.True(FormBaseInfo.Instance.mainForm.activeSelf);
            Assert.NotNull(SentGuild(SubOperationCode.Guild_Get_Info));
            // The member part: the player's post, contribution 70 of the next 100, and prestige 1.
            Hashtable member = Table(ParameterCode.GuildMemberPost, post, ParameterCode.GuildMemberContribution, 70,
                ParameterCode.GuildMemberNextContribution, 100, ParameterCode.GuildMemberPrestige, 1);
            Hashtable guild = Table(ParameterCode.GuildID, 12, ParameterCode.GuildName, "Dawn", ParameterCode.GuildGrade, 3,
                ParameterCode.GuildMaxMember, 30, ParameterCode.GuildMemeberCount, 8, ParameterCode.GuildIntroduction, "Welcome",
                ParameterCode.GuildLeaveMessage, "Be kind", ParameterCode.GuildPoints, 50, ParameterCode.GuildPointLV, 200,
                ParameterCode.GuildHolyID, holyId, ParameterCode.GuildHolyLevel, holyLevel, ParameterCode.GuildHolyValue, holyValue,
                ParameterCode.LastEventOne, GuildEvent("Ann", 1, 0, "2015-03-04 10:20:30"));
            // The wait holds once the base-info tab shows the guild name, which means the whole
            // answer has been read.
            Answer(184, Guild(SubOperationCode.Guild_Get_Info, ParameterCode.GuildMemberInfo, member, ParameterCode.GuildInfo, guild),
                () => FormGuildBaseInfo_TabA.Instance.txtName.text == "Dawn");
            return FormBaseInfo.Instance;
        }

        /// <summary>
        /// One event entry, used for Get_Info's last event and for Event_List pages.
        /// </summary>
        protected static Hashtable GuildEvent(string name, int eventId, int parameter, string time)
        {
            return Table(ParameterCode.GuildEventName, name, ParameterCode.GuildEventID, eventId, ParameterCode.GuildEventParameter, parameter,
                ParameterCode.GuildEventTimeStampString, time);
        }

        // A click on the guild window's tab button of that id.
        protected static void ClickTab(int id)
        {
            FormBaseInfoTabCtrl tabs = FormBaseInfoTabCtrl.Instance;
            // Finds the tab button as the child named "Tab_" followed by the id, and sends it to
            // Tab_Click as the clicked object.
            tabs.SendMessage("Tab_Click", tabs.btnTabList.transform.FindChild("Tab_" + id).gameObject);
        }

        protected static List<T> Rows<T>(DataGridPagingBase form) where T : Component
        {
            // One entry for each grid row, in grid order. A row without T gives a null entry.
            return form.dataGridView.ConvertAll(row => row.GetComponent<T>());
        }

        // The server's bag: count of item baseId (op 180).
        protected static void BagHolds(int baseId, int count)
        {
            // A single bag entry with uid 901 holding count items of baseId. Answer waits until
            // the backpack reports exactly that amount.
            Hashtable item = new Hashtable { { (byte)ITEM_OP_PARAM.PARAM_ITEM_UID, 901 }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID, baseId },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK, count }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG, 0 }, { (byte)2, 2 }, { (byte)3, 0 } };
            Answer(180, new Dictionary<byte, object> { { 0, (byte)1 }, { 15, new Hashtable { { 1, item } } } },
                () => Hero.MyHero.HeroBackpack.GetItemAmount(baseId) == count);
        }

        /// <summary>
        /// The sub-operation is stored as a byte, which IsGuild relies on. Keys and values then
        /// alternate: Guild(Guild_Join, Result, 0) gives {SubOperationCode: Guild_Join, Result: 0}.
        /// An odd-length list throws when i + 1 runs past the end.
        /// </summary>
        protected static Dictionary<byte, object> Guild(SubOperationCode sub, params object[] keyValues)
        {
            Dictionary<byte, object> p = new Dictionary<byte, object> { { (byte)ParameterCode.SubOperationCode, (byte)sub } };
            for (int i = 0; i < keyValues.Length; i += 2) p[(byte)(ParameterCode)keyValues[i]] = keyValues[i + 1];
            return p;
        }

        /// <summary>
        /// Same pairing without a sub-operation. A repeated key keeps its last value.
        /// </summary>
        protected static Hashtable Table(params object[] keyValues)
        {
            Hashtable t = new Hashtable();
            for (int i = 0; i < keyValues.Length; i += 2) t[(byte)(ParameterCode)keyValues[i]] = keyValues[i + 1];
            return t;
        }

        protected static object Sent(SentOperation op, ParameterCode key)
        {
            // The Dictionary indexer throws when the key was not sent.
            return op.Parameters[(byte)key];
        }

        // The last operation op sent whose parameters match, once Game's network thread has sent it (null if none).
        protected static SentOperation WaitSent(byte op, System.Predicate<Dictionary<byte, object>> match = null)
        {
            // LastOrDefault picks the latest matching request, so after a repeat this reads the
            // newest one. The match test is retried for up to 60 of RunUntil's steps, and null is
            // returned if none turns up.
            SentOperation found = null;
            RunUntil(() =>
            {
                found = Peer == null ? null : System.Linq.Enumerable.LastOrDefault(Peer.SentOperations, o => o.OperationCode == op && (match == null || match(o.Parameters)));
                return found != null;
            }, 60);
            return found;
        }

        protected static SentOperation SentGuild(SubOperationCode sub)
        {
            // Finds the latest op 184 request carrying that sub-operation.
            return WaitSent((byte)ClientOperationCode.Guild, p => IsGuild(p, sub));
        }

        // How many requests of that sub-operation have reached the server.
        protected static int GuildAsks(SubOperationCode sub)
        {
            // Unlike SentGuild this does not wait, so callers run the host or use RunUntil first
            // when a request may still be on its way.
            return System.Linq.Enumerable.Count(Peer.SentOperations, o => o.OperationCode == (byte)ClientOperationCode.Guild && IsGuild(o.Parameters, sub));
        }

        static bool IsGuild(Dictionary<byte, object> p, SubOperationCode sub)
        {
            // Unboxing to byte needs a boxed byte. A sub-operation stored as another type would
            // throw here rather than fail to match.
            return p.ContainsKey((byte)ParameterCode.SubOperationCode) && (byte)p[(byte)ParameterCode.SubOperationCode] == (byte)sub;
        }
    }

    // The guild hub: requests out as op 184 with a sub-operation, answers in through NetMsgHandler.
    public class GuildHandlerTests : GuildTradeTest
    {
        [Fact]
        public void ShowGuildWithoutAGuildOpensTheListAndRequestsItsFirstPage()
        {
            // With no guild the list form opens in place of the base-info window.
            OpenGuild();

            Assert.True(FormGuild.Instance.formGuild.activeSelf);
            Assert.False(FormBaseInfo.Instance.mainForm.activeSelf);
            SentOperation sent = SentGuild(SubOperationCode.Guild_Guild_List);
            Assert.Equal(0, Sent(sent, ParameterCode.CurrentPage));
        }

        [Fact]
        public void GuildListAnswerFillsTheRowsWithTheHolyNameFromTheTable()
        {
            OpenGuild();
            FormGuild form = FormGuild.Instance;
            List<DataRowGuild> rows = Rows<DataRowGuild>(form);

            // The list entry carries relic type 2, whose name comes from the client's relic table.
            Hashtable guild = Table(ParameterCode.GuildID, 12, ParameterCode.GuildName, "Dawn", ParameterCode.GuildGrade, 3,
                ParameterCode.GuildMaxMember, 30, ParameterCode.GuildMemeberCount, 8, ParameterCode.GuildIntroduction, "Welcome",
                ParameterCode.GuildLeaveMessage, "", ParameterCode.GuildPoints, 50, ParameterCode.GuildHolyID, 2,
                ParameterCode.GuildHolyLevel, 1, ParameterCode.GuildHolyValue, 0);
            Answer(184, Guild(SubOperationCode.Guild_Guild_List, ParameterCode.GuildList, new Hashtable { { 0, guild } },
                ParameterCode.TotalPageCount, 3), () => rows[0].txtName.text == "Dawn");

            Assert.Equal("3", rows[0].txtGrade.text);
            Assert.Equal("8", rows[0].txtMemberCount.text);
            Assert.Equal("Suzaku", rows[0].txtHoly.text);
            // Only one guild came back, so the second row stays empty.
            Assert.Equal("", rows[1].txtName.text);
            Assert.Equal("1/3", form.dataGridViewPaging.txtCurrentPage.text);

            rows[0].On_SelectedRow(rows[0].gameObject); // the row clicked, then its apply button
            Assert.True(rows[0].selectedBG.gameObject.activeSelf);
            Assert.True(form.btnApplyJoin.activeSelf);
            form.btnApplyJoin.SendMessage("OnClick");
            Assert.Equal(12, Sent(SentGuild(SubOperationCode.Guild_Join), ParameterCode.GuildID));
        }

        [Fact]
        public void JoinAnswerMarksTheApplicationAndAFailureShowsItsMessage()
        {
            OpenGuild();
            GameUIMessageBox box = GameUIMessageBox.Instance;

            // A successful join marks the application with GuildApply 2, shows a message, and
            // brings up the cancel button.
            Answer(184, Guild(SubOperationCode.Guild_Join, ParameterCode.Result, (int)ErrorCode.SUCCESS),
                () => Hero.MyHero.MyGuild.GuildApply == 2);
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.True(FormGuild.Instance.btnApplyJoinCancel.activeSelf);

            // A refusal shows its text without undoing the earlier application mark.
            Answer(184, Guild(SubOperationCode.Guild_Join, ParameterCode.Result, (int)ErrorCode.Guild_Agree_UpToEightLimit),
                () => box.m_txtOkBox.text == "The guild is full.");
            Assert.Equal(2, Hero.MyHero.MyGuild.GuildApply);
        }
    }

    // Guild creation from the main window: the name box, its checks and the name-check request.
    public class GuildCreateTests : GuildTradeTest
    {
        [Fact]
        public void CreateBoxShowsTheDiamondCostAndATooShortNameIsRefusedButStillChecked()
        {
            // The box, GuildMain and the client DB are placed directly, without entering the city.
            // Host.Run(1) lets them start, after which the panel sits at z 350.
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            GuildMain main = Place<GuildMain>();
            GuildClientDB db = Place<GuildClientDB>();
            Host.Run(1);
            Assert.Equal(new Vector3(0, 0, 350), main.rootPanel.localPosition);

            // The config value under key -1 is the creation cost, and it appears in the input
            // box's prompt.
            db.LoadConfig(new Dictionary<int, object> { { -1, "800" } });
            main.ShowCreateNewGuild(1, "");
            Assert.True(box.m_inputBoxPanel.activeSelf);
            Assert.Contains("800", box.m_txtInputBox.text);
            box.m_inputBox.text = "ab";
            // "ab" is refused with a message, but the name is still stored and a Validate_Name
            // request is still sent with it.
            box.DoInputBox(true);

            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal("ab", GuildlMsgHandler.Instance.CurrentGuildName);
            Assert.Equal("ab", Sent(SentGuild(SubOperationCode.Guild_Validate_Name), ParameterCode.GuildName));
        }

        [Fact]
        public void ClientDbTakesTheCreateCostFromTheConfigAndPagesTheHolyTable()
        {
            EnterTheMainCity();
            GuildClientDB db = GuildClientDB.Instance;

            // The cost is read from key -1. The other key does not change it.
            db.LoadConfig(new Dictionary<int, object> { { 0, "x" }, { -1, "800" } });
            Assert.Equal(800, db.playerGuildManager.GetCreateGuildDiamond());

            // Holy types are paged six to a table: page 1 holds six, and page 2 holds only
            // "Peacock". That makes seven types, matching HolyConfigDict's count.
            Assert.Equal(6, db.GetDataTable(1).Count);
            Assert.Equal("Qinglong", db.GetDataTable(1)[1].Name);
            Assert.Equal("Peacock", Assert.Single(db.GetDataTable(2).Values).Name);

            // The server's rows replace GuildHolyList. The row's name comes from the table by its
            // type 2, and key -1 updates the creation cost to 900.
            db.LoadGuildHolyTable(new MessageEventInfo { dict = { { 1, "5,x,y,2" }, { -1, "900" } } }); // the server's rows
            Assert.Equal("Suzaku", GuildClientDB.GuildHolyList[1].Name); // type 2's name from the table
            Assert.Equal(2, GuildClientDB.GuildHolyList[1].HolyType);
            Assert.Equal(900, db.playerGuildManager.GetCreateGuildDiamond());
            // The list is static, so it is cleared to keep it out of later tests.
            GuildClientDB.GuildHolyList = null;
        }
    }

    // The guild tables and the rights a post gives.
    public class GuildTableTests : GuildTradeTest
    {
        [Fact]
        public void SkillTableGivesNamesRequirementsAndCost()
        {
            GuildSkillInfo agility = GuildSkillConfigDB.Instance.GetInfo(3);
            Assert.Equal("Agility", agility.Name);
            Assert.Equal(2, agility.NeedGuildLevel);
            // PreSkill is an id into the same table, which the next line looks up.
            Assert.Equal(1, agility.PreSkill);
            Assert.Equal(10000, agility.CurrencyValue);
            Assert.Equal("Power", GuildSkillConfigDB.Instance.GetInfo(agility.PreSkill).Name);
        }

        [Fact]
        public void HolyTableFindsALevelOfATypeAndListsTheFirstLevels()
        {
            GuildHolyInfo second = GuildHolyDetailConfigDB.Instance.GetInfo(1, 2);
            Assert.Equal("Attack power of all members +2%", second.EffectText);
            Assert.Equal(300, second.CurrencyValue);
            // Asking for level 0 returns the same entry as level 1.
            Assert.Equal("Qinglong", GuildHolyDetailConfigDB.Instance.GetInfo(1, 0).Name); // level 0 reads as 1
            Assert.Equal(7, GuildHolyDetailConfigDB.Instance.HolyConfigDict.Count); // one entry a type: its level 1
            Assert.Equal(2, GuildHolyDetailConfigDB.Instance.HolyConfigDict[2].HolyType);
        }

        [Fact]
        public void MapTableAndPurviewTableAreRead()
        {
            // Map 702 is the second set, at index 1, with minimum level 20 and difficulty 2. Index
            // 2 returns null, so the table holds two sets.
            GuildMapSet lair = GameConfig.Instance.GuildMapConfigInstance.GetSetByMapID(702);
            Assert.Equal(20, lair.m_MinLevel);
            Assert.Equal(2, lair.m_Hard);
            Assert.Same(lair, GameConfig.Instance.GuildMapConfigInstance.GetSetByIndex(1));
            Assert.Null(GameConfig.Instance.GuildMapConfigInstance.GetSetByIndex(2));
            Assert.Equal("Administrator", GameConfig.Instance.GuildPurview.GetPurviewDate(2).m_Name);
        }

        [Fact]
        public void APostGivesTheRightsOfItsPurviewRow()
        {
            // Each call replaces the list with the new post's row instead of adding to it.
            Hero.MyHero.RoleGuildInfo.SetNewPurview(2);
            Assert.Equal(new List<int> { 1, 4, 6, 7, 8 }, Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList);

            Hero.MyHero.RoleGuildInfo.SetNewPurview(3);
            Assert.Equal(new List<int> { 4, 8 }, Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList);
        }

        [Fact]
        public void AppointingAChairmanTakesAwayTheManagementTabAndRightGatedObjects()
        {
            // With post 1 the management tab is visible.
            OpenGuildWindow(post: 1);
            PurviewBO bo = PurviewBO.Instance;
            GameObject kick = new GameObject("kick");
            kick.SetActive(false); // as the scene holds it: its right set before it first wakes
            // The required right is set while the object is inactive, before it first wakes.
            kick.AddComponent<PurviewSafety>().purviewID = 2;
            kick.SetActive(true);
            Host.Run(1);
            Assert.True(bo.ViewManagementOperationsTab.activeSelf); // the chairman's
            Assert.True(kick.activeSelf);

            // This post-update answer hides the management tab and asks for the member list again
            // from page 0.
            Answer(184, Guild(SubOperationCode.Guild_Update_Post, ParameterCode.Result, (int)ErrorCode.SUCCESS, ParameterCode.GuildMemberPost, 1),
                () => !bo.ViewManagementOperationsTab.activeSelf);
            Assert.Equal(0, Sent(SentGuild(SubOperationCode.Guild_Member_List), ParameterCode.CurrentPage));
            // The gated object is checked explicitly here. Once checked against the new rights,
            // right 2 deactivates it.
            kick.GetComponent<PurviewSafety>().CheckPurview();
            Assert.False(kick.activeSelf);
        }
    }

    // The paging bar under the guild grids.
    public class GuildPagingTests : GuildTradeTest
    {
        [Fact]
        public void NextPageAsksTheGridForItAndStopsAtTheLast()
        {
            OpenGuild();
            DataGridViewPaging paging = FormGuild.Instance.dataGridViewPaging;
            // An empty list page with two pages in all. The wait holds once the bar reads "1/2",
            // and on the first page the back button is hidden.
            Answer(184, Guild(SubOperationCode.Guild_Guild_List, ParameterCode.GuildList, new Hashtable(), ParameterCode.TotalPageCount, 2),
                () => paging.txtCurrentPage.text == "1/2");
            Assert.False(paging.btnPre.gameObject.activeSelf);

            // The bar moves to "2/2" at once, without waiting for the answer. It sends page 1,
            // hides next and shows back.
            paging.SendMessage("NextPage_Click", paging.btnNext.gameObject);
            Assert.Equal("2/2", paging.txtCurrentPage.text);
            Assert.True(RunUntil(() => GuildAsks(SubOperationCode.Guild_Guild_List) == 2));
            Assert.Equal(1, Sent(SentGuild(SubOperationCode.Guild_Guild_List), ParameterCode.CurrentPage));
            Assert.False(paging.btnNext.gameObject.activeSelf);
            Assert.True(paging.btnPre.gameObject.activeSelf);

            // On the last page a further next click leaves the page unchanged.
            paging.SendMessage("NextPage_Click", paging.btnNext.gameObject);
            Assert.Equal("2/2", paging.txtCurrentPage.text);
        }
    }

    // The guild shop's goods (op 151): a price above 1,000,000 is gold, else diamonds.
    public class GuildShopTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // The shop manager's static instance is cleared so goods do not carry into other
            // tests.
            GuildShopManager.mInstance = null;
            base.Dispose();
        }

        [Fact]
        public void GuildShopListAnswerSplitsGoldAndDiamondPricesByCategory()
        {
            OpenGuildWindow();
            GuildOnlineShop shop = GuildOnlineShop.Instance;
            GameUIMessageBox box = GameUIMessageBox.Instance;
            Hero.MyHero.VipGold = 20;
            ClickTab(FormBaseInfoTabCtrl.TabName_5);
            Assert.True(shop.m_rootUI.activeSelf);
            // Opening the shop tab sends an op 151 request.
            Assert.Equal((byte)1, WaitSent(151).Parameters[2]); // the first category

            Hashtable goods = new Hashtable
            {
                { 101, new Hashtable { { (byte)0, 1001 }, { (byte)1, 2 }, { (byte)2, 1 }, { (byte)3, 1 }, { (byte)4, 1000500 } } },
                { 102, new Hashtable { { (byte)0, 2001 }, { (byte)1, 1 }, { (byte)2, 0 }, { (byte)3, 5 }, { (byte)4, 30 } } },
            };
            // The goods are keyed 101 and 102. A price of 1000500 shows as "500" with the gold
            // sprite, and a price of 30 shows as "30" with the diamond sprite.
            Answer(151, new Dictionary<byte, object> { { 1, (byte)1 }, { 3, goods } }, () => !shop.m_lblLoading.enabled);
            GuildShopItemSlot[] slots = shop.m_grid.GetComponentsInChildren<GuildShopItemSlot>();
            // The grid holds six slots, even though only two goods came back.
            Assert.Equal(6, slots.Length); // a page of six
            GuildShopItemSlot sword = System.Array.Find(slots, x => x.m_lblPrice.text == "500"), potion = System.Array.Find(slots, x => x.m_lblPrice.text == "30");
            Assert.Equal("tipGold", sword.m_imgGold.spriteName);
            Assert.Equal("tipVipGold", potion.m_imgGold.spriteName);

            // The potion costs 30 and the hero holds 20, so confirming shows NOT_ENOUGH_DIAMONDS
            // and sends nothing.
            potion.OnClick();
            shop.ConfirmBuyItem();
            Assert.Equal(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), box.m_txtOkBox.text);
            Hero.MyHero.VipGold = 40;
            // With 40 diamonds the buy needs a second confirmation. It then sends the potion's
            // goods key 102 and the value 1.
            shop.ConfirmBuyItem();
            box.DoBtnYes();
            Dictionary<byte, object> buy = WaitSent(151, p => (byte)p[1] == 2).Parameters;
            Assert.Equal(102, buy[4]);
            Assert.Equal(1, buy[5]);

            // The buy answer comes with return code 1 and is shown as MSGSHOPBUYOK.
            Answer(151, new Dictionary<byte, object> { { 1, (byte)2 } }, () => box.m_txtOkBox.text == GameConfig.GetString("MSGSHOPBUYOK"), 1);
        }
    }
}
