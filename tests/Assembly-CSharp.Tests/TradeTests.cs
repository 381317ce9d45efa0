/*
 * These tests cover payment gating, the online shop list and its VIP price table, warehouse and
 * backpack unlocks, the JP VIP tables and network handler, auction item parsing and buying by base
 * id. They use the same GuildTradeTest harness: set state, click or call, then check WaitSent or
 * LastSent and feed replies with Answer or Game.Instance.OnOperationResponse. The static state
 * these tests change (the SDK name, OnlineShopManager.mInstance, JPVIPNetMsg infos,
 * StoreByBaseIDData) is reset in Dispose or in a finally block. The payment and unlock tests also
 * check that money and sizes stay unchanged until the server agrees.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Paying goes to the platform SDK (AppServerController.Pay) and grants nothing here: no device answers.
    public class TradePaymentTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // The SDK name is global, so it is cleared to keep the later tests on the default
            // path.
            Game.Instance.yyy_clientsdk = null;
            base.Dispose();
        }

        [Fact]
        public void TopUpButtonOutsideThePublicZoneIsRefused()
        {
            GameUIMessageBox box = PlaceMessageBox();
            Place<GameUIShop>();
            GameObject button = new GameObject("YYYPay");
            button.AddComponent<ShopItemButton>().mType = ShopItemButton.BUTTON_TYPE.YYYPAY;
            // Without EnterTheMainCity the hero is not in the public zone. One frame lets the
            // button wake.
            Host.Run(1);

            button.SendMessage("OnClick");

            Assert.Equal(GameConfig.GetString("LBL_ONLYPUBLICCANPAY"), box.m_txtOkBox.text);
            // The refusal comes before any amount is asked for, so the input box never opens.
            Assert.False(box.m_inputBoxPanel.activeSelf);
        }

        [Fact]
        public void AgeGateLetsOnlyAdultsReachThePaymentWhichGrantsNothing()
        {
            EnterTheMainCity();
            Game.Instance.yyy_clientsdk = "AppChina"; // this SDK asks the amount in a box before calling the device
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUIShop.Instance.SetShowAlert(true); // the shop's age gate
            GameUIJPNShop gate = GameUIShop.Instance.jpnShopAlert.GetComponent<GameUIJPNShop>();
            Host.Run(1);
            Hero.MyHero.VipGold = 40;
            // The baseline leaves out op 253 so that only shop and payment requests can change the
            // count.
            int sent = Peer.SentOperations.Count(o => o.OperationCode != 253);

            gate.SendMessage("BtnYesOne");
            Assert.Equal(GameConfig.GetString("JPN_SHOP_INPUT_TITLE"), box.m_txtInputBox.text);
            // The age input opens with "20" filled in.
            Assert.Equal("20", box.m_inputBox.text);
            gate.checkBox.isChecked = true;
            box.m_inputBox.text = "17";
            box.DoInputBox(true);
            // An age of 17 is refused: the gate unchecks its box and closes the input without
            // going further.
            Assert.False(gate.checkBox.isChecked);
            Assert.False(box.m_inputBoxPanel.activeSelf);

            gate.SendMessage("BtnYesOne");
            box.m_inputBox.text = "25";
            box.DoInputBox(true);
            // An age of 25 passes, and the AppChina path asks for the amount in the same input
            // box.
            Assert.True(box.m_inputBoxPanel.activeSelf); // AppServerController.Pay asks the amount
            Assert.Equal(GameConfig.GetString("UI_PAY_INFO"), box.m_txtInputBox.text);
            box.m_inputBox.text = "5";
            box.DoInputBox(true);
            Host.Run(5);

            // The balance is unchanged after the payment, and no new request went out.
            Assert.Equal(40, Hero.MyHero.VipGold);
            Assert.Equal(sent, Peer.SentOperations.Count(o => o.OperationCode != 253)); // no request but the hero's moves
        }
    }

    // The online shop's goods (op 230) and buying them (op 229), the VIP table behind its prices.
    public class TradeShopTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // Clears the shop singleton so that each test parses its own list.
            OnlineShopManager.mInstance = null;
            base.Dispose();
        }

        /// <summary>
        /// Builds one good with the SC_PROTOCAL_ITEM keys the shop reads. A stock of -1 is passed
        /// for good 21 as the test sets it.
        /// </summary>
        static Hashtable Good(int sort, int item, int gold, int vipGold, int stock, int hot)
        {
            return new Hashtable { { (byte)SC_PROTOCAL_ITEM.ST, sort }, { (byte)SC_PROTOCAL_ITEM.ITEM, item }, { (byte)SC_PROTOCAL_ITEM.COUNT, 1 },
                { (byte)SC_PROTOCAL_ITEM.G_PRICE, gold }, { (byte)SC_PROTOCAL_ITEM.VIP_PRICE, vipGold }, { (byte)SC_PROTOCAL_ITEM.STR, 0 },
                { (byte)SC_PROTOCAL_ITEM.STOCK, stock }, { (byte)SC_PROTOCAL_ITEM.DISCOUNT, 0 }, { (byte)SC_PROTOCAL_ITEM.HOT, hot } };
        }

        [Fact]
        public void ShopListAnswerFillsTheSortsAndTheHotList()
        {
            Connect();
            List<MPETypes> events = new List<MPETypes>();
            MultiplayManager.OnEventHandler record = a => events.Add(a.Type);
            MultiplayManager.Instance.onMPEvent += record;
            // The handler is removed in finally, so it does not stay on the shared
            // MultiplayManager if an assertion fails.
            try
            {
                // Hashtable keys 11, 12 and 21 are the good ids. Goods 11 and 12 are in sort 1 and
                // good 21 is in sort 2, and only good 11 is flagged hot.
                Hashtable goods = new Hashtable { { 11, Good(1, 1001, 500, 0, 5, 1) }, { 12, Good(1, 1003, 0, 20, 5, 0) }, { 21, Good(2, 2001, 50, 0, -1, 0) } };
                Answer(230, new Dictionary<byte, object> { { 0, goods } }, () => events.Contains(MPETypes.REQUEST_ITEM_OK));
            }
            finally { MultiplayManager.Instance.onMPEvent -= record; }

            OnlineShopManager shop = OnlineShopManager.Instance;
            Assert.Equal(2, shop.GetCountBySort(1));
            Assert.Equal(1, shop.GetCountBySort(2));
            // The hot list holds only good 11, while it still counts under sort 1 as well.
            Assert.Equal(1, shop.GetCountBySort(OnlineShopManager.HOT_ITEM_SORT));
            InvGameItem hot = shop.GetItemByIndex(OnlineShopManager.HOT_ITEM_SORT, 0);
            // The good's id comes from its key in the answer's table.
            Assert.Equal(11, hot.ShopGoodID);
            Assert.Equal(500, hot.ShopGPrice);
            Assert.Equal(1001, hot.baseItem.uid);
        }

        [Fact]
        public void VipLevelsAddUpTheirPowersAndALaterLevelOverrides()
        {
            VipConfig vip = GameConfig.Instance.VipConfiger;
            int value;

            Assert.True(vip.GetVipPow(2, EVipPowType.EVPT_WORLDCHAT, out value));
            Assert.Equal(10, value);
            // Level 2 has its own world-chat power and also keeps level 0's shop power, whose
            // value is 0.
            Assert.True(vip.GetVipPow(2, EVipPowType.EVPT_BUYFROMSHOP, out value)); // from level 0
            Assert.Equal(0, value);
            // Level 0 has no world-chat power, so the lookup returns false.
            Assert.False(vip.GetVipPow(0, EVipPowType.EVPT_WORLDCHAT, out value));
            Assert.Equal(500, vip.GetVipPriceByLev(2));
        }
    }

    // Unlocking a warehouse page (op 221) or a backpack row (op 226): priced from the unlock tables, granted only on the server's yes.
    public class TradeUnlockTests : GuildTradeTest
    {
        [Fact]
        public void WarehousePageUnlockAsksThePriceAndGrantsNothingWhenTheServerRefuses()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            Hero.MyHero.myRoleData = new RoleDataRaw(); // the logged-in role's data
            Hero.MyHero.Gold = 20000;
            // The unlock prices come from this table, so it must be loaded before the click.
            GameConfig.Instance.m_UnlockwarehouseDB.Init(); // as GameConfigLoader loads every registered table
            Hero.MyHero.VipGold = 300;
            // With two lines open, index 2 is the first locked line.
            Hero.MyHero.mHeroWarehouse.SizeOfBackpack = 2; // a warehouse with two lines open
            GameObject go = new GameObject("line2");
            go.SetActive(false);
            UIWarehouseUnlockSlot slot = Host.FillSceneReferences(go.AddComponent<UIWarehouseUnlockSlot>());
            slot.indexOfBagLine = 2; // the first locked line
            go.SetActive(true);
            Host.Run(1);
            Assert.True(slot.m_button.gameObject.activeSelf);
            // A locked line shows its unlock button and no background.
            Assert.False(slot.m_background.enabled);

            slot.SendMessage("OnEventClick");
            Assert.Equal(string.Format(GameConfig.GetString("PAY_UNLOCK_WAREHOUSE"), "200" + GameConfig.GetString("LBL_DIAMOND")), box.m_txtContent.text);
            box.DoBtnYes();
            Assert.True(box.m_waitingBoxPanel.activeSelf);
            Assert.NotNull(WaitSent(221));

            // A reply with return code 0 is a refusal.
            Assert.True(RunUntil(() => box.m_MsgOkBox.activeSelf)); // the stand-in answers with return code 0
            Assert.Equal("You failed !", box.m_txtOkBox.text);
            // The refusal changes nothing: the size, diamonds and gold stay as set, and the
            // waiting box closes.
            Assert.Equal(2, Hero.MyHero.mHeroWarehouse.SizeOfBackpack);
            Assert.Equal(300, Hero.MyHero.VipGold);
            Assert.Equal(20000, Hero.MyHero.Gold);
            Assert.False(box.m_waitingBoxPanel.activeSelf);
        }

        [Fact]
        public void BackpackRowUnlockChecksTheMoneyThenOpensTheRowOnTheServersYes()
        {
            Connect();
            GameUIMessageBox box = PlaceMessageBox();
            Hero.MyHero.myRoleData = new RoleDataRaw(); // the logged-in role's data
            Hero.MyHero.Gold = 4000;
            GameConfig.Instance.UnlockbagBD.Init(); // as GameConfigLoader loads every registered table
            // 5 diamonds is below the 40 this row costs.
            Hero.MyHero.VipGold = 5;
            Hero.MyHero.HeroBackpack.SizeOfBackpack = 2;
            GameObject go = new GameObject("line2");
            go.SetActive(false);
            UIBackpackUnlockSlot slot = Host.FillSceneReferences(go.AddComponent<UIBackpackUnlockSlot>());
            slot.indexOfBagLine = 2;
            go.SetActive(true);
            Host.Run(1);

            slot.SendMessage("OnEventClick");
            box.DoBtnYes();
            Assert.True(box.m_notEnoughMoneyBox.activeSelf); // row 3 costs 4000 gold and 40 diamonds
            Assert.Equal(GameConfig.GetString("QUICKPAYVIPGOLD"), box.m_notEnoughMoneyBoxContent.text);
            Host.Run(5);
            // Short of money, no unlock request goes out even after a few frames.
            Assert.Null(LastSent(226));

            // Exactly 40 is enough for the price check to pass.
            Hero.MyHero.VipGold = 40;
            slot.SendMessage("OnEventClick");
            Game.Instance.OnOperationResponse(new ExitGames.Client.Photon.OperationResponse { OperationCode = 226, ReturnCode = 1 }); // the server's yes, ahead of the stand-in's echo
            box.DoBtnYes();
            Assert.NotNull(WaitSent(226));
            Assert.True(RunUntil(() => box.m_MsgOkBox.activeSelf));

            Assert.Equal(GameConfig.GetString("PAY_UNLOCK_BAG_OK"), box.m_txtOkBox.text);
            // The row opens only from the reply, which takes the backpack from 2 rows to 3.
            Assert.Equal(3, Hero.MyHero.HeroBackpack.SizeOfBackpack);
            Assert.Equal(40, Hero.MyHero.VipGold); // the server takes the diamonds, not the client
        }
    }

    // JP VIP membership: its tables and its network handler (op 140).
    public class TradeJpVipTests : GuildTradeTest
    {
        public override void Dispose()
        {
            // The info table is a shared singleton, so it is emptied after each test.
            JPVIPNetMsg.Instance.m_Infos.Clear();
            base.Dispose();
        }

        [Fact]
        public void JpVipTablesGatherTheEffectsOfEachPlan()
        {
            JPVIPConfigData plan = GameConfig.Instance.JpVipConfiger == null ? null : JPVIPConfig.m_Datas[1];
            // Plan 1 has two effects. Its effect 1 reads as "Sell price +10%" with the value 10,
            // and the plan costs 500.
            Assert.Equal(2, plan.effects.Count);
            Assert.Equal("Sell price +10%", plan.effects[1].m_EffectText);
            Assert.Equal(10f, plan.effects[1].m_EffectVal);
            Assert.Equal(500f, plan.money);
            // The gift table for plan 1 lists four effects.
            Assert.Equal(4, JPVIPGiftConfig.m_Datas[1].effects.Count);
        }

        [Fact]
        public void JpVipGiftAndAutoRenewAnswersChangeThePlanOnlyOnReturnCodeOne()
        {
            Connect();
            // Plan 2 starts open with auto-renew on and its gift not yet taken.
            JPVIPNetMsg.Instance.m_Infos[2] = new JPVIPInfo { m_nIdx = 2, m_bOpen = true, m_bAutoBuy = true, m_bGift = false };

            JPVIPNetMsg.Instance.RequestTakeGift(2);
            Dictionary<byte, object> sent = WaitSent(140).Parameters;
            Assert.Equal((byte)JPVIP_OP_CODE.TAKE_GIFT, sent[(byte)ParameterCode.OpCode]);
            // The request carries the TAKE_GIFT sub-op and the plan index 2.
            Assert.Equal(2, sent[(byte)ParameterCode.Idx]);
            Host.Run(5); // the stand-in's echo: return code 0
            // A return code of 0 leaves the gift not taken.
            Assert.False(JPVIPNetMsg.Instance.m_Infos[2].m_bGift);

            // With return code 1 the same answer marks the gift as taken.
            Answer(140, new Dictionary<byte, object> { { (byte)ParameterCode.OpCode, (byte)JPVIP_OP_CODE.TAKE_GIFT }, { (byte)ParameterCode.Idx, 2 } },
                () => JPVIPNetMsg.Instance.m_Infos[2].m_bGift, 1);
            // With return code 1, CANCEL_AUTO turns auto-renew off for plan 2.
            Answer(140, new Dictionary<byte, object> { { (byte)ParameterCode.OpCode, (byte)JPVIP_OP_CODE.CANCEL_AUTO }, { (byte)ParameterCode.Idx, 2 } },
                () => !JPVIPNetMsg.Instance.m_Infos[2].m_bAutoBuy, 1);
        }
    }

    // Auction goods as the server describes them, and buying missing enhance materials by base id (op 154).
    public class TradeAuctionTests : GuildTradeTest
    {
        [Fact]
        public void AuctionItemReadsItsFieldsAndItsRemainingMinutesCountDown()
        {
            InvAuctionItem item = new InvAuctionItem();
            item.LoadActionItem(new Hashtable { { (byte)ObjAttr.P_ITEMID, 1003 }, { (byte)ObjAttr.P_COUNT, 1 }, { (byte)ObjAttr.P_REMAIN_TIME, 120 },
                { (byte)ObjAttr.P_BID_PRICE, 30 }, { (byte)ObjAttr.P_FIX_PRICE, 90 }, { (byte)ObjAttr.P_AUCTION_ID, 7000000001L } });
            // The countdown of remaining minutes runs from this start time.
            item.m_fRemainStartTime = Time.time;

            Assert.Equal("Leather Armour", item.baseItem.name);
            Assert.Equal(90, item.fixPrice);
            Assert.Equal(7000000001L, item.auctionID);
            Assert.Equal(120, item.remainTime);
            // After 1830 frames the remaining minutes drop from 120 to 119, so remainTime falls as
            // time passes from m_fRemainStartTime.
            Host.Run(30 * 61);
            Assert.Equal(119, item.remainTime);
        }

        [Fact]
        public void StoreByBaseIdAnswersGiveThePriceAndTheBuyResult()
        {
            Connect();
            List<MPETypes> events = new List<MPETypes>();
            MultiplayManager.OnEventHandler record = a => events.Add(a.Type);
            MultiplayManager.Instance.onMPEvent += record;
            try
            {
                // Key 0 set to 1 is the price answer, with the diamond price 12 in key 4 and the
                // gold price 3000 in key 5.
                Answer(154, new Dictionary<byte, object> { { 0, (byte)1 }, { 4, 12 }, { 5, 3000 }, { 6, 0 } }, () => events.Contains(MPETypes.STOREBYBASEID_PRICEINFO));
                Assert.Equal(12, StoreByBaseIDData.vipGoldNum);
                Assert.Equal(3000, StoreByBaseIDData.GoldNum);
                // Key 0 set to 2 is the buy result, with error id 2 read from key 6.
                Answer(154, new Dictionary<byte, object> { { 0, (byte)2 }, { 6, 2 } }, () => events.Contains(MPETypes.STOREBYBASEID_BUYRESULT));
                Assert.Equal(2, StoreByBaseIDData.errorID);
            }
            finally
            {
                MultiplayManager.Instance.onMPEvent -= record;
                // StoreByBaseIDData is static, so it is cleared here to keep these prices out of
                // later tests.
                StoreByBaseIDData.Clear();
            }
        }
    }
}
