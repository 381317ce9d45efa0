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
}
