/*
 * Tests for the mode data tables and for the mode panels that talk to the server. The story-mode,
 * story-section and survival-reward tables are queried directly. The ladder, world boss, melee,
 * survival HUD and PVP lobby tests connect, place NetMsgHandler and a menu or HUD, answer each
 * request seen through LastSent with a Peer response or event, and check the UI. Dispose clears
 * the ladder, world boss and melee handler data and the hero singleton, so that one test's server
 * state doesn't reach the next.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Game modes: story tables, ladder, survival, PVP, melee, world boss.
    public class ModesTests : HostTest
    {
        /// <summary>
        /// The ladder, world boss and melee handlers keep server data in their singletons, so each
        /// is cleared before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            LadderManager.Instance.ClearData();
            WorldBossMsgHandler.Instance.ClearData();
            MeleeMsgHandler.Instance.Clear();
            Hero.mInstance = null;
            base.Dispose();
        }


        [Fact]
        public void LadderShowsTheServerRankingOnItsRows()
        {
            Connect();
            Place<NetMsgHandler>();
            HeroTests.MakeHero(1, 10); // the role's data, which the menu's hints read once loaded
            HudMenuTests.PlaceMainMenu();
            Assert.Empty(Thrown(() =>
            {
                GameUILadder ladder = GameUILadder.Instance;

                ladder.SetShow(true);
                Host.Run(1); // the rows start when shown
                LadderItem first = LadderItem.ms_slot[0], second = LadderItem.ms_slot[1];
                Assert.True(RunUntil(() => LastSent(240) != null));
                // Parameter 1 is the ladder style, parameter 2 the start offset and parameter 3
                // the page size. The first page asks for 0 and 5, and Next asks again from 5.
                Dictionary<byte, object> ask = LastSent(240).Parameters;
                Assert.Equal((byte)LADDER_STYLE.LADDER_LEVEL, ask[1]);
                Assert.Equal(0, ask[2]);
                Assert.Equal(5, ask[3]);

                // Rows arrive keyed 1 then 0. Ann, at key 0 with rank 1, is still expected on the
                // first row. The inner keys are 0 name, 1 rank, 2 level and 4 score.
                Hashtable rows = new Hashtable
                {
                    { 1, new Hashtable { { (byte)0, "Bob" }, { (byte)1, 2 }, { (byte)2, 30 }, { (byte)4, 900 } } },
                    { 0, new Hashtable { { (byte)0, "Ann" }, { (byte)1, 1 }, { (byte)2, 40 }, { (byte)4, 1200 } } },
                };
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = 240,
                    Parameters = new Dictionary<byte, object> { { 0, (byte)1 }, { 1, (byte)LADDER_STYLE.LADDER_LEVEL }, { 4, rows } }
                });
                Assert.True(RunUntil(() => first.m_lblName.text == "Ann"));
                Assert.Equal("1", first.m_lblRank.text);
                Assert.Equal("40", first.m_lblLevel.text);
                Assert.Equal("1200", first.m_lblScore.text);
                Assert.Equal("Bob", second.m_lblName.text);
                Assert.Equal("2", second.m_lblRank.text);
                Assert.Equal("1/10", ladder.m_lblPage.text);
                Assert.Equal("Rank", ladder.m_lblTitle0.text);
                Assert.Equal("Score", ladder.m_lblTitle4.text);

                ladder.m_btnNext.SendMessage("OnClick"); // the next five, asked of the server
                Assert.Equal("2/10", ladder.m_lblPage.text);
                Assert.True(RunUntil(() => (int)LastSent(240).Parameters[2] == 5));
            }));
        }

        [Fact]
        public void StoryModeTableListsMapsAndStagesButKeepsSurvivalOffTheMapList()
        {
            StoryModeDatabase db = GameConfig.Instance.StorymodeDB;
            // The tables are initialised before they are read, as the panel tests do.
            db.Init();

            // Only map 201 is listed, although the table also holds survival story 9001.
            Assert.Equal(new List<int> { 201 }, db.MapStoryConfigs);
            Assert.Equal(6, db.GetStoryIDsByID(201).Count);
            Assert.Equal(2, db.GetSceneList(201, 1).Count);
            Assert.Equal(new[] { 9001, 62001 }, db.GetPassList(10).ConvertAll(s => s.uid)); // tower defence and the Nian beast
            Assert.Equal("Forest Road II", db.GetStoryTitleByID(2002));
            // Stage 2002 can start only once stage 2001 is done.
            Assert.Equal(new[] { 2001 }, db.FindConfigByID(2002).preconditions);
            Assert.Equal("Wolves roam the road.\nClear the way.", db.FindConfigByID(2001).storyDescription);
            // Stage 2031 has hard level 4 and game level 20.
            Assert.Equal(4, db.GetHardLevelByID(2031));
            Assert.Equal(20, db.GetGameLevelByID(2031));
            Assert.Equal(20, db.FindConfigByID(9001).vipGoldCost);
        }

        [Fact]
        public void StorySectionTableGivesTheNextSectionOfARoute()
        {
            // This table is read without calling Init, unlike the other two.
            StorySectionDatabase db = GameConfig.Instance.StorySectionDB;

            Assert.Equal("SC003_B", db.FindByID(1).gameScene);
            Assert.Equal(2, db.FindByID(1).GetNextSectionID());
            // Section 2 may lead to either 3 or 4, so both are accepted.
            Assert.Contains(db.FindByID(2).GetNextSectionID(), new[] { 3, 4 });
            // A next section of 0 marks the end of the route, and an unknown id gives null.
            Assert.Equal(0, db.FindByID(3).GetNextSectionID());
            Assert.Null(db.FindByID(99));
        }

        [Fact]
        public void SurvivalRewardTableGroupsRewardsByWaveInOrder()
        {
            SurvivalRewardDatabase db = GameConfig.Instance.SurvivalRewardDB;
            db.Init();

            // Configs are grouped by wave. Wave 1 has two rewards, and the second is item 3001
            // with a maximum of 20.
            Assert.Equal(2, db.SurvivalRewardConfigs[1].Count);
            Assert.Equal(3001, db.SurvivalRewardConfigs[1][1].ItemBaseID);
            Assert.Equal(20, db.SurvivalRewardConfigs[1][1].AmountMax);
            // GetNextWaveID returns the next listed wave after its argument: 0 gives 1, 1 gives 2,
            // 3 gives 999, and 999, the last, gives 0.
            Assert.Equal(1, db.GetNextWaveID(0));
            Assert.Equal(2, db.GetNextWaveID(1));
            Assert.Equal(999, db.GetNextWaveID(3));
            Assert.Equal(0, db.GetNextWaveID(999));
        }

        [Fact]
        public void WorldBossPanelAsksTheHoursThenJoinsOnYes()
        {
            Connect();
            Place<NetMsgHandler>();
            PlaceMessageBox();
            UIWorldBoss panel = Place<UIWorldBoss>();
            Host.Run(2);

            panel.SetShow(true);
            Assert.True(RunUntil(() => LastSent(141) != null));
            Assert.Equal((byte)WorldBossOpCode.OpCode_RequestData, LastSent(141).Parameters[(byte)ParameterCode.OpCode]);
            RunUntil(() => false, 5); // the stand-in's echo of the request
            // The reply opens the boss from 0:00 to 23:59 with DayTimes 0. m_bReceiveData turns
            // true once it is handled.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 141,
                Parameters = new Dictionary<byte, object>
                {
                    { (byte)ParameterCode.OpCode, (byte)WorldBossOpCode.OpCode_RequestData }, { (byte)ParameterCode.DayTimes, 0 },
                    { (byte)ParameterCode.BeginHour, 0 }, { (byte)ParameterCode.BeginMin, 0 },
                    { (byte)ParameterCode.EndHour, 23 }, { (byte)ParameterCode.EndMin, 59 },
                }
            });
            Assert.True(RunUntil(() => WorldBossMsgHandler.Instance.m_bReceiveData));

            // Start only asks for confirmation. TryJoin is sent after Yes.
            panel.OnStart();
            Assert.Equal(GameConfig.GetString("TXT_WB_JOIN"), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => (byte)LastSent(141).Parameters[(byte)ParameterCode.OpCode] == (byte)WorldBossOpCode.OpCode_TryJoin));
            RunUntil(() => false, 5);

            // TryJoinRet 3 shows the no-times text, and m_DayTimes keeps the 0 from the data
            // reply.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 141,
                Parameters = new Dictionary<byte, object> { { (byte)ParameterCode.OpCode, (byte)WorldBossOpCode.OpCode_TryJoin }, { (byte)ParameterCode.TryJoinRet, 3 } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtContent.text == GameConfig.GetString("TXT_WB_NOTIMES")));
            Assert.Equal(0, WorldBossMsgHandler.Instance.m_DayTimes);
        }

        [Fact]
        public void WorldBossDamageEventRanksPlayersOnTheDamageList()
        {
            Connect();
            Place<NetMsgHandler>();
            Hero.MyHero.GameMapId = 701;
            Hero.MyHero.myRoleData = new RoleDataRaw { RoleID = 7, RoleName = "Me" };
            HudMoreLevelTests.PlaceHud();
            DmgListPanal list = DmgListPanal.Instance;
            // The damage list starts hidden and opens when the event arrives.
            Assert.False(list.m_Root.activeSelf);

            // The lower damage is listed first, yet the asserts expect High (900) on row 0 and Low
            // (300) on row 1 with rank "2". The third row stays blank.
            Hashtable dmg = new Hashtable
            {
                { 0, new Hashtable { { (int)ParameterCode.DmgRoleID, 5 }, { (int)ParameterCode.Dmg, 300 }, { (int)ParameterCode.PlayerName, "Low" }, { (int)ParameterCode.PlayerType, 1 } } },
                { 1, new Hashtable { { (int)ParameterCode.DmgRoleID, 6 }, { (int)ParameterCode.Dmg, 900 }, { (int)ParameterCode.PlayerName, "High" }, { (int)ParameterCode.PlayerType, 2 } } },
            };
            Peer.ServerEvent(new EventData
            {
                Code = (byte)WorldBossEventCode.EventCode_BroadDmg,
                Parameters = new Dictionary<byte, object> { { (byte)ParameterCode.DmgList, dmg }, { (byte)ParameterCode.RoleOrder, new Hashtable { { 7, 4 } } } }
            });
            Assert.True(RunUntil(() => list.m_Root.activeSelf));
            Assert.Equal("High", list.m_LadderInfo[0].m_Name.text);
            Assert.Equal("900", list.m_LadderInfo[0].m_Damage.text);
            Assert.Equal("2", list.m_LadderInfo[1].m_Ladder.text);
            Assert.Equal("Low", list.m_LadderInfo[1].m_Name.text);
            Assert.Equal("", list.m_LadderInfo[2].m_Name.text);
            Assert.Equal("5", list.m_SelfInfo.m_Ladder.text);
            Assert.Equal("Me", list.m_SelfInfo.m_Name.text);
        }

        [Fact]
        public void MeleeLobbyAsksTheArenaStateShowsTheChampionsAndNoticesTheCountdown()
        {
            Connect();
            Place<NetMsgHandler>();
            HeroTests.MakeHero(1, 10); // the role's data, which the menu's hints read once loaded
            HudMenuTests.PlaceMainMenu();
            Assert.Empty(Thrown(() =>
            {
                GameUIMelee melee = GameUIMelee.Instance;

                melee.SetShow(true);
                Assert.True(RunUntil(() => LastSent((byte)ActionCode.MeleeMassage) != null));
                // Showing the lobby first sends EMMT_DETAIL_GET.
                Assert.Equal((byte)MELEE_MSG_OPTYPE.EMMT_DETAIL_GET, LastSent((byte)ActionCode.MeleeMassage).Parameters[0]);
                RunUntil(() => false, 5);

                // Entry 1, Zed with 3, fills the level-40 history line. The empty entry 2 leaves
                // the level-60 line blank.
                Hashtable numbers = new Hashtable
                {
                    { 0, new Hashtable { { 0, 2 }, { 1, "Me" } } },
                    { 1, new Hashtable { { 0, 3 }, { 1, "Zed" } } },
                    { 2, new Hashtable { { 0, 0 }, { 1, "" } } },
                };
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = (byte)ActionCode.MeleeMassage,
                    Parameters = new Dictionary<byte, object>
                    {
                        { 0, (byte)MELEE_MSG_OPTYPE.EMMT_DETAIL_GET }, { (byte)MELEE_MSG_PRAMATERS.EMMPT_NEW_TAG_ROOMSTATE, (byte)2 },
                        { (byte)MELEE_MSG_PRAMATERS.EMMPT_ROOM_NUMBERINFO, numbers },
                    }
                });
                Assert.True(RunUntil(() => melee.m_lblHistory40.text != ""));
                Assert.Equal(string.Format(GameConfig.GetString("MELEE_HISTORY"), "Zed", 3), melee.m_lblHistory40.text);
                Assert.Equal("", melee.m_lblHistory60.text);
                Assert.Equal("Me Level 40 arena", melee.m_lblHistorySelf.text);
                Assert.Equal(GameConfig.GetString("MELEE_STATEAFTER"), melee.m_lblStateAndTime.text);

                // The player names at keys 0 and 1 are joined with a comma. Rule 1 picks
                // MELEE_STYLE1, and room id 7 is what a visit sends.
                Hashtable room = new Hashtable { { 0, "Ann" }, { 1, "Bob" }, { (int)MELEE_MSG_ROOM_VALUE.EMMRV_ROOMID, 7 }, { (int)MELEE_MSG_ROOM_VALUE.EMMRV_RULE, 1 } };
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = (byte)ActionCode.MeleeMassage,
                    Parameters = new Dictionary<byte, object>
                    {
                        { 0, (byte)MELEE_MSG_OPTYPE.EMMT_ROOM_REQUEST }, { (byte)MELEE_MSG_PRAMATERS.EMMPT_ROOM_NUMBERINFO, new Hashtable { { 0, room } } },
                    }
                });
                Assert.True(RunUntil(() => melee.m_gRooms.transform.childCount == 1));
                MeleeRoomsItem row = melee.m_gRooms.GetComponentInChildren<MeleeRoomsItem>();
                Assert.Equal(GameConfig.GetString("MELEE_STYLE1") + "Ann,Bob" + GameConfig.GetString("MELEE_ISFIGHTING"), row.m_ShowText.text);
                row.OnBtnViste();
                // The visit request is told apart from the earlier detail request by its parameter
                // 1, the room id.
                Assert.True(RunUntil(() => LastSent((byte)ActionCode.MeleeMassage).Parameters.ContainsKey(1)));
                Assert.Equal((byte)MELEE_MSG_OPTYPE.EMMP_VISIT_ROOM, LastSent((byte)ActionCode.MeleeMassage).Parameters[0]);
                Assert.Equal(7, LastSent((byte)ActionCode.MeleeMassage).Parameters[1]);

                GameUIMessageBox box = GameUIMessageBox.Instance;
                // An EMMT_ERROR reply with EMMR_MAXPLAYER opens the OK box with the arena-full
                // text.
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = (byte)ActionCode.MeleeMassage,
                    Parameters = new Dictionary<byte, object>
                    {
                        { 0, (byte)MELEE_MSG_OPTYPE.EMMT_ERROR }, { (byte)MELEE_MSG_PRAMATERS.EMMPT_ERROR, (byte)MELEE_MSG_RESULT.EMMR_MAXPLAYER },
                    }
                });
                Assert.True(RunUntil(() => box.m_txtOkBox.text == "The arena is full."));

                Peer.ServerEvent(new EventData // the arena's countdown, told to every player
                {
                    Code = 196,
                    Parameters = new Dictionary<byte, object>
                    {
                        { (byte)MELEE_MSG_PRAMATERS.EMMPT_ETYPE, (byte)MELEE_MSG_ETYPE.EMMET_ONECOUNTSTART }, { (byte)MELEE_MSG_PRAMATERS.EMMPT_ONECOUNTVALUE, 30 },
                    }
                });
                Assert.True(RunUntil(() => UIFirstBlood.Instance.UIroot.activeSelf));
                Assert.Equal("The arena opens in 30 seconds.", UIFirstBlood.Instance.lbl_pushtextshow.text);
            }));
        }

        /// <summary>
        /// Builds a survival event with the type in Value1, followed by ParameterCode and value
        /// pairs. It matches the helper in ModesMoreSurvivalTests.
        /// </summary>
        static void SurvivalEvent(byte type, params object[] values)
        {
            Dictionary<byte, object> p = new Dictionary<byte, object> { { (byte)ParameterCode.Value1, type } };
            for (int i = 0; i < values.Length; i += 2) p[(byte)(ParameterCode)values[i]] = values[i + 1];
            Peer.ServerEvent(new EventData { Code = GameLogicConstant.EventSurvival, Parameters = p });
        }

        [Fact]
        public void SurvivalServerEventsDriveTheHudCountdowns()
        {
            Connect();
            Hero.MyHero.GameMapId = 301;
            Place<NetMsgHandler>();
            SurvivalController controller = Place<SurvivalController>();
            HudMoreLevelTests.PlaceHud();
            HUDSurvival hud = HUDSurvival.Instance;
            Assert.NotNull(SurvivalController.Instance);

            // Value3 gives a 5-second start countdown, and Value14 is stored as
            // SurvivalSkItemBaseID, 4001. Value5 is not checked.
            SurvivalEvent(GameLogicConstant.SURVIVAL_INIT, ParameterCode.Value3, 5f, ParameterCode.Value5, 77, ParameterCode.Value14, 4001);
            Assert.True(RunUntil(() => Hero.MyHero.SurvivalSkItemBaseID == 4001));
            Assert.True(hud.m_info.gameObject.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("SURV_START"), "5.0"), hud.m_info.text);
            Host.Run(3); // a tenth of a second
            Assert.Equal(string.Format(GameConfig.GetString("SURV_START"), "4.9"), hud.m_info.text);
            Host.Run(150); // the start countdown runs out and hides the line
            Assert.False(hud.m_info.gameObject.activeSelf);

            // NEXTWAVE sets wave 10 from Value4 and an 8-second countdown from Value3. Both show
            // in SURV_NEXTWAVE_BOSS.
            SurvivalEvent(GameLogicConstant.SURVIVAL_NEXTWAVE, ParameterCode.Value3, 8f, ParameterCode.Value4, 10);
            Assert.True(RunUntil(() => controller.CurWave == 10));
            Assert.True(hud.m_curLevel.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_CURLEVEL"), 10), hud.m_lblCurLevel.text);
            Assert.Equal(string.Format(GameConfig.GetString("SURV_NEXTWAVE_BOSS"), 10, "8.0"), hud.m_info.text);

            // GAMEPLAY hides the info line.
            SurvivalEvent(GameLogicConstant.SURVIVAL_GAMEPLAY);
            Assert.True(RunUntil(() => !hud.m_info.gameObject.activeSelf));
        }

        [Fact]
        public void SurvivalControllerRemovesItselfOutsideASurvivalMap()
        {
            Connect();
            // Map 201 is not a survival map, so the controller removes itself, and the HUD's
            // button and level line stay hidden.
            Hero.MyHero.GameMapId = 201;
            Place<SurvivalController>();
            Host.Run(2);
            Assert.Null(SurvivalController.Instance);

            HudMoreLevelTests.PlaceHud();
            HUDSurvival hud = HUDSurvival.Instance;
            Assert.False(hud.m_btnUI.activeSelf);
            Assert.False(hud.m_curLevel.activeSelf);
        }

        /// <summary>
        /// Builds a room entry: key 4 is the id, 5 the name, 6 the map and 7 the password flag.
        /// Keys 8, 9 and 50 hold fixed values that are not checked.
        /// </summary>
        static Hashtable PvpRoom(int id, string name, int map, int password)
        {
            return new Hashtable { { (byte)4, id }, { (byte)5, name }, { (byte)6, map }, { (byte)7, password }, { (byte)8, 1 }, { (byte)9, 8 }, { (byte)50, 30 } };
        }

        [Fact]
        public void PvpLobbyListsTheServerRoomsFourToAPage()
        {
            Connect();
            Place<NetMsgHandler>();
            HeroTests.MakeHero(1, 10); // the role's data, which the menu's hints read once loaded
            HudMenuTests.PlaceMainMenu();
            Assert.Empty(Thrown(() =>
            {
                GameUIPVPMain main = GameUIPVPMain.Instance;

                main.SetShow(true);
                main.SelectType(PlayerPVPType.PVPT_FREE);
                Assert.False(main.m_PanalTypeSelect.activeSelf);
                Assert.True(RunUntil(() => LastSent((byte)Operation.FREERACE) != null));
                Assert.Equal((byte)FREERACE_CMD.EFREECMD_LIST, LastSent((byte)Operation.FREERACE).Parameters[0]);
                RunUntil(() => false, 5);

                Hashtable rooms = new Hashtable();
                // Room0 is on map 601 with a password, and the rest are on 611 without one. Five
                // rooms at four per page give "1 / 2".
                for (int i = 0; i < 5; i++) rooms.Add(i, PvpRoom(100 + i, "Room" + i, i == 0 ? 601 : 611, i == 0 ? 1 : 0));
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = (byte)Operation.FREERACE,
                    Parameters = new Dictionary<byte, object> { { 0, (byte)FREERACE_CMD.EFREECMD_LIST }, { 3, rooms } }
                });
                Assert.True(RunUntil(() => main.m_uiLobby.m_lbl_RoomPage.text == "1 / 2"));
                GameUIPVPRoomItem[] items = main.m_uiLobby.m_RoomItem;
                List<string> shown = new List<string>();
                // Rows are collected as strings and checked with Contains, so the order the lobby
                // lists them in does not matter.
                foreach (GameUIPVPRoomItem item in items) shown.Add(item.m_lblRoomName.text + "|" + item.m_lblRoomMap.text + "|" + item.m_lblPasswdIcon.activeSelf);
                Assert.True(main.m_uiLobby.m_btn_RoomNext.activeSelf);

                main.OnBtnRoomNext();
                Assert.Equal("2 / 2", main.m_uiLobby.m_lbl_RoomPage.text);
                shown.Add(items[0].m_lblRoomName.text + "|" + items[0].m_lblRoomMap.text + "|" + items[0].m_lblPasswdIcon.activeSelf);
                // The second page holds a single room, so its second row is blank.
                Assert.Equal("", items[1].m_lblRoomName.text);
                string format = GameConfig.GetString("UI_FORMAT_ROOMNAME");
                Assert.Contains(string.Format(format, "Room0") + "|Arena of Dawn|True", shown);
                for (int i = 1; i < 5; i++) Assert.Contains(string.Format(format, "Room" + i) + "|Sunken Court|False", shown);

                main.m_uiLobby.ShowFilterPanal();
                Assert.Equal("All rooms", main.m_uiLobby.m_lbl_FilterCount.text);
                // Turning that filter off changes the label from "All rooms" to "Free places".
                main.m_uiLobby.OnBtnHole(false);
                Assert.Equal("Free places", main.m_uiLobby.m_lbl_FilterCount.text);

                GameUIMessageBox box = GameUIMessageBox.Instance;
                // A JOIN reply with EPMR_JOIN_NOROOM opens the OK box with the no-room text.
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = (byte)Operation.FREERACE,
                    Parameters = new Dictionary<byte, object> { { 0, (byte)FREERACE_CMD.EFREECMD_JOIN }, { 1, (byte)PVP_MSG_RESULT.EPMR_JOIN_NOROOM } }
                });
                Assert.True(RunUntil(() => box.m_txtOkBox.text == "The room does not exist."));
            }));
        }
    }
}
