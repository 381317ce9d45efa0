/*
 * These tests drive the auction house, the shared auction and guild button script, the
 * exchange-ticket shop and the JP VIP panel through the GuildTradeTest harness. Each test sets the
 * hero's money, places or enters the UI, and then clicks through SendMessage or direct calls.
 * WaitSent checks the request that goes out, and Answer feeds a server reply and runs until its
 * predicate shows the UI took it in. Singletons and static lists that outlive a test
 * (ExchangeManager.mInstance, JPVIPNetMsg's infos) are reset in Dispose overrides, so one test's
 * data cannot leak into the next.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The auction house panel: its own sales and bids asked on opening, a search (op 212) shown eight to a page, buying.
    public class TradeMoreAuctionTests : GuildTradeTest
    {
        /// <summary>
        /// Builds one lot with the same ObjAttr keys that InvAuctionItem.LoadActionItem reads, with
        /// the count fixed at 1. A bid of 0 is what the panel later shows as "N/A".
        /// </summary>
        static Hashtable Lot(long id, int item, int bid, int fix, int minutes)
        {
            return new Hashtable { { (byte)ObjAttr.P_ITEMID, item }, { (byte)ObjAttr.P_COUNT, 1 }, { (byte)ObjAttr.P_REMAIN_TIME, minutes },
                { (byte)ObjAttr.P_BID_PRICE, bid }, { (byte)ObjAttr.P_FIX_PRICE, fix }, { (byte)ObjAttr.P_AUCTION_ID, id } };
        }

        // A grid as the prefab holds it: its UIGrid there when it wakes.
        internal static T Grid<T>(Transform parent) where T : Component
        {
            // The object stays inactive while its components are added, so T's Awake runs only at
            // SetActive(true), after UIGrid exists and the parent is set, matching the prefab's
            // order.
            GameObject grid = new GameObject(typeof(T).Name);
            grid.SetActive(false);
            grid.AddComponent<UIGrid>();
            T script = grid.AddComponent<T>();
            grid.transform.parent = parent;
            grid.SetActive(true);
            return script;
        }

        [Fact]
        public void SearchAnswerFillsThePagesAndBuyingNowChecksTheDiamondsThenAsks()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            // These balances are what the gold labels must show once the panel opens, and 60
            // diamonds is less than the 90 buy-now price used below.
            Hero.MyHero.myRoleData = new RoleDataRaw { Gold = 500 };
            Hero.MyHero.VipGold = 60;
            GameUIAuction auction = Place<GameUIAuction>();
            auction.m_gridBuy = Grid<AuctionGrid>(auction.transform);
            auction.m_gridBuy.m_template = Place<UIAuctionItem>().gameObject;
            // Kept inactive, so the GetComponentsInChildren call below, which skips inactive
            // objects, counts only the rows built from the answer.
            auction.m_gridBuy.m_template.SetActive(false);
            Host.Run(1);
            // The panel stays hidden until SetShow, which also sends the two requests checked
            // next.
            Assert.False(auction.m_rootUI.activeSelf);

            auction.SetShow(true);
            Assert.Equal("500", auction.m_lblGold.text);
            Assert.Equal("60", auction.m_lblGoldVip.text);
            Assert.NotNull(WaitSent(199)); // my bids
            Assert.NotNull(WaitSent(198)); // my sales

            // SendMessage calls the handler by name with "Sword", the same call the popup makes.
            auction.SendMessage("OnAuctionType", "Sword"); // the type popup's choice
            auction.ConfirmSearch();
            Dictionary<byte, object> search = WaitSent(212).Parameters;
            // With no limits entered, the search goes out with a maximum price of 9999999 and a
            // maximum level of 99.
            Assert.Equal(9999999, search[(byte)AuctionCode.FIELD_SEARCH_MAXIMUM_PRICE]);
            Assert.Equal(99, search[(byte)AuctionCode.FIELD_SEARCH_MAXIMUM_LEVEL]);
            Assert.Equal((int)EItemType.EIT_Sword, search[(byte)AuctionCode.FILED_ITEM_TYPE]);

            Hashtable lots = new Hashtable();
            // Nine lots with ids 7000000000 to 7000000008, all with a buy-now price of 90. Lot 0
            // has no bid and 3000 minutes left, and the others have a bid of 30 and 45 minutes.
            for (int i = 0; i < 9; i++) lots.Add(i, Lot(7000000000L + i, 1001, i == 0 ? 0 : 30, 90, i == 0 ? 3000 : 45));
            // Key 20 carries the lots and key 21 the total of 9. At eight a page that makes two
            // pages, so the wait ends when the label reads "1/2".
            Answer(212, new Dictionary<byte, object> { { 20, lots }, { 21, 9 } }, () => auction.m_lblListPage.text == "1/2");
            UIAuctionItem[] rows = auction.m_gridBuy.GetComponentsInChildren<UIAuctionItem>();
            Assert.Equal(8, rows.Length);
            // Hashtable order is not fixed, so the row is found by its auction id rather than by
            // its position.
            UIAuctionItem first = System.Array.Find(rows, r => r.m_item != null && r.m_item.auctionID == 7000000000L);
            Assert.Equal("Iron Sword", first.m_itemName.text);
            Assert.Equal("N/A", first.m_bidPrice.text);
            Assert.Equal("90", first.m_fixPirce.text);
            // 3000 minutes is 2 whole days (3000 / 1440 = 2.08), so the remaining time is shown in
            // AU_DAY with "2".
            Assert.Equal(string.Format(GameConfig.GetString("AU_DAY"), "2"), first.m_remainTime.text);
            Assert.Equal("bigVipGold", first.m_imgMoneyType.spriteName);
            auction.NextPageOfBuyList();
            Assert.Equal("2/2", auction.m_lblListPage.text);
            auction.PrevPageOfBuyList();

            auction.SetTryBuyItem(first.m_item); // what a click on the row does, besides showing the item's card
            // With no bid price on the lot, only the buy-now button is offered.
            Assert.False(auction.m_btnAuctionBuyBid.activeSelf);
            Assert.True(auction.m_btnAuctionBuyFix.activeSelf);
            auction.BuyFix();
            // 60 diamonds is below the 90 price, so the not-enough-money box opens.
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);

            // Exactly the price is enough, so the confirmation opens this time.
            Hero.MyHero.VipGold = 90;
            auction.BuyFix();
            Assert.Equal(GameConfig.GetString("AU_CONFIRM_FIXPRICE"), box.m_txtContent.text);
            box.DoBtnYes();
            Assert.True(box.m_waitingBoxPanel.activeSelf); // until the server answers
            // The buy-now request (op 209) carries the chosen lot's id as its serial number.
            Assert.Equal(7000000000L, WaitSent(209).Parameters[(byte)AuctionCode.FIELD_AUCTION_SERIAL_NUMBER]);

            // bidding on a lot: a slip of the keys is refused, not a crash; a bid of all one's diamonds goes out
            Hero.MyHero.VipGold = 60;
            // The lot's bid is 30, and the hero again holds 60 diamonds.
            auction.SetTryBuyItem(System.Array.Find(rows, r => r.m_item != null && r.m_item.auctionID == 7000000001L).m_item); // bid 30
            auction.BuyBid();
            box.m_inputBox.text = "abc";
            // Text that is not a number is refused, and the test goes on without an exception.
            box.DoInputBox(true);
            auction.BuyBid();
            box.m_inputBox.text = "60";
            box.DoInputBox(true);
            // The second try, 60 diamonds, is sent as op 200 with the bid price typed in.
            Assert.Equal(60, WaitSent(200).Parameters[(byte)AUCTION_DATA.USER_BID_PRICE]);
        }
    }
    // The buttons of the auction and guild windows: one script, its type set in the prefab.
    public class TradeMoreButtonTests : GuildTradeTest
    {
        /// <summary>
        /// The button is filled and typed while its object is inactive, so its Awake sees btnType
        /// already set.
        /// </summary>
        static AuctionButton Button(AuctionButton.ButtonType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.SetActive(false);
            AuctionButton button = Host.FillSceneReferences(go.AddComponent<AuctionButton>());
            button.btnType = type;
            go.SetActive(true);
            return button;
        }

        [Fact]
        public void AuctionTabButtonSwitchesPanelsUnlessDisabled()
        {
            // The main city supplies a real GameUIAuction instance for the button to switch.
            EnterTheMainCity();
            GameUIAuction auction = GameUIAuction.Instance;
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_AUCTION);
            AuctionButton sell = Button(AuctionButton.ButtonType.SELECTAUCTION);

            // A disabled tab ignores the click, so the sell panel stays closed.
            sell.SetDisable(true);
            sell.SendMessage("OnClick");
            Assert.False(auction.m_panelAuction.activeSelf);

            sell.SetDisable(false);
            sell.SendMessage("OnClick");
            Assert.True(auction.m_panelAuction.activeSelf);
            Assert.False(auction.m_panelBuyItem.activeSelf);
            Assert.False(auction.m_panelListGrid.activeSelf);
            // The sell panel opens with an opening bid of 100 and a buy-now price of 0.
            Assert.Equal("100", auction.m_lblAuctionBid.text);
            Assert.Equal("0", auction.m_lblAuctionFix.text);

            auction.m_lblAuctionFix.text = "0"; // no buy-now price: the opening bid stays
            auction.OnSubmitFix();
            Assert.Equal("100", auction.m_lblAuctionBid.text);
        }

        [Fact]
        public void GuildButtonsAskBeforeLeavingOrRejectingAndRefuseFoundingWhileApplying()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            // The guild window is placed so that the guild button types have a window to act on.
            Place<GuildMain>();

            Button(AuctionButton.ButtonType.GUILD_MEMBER_EXIT).SendMessage("OnClick");
            Assert.Equal("Leave the guild?", box.m_txtContent.text);
            box.DoBtnYes();
            // The exit goes out only after the yes in the confirmation box.
            Assert.NotNull(SentGuild(SubOperationCode.Guild_Exit));

            Button(AuctionButton.ButtonType.GUILD_REJECTALL).SendMessage("OnClick");
            Assert.Equal("Reject every application?", box.m_txtContent.text);
            box.DoBtnYes();
            Assert.NotNull(SentGuild(SubOperationCode.Guild_Back_Exit));

            // With GuildApply at 2, founding is refused in an OK box, and the name input never
            // opens.
            Hero.MyHero.MyGuild.GuildApply = 2;
            Button(AuctionButton.ButtonType.GUILD_CREAT).SendMessage("OnClick");
            Assert.Equal("Withdraw your application before founding a guild.", box.m_txtOkBox.text);
            Assert.False(box.m_inputBoxPanel.activeSelf);
        }
    }
    // The exchange-ticket shop (op 157): goods priced in tickets (item 520001), bought with the server's yes.
    public class TradeMoreExchangeTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // Clears the shop singleton so the next test starts with no goods loaded.
            ExchangeManager.mInstance = null;
            base.Dispose();
        }

        static Hashtable Good(int goodId, int item, int sort, int tickets)
        {
            return new Hashtable { { (byte)NET_EXCHANGE.GOOD_ID, goodId }, { (byte)NET_EXCHANGE.BASE_ITEM_ID, item }, { (byte)NET_EXCHANGE.ITEM_AMOUNT, 1 },
                { (byte)NET_EXCHANGE.ITEM_LEVEL, 1 }, { (byte)NET_EXCHANGE.ITEM_SORT, sort }, { (byte)NET_EXCHANGE.ITEM_TICKETCOUNT, tickets } };
        }

        [Fact]
        public void ExchangeShopListsTicketPricesAndBuysOnlyWithEnoughTickets()
        {
            EnterTheMainCity();
            GameUIMessageBox box = GameUIMessageBox.Instance;
            // The ticket count on the label comes from the bag the server holds.
            Hero.MyHero.HeroBackpack.SizeOfBackpack = 2;
            BagHolds(520001, 3); // three exchange tickets in the server's bag
            GameUIExchange shop = GameUIExchange.Instance;

            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_EXCHANGE);
            Assert.Equal("3", shop.m_lblExchange.text);
            // The loading label stays on until the goods answer arrives.
            Assert.True(shop.m_lblLoading.enabled);
            Assert.NotNull(WaitSent(157));

            // Goods 11, 12 and 13 cost 5, 0 and 2 tickets. A price of 0 is shown as "FREE".
            Hashtable goods = new Hashtable { { 0, Good(11, 2001, 1, 5) }, { 1, Good(12, 1001, 1, 0) }, { 2, Good(13, 777777, 1, 2) } };
            Answer(157, new Dictionary<byte, object> { { 1, goods } }, () => !shop.m_lblLoading.enabled);
            ExchangeItemSlot[] slots = shop.m_grid.GetComponentsInChildren<ExchangeItemSlot>();
            Assert.Equal("2", slots[0].m_lblPrice.text); // the gold bag leads the list
            ExchangeItemSlot potion = System.Array.Find(slots, x => x.m_lblPrice.text == "5");
            Assert.NotNull(System.Array.Find(slots, x => x.m_lblPrice.text == "FREE"));
            // Three goods fit on one page, so there is no next-page button.
            Assert.False(shop.m_btnNextPage.activeSelf);

            potion.OnClick();
            Assert.True(potion.m_imgSelected.enabled);
            shop.ConfirmBuyItem();
            // 5 tickets cost more than the 3 held, so the OK box refuses and no buy request is
            // asked for.
            Assert.Equal(GameConfig.GetString("NOT_ENOUGH_EXCHANGE"), box.m_txtOkBox.text);

            BagHolds(520001, 8);
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
            // The count is read only when the window opens, so it is closed through the public
            // zone and opened again.
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_EXCHANGE); // reopened: the count is read again
            Assert.Equal("8", shop.m_lblExchange.text);
            potion.OnClick();
            shop.ConfirmBuyItem();
            Assert.Equal(GameConfig.GetString("MSGEXCHANGEBUY"), box.m_txtContent.text);
            box.DoBtnYes();
            // The list request and the buy both use op 157, so the predicate picks the buy by its
            // exchange id: 11, the selected good.
            Assert.NotNull(WaitSent(157, p => p.ContainsKey((byte)ExchangeCode.MSG_EXCHANGE_ID) && (int)p[(byte)ExchangeCode.MSG_EXCHANGE_ID] == 11));

            // A reply with key 2 set to 1 shows the buy-ok message.
            Answer(157, new Dictionary<byte, object> { { 2, 1 } }, () => box.m_txtOkBox.text == GameConfig.GetString("MSGEXCHANGEBUYOK"));
        }
    }
    // The JP VIP (noble) panel: the four plans from the table, their time left from the server's info (op 140).
    public class TradeMoreJpVipTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // The info table is shared by tests, so it is emptied to keep plans from carrying
            // over.
            JPVIPNetMsg.Instance.m_Infos.Clear();
            base.Dispose();
        }

        static Hashtable Plan(int seconds, byte autoRenew)
        {
            // Keys as the panel reads them: DialogId holds the seconds left, Options is 0 and
            // ItemBox is the auto-renew flag.
            return new Hashtable { { (byte)Xml.ParameterCode.DialogId, seconds }, { (byte)Xml.ParameterCode.Options, (byte)0 }, { (byte)Xml.ParameterCode.ItemBox, autoRenew } };
        }

        [Fact]
        public void InfoAnswerShowsThePlansWithTheirEffectsAndTimeLeft()
        {
            EnterTheMainCity();
            UIJPVIPPanel panel = UIJPVIPPanel.Instance;
            panel.SetShow(true);

            Answer(140, new Dictionary<byte, object> { { (byte)ParameterCode.OpCode, (byte)JPVIP_OP_CODE.INFO },
                { (byte)ParameterCode.Info, new Hashtable { { 1, Plan(7200, 1) }, { 2, Plan(0, 0) } } } },
                () => panel.info.itemsManager.Count == 4);
            // A few frames let the rows and their effect tables lay out before they are read.
            Host.Run(3);

            MemberItem first = panel.info.itemsManager[1], second = panel.info.itemsManager[2];
            Assert.Equal("All-in-one", first.serverTitle.text);
            List<string> effects = new List<string>();
            foreach (UILabel line in first.table.GetComponentsInChildren<UILabel>()) effects.Add(line.text);
            Assert.Contains("Sell price +10%", effects);
            Assert.Contains("Remote shop and warehouse", effects);
            Assert.Equal(string.Format(GameConfig.GetString("JPVIP_TIME_LEFT"), string.Format(GameConfig.GetString("AU_HOUR"), 1)), first.timeCount.text);
            // Plan 1 renews on its own, so its button offers to cancel from next month.
            Assert.Equal(GameConfig.GetString("JPVIP_CANCEL_NEXTMONTH"), first.btn_open.btn_text.text);
            // Plan 2 has 0 seconds left, so it is shown as not open and its button offers to open
            // it.
            Assert.Equal(GameConfig.GetString("JPVIP_NOT_OPEN"), second.timeCount.text);
            Assert.Equal(GameConfig.GetString("JPVIP_OPEN_VIP"), second.btn_open.btn_text.text);
        }
    }
}
