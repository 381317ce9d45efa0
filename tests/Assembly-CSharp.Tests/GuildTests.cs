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
        public override void Dispose()
        {
            typeof(GuildlMsgHandler).GetField("m_Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Hero.mInstance = null;
            base.Dispose();
        }

        protected static void Connect()
        {
            Place<NetMsgHandler>();
            HostTest.Connect();
        }

        // The server's answer to op, run through NetMsgHandler until done() holds.
        protected static void Answer(byte op, Dictionary<byte, object> parameters, Func done, short returnCode = 0)
        {
            Host.Run(2); // the stand-in's echoes of the requests come first
            Peer.ServerRespond(new OperationResponse { OperationCode = op, ReturnCode = returnCode, Parameters = parameters });
            Assert.True(RunUntil(() => done()));
        }

        public delegate bool Func();

        // n rows of T as the scene's grid holds them, each with its selected-row style child.
        protected static List<T> Rows<T>(List<Transform> grid, int n) where T : Component
        {
            List<T> rows = new List<T>();
            for (int i = 0; i < n; i++)
            {
                GameObject row = Host.Place(typeof(T));
                new GameObject("selectedRowStyle").transform.parent = row.transform;
                grid.Add(row.transform);
                rows.Add(row.GetComponent<T>());
            }
            return rows;
        }

        protected static Dictionary<byte, object> Guild(SubOperationCode sub, params object[] keyValues)
        {
            Dictionary<byte, object> p = new Dictionary<byte, object> { { (byte)ParameterCode.SubOperationCode, (byte)sub } };
            for (int i = 0; i < keyValues.Length; i += 2) p[(byte)(ParameterCode)keyValues[i]] = keyValues[i + 1];
            return p;
        }

        protected static Hashtable Table(params object[] keyValues)
        {
            Hashtable t = new Hashtable();
            for (int i = 0; i < keyValues.Length; i += 2) t[(byte)(ParameterCode)keyValues[i]] = keyValues[i + 1];
            return t;
        }

        protected static object Sent(SentOperation op, ParameterCode key)
        {
            return op.Parameters[(byte)key];
        }

        // The last operation op sent whose parameters match, once Game's network thread has sent it (null if none).
        protected static SentOperation WaitSent(byte op, System.Predicate<Dictionary<byte, object>> match = null)
        {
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
            return WaitSent((byte)ClientOperationCode.Guild, p => p.ContainsKey((byte)ParameterCode.SubOperationCode) && (byte)p[(byte)ParameterCode.SubOperationCode] == (byte)sub);
        }
    }

    // The guild hub: requests out as op 184 with a sub-operation, answers in through NetMsgHandler.
    public class GuildHandlerTests : GuildTradeTest
    {
        [Fact]
        public void ShowGuildWithoutAGuildOpensTheListAndRequestsItsFirstPage()
        {
            Connect();
            FormGuild form = Place<FormGuild>();
            Place<FormBaseInfo>();
            Host.Run(1);

            GuildlMsgHandler.Instance.ShowGuild();

            Assert.True(form.formGuild.activeSelf);
            SentOperation sent = SentGuild(SubOperationCode.Guild_Guild_List);
            Assert.Equal(0, Sent(sent, ParameterCode.CurrentPage));
        }

        [Fact]
        public void GuildListAnswerFillsTheRowsWithTheHolyNameFromTheTable()
        {
            Connect();
            FormGuild form = Place<FormGuild>();
            Place<FormBaseInfo>();
            List<DataRowGuild> rows = Rows<DataRowGuild>(form.dataGridView, 2);
            Host.Run(1);

            Hashtable guild = Table(ParameterCode.GuildID, 12, ParameterCode.GuildName, "Dawn", ParameterCode.GuildGrade, 3,
                ParameterCode.GuildMaxMember, 30, ParameterCode.GuildMemeberCount, 8, ParameterCode.GuildIntroduction, "Welcome",
                ParameterCode.GuildLeaveMessage, "", ParameterCode.GuildPoints, 50, ParameterCode.GuildHolyID, 2,
                ParameterCode.GuildHolyLevel, 1, ParameterCode.GuildHolyValue, 0);
            Answer(184, Guild(SubOperationCode.Guild_Guild_List, ParameterCode.GuildList, new Hashtable { { 0, guild } },
                ParameterCode.TotalPageCount, 3), () => rows[0].txtName.text == "Dawn");

            Assert.Equal("3", rows[0].txtGrade.text);
            Assert.Equal("8", rows[0].txtMemberCount.text);
            Assert.Equal("Suzaku", rows[0].txtHoly.text);
            Assert.Equal(12, rows[0].guildID);
            Assert.Equal("", rows[1].txtName.text);
            Assert.Equal("1/3", form.dataGridViewPaging.txtCurrentPage.text);
        }

        [Fact]
        public void JoinAnswerMarksTheApplicationAndAFailureShowsItsMessage()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            FormGuild form = Place<FormGuild>();
            Place<FormBaseInfo>();
            Host.Run(1);

            Answer(184, Guild(SubOperationCode.Guild_Join, ParameterCode.Result, (int)ErrorCode.SUCCESS),
                () => Hero.MyHero.MyGuild.GuildApply == 2);
            Assert.True(box.m_MsgOkBox.activeSelf);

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
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            GuildMain main = Place<GuildMain>();
            GuildClientDB db = Place<GuildClientDB>();
            Host.Run(1);
            Assert.Equal(new Vector3(0, 0, 350), main.rootPanel.localPosition);

            db.LoadConfig(new Dictionary<int, object> { { -1, "800" } });
            main.ShowCreateNewGuild(1, "");
            Assert.True(box.m_inputBoxPanel.activeSelf);
            Assert.Contains("800", box.m_txtInputBox.text);
            box.m_inputBox.text = "ab";
            box.DoInputBox(true);

            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal("ab", GuildlMsgHandler.Instance.CurrentGuildName);
            Assert.Equal("ab", Sent(SentGuild(SubOperationCode.Guild_Validate_Name), ParameterCode.GuildName));
        }

        [Fact]
        public void ClientDbTakesTheCreateCostFromTheConfigAndPagesTheHolyTable()
        {
            GuildClientDB db = Place<GuildClientDB>();
            Host.Run(1);

            db.LoadConfig(new Dictionary<int, object> { { 0, "x" }, { -1, "800" } });
            Assert.Equal(800, db.playerGuildManager.GetCreateGuildDiamond());

            Assert.Equal(6, db.GetDataTable(1).Count);
            Assert.Equal("Qinglong", db.GetDataTable(1)[1].Name);
            Assert.Equal("Peacock", Assert.Single(db.GetDataTable(2).Values).Name);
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
            Assert.Equal("Qinglong", GuildHolyDetailConfigDB.Instance.GetInfo(1, 0).Name); // level 0 reads as 1
            Assert.Equal(7, GuildHolyDetailConfigDB.Instance.HolyConfigDict.Count); // one entry a type: its level 1
            Assert.Equal(2, GuildHolyDetailConfigDB.Instance.HolyConfigDict[2].HolyType);
        }

        [Fact]
        public void MapTableAndPurviewTableAreRead()
        {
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
            Hero.MyHero.RoleGuildInfo.SetNewPurview(2);
            Assert.Equal(new List<int> { 1, 4, 6, 7, 8 }, Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList);

            Hero.MyHero.RoleGuildInfo.SetNewPurview(3);
            Assert.Equal(new List<int> { 4, 8 }, Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList);
        }

        [Fact]
        public void AppointingAChairmanTakesAwayTheManagementTabAndRightGatedObjects()
        {
            Connect();
            Hero.MyHero.RoleGuildInfo.SetNewPurview(1);
            PurviewBO bo = Place<PurviewBO>();
            GameObject kick = new GameObject("kick");
            kick.SetActive(false); // as the scene holds it: its right set before it first wakes
            kick.AddComponent<PurviewSafety>().purviewID = 2;
            kick.SetActive(true);
            Host.Run(1);
            bo.CheckPurview();
            Assert.True(bo.ViewManagementOperationsTab.activeSelf);
            Assert.True(kick.activeSelf);

            Answer(184, Guild(SubOperationCode.Guild_Update_Post, ParameterCode.Result, (int)ErrorCode.SUCCESS, ParameterCode.GuildMemberPost, 1),
                () => !bo.ViewManagementOperationsTab.activeSelf);
            Assert.Equal(-1, Sent(SentGuild(SubOperationCode.Guild_Member_List), ParameterCode.CurrentPage));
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
            Connect();
            FormGuild form = Place<FormGuild>();
            Host.Run(1);
            DataGridViewPaging paging = form.dataGridViewPaging;
            paging.pagingDataGO = form.transform;
            paging.maxPage = 2;
            paging.ShowCurrentPage();
            Assert.False(paging.btnPre.gameObject.activeSelf);

            paging.SendMessage("NextPage_Click", paging.btnNext.gameObject);
            Assert.Equal("2/2", paging.txtCurrentPage.text);
            Assert.Equal(1, Sent(SentGuild(SubOperationCode.Guild_Guild_List), ParameterCode.CurrentPage));
            Assert.False(paging.btnNext.gameObject.activeSelf);
            Assert.True(paging.btnPre.gameObject.activeSelf);

            paging.SendMessage("NextPage_Click", paging.btnNext.gameObject);
            Assert.Equal("2/2", paging.txtCurrentPage.text);
        }
    }

    // The guild shop's goods (op 151): a price above 1,000,000 is gold, else diamonds.
    public class GuildShopTests : GuildTradeTest
    {
        public override void Dispose()
        {
            GuildShopManager.mInstance = null;
            base.Dispose();
        }

        [Fact]
        public void GuildShopListAnswerSplitsGoldAndDiamondPricesByCategory()
        {
            Connect();
            List<MPETypes> events = new List<MPETypes>();
            MultiplayManager.OnEventHandler record = a => events.Add(a.Type);
            MultiplayManager.Instance.onMPEvent += record;
            try
            {
                Hashtable goods = new Hashtable
                {
                    { 101, new Hashtable { { (byte)0, 1001 }, { (byte)1, 2 }, { (byte)2, 1 }, { (byte)3, 1 }, { (byte)4, 1000500 } } },
                    { 102, new Hashtable { { (byte)0, 2001 }, { (byte)1, 1 }, { (byte)2, 0 }, { (byte)3, 5 }, { (byte)4, 30 } } },
                };
                Answer(151, new Dictionary<byte, object> { { 1, (byte)1 }, { 3, goods } }, () => events.Contains(MPETypes.REQUEST_GUILDSHOPITEM_OK));

                GuildShopManager shop = GuildShopManager.Instance;
                Assert.Equal(2, shop.GetCountBySort(1));
                InvGameItem sword = System.Linq.Enumerable.First(new[] { shop.GetItemByIndex(1, 0), shop.GetItemByIndex(1, 1) }, i => i.ShopGoodID == 101);
                Assert.Equal(500, sword.ShopGPrice);
                Assert.Equal(0, sword.ShopVIPPrice);
                Assert.Equal(2, sword.ItemGuildLevel);
                InvGameItem potion = System.Linq.Enumerable.First(new[] { shop.GetItemByIndex(1, 0), shop.GetItemByIndex(1, 1) }, i => i.ShopGoodID == 102);
                Assert.Equal(30, potion.ShopVIPPrice);
                Assert.Equal(0, potion.ShopGPrice);

                events.Clear();
                shop.RequestListBySort(1); // already held: no new request
                Host.Run(3);
                Assert.Contains(MPETypes.REQUEST_GUILDSHOPITEM_OK, events);
                Assert.Null(LastSent(151));

                Answer(151, new Dictionary<byte, object> { { 1, (byte)2 } }, () => events.Contains(MPETypes.SHOPBUY_ITEM_FAIL), 0);
                Answer(151, new Dictionary<byte, object> { { 1, (byte)2 } }, () => events.Contains(MPETypes.SHOPBUY_ITEM_OK), 1);
            }
            finally { MultiplayManager.Instance.onMPEvent -= record; }
        }
    }
}
