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
            SocialFriendTests.Connect();
            GameUIItemAward picker = Place<GameUIItemAward>();
            Host.Run(1);
            AwardReceiver receiver = new GameObject("receiver").AddComponent<AwardReceiver>();
            picker.Receiver = receiver.gameObject;
            picker.SetShow(true);
            picker.GetAward(5001);
            Assert.Equal("pick 5001", receiver.heard[0]);

            Hero.MyHero.AddAwardItem(new InvGameItem());
            AwardItemButton close = new GameObject("close").AddComponent<AwardItemButton>();
            close.OnClick();
            Assert.Equal(GameConfig.GetString("LBL_AWARDFULL"), GameUIMessageBox.Instance.m_txtContent.text);
            Assert.True(picker.isshow);

            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal(0, Hero.MyHero.GetAwardItemCount());
            Assert.False(picker.m_uiRoot.activeSelf);
            Assert.Equal("close", receiver.heard[1]);
        }

        [Fact]
        public void FestivalGiftButtonFollowsTheFestivalHoursAndTakesTheGift()
        {
            SocialFriendTests.Connect();
            Hero.MyHero.nFestivalStartHour = 0;
            Hero.MyHero.nFestivalEndHour = 24;
            UITimingGift gift = Place<UITimingGift>();
            Assert.Equal(GameConfig.GetString("GETREWARDBOXBUTTON"), gift.btn_label.text);

            UILotteryScoreBtn take = new GameObject("take").AddComponent<UILotteryScoreBtn>();
            take.buttonType = UILotteryScoreBtn.eButtonType.TimingGift_Get;
            take.gameObject.SendMessage("OnClick");
            Assert.Equal((byte)2, SocialChatTests.Sent(144)[0]);

            Hero.MyHero.nFestivalData = 1;
            gift.RefreshShow();
            Assert.Equal(GameConfig.GetString("FESTIVAL_REWARD_GOT"), gift.btn_label.text);
            Hero.MyHero.nFestivalData = 0;
            Hero.MyHero.nFestivalEndHour = 0;
            gift.RefreshShow();
            Assert.Equal(GameConfig.GetString("FESTIVAL_REWARD_DISABLE"), gift.btn_label.text);
        }

        [Fact]
        public void ClaimPanelSendsTheChosenRewardBox()
        {
            SocialFriendTests.Connect();
            GameGetRewardPanel panel = Prepared<GameGetRewardPanel>(p =>
            {
                p.m_GetRewardbtns = SocialChatTests.Rows<GetRewardBtn>(p, 3);
                foreach (GetRewardBtn b in p.m_GetRewardbtns) Host.FillSceneReferences(b);
                p.m_CheckMask = new UISprite[3];
                for (int i = 0; i < 3; i++) p.m_CheckMask[i] = p.m_GetRewardbtns[i].checkMask;
            });
            Host.Run(1);
            Assert.Equal("Reward 3", panel.m_GetRewardbtns[2].m_showText.text);
            Assert.True(panel.m_CheckMask[0].enabled);

            panel.m_GetRewardbtns[2].gameObject.SendMessage("OnClick");
            Assert.False(panel.m_CheckMask[0].enabled);
            Assert.True(panel.m_CheckMask[2].enabled);
            Assert.Equal("Take reward 3. Your bag needs a free slot.", panel.RewardExplain.text);

            Btn_GetRewards get = new GameObject("get").AddComponent<Btn_GetRewards>();
            get.CurStatus = Btn_GetRewards.GetRewards.GetReward;
            get.gameObject.SendMessage("OnClick");
            Assert.Equal(0, SocialChatTests.Sent(162)[109]);
        }

        [Fact]
        public void DailyEventGridShowsAsManyRowsAsAsked()
        {
            GameConfig.Instance.Init();
            UIDayEventGrid grid = Prepared<UIDayEventGrid>(g =>
            {
                g.gameObject.AddComponent<UIGrid>();
                Object.DestroyImmediate(g.m_template); // the template lives outside the grid
                GameObject row = new GameObject("day");
                row.SetActive(false);
                Host.FillSceneReferences(row.AddComponent<UIDayEventSlot>());
                g.m_template = row;
            });
            grid.RefreshSlots(3);
            grid.RefreshSlots(2);

            Assert.Equal(3, grid.transform.childCount);
            Assert.True(grid.transform.Find("day1001").gameObject.activeSelf);
            Assert.False(grid.transform.Find("day1002").gameObject.activeSelf);
        }

        [Fact]
        public void OfflineExpAnswerFillsTheWidgetsAndTheFreeTierClaimsAtOnce()
        {
            SocialFriendTests.Connect();
            GameObject canHang = new GameObject("canHang");
            canHang.AddComponent<UILabel>();
            canHang.AddComponent<OffLineExp>().btnControl = OffLineExp.BTN_GET_EXP.CanHangTime;
            GameObject btn1 = new GameObject("btn1");
            btn1.AddComponent<UIButton>();
            OffLineExp claim = btn1.AddComponent<OffLineExp>();
            claim.btnControl = OffLineExp.BTN_GET_EXP.BTN_1;
            Host.Run(1);
            Assert.False(btn1.GetComponent<UIButton>().isEnabled);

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

            btn1.SendMessage("OnClick");
            Assert.Equal(OffLineExp.OFFLINE_EXPDATA.OP_COST_DIAMOND_VALUE1, SocialChatTests.Sent(149)[(byte)ParameterCode.Target]);
        }
    
        [Fact]
        public void WelfareHubOpensTheOfflineExpPageAndReturnsToItsMenu()
        {
            GameConfig.Instance.Init();
            GameUIGetFuli hub = Place<GameUIGetFuli>();
            Host.Run(1);
            hub.SetShow(true);
            Assert.True(hub.m_normalPanel.activeSelf);

            UIGetFuli offline = new GameObject("offline").AddComponent<UIGetFuli>();
            offline.type = UIGetFuli.ToBeAHero.offlineexp;
            offline.gameObject.SendMessage("OnClick");
            Assert.True(hub.m_DetailPanel.activeSelf);
            Assert.True(hub.m_offlineexp.activeSelf);
            Assert.False(hub.m_activeness.activeSelf);
            Assert.False(hub.m_normalPanel.activeSelf);

            UIGetFuli back = new GameObject("back").AddComponent<UIGetFuli>();
            back.type = UIGetFuli.ToBeAHero.close_return;
            back.gameObject.SendMessage("OnClick");
            Assert.True(hub.m_normalPanel.activeSelf);
            Assert.False(hub.m_DetailPanel.activeSelf);
        }

        [Fact]
        public void SignInAnswerShowsEachDaysReward()
        {
            SocialFriendTests.Connect();
            System.Func<int, EveryDayRewardSlot> day = n => Prepared<EveryDayRewardSlot>(s =>
            {
                s.slot = n;
                s.Button.AddComponent<EveryDayRewardButton>().rewardSlot = s; // its button points back at it, as in the prefab
                Host.FillSceneReferences(s.Button.GetComponent<EveryDayRewardButton>());
            });
            EveryDayRewardSlot monday = day(0);
            EveryDayRewardSlot tuesday = day(1);
            Host.Run(1);
            Assert.Equal("[41b10a]" + GameConfig.GetString("Monday") + "[-]", monday.DayLabel.text);

            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 162,
                Parameters = new Dictionary<byte, object> { { 4, "2,1" }, { 5, "2001,3;777777,5000" } }
            });
            string name = GameConfig.Instance.ItemDatabase.FindItemByID(2001).name;
            Assert.True(RunUntil(() => monday.label.text == name));
            Assert.Equal("3", monday.CountLabel.text);
            Assert.True(monday.CountLabel.enabled);
            Assert.Equal("5000Gold", tuesday.label.text); // the gold reward: its amount before the bag's name
            Assert.False(tuesday.CountLabel.enabled);
        }
    }
}
