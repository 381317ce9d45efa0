/*
 * Drives the award and activity screens end to end against a scripted server: each test connects
 * or enters the main city, triggers a request through a button or data call, checks the operation
 * parameters sent, then injects a reply with Answer and runs frames until the UI or data singleton
 * reflects it. The singletons touched here (lottery score handler, first-recharge data, activity
 * data, hero) outlive a single test, so Dispose puts them back before the base cleanup. Ops used
 * are 162 for boxes, first recharge and exchange codes, 144 for the score ladder, 143 for daily
 * activities, 152 for activity lists and bags, and 148 for the gacha.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Award boxes and the lottery wheel (op 162), first recharge, lottery-score ranking (op 144),
    // the daily activity list (op 143) and the activity list (op 152).
    public class RewardsAwardTests : HostTest
    {
        /// <summary>
        /// Clears the shared singleton state written by these tests so the next test starts from
        /// the same values; the hero instance is dropped only after the base cleanup has run.
        /// </summary>
        public override void Dispose()
        {
            LotteryScoreMsgHandler h = LotteryScoreMsgHandler.Instance;
            h.m_LadderDatas.Clear();
            h.AllActions.Clear();
            // The chained assignment zeroes score, ladder rank and both page counters in one
            // statement.
            h.m_MyScore = h.m_MyLadder = h.m_CurPage = h.m_MaxPage = 0;
            FirstConsumptionData.instance.PayNum = 521;
            FirstConsumptionData.instance.GetRewardButtonStatus = 2;
            FirstConsumptionData.instance.FristPayRewardItems.Clear();
            ActivityData.instance.activityList.Clear();
            ActivityData.instance.curActivityData = new ActivityListData();
            base.Dispose();
            Hero.mInstance = null;
        }

        /// <summary>
        /// Injects a server reply for the given operation code, as if it had arrived over the
        /// connection; callers then run frames until the handler's effect shows.
        /// </summary>
        static void Answer(byte op, Dictionary<byte, object> parameters)
        {
            Peer.ServerRespond(new OperationResponse { OperationCode = op, Parameters = parameters });
        }

        [Fact]
        public void BoxPricesFromTheServerPriceTheChosenBoxAndItsDraw()
        {
            SocialFriendTests.Connect();
            // Prices come as semicolon-separated id,price pairs, so box 102 costs 20 silver and
            // box 103 costs 30 gold.
            Answer(162, new Dictionary<byte, object> { { 8, "101,10;102,20;103,30" } });
            Assert.True(RunUntil(() => AwardData.Instance.GetSilverCoin() == "20"));
            GameUIAward award = Place<GameUIAward>();
            Host.Run(1);
            // The award screen reads its gold price from the stored pairs on its first frame, so
            // one frame must run before the label is checked.
            Assert.Equal("30", award.goldCoin.text);

            ButtonAward silver = new GameObject("silver").AddComponent<ButtonAward>();
            silver.show = ButtonAward.ButtonType.ChooseSilver;
            silver.OnClick();
            Assert.True(award.AwardScreen.activeSelf);
            Assert.Contains("[00e0ff]20[-]", award.awardPrice.text);

            // With 25 diamonds against the chosen silver box's price of 20, the start button sends
            // the draw instead of refusing it.
            Hero.MyHero.VipGold = 25;
            ButtonAward start = new GameObject("start").AddComponent<ButtonAward>();
            start.show = ButtonAward.ButtonType.AwardStart;
            start.OnClick();
            // The draw request carries the chosen box's id, 102, under parameter 102.
            Assert.Equal("102", SocialChatTests.Sent(162)[102]);
        }

        [Fact]
        public void DailyDrawWithoutAChanceShowsTheNoChanceBox()
        {
            SocialFriendTests.Connect();
            GameUIAward award = Place<GameUIAward>();
            Host.Run(1);
            // Choosing the daily box while the hero has no daily chance must stop at the message
            // box.
            award.ButtonChooseBox(GameUIAward.BoxState.DailyReward);
            award.ButtonStartAword();

            Assert.Equal(GameConfig.GetString("AWARD_DAILY_NOCHANCE"), GameUIMessageBox.Instance.m_txtOkBox.text);
            // Ten frames with a condition that never holds just let the host advance, proving no
            // op 162 goes out later either.
            RunUntil(() => false, 10);
            Assert.Null(LastSent(162));
        }

        static void Click(UIActivityButton.UIActivityButtonType type)
        {
            // Builds a prepared activity button of the given type and fires its click the way the
            // UI would.
            Prepared<UIActivityButton>(b => b.buttonType = type).SendMessage("OnClick");
        }

        // From the start: the activity panel's first-recharge page shows the server's price and rewards, and asks for them.
        [Fact]
        public void FirstRechargeAnswerSetsThePriceAndTheClaimButton()
        {
            EnterTheMainCity();
            // The role type decides which gift bag the reward action names, which in turn fixes
            // the reward list checked below.
            Hero.MyHero.RoleType = 2; // a mage: the reward item's action names the mage's gift bag
            FirstConsumptionBox box = FirstConsumptionBox.instance;
            Assert.Empty(Thrown(() =>
            {
                UIActivityPanel.instance.SetShowFlag(true, false); // as the hint ticker opens it
                Click(UIActivityButton.UIActivityButtonType.FirstConsumption);
                Assert.True(box.gameObject.activeInHierarchy);
                // Parameter 10 carries a status and then the paid amount with the item list; the
                // 98 becomes PayNum.
                Answer(162, new Dictionary<byte, object> { { 10, "1;98,2001" } });
                Assert.True(RunUntil(() => FirstConsumptionData.instance.PayNum == 98));
                Click(UIActivityButton.UIActivityButtonType.OpenRewardDialog);
                Host.Run(1);
            }));

            List<EveryDayItem> rewards = FirstConsumptionData.instance.FristPayRewardItems;
            // Rewards are expanded from the gift bag, so the item ids differ from the raw 2001 in
            // the answer.
            Assert.Equal(new[] { 2001, 2002, 1003 }, rewards.ConvertAll(r => r.item.uid)); // gift bag 5001
            Assert.Equal(5, rewards[0].num);
            Assert.True(Hero.MyHero.IsFirstReward);
            Assert.True(box.OpenButton.activeSelf);
            Assert.False(box.CloseButton.activeSelf);
            Assert.Equal(GameConfig.GetString("DayRewardNo"), box.labelButton.text);
            Assert.Equal("98" + GameConfig.GetString("FirstPayCurMoney"), box.labelNum.text);
            Assert.True(box.RewardDialog.activeSelf);
            // Slots whose label is disabled read as empty strings, so eight slots with three
            // rewards give five trailing blanks.
            string[] shown = System.Array.ConvertAll(box.rewardList.GetComponentsInChildren<FirstConsumptionSlot>(), slot => slot.label.enabled ? slot.label.text : "");
            Assert.Equal(new[] { "Small Potion", "Enhance Stone", "Leather Armour", "", "", "", "", "" }, shown);

            // Claiming the first-recharge reward must send op 162 with the prepaid-award key
            // present.
            Dictionary<byte, object> sent = SocialChatTests.SentBy(162, () => Click(UIActivityButton.UIActivityButtonType.GetReward));
            Assert.True(sent.ContainsKey((byte)AWARD_OP_CODE.OP_CLIENT_REQUIRE_PREPAID_AWARD));
        }

        [Fact]
        public void LotteryScorePageShowsTheLadderAndNextAsksForPageTwo()
        {
            EnterTheMainCity();
            UILotteryScore score = null;
            Assert.Empty(Thrown(() =>
            {
                UIActivityPanel.instance.SetShowFlag(true, false); // as the hint ticker opens it
                Dictionary<byte, object> asked = SocialChatTests.SentBy(144, () => Click(UIActivityButton.UIActivityButtonType.LotteryScore));
                // The opening request asks for the ladder with parameter 0 set to 1 and page 0,
                // pages being counted from zero.
                Assert.Equal((byte)1, asked[0]);
                Assert.Equal(0, asked[1]);
                score = UILotteryScore.Instance;

                Hashtable ladder = new Hashtable
                {
                    { 1, new Hashtable { { (byte)0, "Ann" }, { (byte)1, 2 }, { (byte)2, 40 }, { (byte)4, 900 } } },
                    { 0, new Hashtable { { (byte)0, "Bob" }, { (byte)1, 1 }, { (byte)2, 42 }, { (byte)4, 1000 } } },
                };
                // Lets the opening request settle before the ladder reply is injected.
                RunUntil(() => false, 10);
                // Parameter 2 is the player's score (120), 3 the player's zero-based rank (4), 4
                // the ladder rows and 5 the page count (3).
                Answer(144, new Dictionary<byte, object> { { 0, (byte)1 }, { 1, 0 }, { 2, 120 }, { 3, 4 }, { 4, ladder }, { 5, 3 } });
                // Rows are placed by their hashtable key, so Bob at key 0 fills the first slot
                // although Ann is listed first.
                Assert.True(RunUntil(() => score.m_LadderItems[0].m_RoleName.text == "Bob"));
            }));

            Assert.Equal("1", score.m_LadderItems[0].m_Ladder.text);
            Assert.Equal("Ann", score.m_LadderItems[1].m_RoleName.text);
            // Slots with no row in the reply are cleared to empty text.
            Assert.Equal("", score.m_LadderItems[2].m_RoleName.text);
            // Page 0 from the reply is shown one-based against the page count of 3.
            Assert.Equal("1 / 3", score.m_ShowPage.text);
            // The rank 4 from the reply is shown one-based, giving 5 next to the score 120.
            Assert.Equal(string.Format(GameConfig.GetString("TXT_LOTTERYSCORE_SELF"), 120, 5), score.m_MyScore.text);

            UILotteryScoreBtn next = new GameObject("next").AddComponent<UILotteryScoreBtn>();
            next.buttonType = UILotteryScoreBtn.eButtonType.Next;
            // Next asks for the following zero-based page, 1.
            Assert.Equal(1, SocialChatTests.SentBy(144, () => next.gameObject.SendMessage("OnClick"))[1]);
        }

        [Fact]
        public void DailyActivityListIsKeptNewestIdFirstAndShownOnTheActionsPage()
        {
            EnterTheMainCity();
            // Requesting the action list sends op 143 with parameter 0 set to 1.
            Assert.Equal((byte)1, SocialChatTests.SentBy(143, LotteryScoreMsgHandler.Instance.RequestActionList)[0]);

            Hashtable rows = new Hashtable
            {
                { 0, new Hashtable { { (byte)1, 3 }, { (byte)2, "Boss" }, { (byte)3, "2014-02-01 10:00" }, { (byte)4, "2014-02-01 11:00" }, { (byte)5, "d" } } },
                { 1, new Hashtable { { (byte)1, 7 }, { (byte)2, "Wild" }, { (byte)3, "2014-02-01 12:00" }, { (byte)4, "2014-02-01 13:00" }, { (byte)5, "d" } } },
            };
            RunUntil(() => false, 10);
            // Parameter 6 holds the rows; each row's key 1 is its id, 2 its name, 3 and 4 its
            // start and end, 5 its description.
            Answer(143, new Dictionary<byte, object> { { 0, (byte)1 }, { 6, rows } });
            Assert.True(RunUntil(() => LotteryScoreMsgHandler.Instance.AllActions.Count == 2));

            // The handler orders actions by id, highest first, so Wild (id 7) comes before Boss
            // (id 3).
            Assert.Equal("Wild", LotteryScoreMsgHandler.Instance.AllActions[0].m_Name);
            // The lookup is by action id: 3 is in the list, 4 is not.
            Assert.True(LotteryScoreMsgHandler.Instance.HasActionActiving(3));
            Assert.False(LotteryScoreMsgHandler.Instance.HasActionActiving(4));

            UIActivityPanel.instance.SetShowFlag(true, false); // the activity panel's actions page lists them
            // Each label joins the name with start and end times cut to hours and minutes, then
            // the description on a new line.
            string[] shown = System.Array.ConvertAll(UIActionLists.Instance.m_Grid.GetComponentsInChildren<UILabel>(), l => l.text);
            Assert.Equal(new[] { "Wild  12:00-13:00\nd", "Boss  10:00-11:00\nd" }, shown);
        }

        [Fact]
        public void ActivityListAndBagContentAreReadFromTheServer()
        {
            SocialFriendTests.Connect();
            ActivityData.instance.GueryActivityList();
            // The list request puts the activity-list code under parameter 0; it is converted
            // because the stored value may not be a byte.
            Assert.Equal((byte)ActivityData.ACTIVITY_CODE.ACTIVITY_LIST, System.Convert.ToByte(SocialChatTests.Sent(152)[0]));
            RunUntil(() => false, 10);

            Dictionary<byte, object> one = new Dictionary<byte, object> { { 1, (byte)3 }, { 2, "Recharge" }, { 3, "2014-02-01 10:00:00" }, { 4, 90 } };
            // Parameter 7 maps each index to one activity: key 1 is its id, 2 its name, 3 its
            // start time and 4 its length in minutes.
            Answer(152, new Dictionary<byte, object> { { 0, (byte)1 }, { 7, new Dictionary<byte, object> { { 0, one } } } });
            Assert.True(RunUntil(() => ActivityData.instance.activityList.ContainsKey(3)));
            // The end time is the start plus the length: ten o'clock plus 90 minutes gives 11:30.
            Assert.Equal(new System.DateTime(2014, 2, 1, 11, 30, 0), ActivityData.instance.activityList[3].overTime);

            // Selects activity 3 as current, so the following bag reply fills its bag content.
            ActivityData.instance.setActivityData(3);
            Hashtable bags = new Hashtable
            {
                { 2, new Hashtable { { 0, "0" }, { 1, "6001,1" } } },
                { 1, new Hashtable { { 0, "100" }, { 1, "5001,2;5002,1" } } },
            };
            // Parameter 0 set to 2 marks a bag reply; each bag's key 0 is its amount and key 1 its
            // item,count pairs.
            Answer(152, new Dictionary<byte, object> { { 0, (byte)2 }, { 6, bags } });
            Assert.True(RunUntil(() => ActivityData.instance.curActivityData.BagContent.Count == 2));

            // Bags are kept in key order, so the bag under key 1 comes first although key 2 is
            // listed first.
            ActivityBagContent first = ActivityData.instance.curActivityData.BagContent[0];
            // A bag with a non-zero amount is named by that amount and the current-money text.
            Assert.Equal("100 " + GameConfig.GetString("FirstPayCurMoney"), first.bagName);
            Assert.Equal(2, first.goodsIDList.Count);
            // The count after the comma becomes the item's number, here 2 for item 5001.
            Assert.Equal(2, first.goodsIDList[0].num);
            Assert.Equal(GameConfig.GetString("FirstPayMid") + " 1", ActivityData.instance.curActivityData.BagContent[1].bagName);
        }
    
        // the city's gacha (the prize prices given), its draw, and the server's prize shown once the pot has stopped
        [Fact]
        public void GachaSilverPotShowsItsPricesAndDrawsOnlyWithEnoughDiamondsThenShowsThePrize()
        {
            SocialFriendTests.Connect(messageBox: false);
            // Sets the box prices directly from the same pair format instead of waiting for a
            // reply.
            AwardData.Instance.SetData("101,10;102,20;103,30");
            HudMenuTests.PlaceMainMenu();
            GameUIGaQia gacha = GameUIGaQia.Instance;
            gacha.SetShow(true);
            Assert.True(gacha.BeginPanel.activeSelf);
            // Opening the gacha tells the server with op 148, parameter 1 set to the UI-open code.
            Assert.Equal(CODE_LOTTERY_PARAM.UI_OPEN, SocialChatTests.Sent(148)[1]);

            Hero.MyHero.SearchingTroughSilver = 40;
            ButtonGaqia silver = new GameObject("silver").AddComponent<ButtonGaqia>();
            silver.Btntype = ButtonGaqia.BtnGaqia.chooseSilver;
            silver.gameObject.SendMessage("OnClick");
            Assert.True(gacha.GaqiaPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("Gaqia_SILVERBOX"), gacha.GaqiaTitle.text);
            // The silver pot uses the 30 price for one draw; ten draws show 270, nine times that
            // price.
            Assert.Equal("30", gacha.searchingOne_price.text);
            Assert.Equal("270", gacha.searchingTen_price.text);
            // The page label pairs the hero's searching value, 40, with 100.
            Assert.Equal("40/100", gacha.searchPage.text);

            Hero.MyHero.VipGold = 10;
            // At 10 diamonds the single draw is below the 30 price, so only the not-enough message
            // appears.
            gacha.SearchingOne();
            Assert.Equal(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"), GameUIMessageBox.Instance.m_txtOkBox.text);

            Hero.MyHero.VipGold = 100;
            Dictionary<byte, object> draw = SocialChatTests.SentBy(148, gacha.SearchingOne);
            // The draw request names pot 2 and a count of 1 alongside the lottery code.
            Assert.Equal((byte)2, draw[2]);
            Assert.Equal((byte)1, draw[3]);
            Assert.Equal(CODE_LOTTERY_PARAM.LOTTERY, draw[1]);
            Assert.Empty(Thrown(() =>
            {
                // The reply gives pot 2, item 2001 and count 3, with parameter 8 set to 0.
                Answer(148, new Dictionary<byte, object> { { 1, CODE_LOTTERY_PARAM.LOTTERY }, { 2, (byte)2 }, { 4, 2001 }, { 5, 3 }, { 8, (byte)0 } });
                Assert.True(RunUntil(() => gacha.Result_Item.Count == 1));
                // The result panel opens only after the pot's animation ends, hence the larger
                // frame budget.
                Assert.True(RunUntil(() => gacha.ResultPanel.activeSelf, 300)); // the pot shakes, stops on the prize, then the result
            }));
        }
    
        [Fact]
        public void ExchangeCodeOutsideEightDigitsIsRefusedAndAValidOneIsSent()
        {
            EnterTheMainCity();
            UIGoftPanel gifts = UIGoftPanel.instance;
            UIActivityButton exchange = new GameObject("exchange").AddComponent<UIActivityButton>();
            exchange.buttonType = UIActivityButton.UIActivityButtonType.Exchage;

            // Six digits fall outside the required eight and are refused with a message box.
            gifts.input.text = "123456";
            exchange.gameObject.SendMessage("OnClick");
            Assert.Equal(GameConfig.GetString("LBL_ACTNUMINVALID"), GameUIMessageBox.Instance.m_txtOkBox.text);

            gifts.input.text = "12345678";
            // An eight-digit code is sent as a number under parameter 108 of op 162 and kept on
            // the panel.
            Assert.Equal(12345678, SocialChatTests.SentBy(162, () => exchange.gameObject.SendMessage("OnClick"))[108]);
            Assert.Equal(12345678, UIActivityPanel.instance.ActiveNum);
        }

        // From the start: the activity panel's cumulative-recharge tab lists the server's activities; a row's detail lists
        // its bags, and a bag its goods.
        [Fact]
        public void CumulativeRechargeListShowsARowPerActivityWithItsDates()
        {
            EnterTheMainCity();
            UIActivityPanel panel = UIActivityPanel.instance;
            FormCumulativeRechargeList form = panel.cumulativeRecharge.GetComponent<FormCumulativeRechargeList>();
            Assert.Empty(Thrown(() =>
            {
                panel.SetShowFlag(true, false); // as the hint ticker opens it
                Dictionary<byte, object> asked = SocialChatTests.SentBy(152, () => Click(UIActivityButton.UIActivityButtonType.CumulativeRecharge));
                Assert.Equal((byte)ActivityData.ACTIVITY_CODE.ACTIVITY_LIST, System.Convert.ToByte(asked[0]));
                Host.Run(3); // the stand-in's own echo first
                // Activity 4 runs 2880 minutes, two days from its start.
                Dictionary<byte, object> one = new Dictionary<byte, object> { { 1, (byte)4 }, { 2, "Spend 100" }, { 3, "2014-02-01 10:00:00" }, { 4, 2880 } };
                Answer(152, new Dictionary<byte, object> { { 0, (byte)1 }, { 7, new Dictionary<byte, object> { { 0, one } } } });
                Assert.True(RunUntil(() => form.parentTrans.Find("item1") != null));
            }));

            FormCumulativeRechargeListRow row1 = form.parentTrans.Find("item1").GetComponent<FormCumulativeRechargeListRow>();
            Assert.Equal("Spend 100", row1.txtName.text);
            // The row shows only the start and end days.
            Assert.Equal("2014-02-01 - 2014-02-03", row1.txtTime.text);
            // With at least one row the empty-list message stays hidden.
            Assert.False(form.lblEmptyMsg.gameObject.activeSelf);

            FormCumulativeRechargeDetail detail = panel.activeListPopupForm.GetComponent<FormCumulativeRechargeDetail>();
            FormCRGoodsTable goods = panel.pancelGoods.GetComponent<FormCRGoodsTable>();
            Assert.Empty(Thrown(() =>
            {
                // Clicking a row asks op 152 for that activity's bags, naming id 4 under parameter
                // 1, and opens the detail popup.
                Dictionary<byte, object> asked = SocialChatTests.SentBy(152, () => row1.SendMessage("On_RowClick", row1.gameObject));
                Assert.Equal((byte)4, asked[1]);
                Assert.True(panel.activeListPopupForm.activeSelf);
                Host.Run(3);
                Hashtable bags = new Hashtable { { 1, new Hashtable { { 0, "100" }, { 1, "2001,3;1003,1" } } } };
                Answer(152, new Dictionary<byte, object> { { 0, (byte)2 }, { 6, bags } });
                Assert.True(RunUntil(() => detail.itemParentTrans.Find("item1") != null));
                // Clicking the first bag opens the goods table for it.
                detail.SendMessage("On_ShowGoodsList_Event", detail.itemParentTrans.Find("item1").gameObject);
            }));
            Assert.Equal("Spend 100", detail.txtName.text);
            // Unlike the row, the detail keeps hours and minutes on both ends.
            Assert.Equal("2014-02-01 10:00 - 2014-02-03 10:00", detail.txtTime.text);
            Assert.Equal("100 " + GameConfig.GetString("FirstPayCurMoney"), detail.itemParentTrans.Find("item1").GetComponent<DataRowCRechargeItem>().txtName.text);
            Assert.True(goods.gameObject.activeSelf);
            // Goods keep their order from the bag's pairs, and the third entry is blank because
            // the bag lists two items.
            Assert.Equal(new[] { "Small Potion", "Leather Armour", "" }, goods.lst.GetRange(0, 3).ConvertAll(t => t.GetComponent<DR_FormCRGoodsTable>().txtName.text));
            Assert.Equal("3", goods.lst[0].GetComponent<DR_FormCRGoodsTable>().lblCount.text);
        }

        [Fact]
        public void MoonFestivalRowsShowMissingItemsRedAndGreyTheExchange()
        {
            SocialFriendTests.Connect();
            // The row prefab is built in code with its references filled so the form can clone
            // rows from it.
            Form_AwardsMoonFestival form = Prepared<Form_AwardsMoonFestival>(f =>
            {
                GameObject row = new GameObject("row");
                Host.FillSceneReferences(row.AddComponent<Form_AwardsMoonFestival_Row>());
                f.rowPrefab = row;
            });
            Host.Run(1);
            // The main form stays hidden until Show_FormMain is called.
            Assert.False(form.FormMain.gameObject.activeSelf);

            form.Show_FormMain();
            Form_AwardsMoonFestival_Row[] rows = form.parentTrans.GetComponentsInChildren<Form_AwardsMoonFestival_Row>();
            // Show_FormMain builds one row per exchange entry, and there are two here.
            Assert.Equal(2, rows.Length);
            Form_AwardsMoonFestival_Row first = System.Array.Find(rows, r => r.ID == 1);
            Assert.Equal("Small Potion*5", first.itemCount_1.text);
            // An item the hero has too few of, with 0 in the bag against 5 needed, is shown red
            // and its exchange button's collider is disabled.
            Assert.Equal(Color.red, first.itemCount_1.color);
            Assert.Equal("0", first.packsItemCount_1.text);
            Assert.False(first.btnCollider.enabled);

            Form_AwardsMoonFestival_Row potionPack = System.Array.Find(rows, r => r.ID == 2);
            // A row that offers a pack shows the look text in place of a count, and clicking it
            // opens the pack detail form.
            Assert.Equal(GameConfig.GetString("UI_MENU_LOOK"), potionPack.itemCount_4.text);
            Assert.False(form.FormPacksDetail.gameObject.activeSelf);
            potionPack.SendMessage("OnRow_PacksClick", potionPack.gameObject);
            Assert.True(form.FormPacksDetail.gameObject.activeSelf);
        }
    }
}
