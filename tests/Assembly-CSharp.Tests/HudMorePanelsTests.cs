/*
 * Drives HUD panel components through the Host loop: each test builds a component with Prepared or
 * Place, advances frames with Host.Run, and asserts active states, positions, texts or sent
 * operations. Clicks arrive through SendMessage("OnClick"), as the UI would send them. The
 * constructor loads the game config so GameConfig strings and tables resolve. Dispose puts back
 * the singletons these tests write (unlocks, last review time, teaching stage, hero) so no test
 * inherits another's state.
 */
using System;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Panel roots, the function bar, unlock gates, the public-zone root, the quick-team wait and the debug menu.
    public class HudMorePanelsTests : HostTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test method, so the config load runs before each
        /// test.
        /// </summary>
        public HudMorePanelsTests()
        {
            HeroTablesTests.LoadConfig();
        }

        /// <summary>
        /// Undoes what the tests write into static singletons, so a later test in the same process
        /// sees no leftover unlocks, recent review prompt, running lesson or hero.
        /// </summary>
        public override void Dispose()
        {
            UnLock_Datas.Instance.ClearAllUnlocks();
            GameReview.instance.lastDateTime = DateTime.MinValue;
            // TeachingStage_Max is the stage the public-zone test expects once the daily-reward
            // lesson is skipped.
            UITeachingData.instance.curTeachingStage = TeachingStage.TeachingStage_Max;
            Hero.mInstance = null;
            base.Dispose();
        }


        [Fact]
        public void PanelRootsHideAndShowTheirPanelsAndTheFunctionBarFoldsItsButtons()
        {
            GameObject map = new GameObject("map"), bag = new GameObject("bag");
            // HUDRoot hides its hidePanels within the first frame, without any click.
            Prepared<HUDRoot>(r => r.hidePanels = new[] { map });
            Host.Run(1);
            Assert.False(map.activeSelf);
            // On click, HUDPanelShowAndHide activates showPanels and deactivates hidePanels in the
            // same call, so map comes back and bag goes off.
            Prepared<HUDPanelShowAndHide>(p => { p.hidePanels = new[] { bag }; p.showPanels = new[] { map }; }).SendMessage("OnClick");
            Assert.True(map.activeSelf);
            Assert.False(bag.activeSelf);

            GameObject mail = new GameObject("mail"), gift = new GameObject("gift");
            // The buttons sit right of the bar, at x = 80 and x = 160, with the bar at x = 10, so
            // folding shows up as a move onto the bar's position.
            mail.transform.localPosition = new Vector3(80, 0, 0);
            gift.transform.localPosition = new Vector3(160, 0, 0);
            UIFunctionBar bar = Prepared<UIFunctionBar>(b => b.aryButtons = new[] { mail, gift });
            bar.transform.localPosition = new Vector3(10, 0, 0);
            Host.Run(1);

            bar.SendMessage("OnClick"); // fold
            // Ten frames let the fold finish: the gift button ends at the bar's own position (10,
            // 0, 0) and the background m_bk shrinks to zero scale.
            Host.Run(10);
            Assert.Equal(new Vector3(10, 0, 0), gift.transform.localPosition);
            Assert.Equal(Vector3.zero, bar.m_bk.transform.localScale);
            bar.SendMessage("OnClick"); // unfold
            // The second click restores the stored x = 160 and full background scale.
            Host.Run(10);
            Assert.Equal(new Vector3(160, 0, 0), gift.transform.localPosition);
            Assert.Equal(Vector3.one, bar.m_bk.transform.localScale);
        }

        [Fact]
        public void UnlockGateShowsAButtonFromItsUnlockLevelAndHidesFeaturesTheServerKeepsClosed()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            UIUnLockBtn skill = Prepared<UIUnLockBtn>(b => b.m_UnlockID = UIUnLockBtn.UnLockID.ul_skill); // level 5
            UIUnLockBtn enchant = Prepared<UIUnLockBtn>(b => b.m_UnlockID = UIUnLockBtn.UnLockID.ul_enchanting);
            UIUnLockBtn pvp = Prepared<UIUnLockBtn>(b => b.m_UnlockID = UIUnLockBtn.UnLockID.ul_pvp);

            // SetUnLockLV refreshes the gates at once, with no frame run. At level 1, skill (level
            // 5) stays hidden, pvp shows, and enchanting stays hidden because the hero's IsPVP
            // value has not opened it.
            UnLock_Datas.SetUnLockLV(1);
            Assert.False(skill.gameObject.activeSelf);
            Assert.False(enchant.gameObject.activeSelf); // enchanting not opened by the server
            Assert.True(pvp.gameObject.activeSelf);

            // The hero's IsPVP value carries the server's open features; once it holds
            // EQUIP_ENCHANT and the level reaches 5, both skill and enchant show.
            hero.IsPVP = (int)TW_VER_OPEN.EQUIP_ENCHANT;
            UnLock_Datas.SetUnLockLV(5);
            Assert.True(skill.gameObject.activeSelf);
            Assert.True(enchant.gameObject.activeSelf);
        }

        [Fact]
        public void PublicZoneRootPulsesTheMailIconForUnreadMailAndShowsTheChatWithIt()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // A mail with MailState 0 is what the mail icon's tween reacts to below.
            hero.m_MailBox.AddMail(new MailData { UId = 7, MailState = 0 });
            // Four stage flags with the daily-reward lesson current: building the zone sets flag 0
            // and moves the stage to Max inside Prepared, before any frame runs.
            UITeachingData.instance.TeachingStageFlag = new bool[4];
            UITeachingData.instance.curTeachingStage = TeachingStage.TeachingStage_DailyReward;
            // The test adds the TweenScale to freshMail; the zone only enables it.
            GameUIZone zone = Prepared<GameUIZone>(z => z.freshMail.AddComponent<TweenScale>());
            Assert.True(UITeachingData.instance.TeachingStageFlag[0]); // the daily-reward lesson is skipped
            Assert.Equal(TeachingStage.TeachingStage_Max, UITeachingData.instance.curTeachingStage);
            Host.Run(1);
            Assert.True(zone.freshMail.GetComponent<TweenScale>().enabled);

            // SetShow switches m_uiRoot immediately, with no frame run.
            zone.SetShow(false);
            Assert.False(zone.m_uiRoot.activeSelf);
            zone.SetShow(true);
            Assert.True(zone.m_uiRoot.activeSelf);
        }

        [Fact]
        public void QuickTeamWaitCountsDownThenTheLeaderMayStartWithFewerThanFour()
        {
            // Connect sets up the peer whose sends LastSent and HeroTests.Sent read.
            Connect();
            HeroTests.MakeHero(1, 10);
            GameUIMessageBox box = PlaceMessageBox();
            GameUILevelSelector selector = Place<GameUILevelSelector>();
            // Story id 2001 is what the leader's start request carries back in parameter 0.
            selector.m_tryStartStoryID = 2001;
            Host.Run(1);
            // 3 is the count the fewer-than-four prompt shows, separate from the 2 passed to the
            // waiting box.
            box.QuickTeamPartnerNum = 3;

            // The waiting box shows the current partner count 2; after one frame its seconds line
            // is formatted with 1.
            box.QuickTeamWaitingShow(2);
            Host.Run(1);
            Assert.True(box.m_waitingBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("LBL_NOWPARTNER") + "2\n" + GameConfig.GetString("LBL_SEARCHING") + "\n"
                + string.Format(GameConfig.GetString("AU_SEC"), 1), box.m_txtWaitingBox.text);
            // Sixty frames later the wait is over: the waiting box closes and the message box asks
            // with LBL_LESSFOURSTART formatted with the partner number 3.
            Host.Run(60);
            Assert.False(box.m_waitingBoxPanel.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("LBL_LESSFOURSTART"), 3), box.m_txtContent.text);

            // Yes sends operation 238 with the story id in parameter 0 and APPLY_START_STAGE in
            // parameter 2.
            box.m_Yes.SendMessage("OnClick");
            Assert.Equal(2001, HeroTests.Sent(238).Parameters[0]);
            Assert.Equal(OP_QUICK_TEAM.APPLY_START_STAGE, LastSent(238).Parameters[2]);
        }

        [Fact]
        public void DebugMenuGivesTalentPointsAndGoldAndItsCodeOpensTheUdpServerInput()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            GameUIMessageBox box = PlaceMessageBox();
            Host.Run(1);
            int points = hero.RemainTalentPoint;
            // Each DebugMenuButton acts on click by its mType: GIVEMETALENTPOINT adds one talent
            // point, and after SHOWMETHEMONEY the hero holds 1100 gold.
            Prepared<DebugMenuButton>(b => b.mType = DebugMenuButton.E_TYPE.GIVEMETALENTPOINT).SendMessage("OnClick");
            Assert.Equal(points + 1, hero.RemainTalentPoint);
            Prepared<DebugMenuButton>(b => b.mType = DebugMenuButton.E_TYPE.SHOWMETHEMONEY).SendMessage("OnClick");
            Assert.Equal(1100, hero.Gold);

            // Seven slots so a digit is its own index; slot 0 stays null and is never pressed, as
            // the code string has no 0.
            DebugMenuButton[] digits = new DebugMenuButton[7];
            for (int d = 1; d <= 6; d++)
            {
                // CHEATCODE1 + (d - 1) maps digit 1 to CHEATCODE1 and each next digit to the enum
                // member after it. The type local is new on each pass, so each lambda captures its
                // own value and not the shared loop variable d.
                DebugMenuButton.E_TYPE type = DebugMenuButton.E_TYPE.CHEATCODE1 + (d - 1);
                digits[d] = Prepared<DebugMenuButton>(b => b.mType = type);
            }
            // c - '0' turns each character into its digit, and the presses follow the string's
            // order; after the last one the input box opens with its label and prefilled text.
            foreach (char c in "46562311") digits[c - '0'].SendMessage("OnClick");
            Assert.True(box.m_inputBoxPanel.activeSelf);
            Assert.Equal("ServerIP UDPLINK", box.m_txtInputBox.text);
            Assert.Equal("192.168.1.253:5055", box.m_inputBox.text);
        }
    
        [Fact]
        public void StoreReviewIsAskedEveryHalfHourUntilThePlayerAgrees()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.IsFiveStar = 1; // the server turned the prompt on
            GameUIMessageBox box = PlaceMessageBox();
            // A last prompt 31 minutes ago is past the half-hour, so opening the main menu asks
            // within two frames.
            GameReview.instance.lastDateTime = DateTime.Now.AddMinutes(-31);
            Place<GameUIMainMenu>();
            Host.Run(2);

            Assert.True(box.m_MsgBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("GAME_REVIEW_CONTENT"), box.m_txtContent.text);
            Assert.Equal(GameConfig.GetString("GAME_REVIEW_NOW_REVIEW"), box.m_Yes.GetComponent<MessageBoxButton>().label.text);
            box.m_No.SendMessage("OnClick"); // later: asked again in 30 minutes
            Host.Run(31);
            // After No, the box stays closed over the next frames, because the 30-minute wait now
            // counts from that answer.
            Assert.False(box.m_MsgBoxPanel.activeSelf);

            // Setting the last prompt back to 30 minutes ago makes the question due again; Yes
            // then sets isReview in memory and stores 1 in PlayerPrefs under ~isReview.
            GameReview.instance.lastDateTime = DateTime.Now.AddMinutes(-30);
            Host.Run(31);
            box.m_Yes.SendMessage("OnClick");
            Assert.True(GameReview.instance.isReview);
            Assert.Equal(1, PlayerPrefs.GetInt("~isReview"));
            // Even with 40 minutes passed, isReview keeps the prompt from opening again.
            GameReview.instance.lastDateTime = DateTime.Now.AddMinutes(-40);
            Host.Run(31);
            Assert.False(box.m_MsgBoxPanel.activeSelf); // never again
        }
    }
}
