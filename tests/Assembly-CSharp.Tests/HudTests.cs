/*
 * Drives the game's HUD scripts and message box through the host: each test places a script or
 * box, acts as a player would, mostly by sending OnClick to a freshly built MessageBoxButton, and
 * asserts on which panels are active, the label text and the operations sent to the peer. Setup
 * and teardown come from HostTest.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The in-level HUD, the dialogs and the small panels over the game.
    public class HudTests : HostTest
    {
        /// <summary>
        /// Clears Hero.mInstance before the shared teardown. Tests here set VipGold, CurCSP and
        /// AttackTargetName through Hero.MyHero.
        /// </summary>
        public override void Dispose()
        {
            Hero.mInstance = null;
            base.Dispose();
        }

        /// <summary>
        /// A bare button object carrying only its type. Clicking it rather than one of the box's
        /// own buttons shows that the box reacts to the button type alone.
        /// </summary>
        static GameObject Button(MessageBoxButton.MSGBOXBUTTONTYPE type)
        {
            GameObject go = new GameObject("button");
            go.AddComponent<MessageBoxButton>().btnType = type;
            return go;
        }

        [Fact]
        public void MessageBoxAnswersItsHandlerOnceWithTheClickedButton()
        {
            GameUIMessageBox box = PlaceMessageBox();
            List<bool> answers = new List<bool>();
            GameUIMessageBox.DoMessageBox("Leave the team?", b => { answers.Add(b); return true; });
            Assert.True(box.m_MsgBoxPanel.activeSelf);
            Assert.Equal("Leave the team?", box.m_txtContent.text);
            Assert.Equal(GameConfig.GetString("UIYES"), box.m_Yes.GetComponent<MessageBoxButton>().label.text);

            // No is clicked, then Yes. The answers list holding only false shows that the handler
            // runs once and the box closes on the first click, leaving the second with nothing to
            // answer.
            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONNO).SendMessage("OnClick");
            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONYES).SendMessage("OnClick");

            Assert.Equal(new List<bool> { false }, answers);
            Assert.False(box.m_MsgBoxPanel.activeSelf);
        }

        [Fact]
        public void BoxesAskedForBetweenScenesAreSkipped()
        {
            // With no box in the scene, each static call below must return without throwing; the
            // test passes if none throws.
            Assert.Null(GameUIMessageBox.Instance); // no scene holds a message box
            GameUIMessageBox.DoMessageOKBox("Disconnected");
            GameUIMessageBox.DoMessageBox("Leave the team?", null);
            GameUIMessageBox.ShowWaitingBox("Loading");
            GameUIMessageBox.DoInputBox("Name your guild", null, "OK");
        }

        [Fact]
        public void InputBoxHandsTheTypedTextToItsHandler()
        {
            GameUIMessageBox box = PlaceMessageBox();
            string got = null;
            // After the button text come the starting text, the input type and the character
            // limit, which the next asserts read back. The handler stores "no" on a No answer, so
            // receiving "Wolves" proves the Yes path.
            GameUIMessageBox.DoInputBox("Name your guild", (yes, text) => { got = yes ? text : "no"; return true; }, "OK", "Guild", INPUT_TYPE.NullType, 6);
            Assert.True(box.m_inputBoxPanel.activeSelf);
            Assert.Equal("Guild", box.m_inputBox.text);
            Assert.Equal(6, box.m_inputBox.maxChars);

            box.m_inputBox.text = "Wolves";
            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONINPUTYES).SendMessage("OnClick");

            Assert.Equal("Wolves", got);
            Assert.False(box.m_inputBoxPanel.activeSelf);
        }

        [Fact]
        public void KickedPlayerSeesWhyAndOkReturnsToTheLoginScene()
        {
            Connect();
            Place<NetMsgHandler>();
            GameUIMessageBox box = PlaceMessageBox();
            // The kick reason is set before the drop so the disconnect handling has a reason to
            // show. The asserts then check that it is shown and reset to NONE.
            NetMsgHandler.Instance.m_KickResult = ACCOUNT_KICK_RESULT.ACKR_OLD_PLAYER;

            Peer.Disconnect(); // the server drops the connection
            Assert.True(RunUntil(() => box.m_MsgOkBox.activeSelf));
            Assert.Equal(GameConfig.GetString("LBL_KICKOUTPLAYER"), box.m_txtOkBox.text);
            Assert.Equal(ACCOUNT_KICK_RESULT.NONE, NetMsgHandler.Instance.m_KickResult);

            // A scene named Ayala holding a NetMsgHandler gives the OK click's scene load
            // somewhere to go.
            Host.RegisterScene("Ayala", typeof(NetMsgHandler));
            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONINPUTOK).SendMessage("OnClick");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Ayala", 20));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void GoldShortageQuickPayBuysGoldBagsWithVipGold()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            // 500 covers the 200 VIP gold that the shortage of 30000 costs, so quick pay goes
            // through. Connect above gives the request a peer to go out on.
            Hero.MyHero.VipGold = 500;

            box.DoNotEnoughMoneyBox(30000);
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("QUICKPAYGOLD"), 30000, 200, 40000), box.m_notEnoughMoneyBoxContent.text);

            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTON_NOTENOUGHMONEY_QUICKPAY).SendMessage("OnClick");
            Assert.True(RunUntil(() => LastSent(229) != null));
            // The values op 229 must carry in parameters 2 and 4 after the quick pay click.
            Assert.Equal(777777, LastSent(229).Parameters[2]);
            Assert.Equal(2, LastSent(229).Parameters[4]);
            Assert.False(box.m_notEnoughMoneyBox.activeSelf);
        }

        [Fact]
        public void VipGoldShortageOutsideThePublicZoneOnlyExplains()
        {
            GameUIMessageBox box = PlaceMessageBox();
            Hero.MyHero.VipGold = 100;

            // With 100 VIP gold the first click only swaps the text to the VIP gold shortage. The
            // second click, with no connection and no public zone, swaps the shortage box for an
            // OK box.
            box.DoNotEnoughMoneyBox(30000); // needs 200 VIP gold
            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTON_NOTENOUGHMONEY_QUICKPAY).SendMessage("OnClick");
            Assert.Equal(GameConfig.GetString("QUICKPAYVIPGOLD"), box.m_notEnoughMoneyBoxContent.text);

            Button(MessageBoxButton.MSGBOXBUTTONTYPE.BUTTON_NOTENOUGHMONEY_QUICKPAY).SendMessage("OnClick");
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("LBL_ONLYPUBLICCANPAY"), box.m_txtOkBox.text);
            Assert.False(box.m_notEnoughMoneyBox.activeSelf);
        }

        [Fact]
        public void CountDownShowsMinutesAndSecondsLeftThenHides()
        {
            UICountDown countDown = Place<UICountDown>();
            Host.Run(1);
            Assert.False(countDown.UIRoot.activeSelf);

            // 125 seconds shows as 2 minutes 5 seconds, and a second later as 2 and 4.
            countDown.SetCountDown(125);
            Host.Run(1);
            Assert.True(countDown.UIRoot.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("FORMAT_COUNTDOWN"), 2, 5), countDown.m_ShowText.text);
            Host.Run(31); // just over one second
            Assert.Equal(string.Format(GameConfig.GetString("FORMAT_COUNTDOWN"), 2, 4), countDown.m_ShowText.text);

            // Zero hides the root at once, without a frame being run.
            countDown.SetCountDown(0);
            Assert.False(countDown.UIRoot.activeSelf);
        }

        [Fact]
        public void CspBarColoursTheStaminaLeft()
        {
            // Set before the HUD is placed, so the panel's first read sees 20 of 100. That gives a
            // slider of 0.2 and the yellow colour code; at 100 of 100 the label turns green.
            Hero.MyHero.CurCSP = 20;
            HudMoreLevelTests.PlaceHud();
            // Thrown collects exceptions the scripts logged during the frames, so an empty result
            // means none of the HUD scripts threw.
            Assert.Empty(Thrown(() =>
            {
                HUDCSPPanel csp = HUDCSPPanel.mInstance;
                Assert.Equal(0.2f, csp.m_sliderCSP.sliderValue, 3);
                Assert.Equal(GameConfig.GetString("LBL_CSP") + "[ffdc00]20/100", csp.m_lblCSP.text);

                Hero.MyHero.CurCSP = 100;
                Host.Run(31);
                Assert.Equal(GameConfig.GetString("LBL_CSP") + "[76c93f]100/100", csp.m_lblCSP.text);
            }));
        }

        [Fact]
        public void TargetNameShowsWhileTheHeroHasATarget()
        {
            HUDTargetName target = Place<HUDTargetName>();
            Host.Run(1);
            Assert.False(target.panel.activeSelf);

            // The panel turns on and off with no frame run in between, so setting the name alone
            // shows or hides it.
            Hero.MyHero.AttackTargetName = "Grey Wolf";
            Assert.True(target.panel.activeSelf);
            Assert.Equal("Grey Wolf", target.m_monsterName.text);

            Hero.MyHero.AttackTargetName = string.Empty;
            Assert.False(target.panel.activeSelf);
        }

        [Fact]
        public void TipsTableGivesTheHintOfEachType()
        {
            TipsConfiger tips = GameConfig.Instance.TipsConfigerInstance;

            // Type 2 is the skill hint row of the loaded tips table. A type with no row, such as
            // 99, gives null.
            TipsData skill = tips.GetDataByType(2);
            Assert.Equal("You can learn a new skill: {0}.", skill.m_Content);
            Assert.Equal(1, skill.m_StringNum);
            Assert.Equal(1, skill.m_ProcessType);
            Assert.Equal("UI_SKILL", skill.m_ProcessParam);
            Assert.Equal(2, skill.m_Weight);
            Assert.Null(tips.GetDataByType(99));
        }

        [Fact]
        public void FlashFlagsKeepEachFeatureAndTheWholeMenuFlashing()
        {
            UIFlashFlag flags = UIFlashFlag.Instance;
            // UIFlashFlag.Instance outlives the test, so it is cleared both before and in the
            // finally.
            flags.ClearAll();
            try
            {
                flags.FlashChange(E_FLASH_TYPE.EFT_LOGIN, true);
                flags.FlashChange(E_FLASH_TYPE.EFT_ONLINE, true);
                Assert.True(flags.IsFlashing(E_FLASH_TYPE.EFT_LOGIN));
                Assert.False(flags.IsFlashing(E_FLASH_TYPE.EFT_DAYACTIVE));
                Assert.True(flags.IsFlashing(E_FLASH_TYPE.EFT_ALL));

                // EFT_ALL stays on while any single feature still flashes. It goes off only once
                // ONLINE, the last one set, is turned off too.
                flags.FlashChange(E_FLASH_TYPE.EFT_LOGIN, false);
                Assert.True(flags.IsFlashing(E_FLASH_TYPE.EFT_ALL));
                flags.FlashChange(E_FLASH_TYPE.EFT_ONLINE, false);
                Assert.False(flags.IsFlashing(E_FLASH_TYPE.EFT_ALL));
            }
            finally { flags.ClearAll(); }
        }
    }
}
