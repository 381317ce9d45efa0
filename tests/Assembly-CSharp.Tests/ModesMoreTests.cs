/*
 * Tests for the game-mode panels. Each test connects, places the singletons it needs (the message
 * box, the HUD or the main menu), and feeds the panels server responses and events through Peer.
 * It then checks label text, sprite names, active flags and the operations sent back. The abstract
 * ModesMoreTest base adds the Connect, WaitSentOp and Labels helpers, and clears the room roster
 * and the hero singleton after each test. Server replies are sent only after a test has seen the
 * matching request, and RunUntil advances frames until the UI reflects them. Most test bodies run
 * inside Thrown, so Assert.Empty fails the test on any exception raised while the panels react.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Game-mode screens: story selection and rewards, the box flip, survival panels, the PVP room, result and ladder panels.
    public abstract class ModesMoreTest : HostTest
    {
        /// <summary>
        /// MembersInRoom and Hero.mInstance are held by singletons that outlive a single test.
        /// Clearing them before the base disposal keeps one test's roster or hero from showing up
        /// in the next.
        /// </summary>
        public override void Dispose()
        {
            MultiplayManager.Instance.MembersInRoom.Clear();
            Hero.mInstance = null;
            base.Dispose();
        }

        /// <summary>
        /// Places a NetMsgHandler and then runs the base connect. Because this static method hides
        /// HostTest.Connect, calls from the derived test classes resolve here. ModesTests, which
        /// derives from HostTest directly, places the handler itself after connecting.
        /// </summary>
        protected static void Connect()
        {
            Place<NetMsgHandler>();
            HostTest.Connect();
        }

        /// <summary>
        /// Advances frames until an operation with this code has been sent, and fails the test if
        /// none appears within the limit of 60 passed to RunUntil. It then returns the newest such
        /// operation, so callers can index its Parameters without a null check.
        /// </summary>
        protected static SentOperation WaitSentOp(byte op)
        {
            Assert.True(RunUntil(() => LastSent(op) != null, 60));
            return LastSent(op);
        }

        /// <summary>
        /// Builds n new GameObjects, each carrying one fresh T and named after the type plus its
        /// index (UILabel0, UILabel1 and so on). The tests assign these arrays to a panel's fields
        /// by hand.
        /// </summary>
        protected static T[] Labels<T>(int n) where T : Component
        {
            T[] parts = new T[n];
            for (int i = 0; i < n; i++) parts[i] = new GameObject(typeof(T).Name + i).AddComponent<T>();
            return parts;
        }
    }

    public class ModesMoreLadderPanelTests : ModesMoreTest
    {
        [Fact]
        public void PersonalPanelShowsTheScoresAndTeamStartNeedsFourMembers()
        {
            // RoleType 2 with Sex 1 is the role the personal panel's icon is checked against
            // below, where it reads "mage_girl".
            Hero.MyHero.myRoleData = new RoleDataRaw { RoleName = "Me", RoleType = 2, Sex = 1 };
            GameUIPVPPersonal personal = Place<GameUIPVPPersonal>();
            GameUIPVPTeam team = Place<GameUIPVPTeam>();
            // All four team member rows get labels and icons, because RefreshTeam writes into
            // these arrays and the test reads row 0 afterwards.
            team.m_t_mbname = Labels<UILabel>(4);
            team.m_t_mbscore = Labels<UILabel>(4);
            team.m_t_mblevel = Labels<UILabel>(4);
            team.m_t_mbRoleIcon = Labels<UISprite>(4);
            // Runs the host one step, so the placed panels get a frame before their methods are
            // called.
            Host.Run(1);

            // The payload maps to the labels as follows. Key 2 (1500) becomes the score, key 3
            // (12) goes into "di12wei", key 4 (3) into "di3wei", and keys 6 and 7 (5 and 2) form
            // "5sheng2fu". Keys 5 and 8 are not read by any assert.
            personal.S2C_PersonalInfo(new Dictionary<byte, object> { { 2, 1500 }, { 3, 12 }, { 4, 3 }, { 5, 40 }, { 6, 5 }, { 7, 2 }, { 8, 4 } });
            personal.RefreshPersonal();
            Assert.Equal("1500", personal.m_p_score.text);
            Assert.Equal("di12wei", personal.m_p_sort.text);
            Assert.Equal("di3wei", personal.m_p_inprofession.text);
            Assert.Equal("5sheng2fu", personal.m_p_week.text);
            Assert.Equal("Me", personal.m_p_name.text);
            Assert.Equal("mage_girl", personal.m_p_RoleIcon.spriteName);
            // Starting swaps Start for Cancel and disables Back. Cancelling brings Start back and
            // re-enables Back.
            personal.PersonalBtnStart();
            Assert.True(personal.m_p_btnCancel.gameObject.activeSelf && !personal.m_p_btnStart.gameObject.activeSelf);
            Assert.False(personal.m_p_btnBack.isEnabled);
            personal.PersonalBtnCancle();
            Assert.True(personal.m_p_btnStart.gameObject.activeSelf && personal.m_p_btnBack.isEnabled);

            // With no team in place, the start button stays disabled and the first member name is
            // blank. TeamBtnStart then leaves Cancel hidden.
            team.RefreshTeam(); // no team
            Assert.False(team.m_t_btnStart.isEnabled);
            Assert.Equal("", team.m_t_mbname[0].text);
            team.TeamBtnStart();
            Assert.False(team.m_t_btnCancel.gameObject.activeSelf);
        }
    }
    // The free-race PVP result: winners and losers by group, the MVP, the 20 s return and playing again.
    public class ModesMorePvpResultTests : ModesMoreTest
    {
        /// <summary>
        /// Builds one player's entry for SetResult as a byte-keyed Hashtable: 10 is the group, 15
        /// the role id, 24 the name, 29 the old score and 30 the score change. Keys 25 to 28 carry
        /// fixed values that no assert reads.
        /// </summary>
        static Hashtable Fighter(byte group, int roleId, string name, int oldScore, int change)
        {
            return new Hashtable { { (byte)10, group }, { (byte)15, roleId }, { (byte)24, name }, { (byte)25, 30 }, { (byte)26, (byte)0 },
                { (byte)27, (byte)1 }, { (byte)28, (byte)0 }, { (byte)29, oldScore }, { (byte)30, change } };
        }

        [Fact]
        public void ResultSplitsTheGroupsMarksTheMvpAndCountsDownTheReturn()
        {
            Connect();
            HudMoreLevelTests.PlaceHud();
            Assert.Empty(Thrown(() =>
            {
                GameUIPVPResult result = GameUIPVPResult.Instance;
                // The local hero is put in group B. With group A winning, the title sprite has to
                // show the loss.
                Hero.MyHero.m_MyGroup = eHealthGroup.EPG_GROUPB;

                // Ann carries group 2 and is expected among the winners, while Me carries group 3
                // and is expected among the losers.
                Hashtable players = new Hashtable { { 0, Fighter(2, 5, "Ann", 1500, 12) }, { 1, Fighter(3, 7, "Me", 1400, -12) } };
                // The third argument, 5, matches Ann's role id. That is why her MVP marker is on
                // and Me's (role 7) stays off.
                result.SetResult(1, 0, 5, players); // side 0: group A won
                result.SetShow(true);
                Host.Run(2);

                Assert.Equal("PVP_lose", result.m_spWinLose.spriteName);
                Assert.Equal("Ann", result.m_Wins[0].m_playerName.text);
                Assert.True(result.m_Wins[0].m_MVP.activeSelf);
                // The score cell joins the old score and the change with a space, so 1500 and 12
                // give "1500 12".
                Assert.Equal("1500 12", result.m_Wins[0].m_Score.text);
                // Only one winner was sent, so the second winner row stays hidden.
                Assert.False(result.m_Wins[1].gameObject.activeSelf);
                Assert.Equal("Me", result.m_Loses[0].m_playerName.text);
                Assert.False(result.m_Loses[0].m_MVP.activeSelf);
                // After the two host steps, the return button's countdown already reads 19.
                Assert.Equal(GameConfig.GetString("UIRETURN") + "(19)", result.m_lbl_BtnReturn.text);

                // Play again sends a FREERACE operation whose parameter 0 is EFREEEEND_AGAIN.
                // PlayAgainOK is then called directly; it hides the again button and shows the
                // waiting text.
                result.OnBtnPlayAgain();
                Assert.Equal((byte)FREERACE_CMD.EFREEEEND_AGAIN, WaitSentOp((byte)Operation.FREERACE).Parameters[0]);
                result.PlayAgainOK();
                Assert.False(result.m_BtnAgain.activeSelf);
                Assert.Equal(GameConfig.GetString("LBL_WAITOTHERS"), result.m_lbl_AgainTxt.text);
            }));
        }
    }
    // The free-race PVP room: its eight seats from the server's room info, the leader's seat buttons and start.
    public class ModesMorePvpRoomTests : ModesMoreTest
    {
        /// <summary>
        /// The PVP handler's room player data is held by its singleton, so it is emptied before the
        /// shared cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            PVPMsgHandler.Instance.m_RoomPlayerDatas.Clear();
            base.Dispose();
        }

        [Fact]
        public void RoomInfoFillsTheSeatsAndTheLeaderCanKickCloseOpenButNotStartUnready()
        {
            Connect();
            // The hero is role 7 and leader. This matches seat 0 in the seat map below, which is
            // why that seat shows the leader mark.
            Hero.MyHero.myRoleData = new RoleDataRaw { RoleID = 7, RoleName = "Me", Level = 30 };
            Hero.MyHero.HeroLeader = 1;
            Player me = new Player(7) { IsMasterPlayer = true, PlayerName = "Me", IsLeader = 1 };
            // Ann is role 8 with level 28, GS 900 and role type 3. The seat-4 asserts read these
            // back as "LV.28", "GS:900" and the ranger icon.
            Player ann = new Player(8) { PlayerName = "Ann", EquipGS = 900 };
            ann.myRoleData.Level = 28;
            ann.RoleType = 3;
            MultiplayManager.Instance.MembersInRoom.AddRange(new[] { me, ann });
            HudMenuTests.PlaceMainMenu();
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUIPVPInRoom room = GameUIPVPInRoom.Instance;

            // Showing the room sends the room-info request, and the test waits for it before
            // answering.
            room.SetShow(true);
            Assert.Equal((byte)FREERACE_CMD.EFREECMD_ROOMINFO, WaitSentOp((byte)Operation.FREERACE).Parameters[0]);
            Host.Run(3);
            // The eight seats hold role ids: 7 (the hero) at seat 0, 8 (Ann) at seat 4, -1 at seat
            // 3 and 0 elsewhere. The asserts treat -1 as a closed seat, whose close panel shows
            // and whose click sends OPEN. They treat 0 as an empty open seat, whose button offers
            // close.
            Hashtable seats = new Hashtable { { 0, 7 }, { 1, 0 }, { 2, 0 }, { 3, -1 }, { 4, 8 }, { 5, 0 }, { 6, 0 }, { 7, 0 } };
            // Key 5 is the room name put into UI_FORMAT_ROOMNAME. Key 18 maps Ann's id 8 to 0,
            // which her seat shows as unready. Keys 50 and 53 are not checked.
            Hashtable info = new Hashtable { { (byte)5, "Duel" }, { (byte)50, 30 }, { (byte)53, (byte)1 }, { (byte)18, new Hashtable { { 8, 0 } } }, { (byte)11, seats } };
            Peer.ServerRespond(new OperationResponse { OperationCode = (byte)Operation.FREERACE,
                Parameters = new Dictionary<byte, object> { { 0, (byte)FREERACE_CMD.EFREECMD_ROOMINFO }, { 19, info } } });
            // Waits until the reply has been handled and seat 4 names Ann.
            Assert.True(RunUntil(() => room.m_PlayerItems[4].m_lblName.text == "Ann"));

            PVPRoomPlayerItem annSeat = room.m_PlayerItems[4];
            Assert.Equal("LV.28", annSeat.m_lblLevel.text);
            Assert.Equal("GS:900", annSeat.m_lblGS.text);
            Assert.Equal("ladder-ranger-icon", annSeat.m_spType.spriteName);
            Assert.Equal(GameConfig.GetString("LBL_UNREADY"), annSeat.m_spReady2.text);
            Assert.True(room.m_PlayerItems[0].m_spLeader.gameObject.activeSelf);
            // The leader's own seat shows the leader mark but has no control button.
            Assert.False(room.m_PlayerItems[0].m_BtnControl.activeSelf);
            Assert.True(room.m_PlayerItems[3].m_ClosePanal.activeSelf);
            Assert.Equal(GameConfig.GetString("UICLOSE"), room.m_PlayerItems[1].m_lblBtnControl.text);
            Assert.Equal(string.Format(GameConfig.GetString("UI_FORMAT_ROOMNAME"), "Duel"), room.m_lblRoomName.text);
            Assert.Equal(GameConfig.GetString("UIMPSTARTGAME"), room.m_lblBtnFight.text);

            // With Ann unready, start only opens the OK box with the not-all-ready message.
            room.OnBtnStart();
            Assert.Equal(GameConfig.GetString("UI_BOX_PVP_NOTALLREADY"), box.m_txtOkBox.text);
            // Clicking the control of an occupied seat sends KICK, with Ann's role id, 8, as
            // parameter 15. Each wait below reads only the newest FREERACE operation, so every
            // click is checked in turn.
            room.m_PlayerItems[4].m_BtnControl.SendMessage("OnClick");
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_KICK, 60));
            Assert.Equal(8, LastSent((byte)Operation.FREERACE).Parameters[15]);
            // The closed seat 3's control sends OPEN.
            room.m_PlayerItems[3].m_BtnControl.SendMessage("OnClick");
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_OPEN, 60));
            // The empty open seat 1's control sends CLOSE. Parameter 10 carries that seat's index,
            // 1.
            room.m_PlayerItems[1].m_BtnControl.SendMessage("OnClick");
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_CLOSE, 60));
            Assert.Equal(1, LastSent((byte)Operation.FREERACE).Parameters[10]);
        }
    }
    // Survival in the game: the skill slots and their cooldowns, the wave reward panel, from the server's survival events.
    public class ModesMoreSurvivalTests : ModesMoreTest
    {
        /// <summary>
        /// Builds a survival event with the event type in Value1 and delivers it through Peer. The
        /// values come in pairs, a ParameterCode followed by its value, and a later pair with the
        /// same code overwrites an earlier one.
        /// </summary>
        static void SurvivalEvent(byte type, params object[] values)
        {
            Dictionary<byte, object> p = new Dictionary<byte, object> { { (byte)ParameterCode.Value1, type } };
            for (int i = 0; i < values.Length; i += 2) p[(byte)(ParameterCode)values[i]] = values[i + 1];
            Peer.ServerEvent(new EventData { Code = GameLogicConstant.EventSurvival, Parameters = p });
        }

        /// <summary>
        /// Shared set-up for the in-game survival tests. ModesTests shows the controller removing
        /// itself on map 201, so map 301 is set before the SurvivalController is placed.
        /// </summary>
        static void OnSurvivalMap()
        {
            Connect();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            Hero.MyHero.GameMapId = 301;
            Place<SurvivalController>();
        }

        [Fact]
        public void SkillSlotShowsItsCostCoolsDownAndUsesTheSkillWithEnoughDiamonds()
        {
            OnSurvivalMap();
            HudMoreLevelTests.PlaceHud();
            Assert.Empty(Thrown(() =>
            {
                GameUIMessageBox box = GameUIMessageBox.Instance;
                GameUISurvivalSkill panel = GameUISurvivalSkill.Instance;
                SurvivalSkillSlot slot = panel.m_skillSlots[1];
                // The hero holds 10 diamonds, half the slot's cost of 20. The first use below
                // therefore opens the not-enough-money box, and 10 is also the text that
                // m_lblSkExist is waited for.
                Hero.MyHero.VipGold = 10;

                // On slot 1, Value9's 20 appears as the cost and Value10's 30 as the duration in
                // the button text. Value7, Value11 and Value12 are not checked.
                SurvivalEvent(GameLogicConstant.SURVIVAL_SK, ParameterCode.Value7, 5, ParameterCode.Value8, 1, ParameterCode.Value9, 20,
                    ParameterCode.Value10, 30, ParameterCode.Value11, 50, ParameterCode.Value12, 2);
                Assert.True(RunUntil(() => slot.m_lblSkExist.text == "10"));
                Assert.Equal("Shield the tower (30 s)", slot.m_btnSk.m_lblText.text);
                string cost = "Cost: 20 diamonds";
                Assert.Equal(cost, slot.m_lblSkCost.text);

                // SURVIVAL_SK2CD with Value13 = 1 starts a one-second cooldown. The cost line
                // gains the SURVIVAL_SKILL_CD suffix with "1.0", and the button text takes its
                // disable colour.
                SurvivalEvent(GameLogicConstant.SURVIVAL_SK2CD, ParameterCode.Value13, 1);
                Assert.True(RunUntil(() => slot.m_lblSkCost.text != cost));
                Assert.Equal(cost + string.Format(GameConfig.GetString("SURVIVAL_SKILL_CD"), "1.0"), slot.m_lblSkCost.text);
                Assert.Equal(slot.m_btnSk.disableColor, slot.m_btnSk.m_lblText.color);
                slot.m_btnSk.OnClick(); // cooling down: nothing
                Assert.False(box.m_notEnoughMoneyBox.activeSelf);
                Assert.True(RunUntil(() => slot.m_lblSkCost.text == cost, 60)); // a second later

                // Once the cooldown has ended and the panel is shown, a click costing 20 against
                // 10 diamonds opens the not-enough-money box and sends no op 173. At 20 diamonds,
                // the click hides the panel and sends op 173 with USESKILL2 as parameter 1.
                panel.SetShow(true);
                slot.m_btnSk.OnClick();
                Assert.True(box.m_notEnoughMoneyBox.activeSelf);
                Assert.Null(LastSent(173));
                Hero.MyHero.VipGold = 20;
                slot.m_btnSk.OnClick();
                Assert.False(panel.m_rootUI.activeSelf);
                Assert.Equal((byte)CODE_SURVIVAL_ROOM_TYPE.SURVIVAL_USESKILL2, WaitSentOp(173).Parameters[1]);
            }));
        }

        [Fact]
        public void RewardEventShowsThisAndTheNextWavesItemsAndFinishingTellsTheServer()
        {
            OnSurvivalMap();
            HudMoreLevelTests.PlaceHud();
            Assert.Empty(Thrown(() =>
            {
                GameUISurvivalAward award = GameUISurvivalAward.Instance;
                // Slot 0 is checked for this wave's items and slot 2 for the next wave's.
                UISurvivalAwardSlot current = award.m_slots[0], next = award.m_slots[2];

                // Value6 carries this wave's items (2001 x 3) and Value15 the next wave's (2002 x
                // 5). The counts come back as the slot labels, and the ids as the potion and stone
                // icons.
                SurvivalEvent(GameLogicConstant.SURVIVAL_REWARD, ParameterCode.Value6, new Hashtable { { 2001, 3 } },
                    ParameterCode.Value15, new Hashtable { { 2002, 5 } }, ParameterCode.Value3, 10);
                Assert.True(RunUntil(() => award.m_rootUI.activeSelf));
                Assert.Equal("3", current.label.text);
                Assert.Equal("Item_Potion_01", current.icon.spriteName);
                Assert.Equal("5", next.label.text);
                Assert.Equal("Item_Stone_01", next.icon.spriteName);

                // Finishing hides the award panel and sends op 173 with FINISH_REWARD.
                award.DoFinish();
                Assert.False(award.m_rootUI.activeSelf);
                Assert.Equal((byte)CODE_SURVIVAL_ROOM_TYPE.FINISH_REWARD, WaitSentOp(173).Parameters[1]);

                // the rewards to take (op 206, SHOW_REWARDUI) listed, then taken
                Peer.ServerRespond(new OperationResponse { OperationCode = 206, Parameters = new Dictionary<byte, object>
                    { { 1, (byte)CODE_SURVIVAL_TYPE.SHOW_REWARDUI }, { 3, 1 }, { 4, 0 }, { 5, 30 }, { 7, 10 }, { 8, new Hashtable { { 2002, 4 } } } } });
                // The take panel fills only as many slots as the reply lists. With one item here,
                // slot 1's icon stays off.
                GameUISurvivalGetReward take = GameUISurvivalGetReward.Instance;
                Assert.True(RunUntil(() => take.m_rootUI.activeSelf));
                Assert.Equal("Item_Stone_01", take.m_slots[0].icon.spriteName);
                Assert.Equal("4", take.m_slots[0].label.text);
                Assert.False(take.m_slots[1].icon.enabled);
                take.DoFinish();
                Assert.Equal((byte)CODE_SURVIVAL_TYPE.GET_REWARD, WaitSentOp(206).Parameters[1]);
            }));
        }
    }
    // Entering survival from the main menu: the unlocked challenge, its cost and tries, and a look at its wave rewards.
    public class ModesMoreSurvivalEntryTests : ModesMoreTest
    {
        /// <summary>
        /// Shared set-up for survival entry. It loads the story and survival-reward tables, gives
        /// the hero one finished wave and 50 CSP, places the main menu, and returns the
        /// GameUISurvival singleton. The test that sets zero finished waves finds nothing to start
        /// or view.
        /// </summary>
        static GameUISurvival Entry()
        {
            Connect();
            GameConfig.Instance.StorymodeDB.Init(); // as GameConfigLoader loads every registered table
            GameConfig.Instance.SurvivalRewardDB.Init();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            Hero.MyHero.SurvivalFinishedWave = 1;
            Hero.MyHero.CurCSP = 50;
            HudMenuTests.PlaceMainMenu();
            return GameUISurvival.Instance;
        }

        [Fact]
        public void EntryShowsTheChallengeAndStartsItSoloWhenPaidAndTriesRemain()
        {
            GameUISurvival entry = Entry();
            GameUIMessageBox box = GameUIMessageBox.Instance;
            // The hero has no daily tries, one paid try priced 30, and 5 diamonds. The 20 expected
            // in m_lblVipCost is the vipGoldCost that ModesTests reads for story 9001.
            Hero.MyHero.SurvivalDailyTimes = 0;
            Hero.MyHero.SurvivalVipTimes = 1;
            Hero.MyHero.SurvivalVipPrice = 30;
            Hero.MyHero.VipGold = 5;

            entry.SetShow(true);
            Assert.Equal("Tower Defence", entry.m_lblSelectedLevel.text);
            Assert.Equal("10", entry.m_lblCSP.text);
            Assert.Equal("20", entry.m_lblVipCost.text);
            Assert.Equal(GameConfig.GetString("UIENTERMAP") + "(0)", entry.m_lblStartButton.text);
            Assert.False(entry.m_btnNext.activeSelf);

            // The calls below change one hero field at a time. Too few diamonds opens the
            // not-enough-money box. With no daily tries left, the paid-try panel opens. With a
            // daily try, the confirmation opens.
            entry.DoStart();
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
            Hero.MyHero.VipGold = 20;
            entry.DoStart();
            Assert.True(entry.m_panelVipPay.activeSelf); // no daily tries left: offer the paid ones
            // The paid-try prompt is formatted with SurvivalVipPrice, 30.
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_PAY_VIP_TIMES"), 30), entry.m_lblVipPay.text);

            Hero.MyHero.SurvivalDailyTimes = 1;
            entry.DoStart();
            Assert.Equal(GameConfig.GetString("LEVEL_START_SURVIVAL"), box.m_txtContent.text);
            // Yes sends op 179 with 201 as parameter 1, the same value the story start sends in
            // the level selector test.
            box.DoBtnYes();
            Assert.Equal(201, WaitSentOp(179).Parameters[1]);
            Answer(187, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_SELECTFAIL } }, 11); // the server refuses: no tries left
            Assert.True(RunUntil(() => box.m_MsgOkBox.activeSelf));
            Assert.Equal(GameConfig.GetString("TEAM_SRVIVAL_NO_TIMES"), box.m_txtOkBox.text);
        }

        [Fact]
        public void ViewRewardShowsThisWaveAndTheNextWavesBestAmounts()
        {
            GameUISurvival entry = Entry();
            Assert.Empty(Thrown(() =>
            {
                GameUISurvivalViewReward view = GameUISurvivalViewReward.Instance;
                entry.SetShow(true);

                entry.ViewReward();
                Assert.True(view.m_rootUI.activeSelf);
                List<string> shown = new List<string>();
                // Each slot is recorded as its icon and label, or "-" when its icon is disabled.
                // The expected list includes a blank count after the stone and a disabled fifth
                // slot.
                foreach (UISurvivalAwardSlot slot in view.m_slots) shown.Add(slot.icon.enabled ? slot.icon.spriteName + " " + slot.label.text : "-");
                Assert.Equal(new List<string> { "Item_Potion_01 2", "Item_Coin_01 20", "Item_Potion_01 3", "Item_Stone_01 ", "-" }, shown);
                view.DoFinish();
                Assert.False(view.m_rootUI.activeSelf);
            }));
        }

        [Fact]
        public void ANewHeroWithNoChallengeUnlockedCanNeitherStartNorViewRewards()
        {
            GameUISurvival entry = Entry();
            Hero.MyHero.SurvivalFinishedWave = 0; // a new hero: no wave finished, no challenge shown
            entry.SetShow(true);
            entry.DoStart(); // pressing Start or View rewards does nothing
            entry.ViewReward();
            // Only the view panel is asserted: it stays closed.
            Assert.False(GameUISurvivalViewReward.Instance.m_rootUI.activeSelf);
        }
    }
    // The story level selector: the map cards, a map's stages by difficulty, the stage detail and starting it.
    public class ModesMoreLevelSelectorTests : ModesMoreTest
    {
        [Fact]
        public void MapCardOpensItsStagesAndStartingAStageWarnsOfNoRepairThenEnters()
        {
            Connect();
            GameConfig.Instance.StorymodeDB.Init(); // as GameConfigLoader loads every registered table
            Hero.MyHero.myRoleData = new RoleDataRaw();
            // The 20 CSP is shown through UI_CSP_SHOW alongside MaxCSP, and is compared with the
            // stage's need of 5 below.
            Hero.MyHero.CurCSP = 20;
            HudMenuTests.PlaceMainMenu();
            Assert.Empty(Thrown(() =>
            {
                GameUIMessageBox box = GameUIMessageBox.Instance;
                GameUILevelSelector selector = GameUILevelSelector.Instance;
                Dictionary<int, UILevelItemSlot> stages = UILevelItemSlot.ms_slots;

                selector.SetShow(true);
                Assert.True(selector.m_panelMap.activeSelf);
                UIMapLevelSlot[] cards = selector.m_grid.GetComponentsInChildren<UIMapLevelSlot>();
                // The grid holds three cards, although ModesTests finds only map 201 in the table.
                // Card 0 is that map, and card 1 has no map and a blank name.
                Assert.Equal(3, cards.Length);
                UIMapLevelSlot forest = System.Array.Find(cards, c => c.nIndex == 0), empty = System.Array.Find(cards, c => c.nIndex == 1);
                Assert.Equal(GameConfig.GetMapName(201), forest.m_lblName.text);
                Assert.False(forest.m_imgLock.enabled);
                Assert.Equal("", empty.m_lblName.text);
                Assert.Equal(string.Format(GameConfig.GetString("UI_CSP_SHOW"), 20, Hero.MyHero.MaxCSP), selector.m_lblCSP.text);

                forest.m_btnStart.OnClick();
                Assert.True(selector.m_panelStory.activeSelf);
                Assert.False(selector.m_lblDif2.enabled); // the hard stage waits for Forest Road II
                Assert.True(selector.m_imgDif2.gameObject.activeSelf);
                // Stage slots are a static dictionary keyed by index. Slot 0 gets the first stage
                // title, and slot 1 stays blank.
                Assert.Equal("Forest Road I", stages[0].m_lblTitle.text);
                Assert.Equal("", stages[1].m_lblTitle.text);
                Assert.Equal("Forest Road I", selector.m_storyTitle.text);
                Assert.Equal(string.Format(GameConfig.GetString("UI_STORY_NEEDCSP"), 5), selector.m_needCsp.text);

                // Two confirmations come before the send: the start prompt, then the no-repair
                // warning. Op 179 goes out only after the second Yes, with CurStoryID set to 2001
                // and 201 as parameter 1.
                selector.m_btnStartMap.SendMessage("OnClick");
                Assert.Equal(GameConfig.GetString("LEVEL_START_STORY"), box.m_txtContent.text);
                box.DoBtnYes();
                Assert.Equal(GameConfig.GetString("LEVEL_NOT_START_STORY"), box.m_txtContent.text); // no equipment to wear out, no repair item
                Assert.Null(LastSent(179));
                box.DoBtnYes();
                Assert.Equal(2001, Hero.MyHero.CurStoryID);
                Assert.Equal(201, WaitSentOp(179).Parameters[1]);
            }));
        }
        [Fact]
        public void MapCardShrinksAwayFromTheCentreAndAnEmptyCardCannotStart()
        {
            Place<GameUILevelSelector>(); // the card reads its map from the selector
            UIMapLevelSlot card = Place<UIMapLevelSlot>();
            GameObject grid = new GameObject("grid");
            card.transform.parent = grid.transform;
            Host.Run(1);

            card.Refresh(); // no map at its index
            Assert.Equal(card.m_btnStart.disableColor, card.m_btnStart.m_lblText.color);
            Assert.False(card.m_mapIcon.enabled);

            // DragMove scales the card by its offset, with these values taken from the asserts:
            // 160 gives 0.9, -640 gives 0.8, and zero gives 1 again. A negative offset shrinks the
            // card as well.
            card.SendMessage("DragMove", new Vector3(160, 0, 0));
            Assert.Equal(0.9f, card.transform.localScale.x, 3);
            card.SendMessage("DragMove", new Vector3(-640, 0, 0));
            Assert.Equal(0.8f, card.transform.localScale.x, 3);
            card.SendMessage("DragMove", Vector3.zero);
            Assert.Equal(1f, card.transform.localScale.x, 3);
        }
    }
    // A stage's rewards (op 224) and a gift's contents in the reward preview.
    public class ModesMoreStageRewardTests : ModesMoreTest
    {
        [Fact]
        public void KnownStageRewardsStayShownAndAGiftListsItsItemsWithCounts()
        {
            Connect();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            HudMenuTests.PlaceMainMenu();
            Assert.Empty(Thrown(() =>
            {
                GameUILevelReward reward = GameUILevelReward.Instance;
                GameObject grid = reward.m_grid.gameObject;
                // Op 224 stores item 1001 x 1 as story 2001's reward on the hero before the panel
                // opens. The test waits until GetStoryReward returns it.
                Peer.ServerRespond(new OperationResponse { OperationCode = 224, Parameters = new Dictionary<byte, object> { { 1, 2001 }, { 2, new Hashtable { { 1001, 1 } } } } });
                Assert.True(RunUntil(() => Hero.MyHero.GetStoryReward(2001) != null)); // asked before, on another visit

                // With the reward already stored, ShowByStory builds its slots without sending
                // another op 224.
                reward.ShowByStory(2001);
                Host.Run(3);
                Assert.Null(LastSent(224));
                LevelRewardSlot[] slots = grid.GetComponentsInChildren<LevelRewardSlot>();
                // Three slots are built. Only index 0 carries an item, titled and with its quality
                // image on, while index 1's title is blank.
                Assert.Equal(3, slots.Length);
                LevelRewardSlot first = System.Array.Find(slots, x => x.nIndex == 0);
                Assert.Equal("Iron Sword", first.m_lblItemTitle.text);
                Assert.True(first.m_imgQuality.enabled);
                Assert.Equal("", System.Array.Find(slots, x => x.nIndex == 1).m_lblItemTitle.text);

                reward.SetShow(false);
                // The gift view refills the same slots. Item 2001 with a count of 5 shows in slot
                // 0 as "Small Potion x 5".
                reward.SetShowGift(true, new List<ItemInfo> { new ItemInfo { id = 2001, num = 5 } });
                Assert.Equal("Small Potion x 5", first.m_lblItemTitle.text);
            }));
        }
    }
    // The stage-end box flip: box kinds shown then hidden, a free first box, the next one priced, the prize.
    public class ModesMoreTicketTests : ModesMoreTest
    {
        [Fact]
        public void BoxesShowTheirKindsHideThenAFreeFlipRevealsThePrizeAndPricesTheNext()
        {
            Connect();
            GameConfig.Instance.StorymodeDB.Init(); // as GameConfigLoader loads every registered table
            // 300 gold appears in lblGoldNum and later falls short of the next box's price.
            Hero.MyHero.myRoleData = new RoleDataRaw { Gold = 300 };
            Hero.MyHero.CurStoryID = 2001;
            Place<AssetHolder>();
            HudMoreLevelTests.PlaceHud();
            Assert.Empty(Thrown(() =>
            {
                GameUIMessageBox box = GameUIMessageBox.Instance;
                GameUIScore score = GameUIScore.Instance;
                GameUITicket ticket = GameUITicket.Instance;

                // Confirming the score opens the ticket panel and sends op 195 with parameter 2
                // set to 0.
                score.ConfrimScore();
                Assert.True(ticket.m_uiRoot.activeSelf);
                Assert.Equal("300", ticket.lblGoldNum.text);
                Assert.Equal(0, WaitSentOp(195).Parameters[2]);
                Host.Run(3);
                Peer.ServerRespond(new OperationResponse { OperationCode = 195, Parameters = new Dictionary<byte, object> { { 2, 0 }, { 3, 0 }, { 4, 12345 }, { 5, 0 } } });
                Assert.True(RunUntil(() => ticket.ticketBox[0].bakground.spriteName == "GoldBox")); // units digit: box 0 holds kind 5
                Assert.Equal("WoodBox", ticket.ticketBox[4].bakground.spriteName);
                // GetBoxIconName maps box kind 1 to the SilverBox sprite.
                Assert.Equal("SilverBox", ticket.GetBoxIconName(1));

                ticket.ticketBox[2].OnClick(); // not yet clickable
                Host.Run(3);
                // No op 195 with parameter 1 = 5, the operation a flip sends below, has gone out
                // yet.
                Assert.Null(System.Linq.Enumerable.FirstOrDefault(Peer.SentOperations, o => o.OperationCode == 195 && o.Parameters.ContainsKey(1) && (int)o.Parameters[1] == 5));
                Assert.True(RunUntil(() => ticket.ticketBox[4].bakground.spriteName == "XBox", 400)); // after 4 s all are hidden
                Host.Run(30);
                // After the boxes are hidden, a click on box 2 sends the flip, and the test
                // catches that operation.
                ticket.ticketBox[2].OnClick();
                SentOperation flip = null;
                Assert.True(RunUntil(() => (flip = System.Linq.Enumerable.FirstOrDefault(Peer.SentOperations, o => o.OperationCode == 195 && o.Parameters.ContainsKey(1) && (int)o.Parameters[1] == 5)) != null, 60));
                Assert.Equal(1, flip.Parameters[2]); // level of Forest Road I, first flip free

                Host.Run(3);
                Hashtable prize = new Hashtable { { (byte)ITEM_OP_PARAM.PARAM_ITEM_UID, 901 }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID, 2001 },
                    { (byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK, 3 }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG, 0 } };
                Peer.ServerRespond(new OperationResponse { OperationCode = 195, Parameters = new Dictionary<byte, object> { { 2, 1000500 }, { 3, 3 }, { 4, prize }, { 5, 3 } } });
                Assert.True(RunUntil(() => ticket.m_ItemBox.activeSelf, 400));
                Assert.Equal("Small Potion", ticket.lblItemName.text);
                Assert.Equal("* 3", ticket.lblItemNum.text);
                // The flipped box now shows CopperBox.
                Assert.Equal("CopperBox", ticket.ticketBox[2].bakground.spriteName);

                // Taking the item hides the prize box and sends op 194.
                ticket.GetItem();
                Assert.False(ticket.m_ItemBox.activeSelf);
                Assert.NotNull(WaitSentOp(194));
                ticket.ticketBox[0].OnClick(); // the next box costs 500 gold: more than held
                Assert.True(box.m_notEnoughMoneyBox.activeSelf);
                Assert.Equal(string.Format(GameConfig.GetString("QUICKPAYGOLD"), 200, 100, 20000), box.m_notEnoughMoneyBoxContent.text); // short by 200 gold: one 100-diamond pack
                ticket.m_btnClose.SendMessage("OnClick");
                Assert.Equal("Close? Unclaimed rewards will be lost.", box.m_txtContent.text); // the close button asks first
            }));
        }
    }
}
