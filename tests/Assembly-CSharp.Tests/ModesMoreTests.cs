using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Game-mode screens: story selection and rewards, the box flip, survival panels, the PVP room, result and ladder panels.
    public abstract class ModesMoreTest : HostTest
    {
        public override void Dispose()
        {
            MultiplayManager.Instance.MembersInRoom.Clear();
            Hero.mInstance = null;
            base.Dispose();
        }

        protected static void Connect()
        {
            Place<NetMsgHandler>();
            Game.Instance.StartNewConnect("127.0.0.1:4530", "Lite");
            Assert.True(RunUntil(() => Game.Instance.Connected));
        }

        protected static SentOperation WaitSentOp(byte op)
        {
            Assert.True(RunUntil(() => LastSent(op) != null, 60));
            return LastSent(op);
        }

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
            Hero.MyHero.myRoleData = new RoleDataRaw { RoleName = "Me", RoleType = 2, Sex = 1 };
            GameUIPVPPersonal personal = Place<GameUIPVPPersonal>();
            GameUIPVPTeam team = Place<GameUIPVPTeam>();
            team.m_t_mbname = Labels<UILabel>(4);
            team.m_t_mbscore = Labels<UILabel>(4);
            team.m_t_mblevel = Labels<UILabel>(4);
            team.m_t_mbRoleIcon = Labels<UISprite>(4);
            Host.Run(1);

            personal.S2C_PersonalInfo(new Dictionary<byte, object> { { 2, 1500 }, { 3, 12 }, { 4, 3 }, { 5, 40 }, { 6, 5 }, { 7, 2 }, { 8, 4 } });
            personal.RefreshPersonal();
            Assert.Equal("1500", personal.m_p_score.text);
            Assert.Equal("di12wei", personal.m_p_sort.text);
            Assert.Equal("di3wei", personal.m_p_inprofession.text);
            Assert.Equal("5sheng2fu", personal.m_p_week.text);
            Assert.Equal("Me", personal.m_p_name.text);
            Assert.Equal("mage_girl", personal.m_p_RoleIcon.spriteName);
            personal.PersonalBtnStart();
            Assert.True(personal.m_p_btnCancel.gameObject.activeSelf && !personal.m_p_btnStart.gameObject.activeSelf);
            Assert.False(personal.m_p_btnBack.isEnabled);
            personal.PersonalBtnCancle();
            Assert.True(personal.m_p_btnStart.gameObject.activeSelf && personal.m_p_btnBack.isEnabled);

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
        static Hashtable Fighter(byte group, int roleId, string name, int oldScore, int change)
        {
            return new Hashtable { { (byte)10, group }, { (byte)15, roleId }, { (byte)24, name }, { (byte)25, 30 }, { (byte)26, (byte)0 },
                { (byte)27, (byte)1 }, { (byte)28, (byte)0 }, { (byte)29, oldScore }, { (byte)30, change } };
        }

        [Fact]
        public void ResultSplitsTheGroupsMarksTheMvpAndCountsDownTheReturn()
        {
            Connect();
            GameUIPVPResult result = Place<GameUIPVPResult>();
            result.m_Wins = new[] { Place<PVPResultPlayerItem>(), Place<PVPResultPlayerItem>() };
            result.m_Loses = new[] { Place<PVPResultPlayerItem>(), Place<PVPResultPlayerItem>() };
            Host.Run(1);
            Hero.MyHero.m_MyGroup = eHealthGroup.EPG_GROUPB;

            Hashtable players = new Hashtable { { 0, Fighter(2, 5, "Ann", 1500, 12) }, { 1, Fighter(3, 7, "Me", 1400, -12) } };
            result.SetResult(1, 0, 5, players); // side 0: group A won
            result.SetShow(true);
            Host.Run(2);

            Assert.Equal("PVP_lose", result.m_spWinLose.spriteName);
            Assert.Equal("Ann", result.m_Wins[0].m_playerName.text);
            Assert.True(result.m_Wins[0].m_MVP.activeSelf);
            Assert.Equal("1500 12", result.m_Wins[0].m_Score.text);
            Assert.False(result.m_Wins[1].gameObject.activeSelf);
            Assert.Equal("Me", result.m_Loses[0].m_playerName.text);
            Assert.False(result.m_Loses[0].m_MVP.activeSelf);
            Assert.Equal(GameConfig.GetString("UIRETURN") + "(19)", result.m_lbl_BtnReturn.text);

            result.OnBtnPlayAgain();
            Assert.Equal((byte)FREERACE_CMD.EFREEEEND_AGAIN, WaitSentOp((byte)Operation.FREERACE).Parameters[0]);
            result.PlayAgainOK();
            Assert.False(result.m_BtnAgain.activeSelf);
            Assert.Equal(GameConfig.GetString("LBL_WAITOTHERS"), result.m_lbl_AgainTxt.text);
        }
    }
    // The free-race PVP room: its eight seats from the server's room info, the leader's seat buttons and start.
    public class ModesMorePvpRoomTests : ModesMoreTest
    {
        public override void Dispose()
        {
            PVPMsgHandler.Instance.m_RoomPlayerDatas.Clear();
            base.Dispose();
        }

        [Fact]
        public void RoomInfoFillsTheSeatsAndTheLeaderCanKickCloseOpenButNotStartUnready()
        {
            Connect();
            GameUIMessageBox box = ModesTests.PlaceMessageBox();
            Hero.MyHero.myRoleData = new RoleDataRaw { RoleID = 7, RoleName = "Me", Level = 30 };
            Hero.MyHero.HeroLeader = 1;
            Player me = new Player(7) { IsMasterPlayer = true, PlayerName = "Me", IsLeader = 1 };
            Player ann = new Player(8) { PlayerName = "Ann", EquipGS = 900 };
            ann.myRoleData.Level = 28;
            ann.RoleType = 3;
            MultiplayManager.Instance.MembersInRoom.AddRange(new[] { me, ann });
            GameUIPVPInRoom room = Place<GameUIPVPInRoom>();
            room.m_PlayerItems = new PVPRoomPlayerItem[8];
            for (int i = 0; i < 8; i++) room.m_PlayerItems[i] = Place<PVPRoomPlayerItem>();
            Host.Run(1);

            room.SetShow(true);
            Assert.Equal((byte)FREERACE_CMD.EFREECMD_ROOMINFO, WaitSentOp((byte)Operation.FREERACE).Parameters[0]);
            Host.Run(3);
            Hashtable seats = new Hashtable { { 0, 7 }, { 1, 0 }, { 2, 0 }, { 3, -1 }, { 4, 8 }, { 5, 0 }, { 6, 0 }, { 7, 0 } };
            Hashtable info = new Hashtable { { (byte)5, "Duel" }, { (byte)50, 30 }, { (byte)53, (byte)1 }, { (byte)18, new Hashtable { { 8, 0 } } }, { (byte)11, seats } };
            Peer.ServerRespond(new OperationResponse { OperationCode = (byte)Operation.FREERACE,
                Parameters = new Dictionary<byte, object> { { 0, (byte)FREERACE_CMD.EFREECMD_ROOMINFO }, { 19, info } } });
            Assert.True(RunUntil(() => room.m_PlayerItems[4].m_lblName.text == "Ann"));

            PVPRoomPlayerItem annSeat = room.m_PlayerItems[4];
            Assert.Equal("LV.28", annSeat.m_lblLevel.text);
            Assert.Equal("GS:900", annSeat.m_lblGS.text);
            Assert.Equal("ladder-ranger-icon", annSeat.m_spType.spriteName);
            Assert.Equal(GameConfig.GetString("LBL_UNREADY"), annSeat.m_spReady2.text);
            Assert.True(room.m_PlayerItems[0].m_spLeader.gameObject.activeSelf);
            Assert.False(room.m_PlayerItems[0].m_BtnControl.activeSelf);
            Assert.True(room.m_PlayerItems[3].m_ClosePanal.activeSelf);
            Assert.Equal(GameConfig.GetString("UICLOSE"), room.m_PlayerItems[1].m_lblBtnControl.text);
            Assert.Equal(string.Format(GameConfig.GetString("UI_FORMAT_ROOMNAME"), "Duel"), room.m_lblRoomName.text);
            Assert.Equal(GameConfig.GetString("UIMPSTARTGAME"), room.m_lblBtnFight.text);

            room.OnBtnStart();
            Assert.Equal(GameConfig.GetString("UI_BOX_PVP_NOTALLREADY"), box.m_txtOkBox.text);
            room.OnBtnKick(4);
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_KICK, 60));
            Assert.Equal(8, LastSent((byte)Operation.FREERACE).Parameters[15]);
            room.OnBtnKick(3);
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_OPEN, 60));
            room.OnBtnKick(1);
            Assert.True(RunUntil(() => (byte)LastSent((byte)Operation.FREERACE).Parameters[0] == (byte)FREERACE_CMD.EFREECMD_CLOSE, 60));
            Assert.Equal(1, LastSent((byte)Operation.FREERACE).Parameters[10]);
        }
    }
    // Survival in the game: the skill slots and their cooldowns, the wave reward panel, from the server's survival events.
    public class ModesMoreSurvivalTests : ModesMoreTest
    {
        static void SurvivalEvent(byte type, params object[] values)
        {
            Dictionary<byte, object> p = new Dictionary<byte, object> { { (byte)ParameterCode.Value1, type } };
            for (int i = 0; i < values.Length; i += 2) p[(byte)(ParameterCode)values[i]] = values[i + 1];
            Peer.ServerEvent(new EventData { Code = GameLogicConstant.EventSurvival, Parameters = p });
        }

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
            GameUIMessageBox box = ModesTests.PlaceMessageBox();
            GameUISurvivalSkill panel = Place<GameUISurvivalSkill>();
            SurvivalSkillSlot slot = Place<SurvivalSkillSlot>();
            slot.nSkillIndex = 1;
            panel.m_skillSlots = new[] { slot };
            Host.Run(2);
            Hero.MyHero.VipGold = 10;

            SurvivalEvent(GameLogicConstant.SURVIVAL_SK, ParameterCode.Value7, 5, ParameterCode.Value8, 1, ParameterCode.Value9, 20,
                ParameterCode.Value10, 30, ParameterCode.Value11, 50, ParameterCode.Value12, 2);
            Assert.True(RunUntil(() => slot.m_lblSkExist.text == "10"));
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_SKILL2_EFFECT"), 30), slot.m_btnSk.m_lblText.text);
            string cost = string.Format(GameConfig.GetString("SURVIVAL_SKILL2_COST"), 20);
            Assert.Equal(cost, slot.m_lblSkCost.text);

            SurvivalEvent(GameLogicConstant.SURVIVAL_SK2CD, ParameterCode.Value13, 1);
            Assert.True(RunUntil(() => slot.m_lblSkCost.text != cost));
            Assert.Equal(cost + string.Format(GameConfig.GetString("SURVIVAL_SKILL_CD"), "1.0"), slot.m_lblSkCost.text);
            Assert.Equal(slot.m_btnSk.disableColor, slot.m_btnSk.m_lblText.color);
            slot.m_btnSk.OnClick(); // cooling down: nothing
            Assert.False(box.m_notEnoughMoneyBox.activeSelf);
            Assert.True(RunUntil(() => slot.m_lblSkCost.text == cost, 60)); // a second later

            panel.SetShow(true);
            slot.m_btnSk.OnClick();
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
            Assert.Null(LastSent(173));
            Hero.MyHero.VipGold = 20;
            slot.m_btnSk.OnClick();
            Assert.Equal((byte)CODE_SURVIVAL_ROOM_TYPE.SURVIVAL_USESKILL2, WaitSentOp(173).Parameters[1]);
            Assert.False(panel.m_rootUI.activeSelf);
        }

        [Fact]
        public void RewardEventShowsThisAndTheNextWavesItemsAndFinishingTellsTheServer()
        {
            OnSurvivalMap();
            Place<HUDSurvival>();
            GameUISurvivalAward award = Place<GameUISurvivalAward>();
            UISurvivalAwardSlot current = Place<UISurvivalAwardSlot>(), next = Place<UISurvivalAwardSlot>();
            current.IsCurWave = true;
            current.ItemSets = next.ItemSets = null; // award slots read the award panel, not an item set
            award.m_slots = new[] { current, next };
            Host.Run(2);

            SurvivalEvent(GameLogicConstant.SURVIVAL_REWARD, ParameterCode.Value6, new Hashtable { { 2001, 3 } },
                ParameterCode.Value15, new Hashtable { { 2002, 5 } }, ParameterCode.Value3, 10);
            Assert.True(RunUntil(() => award.m_rootUI.activeSelf));
            Assert.Equal("3", current.label.text);
            Assert.Equal("Item_Potion_01", current.icon.spriteName);
            Assert.Equal("5", next.label.text);
            Assert.Equal("Item_Stone_01", next.icon.spriteName);

            award.DoFinish();
            Assert.False(award.m_rootUI.activeSelf);
            Assert.Equal((byte)CODE_SURVIVAL_ROOM_TYPE.FINISH_REWARD, WaitSentOp(173).Parameters[1]);
        }
    }
    // Entering survival from the main menu: the unlocked challenge, its cost and tries, and a look at its wave rewards.
    public class ModesMoreSurvivalEntryTests : ModesMoreTest
    {
        static GameUISurvival Entry()
        {
            Connect();
            GameConfig.Instance.StorymodeDB.Init(); // as GameConfigLoader loads every registered table
            GameConfig.Instance.SurvivalRewardDB.Init();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            Hero.MyHero.SurvivalFinishedWave = 1;
            Hero.MyHero.CurCSP = 50;
            GameUISurvival entry = Place<GameUISurvival>();
            Host.Run(1);
            return entry;
        }

        [Fact]
        public void EntryShowsTheChallengeAndStartsItSoloWhenPaidAndTriesRemain()
        {
            GameUISurvival entry = Entry();
            GameUIMessageBox box = ModesTests.PlaceMessageBox();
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

            entry.DoStart();
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
            Hero.MyHero.VipGold = 20;
            entry.DoStart();
            Assert.True(entry.m_panelVipPay.activeSelf); // no daily tries left: offer the paid ones
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_PAY_VIP_TIMES"), 30), entry.m_lblVipPay.text);

            Hero.MyHero.SurvivalDailyTimes = 1;
            entry.DoStart();
            Assert.Equal(GameConfig.GetString("LEVEL_START_SURVIVAL"), box.m_txtContent.text);
            box.DoBtnYes();
            Assert.Equal(201, WaitSentOp(179).Parameters[1]);
        }

        [Fact]
        public void ViewRewardShowsThisWaveAndTheNextWavesBestAmounts()
        {
            GameUISurvival entry = Entry();
            GameUISurvivalViewReward view = Place<GameUISurvivalViewReward>();
            view.m_slots = new UISurvivalAwardSlot[5];
            for (int i = 0; i < 5; i++)
            {
                view.m_slots[i] = Place<UISurvivalAwardSlot>();
                view.m_slots[i].ItemSets = null;
                view.m_slots[i].IsViewReward = true;
                view.m_slots[i].indexOfAward = i;
            }
            Host.Run(1);
            entry.SetShow(true);

            entry.ViewReward();
            Assert.True(view.m_rootUI.activeSelf);
            List<string> shown = new List<string>();
            foreach (UISurvivalAwardSlot slot in view.m_slots) shown.Add(slot.icon.enabled ? slot.icon.spriteName + " " + slot.label.text : "-");
            Assert.Equal(new List<string> { "Item_Potion_01 2", "Item_Coin_01 20", "Item_Potion_01 3", "Item_Stone_01 ", "-" }, shown);
            view.DoFinish();
            Assert.False(view.m_rootUI.activeSelf);
        }
    }
}
