using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Paying goes to the platform SDK (AppServerController.Pay) and grants nothing here: no device answers.
    public class TradePaymentTests : GuildTradeTest
    {
        public override void Dispose()
        {
            Game.Instance.yyy_clientsdk = null;
            base.Dispose();
        }

        [Fact]
        public void TopUpButtonOutsideThePublicZoneIsRefused()
        {
            GameUIMessageBox box = MessageBox();
            Place<GameUIShop>();
            GameObject button = new GameObject("YYYPay");
            button.AddComponent<ShopItemButton>().mType = ShopItemButton.BUTTON_TYPE.YYYPAY;
            Host.Run(1);

            button.SendMessage("OnClick");

            Assert.Equal(GameConfig.GetString("LBL_ONLYPUBLICCANPAY"), box.m_txtOkBox.text);
            Assert.False(box.m_inputBoxPanel.activeSelf);
        }

        [Fact]
        public void AgeGateLetsOnlyAdultsReachThePaymentWhichGrantsNothing()
        {
            Connect();
            Game.Instance.yyy_clientsdk = "AppChina"; // this SDK asks the amount in a box before calling the device
            GameUIMessageBox box = MessageBox();
            Place<GameUIShop>();
            GameUIJPNShop gate = Place<GameUIJPNShop>();
            Host.Run(1);
            Hero.MyHero.VipGold = 40;

            gate.SendMessage("BtnYesOne");
            Assert.Equal(GameConfig.GetString("JPN_SHOP_INPUT_TITLE"), box.m_txtInputBox.text);
            Assert.Equal("20", box.m_inputBox.text);
            gate.checkBox.isChecked = true;
            box.m_inputBox.text = "17";
            box.DoInputBox(true);
            Assert.False(gate.checkBox.isChecked);
            Assert.False(box.m_inputBoxPanel.activeSelf);

            gate.SendMessage("BtnYesOne");
            box.m_inputBox.text = "25";
            box.DoInputBox(true);
            Assert.True(box.m_inputBoxPanel.activeSelf); // AppServerController.Pay asks the amount
            Assert.Equal(GameConfig.GetString("UI_PAY_INFO"), box.m_txtInputBox.text);
            box.m_inputBox.text = "5";
            box.DoInputBox(true);
            Host.Run(5);

            Assert.Equal(40, Hero.MyHero.VipGold);
            Assert.Empty(Peer.SentOperations);
        }
    }

    // The online shop's goods (op 230) and buying them (op 229), the VIP table behind its prices.
    public class TradeShopTests : GuildTradeTest
    {
        public override void Dispose()
        {
            OnlineShopManager.mInstance = null;
            base.Dispose();
        }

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
            try
            {
                Hashtable goods = new Hashtable { { 11, Good(1, 1001, 500, 0, 5, 1) }, { 12, Good(1, 1003, 0, 20, 5, 0) }, { 21, Good(2, 2001, 50, 0, -1, 0) } };
                Answer(230, new Dictionary<byte, object> { { 0, goods } }, () => events.Contains(MPETypes.REQUEST_ITEM_OK));
            }
            finally { MultiplayManager.Instance.onMPEvent -= record; }

            OnlineShopManager shop = OnlineShopManager.Instance;
            Assert.Equal(2, shop.GetCountBySort(1));
            Assert.Equal(1, shop.GetCountBySort(2));
            Assert.Equal(1, shop.GetCountBySort(OnlineShopManager.HOT_ITEM_SORT));
            InvGameItem hot = shop.GetItemByIndex(OnlineShopManager.HOT_ITEM_SORT, 0);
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
            Assert.True(vip.GetVipPow(2, EVipPowType.EVPT_BUYFROMSHOP, out value)); // from level 0
            Assert.Equal(0, value);
            Assert.False(vip.GetVipPow(0, EVipPowType.EVPT_WORLDCHAT, out value));
            Assert.Equal(500, vip.GetVipPriceByLev(2));
        }
    }
}
