/*
 * Covers the smaller reward screens. Each test builds a screen's components, feeds it clicks or
 * server answers, and reads its labels, its button states or the parameters the client sends. The
 * screens are the award picker and its receiver, the festival gift page, the reward-box claim
 * panel, the daily event grid, the offline-EXP widgets, the welfare hub and the sign-in days.
 * Static data outlives each test, so Dispose zeroes the two offline-EXP values, clears the sign-in
 * data, runs the base teardown and then drops the hero.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Small reward screens: the item-award picker, the festival gift button, the reward-box claim panel,
    // the daily-event grid and the offline-EXP claim (op 149).
    public class RewardsPanelTests : HostTest
    {
        public override void Dispose()
        {
            OffLineExp.SetInfo(OffLineExp.OFFLINE_EXPDATA.OP_CUMULATIVE_VALUE, 0);
            OffLineExp.SetInfo(OffLineExp.OFFLINE_EXPDATA.OP_GETEXP_VALUE1, 0);
            EveryDayRewardData.instance.Clear();
            base.Dispose();
            Hero.mInstance = null;
        }

        // What a screen that opens the award picker hears back from it.
        public class AwardReceiver : MonoBehaviour
        {
            public readonly List<string> heard = new List<string>();
            void UIAwardPickItem(int uid) { heard.Add("pick " + uid); }
            void UIAwardPOnClose() { heard.Add("close"); }
        }

        [Fact]
        public void AwardPickerHandsThePickOnAndWarnsBeforeClosingWithAwardsLeft()
        {
            SocialFriendTests.Connect(messageBox: false);
            HudMenuTests.PlaceMainMenu();
            GameUIItemAward picker = GameUIItemAward.Instance; // the city's
            AwardReceiver receiver = new GameObject("receiver").AddComponent<AwardReceiver>();
            // Pointing the picker at the receiver is what routes the pick and close messages to
            // it.
            picker.Receiver = receiver.gameObject;
            picker.SetShow(true);
            // Picking award 5001 must reach the receiver straight away as "pick 5001".
            picker.GetAward(5001);
            Assert.Equal("pick 5001", receiver.heard[0]);

            // With one award still on the hero, the close button warns instead of closing, and the
            // picker stays shown until the warning is confirmed.
            Hero.MyHero.AddAwardItem(new InvGameItem());
            AwardItemButton close = new GameObject("close").AddComponent<AwardItemButton>();
            close.OnClick();
            Assert.Equal(GameConfig.GetString("LBL_AWARDFULL"), GameUIMessageBox.Instance.m_txtContent.text);
            Assert.True(picker.isshow);

            // Confirming drops the remaining awards, hides the picker's root and sends "close" as
            // the receiver's second message.
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal(0, Hero.MyHero.GetAwardItemCount());
            Assert.False(picker.m_uiRoot.activeSelf);
            Assert.Equal("close", receiver.heard[1]);
        }

        // From the start, the festival's hours not come when the city loads, then on all day: the activity panel's timed-gift
        // page offers the gift, takes it and shows it taken; out of the festival's hours it is closed.
        [Fact]
        public void FestivalGiftButtonFollowsTheFestivalHoursAndTakesTheGift()
        {
            EnterTheMainCity(() => Hero.MyHero.nFestivalStartHour = Hero.MyHero.nFestivalEndHour = 24); // as the role's data gives them
            Hero.MyHero.nFestivalStartHour = 0; // the festival's hours come
            UITimingGift gift = null;
            Assert.Empty(Thrown(() =>
            {
                UIActivityPanel.instance.SetShowFlag(true, false); // as the hint ticker opens it
                // Clicking the activity panel's timing-gift button must show the gift page,
                // offering the claim.
                Prepared<UIActivityButton>(b => b.buttonType = UIActivityButton.UIActivityButtonType.TimingGift).SendMessage("OnClick");
                gift = UITimingGift.Instance;
                Assert.True(gift.gameObject.activeInHierarchy);
                Assert.Equal(GameConfig.GetString("GETREWARDBOXBUTTON"), gift.btn_label.text);

                UILotteryScoreBtn take = new GameObject("take").AddComponent<UILotteryScoreBtn>();
                take.buttonType = UILotteryScoreBtn.eButtonType.TimingGift_Get;
                // Taking the gift sends op 144 with 2 as parameter 0; the gift's answer then
                // arrives as op 142.
                Assert.Equal((byte)2, SocialChatTests.SentBy(144, () => take.gameObject.SendMessage("OnClick"))[0]);
                Host.Run(3); // the stand-in's own echo first
                // The op-142 answer marks the gift as taken. The label changes, and the message
                // box's OK text starts with the voucher string.
                Answer(142, new Dictionary<byte, object> { { 0, (byte)0 }, { 1, 2001 }, { 2, 1 }, { 3, 100 } });
                Assert.True(RunUntil(() => gift.btn_label.text == GameConfig.GetString("FESTIVAL_REWARD_GOT")));
            }));
            Assert.StartsWith(GameConfig.GetString("KAKAO_VOUCHER_OK"), GameUIMessageBox.Instance.m_txtOkBox.text);

            // With the festival data cleared and the end hour set to 0, a refresh shows the
            // disabled label.
            Hero.MyHero.nFestivalData = 0;
            Hero.MyHero.nFestivalEndHour = 0;
            gift.RefreshShow();
            Assert.Equal(GameConfig.GetString("FESTIVAL_REWARD_DISABLE"), gift.btn_label.text);
        }

        // From the start: the reward-box panel's buttons pick a reward (its check mask alone lit) and the claim button sends it.
        [Fact]
        public void ClaimPanelSendsTheChosenRewardBox()
        {
            EnterTheMainCity();
            GameGetRewardPanel panel = GameGetRewardPanel.Instance;
            Assert.Empty(Thrown(() =>
            {
                // The getreward button opens the panel. Button index 2 shows "Reward 3", and the
                // first check mask is lit before any choice is made.
                Prepared<UIENHANCEBTNTEST>(b => b.mytype = UIENHANCEBTNTEST.type.getreward).SendMessage("OnClick");
                Assert.True(panel.m_rootUI.activeSelf);
                Assert.Equal("Reward 3", panel.m_GetRewardbtns[2].m_showText.text);
                Assert.True(panel.m_CheckMask[0].enabled);

                // Clicking button index 2 moves the lit mask from the first button to it and shows
                // reward 3's explanation.
                panel.m_GetRewardbtns[2].gameObject.SendMessage("OnClick");
                Assert.False(panel.m_GetRewardbtns[0].checkMask.enabled);
                Assert.True(panel.m_GetRewardbtns[2].checkMask.enabled);
                Assert.Equal("Take reward 3. Your bag needs a free slot.", panel.RewardExplain.text);

                Btn_GetRewards get = new GameObject("get").AddComponent<Btn_GetRewards>();
                get.CurStatus = Btn_GetRewards.GetRewards.GetReward;
                Assert.Equal(0, SocialChatTests.SentBy(162, () => get.gameObject.SendMessage("OnClick"))[109]);
            }));
        }

        // The welfare hub's activeness page lists the day's events, one row each.
        [Fact]
        public void DailyEventGridShowsAsManyRowsAsAsked()
        {
            GameConfig.Instance.Init();
            HudMenuTests.PlaceMainMenu();
            UIDayEventGrid grid = DayEventManager.Instance.missionGrid;
            // Asking for 3 slots and then 2 still leaves three children, so shrinking the grid
            // keeps slots rather than removing them.
            grid.RefreshSlots(3);
            grid.RefreshSlots(2);

            Assert.Equal(3, grid.transform.childCount);
            Assert.True(grid.transform.Find("m_template1001").gameObject.activeSelf);
            Assert.False(grid.transform.Find("m_template1002").gameObject.activeSelf);
        }

        [Fact]
        public void OfflineExpAnswerFillsTheWidgetsAndTheFreeTierClaimsAtOnce()
        {
            SocialFriendTests.Connect();
            // Two OffLineExp components with different btnControl values read the same static
            // data: one fills a label with the hang time, and the other acts as the first claim
            // button.
            GameObject canHang = new GameObject("canHang");
            canHang.AddComponent<UILabel>();
            canHang.AddComponent<OffLineExp>().btnControl = OffLineExp.BTN_GET_EXP.CanHangTime;
            GameObject btn1 = new GameObject("btn1");
            btn1.AddComponent<UIButton>();
            OffLineExp claim = btn1.AddComponent<OffLineExp>();
            claim.btnControl = OffLineExp.BTN_GET_EXP.BTN_1;
            Host.Run(1);
            // Before any op-149 answer arrives, the claim button is disabled.
            Assert.False(btn1.GetComponent<UIButton>().isEnabled);

            // The answer sets the cumulative value to 90 and the first tier's EXP to 1000. From
            // these the claim button is enabled and the hang-time label reads "02:30".
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 149,
                Parameters = new Dictionary<byte, object>
                {
                    { (byte)OffLineExp.OFFLINE_EXPDATA.OP_CUMULATIVE_VALUE, 90 },
                    { (byte)OffLineExp.OFFLINE_EXPDATA.OP_GETEXP_VALUE1, 1000 }
                }
            });
            Assert.True(RunUntil(() => btn1.GetComponent<UIButton>().isEnabled));
            Assert.Equal("02:30", canHang.GetComponent<UILabel>().text);

            // Clicking the first tier sends op 149 with its Target parameter set to the first
            // tier's diamond-cost code.
            btn1.SendMessage("OnClick");
            Assert.Equal(OffLineExp.OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE1, SocialChatTests.Sent(149)[(byte)ParameterCode.Target]);
        }
    
        // From the start: the welfare hub opened from the main menu, its offline-EXP page and back, its activeness page.
        [Fact]
        public void WelfareHubOpensTheOfflineExpPageAndReturnsToItsMenu()
        {
            EnterTheMainCity();
            GameUIGetFuli hub = GameUIGetFuli.Instance;
            Assert.Empty(Thrown(() =>
            {
                // The welfare button's OnClick is called directly, and the hub opens on its normal
                // menu panel.
                Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.GETFULI).OnClick();
                Assert.True(hub.m_normalPanel.activeSelf);

                // Each UIGetFuli type switches pages: offlineexp shows the detail panel with the
                // offline-EXP page, close_return goes back to the menu, and activeness shows the
                // activeness page.
                Prepared<UIGetFuli>(b => b.type = UIGetFuli.ToBeAHero.offlineexp).SendMessage("OnClick");
                Assert.True(hub.m_DetailPanel.activeSelf);
                Assert.True(hub.m_offlineexp.activeSelf);
                Assert.False(hub.m_activeness.activeSelf);
                Assert.False(hub.m_normalPanel.activeSelf);

                Prepared<UIGetFuli>(b => b.type = UIGetFuli.ToBeAHero.close_return).SendMessage("OnClick");
                Assert.True(hub.m_normalPanel.activeSelf);
                Assert.False(hub.m_DetailPanel.activeSelf);

                Prepared<UIGetFuli>(b => b.type = UIGetFuli.ToBeAHero.activeness).SendMessage("OnClick");
            }));
            Assert.True(hub.m_activeness.activeSelf);
            Assert.False(hub.m_offlineexp.activeSelf);
            DayEventManager days = hub.m_activeness.GetComponent<DayEventManager>();
            Assert.Equal(3, days.missionGrid.GetComponentsInChildren<UIDayEventSlot>().Length); // the table's three events
            // The label reads 0 out of the table's three events.
            Assert.Equal("0/3", days.activenessLabel.text);
        }

        [Fact]
        public void SignInAnswerShowsEachDaysReward()
        {
            SocialFriendTests.Connect();
            // Builds the sign-in day for slot n. It adds the button component that points back at
            // the slot and fills the button's scene references before the first frame.
            System.Func<int, EveryDayRewardSlot> day = n => Prepared<EveryDayRewardSlot>(s =>
            {
                s.slot = n;
                s.Button.AddComponent<EveryDayRewardButton>().rewardSlot = s; // its button points back at it, as in the prefab
                Host.FillSceneReferences(s.Button.GetComponent<EveryDayRewardButton>());
            });
            EveryDayRewardSlot monday = day(0);
            EveryDayRewardSlot tuesday = day(1);
            Host.Run(1);
            // Before any answer, the day label shows the weekday name wrapped in a colour tag.
            Assert.Equal("[41b10a]" + GameConfig.GetString("Monday") + "[-]", monday.DayLabel.text);

            // Parameter 5 lists each day's reward as an "id,count" pair, with pairs split by
            // semicolons. The first day gets item 2001 with count 3; the second day's pair, 777777
            // with 5000, is shown as gold.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 162,
                Parameters = new Dictionary<byte, object> { { 4, "2,1" }, { 5, "2001,3;777777,5000" } }
            });
            string name = GameConfig.Instance.ItemDatabase.FindItemByID(2001).name;
            // An item reward shows the item's name from the item table and its count, with the
            // count label enabled.
            Assert.True(RunUntil(() => monday.label.text == name));
            Assert.Equal("3", monday.CountLabel.text);
            Assert.True(monday.CountLabel.enabled);
            Assert.Equal("5000Gold", tuesday.label.text); // the gold reward: its amount before the bag's name
            Assert.False(tuesday.CountLabel.enabled);

            // Tuesday's reward an item the table lacks: the day shows no name and no count
            Assert.Empty(Thrown(() =>
            {
                // Item 999999 is missing from the item table, and the handler must not throw. The
                // wait here is not asserted; the checks below do the work.
                Answer(162, new Dictionary<byte, object> { { 4, "2,1" }, { 5, "2001,3;999999,1" } });
                RunUntil(() => !tuesday.label.enabled);
            }));
            Assert.Equal("", tuesday.label.text);
            Assert.False(tuesday.label.enabled);
            Assert.False(tuesday.CountLabel.enabled);
        }
    }
}
