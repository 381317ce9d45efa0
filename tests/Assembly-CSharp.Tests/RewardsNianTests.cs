/*
 * Exercises the Nian mode through server events and clicks. It covers four things: a controller
 * that is gone after a frame unless the hero is on the Nian map, a team prompt that names the
 * story the leader chose, a HUD countdown fed by status events, and the New Year panel's tries,
 * purchase, level limit and start. NianEvent builds a status event holding a state, a countdown in
 * seconds and an object id, and passes it to the peer as if the server had sent it. Dispose resets
 * the scene-load flag and drops the hero, so the next test starts with neither.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The Nian (New-Year) mode: its controller and HUD, driven by the op-178 status events.
    public class RewardsNianTests : HostTest
    {
        public override void Dispose()
        {
            GameSceneManager.ms_isAddScene = false; // the Nian map's scene load
            base.Dispose();
            Hero.mInstance = null;
        }

        /// <summary>
        /// The countdown goes in as a float, and the HUD shows it with one decimal, so 3f is shown
        /// as "3.0".
        /// </summary>
        static void NianEvent(OP_NIAN_STATE state, float seconds)
        {
            EventData ev = new EventData { Code = (byte)CODE_SERVER_NOTIFY.OPERATION_NIAN_PLAYER_STATUS };
            ev.Parameters[(byte)OP_NIAN_ARG.OP_NIAN_ARG_STATE] = (byte)state;
            ev.Parameters[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_SEC] = seconds;
            ev.Parameters[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_OBJ_ID] = 77;
            Peer.ServerEvent(ev);
        }

        [Fact]
        public void ControllerOfANetGameLeavesAMapThatIsNotNian()
        {
            SocialFriendTests.Connect();
            // On a net game with the hero on another map, the controller exists when placed but is
            // gone after one frame.
            Place<NianController>();
            Assert.NotNull(NianController.Instance);
            Host.Run(1);
            Assert.Null(NianController.Instance);

            Hero.MyHero.GameMapId = 62001; // the Nian map, as the room answer (op 179) sets it
            Place<NianController>();
            Host.Run(1);
            // Placed again once the map id is the Nian map, the controller survives the frame.
            Assert.NotNull(NianController.Instance);
        }

        [Fact]
        public void TeamMembersAreOfferedTheNianStoryTheirLeaderChose()
        {
            SocialFriendTests.Connect();
            GameConfig.Instance.StorymodeDB.Init(); // as GameConfigLoader loads every registered table
            GameUITeamGame team = Place<GameUITeamGame>();
            Host.Run(1);

            // A team event with the set-route option and 62001 in parameter 9 is the leader
            // choosing the Nian map. The members' prompt must then open with the story name "Nian
            // Beast" in its text.
            EventData chosen = new EventData { Code = (byte)E_NetworkIdentity.E_TeamOpt };
            chosen.Parameters[(byte)E_ProtocolData.E_OptCode] = (byte)E_TeamOp.TEAM_SET_ROUTE;
            chosen.Parameters[9] = 62001;
            Peer.ServerEvent(chosen);
            Assert.True(RunUntil(() => team.m_rootUI.activeSelf));
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_SURVIVAL_NEWGAME"), "Nian Beast", 10, 0), team.m_lblContent.text);
        }

        [Fact]
        public void StartCountdownEventCountsDownOnTheHud()
        {
            SocialFriendTests.Connect();
            Game.Instance.IsNetGame = false; // as in the Nian scene's own test play, the map check is skipped
            Place<NianController>();
            HUDNian hud = Place<HUDNian>();
            Host.Run(1);
            // The net-game flag is turned back on only after the first frame, so the events below
            // arrive as they would in a net game.
            Game.Instance.IsNetGame = true;
            Assert.NotNull(NianController.Instance);
            // The info label stays hidden until a status event arrives.
            Assert.False(hud.m_info.gameObject.activeSelf);

            NianEvent(OP_NIAN_STATE.WAIT_START, 3f);
            string start = string.Format(GameConfig.GetString("SURV_START"), "3.0");
            Assert.True(RunUntil(() => hud.m_info.text == start));
            Assert.True(hud.m_info.gameObject.activeSelf);

            // 31 frames take the shown value from 3.0 to 2.0, and 70 more end the countdown and
            // hide the label.
            Host.Run(31);
            Assert.Equal(string.Format(GameConfig.GetString("SURV_START"), "2.0"), hud.m_info.text);
            Host.Run(70);
            Assert.False(hud.m_info.gameObject.activeSelf);

            // A game-ending state reuses the same label, showing the win string with its own
            // seconds.
            NianEvent(OP_NIAN_STATE.GAMEENDING, 5f);
            string win = string.Format(GameConfig.GetString("NIAN_WIN"), "5.0");
            Assert.True(RunUntil(() => hud.m_info.text == win));
        }
    
        /// <summary>
        /// Builds a year-action button of the given type and clicks it, standing in for the page's
        /// tab and button clicks.
        /// </summary>
        static void Click(Btn_YearAction.Btn_type type)
        {
            Prepared<Btn_YearAction>(b => b.mytype = type).SendMessage("OnClick");
        }

        // From the start: the New Year panel's action page shows the tries the server gives, offers paid ones when none are
        // left and keeps low levels out; its exchange page opens beside it.
        [Fact]
        public void NianPanelOffersPaidTriesWhenNoneAreLeftAndKeepsLowLevelsOut()
        {
            EnterTheMainCity();
            UIYearPanelAction panel = null;
            Assert.Empty(Thrown(() =>
            {
                // Switching the main menu to the year panel must show the window's root and send
                // an op-206 request whose parameter 1 asks to visit the Nian NPC.
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_YEARPANEL);
                Assert.True(UIYearAction.Instance.m_Root.activeSelf);
                Assert.True(RunUntil(() => LastSent(206) != null));
                panel = UIYearPanelAction.Instance; // the action page, shown under the window's root
                Assert.True(panel.gameObject.activeInHierarchy);
                Assert.Equal((byte)CODE_SURVIVAL_TYPE.VISIT_NIAN_NPC, LastSent(206).Parameters[1]);
                Host.Run(3); // the stand-in's own echo first
                // Parameter 9 is the number of tries left: 0 here, then 2 later, which the hero
                // stores as NianDailyTimes. Parameter 10 is the price that the buy prompt shows as
                // 50.
                Answer(206, new Dictionary<byte, object> { { 1, (byte)CODE_SURVIVAL_TYPE.SHOW_NIAN_UI }, { 9, 0 }, { 10, 50 }, { 12, 0 } });
                RunUntil(() => false, 10); // no tries left: the page is as it opened, the price now known
            }));
            Assert.Equal(string.Format(GameConfig.GetString("TXT_LEFTTIMES"), 0), panel.m_Times.text);
            // With no tries left the buy button shows and the start button is hidden.
            Assert.True(panel.m_BuyButton.activeSelf);
            Assert.False(panel.m_StartButton.activeSelf);

            Assert.Empty(Thrown(() =>
            {
                Click(Btn_YearAction.Btn_type.TabExchange);
                Host.Run(1);
                Click(Btn_YearAction.Btn_type.Exchange_Next);
            }));
            // The exchange tab hides the action page, and clicking next on it raises no error.
            Assert.True(UIYearAction.Instance.m_ExchangePanel.activeSelf);
            Assert.False(panel.gameObject.activeInHierarchy);
            Click(Btn_YearAction.Btn_type.TabAction);

            // Buying asks for the price from the answer. With VipGold at 10, below the 50 asked,
            // confirming shows the not-enough-diamonds box instead.
            Click(Btn_YearAction.Btn_type.BuyTimes);
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_PAY_VIP_TIMES"), 50), GameUIMessageBox.Instance.m_txtContent.text);
            Hero.MyHero.VipGold = 10;
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), GameUIMessageBox.Instance.m_txtOkBox.text);

            Answer(206, new Dictionary<byte, object> { { 1, (byte)CODE_SURVIVAL_TYPE.SHOW_NIAN_UI }, { 9, 2 }, { 10, 50 }, { 12, 0 } });
            // A second answer with 2 tries switches the page to its start button.
            Assert.True(RunUntil(() => panel.m_StartButton.activeSelf));
            Assert.Equal(2, Hero.MyHero.NianDailyTimes);
            Click(Btn_YearAction.Btn_type.Start); // the hero is level 7
            // Start is refused below level 20, and the message names that limit.
            Assert.Equal(string.Format(GameConfig.GetString("SURVIVAL_LIMIT_LEVEL"), 20), GameUIMessageBox.Instance.m_txtOkBox.text);

            // At level 20 the limit is met, so start moves on to the Nian notice; confirming it
            // ends with the hero on a map of the Nian type.
            Hero.MyHero.Level = 20;
            Click(Btn_YearAction.Btn_type.Start);
            Assert.Equal(GameConfig.GetString("NIAN_NOTICE"), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes(); // the stand-in answers op 179 with the map asked for
            Assert.True(RunUntil(() => Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_NIAN));
        }
    }
}
