/*
 * Drives the item model and the forge calculators (repair, enhance, identify, wash and hole
 * punching) on items that ItemsKit builds for one hero, and checks the prices, material counts and
 * success labels they produce. The constructor maps each text key LBL_FULLSUCCESS0 to
 * LBL_FULLSUCCESS10 to "rate0" to "rate10", so a success chance shows as the label naming its
 * number of tenths. Only the first test goes through the network: a bag list, then the detail
 * request the item sends, then the detail answer that fills the item in.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The item model and the forge's price and success formulas, read as the forge panels read them.
    public class ItemsForgeFormulaTests : HostTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a freshly made hero
        /// and the same eleven rate labels.
        /// </summary>
        public ItemsForgeFormulaTests()
        {
            ItemsKit.MakeHero();
            // The bound is inclusive, which gives eleven labels: "rate0" for 0 % up to "rate10"
            // for a certain success.
            for (int i = 0; i <= 10; i++) ItemsKit.Say("LBL_FULLSUCCESS" + i, "rate" + i);
        }

        public override void Dispose()
        {
            // The kit is reset before the base teardown runs.
            ItemsKit.Reset();
            base.Dispose();
        }

        /// <summary>
        /// Returns the same item, so a Give or Wear call can be wrapped inline. The internal level
        /// is the level factor in the price formulas below, so 10 gives the "x 10" terms.
        /// </summary>
        static InvGameItem Leveled(InvGameItem item, int internalLevel)
        {
            item.ItemInternalLevel = internalLevel;
            return item;
        }

        [Fact]
        public void ItemAsksForItsDetailsAndTheAnswerFillsThemIn()
        {
            Connect();
            Place<NetMsgHandler>();
            // One bag entry under key 1, read through NetItem's argument order: uid 77, base item
            // 1001, a stack of 1, index 0 and bag position 2.
            Hashtable bag = new Hashtable { { 1, NetworkTests.NetItem(77, 1001, 1, 0, 2) } };
            Peer.ServerRespond(new OperationResponse // the bag list: no property block
            {
                OperationCode = 180,
                Parameters = new Dictionary<byte, object> { { 0, (byte)1 }, { 15, bag } }
            });
            // The item exists only after the dispatcher has handled the answer on a later frame,
            // so the test polls for it.
            Assert.True(RunUntil(() => Hero.MyHero.GetItemByUID(77) != null));
            InvGameItem sword = Hero.MyHero.GetItemByUID(77);

            // The bag entry had no property block, so the item asks the server for its details as
            // op 180, sub-operation ITEM_DETAIL, with its uid.
            sword.CheckItemDetail();
            Assert.True(RunUntil(() => LastSent(180) != null));
            Assert.Equal((byte)ITEM_OP_CODE.ITEM_DETAIL, LastSent(180).Parameters[0]);
            Assert.Equal(sword.ItemUID, LastSent(180).Parameters[1]);

            // An empty property table, internal level 5, limit level 8, enhancement +2, durability
            // 40 and a first hole holding 1. The asserts below read these back from the fields
            // they fill.
            Hashtable detail = new Hashtable
            {
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY1, new Dictionary<int, int>() },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL, 5 },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL1, 8 },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_ENHANCED, 2 },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_DURABLITY, 40 },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE1, 1 },
            };
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 180,
                Parameters = new Dictionary<byte, object> { { 0, (byte)ITEM_OP_CODE.ITEM_DETAIL }, { 1, sword.ItemUID }, { 15, detail } }
            });
            // The enhancement level is checked because the answer is applied on a later frame.
            Assert.True(RunUntil(() => sword.EnhancedLevel == 2));

            Assert.Equal(5, sword.ItemInternalLevel);
            Assert.Equal(8, sword.LimitLevel);
            Assert.Equal(40, sword.CurDurability);
            Assert.Equal(1, sword.m_HoleData[0]);
            Assert.Equal(120, sword.SellPrice);       // 10 x level 5 x quality 1.2 x weapon 2
            // Worked: 5 x 5 x 2 = 50, and +10 % gives 55.
            Assert.Equal(55, sword.GetEquipGS());     // 5 x 5 x 2, +10 % for +2
            Assert.Equal(9600, sword.GodblessPrice);  // blue (quality 1): 6 x level 8 x 200
            Assert.EndsWith("Iron Sword +2", sword.nameHtml);
            sword.CheckItemDetail(); // details held: no second request
            Assert.Single(Peer.SentOperations, o => o.OperationCode == 180 && (byte)o.Parameters[0] == (byte)ITEM_OP_CODE.ITEM_DETAIL);
        }

        [Fact]
        public void RepairListsTheDamagedItemsAndPricesTheWornOnes()
        {
            // A worn weapon at internal level 10 with its durability set to half.
            InvGameItem sword = Leveled(ItemsKit.Wear(1001, 2), 10);
            sword.CurDurability = 50;
            ItemsKit.Wear(1004, 0);
            InvGameItem bagArmour = ItemsKit.Give(1003);
            bagArmour.CurDurability = 0;
            ItemsKit.Give(2001);

            // The broken bag armour and the half-worn sword are counted. The full helm and the
            // potion (2001) are not.
            Assert.Equal(2, UIFixCalculate.Calcul_Fix_ItemAmount());
            // The bag item is listed before the worn one.
            Assert.Equal(new[] { bagArmour.ItemUID, sword.ItemUID }, ItemListTemp.Instance.ItemList.Keys);

            Assert.Equal(600, UIFixCalculate.GetFixOnePrice(sword)); // 30 x 10 x quality 2 x weapon 2 x half worn
            Assert.Equal(600, UIFixCalculate.GetFixAllPrice());      // the full helm costs nothing
            Assert.True(UIFixCalculate.CheckOneFix(sword));
            // 599 is one gold short of the 600 price, so CheckOneFix compares the hero's gold with
            // the repair price.
            Hero.MyHero.myRoleData.Gold = 599;
            Assert.False(UIFixCalculate.CheckOneFix(sword));
            // At internal level 0 the formula gives 0, and the price is raised to 1.
            Assert.Equal(1, UIFixCalculate.GetFixOnePrice(Leveled(ItemsKit.Give(1003), 0))); // never below 1
        }

        [Fact]
        public void EnhanceCostsGoldAndTheQualitysMaterialAndShowsTheNextRates()
        {
            InvGameItem sword = Leveled(ItemsKit.Give(1001), 10);
            Place<StonePercentTip_Detail>();
            Host.Run(1);
            EnhanceCalculate calc = EnhanceCalculate.Instance;

            calc.Calculate(sword);
            // Worked: 15 x 10 x 2 x 2 = 600, halved to 300 for +1, plus the base 3000.
            Assert.Equal(3300, calc.coins_price); // 3000 + 15 x 10 x weapon 2 x quality 2 x 0.5 for +1
            Assert.Equal(1, calc.Need_matial1_count); // EnhanceConfig_Q: quality 1, first time: one 2002
            Assert.Equal(2002, calc.material_1.baseItem.uid);
            // The bag has no 2002 yet, so the material check fails.
            Assert.False(calc.enhance_IsFullfill);

            ItemsKit.Give(2002);
            calc.Calculate(sword);
            Assert.True(calc.enhance_IsEnoughMaterial);
            Assert.True(calc.enhance_IsFullfill);
            // One gold under the 3300 price, so the enhance can no longer go ahead even though the
            // material is there.
            Hero.MyHero.myRoleData.Gold = 3299;
            calc.Calculate(sword);
            Assert.False(calc.enhance_IsFullfill);

            // At +2 the next attempt is for +3, so the rates below are the ones for +3.
            sword.EnhancedLevel = 2;
            Assert.Equal("rate8", calc.GetBaseSuccess(sword)); // +3 : 80 %
            Assert.Equal("rate1", calc.GetDownSuccess(sword)); // 10 %
            Hero.MyHero.VipLevel = 7;
            Assert.Equal("rate9", calc.GetFinalSuccess(sword)); // VIP 7 adds 10 %
        }

        [Fact]
        public void IdentifyPriceIsGoldForYellowItemsAndDiamondsOtherwise()
        {
            InvGameItem helm = Leveled(ItemsKit.Give(1004), 10);
            // Only items with hidden properties are counted. The armour given below has none set,
            // so the count is 2.
            helm.m_HideEquipProperty = new Dictionary<int, int> { { 1, 5 } };
            InvGameItem sword = Leveled(ItemsKit.Wear(1001, 2), 10);
            sword.m_HideEquipProperty = new Dictionary<int, int> { { 2, 5 } };
            ItemsKit.Give(1003);

            Assert.Equal(2, IdentifyCalculate.GetItemAmount());
            // Worked: 80 x 10 x 1 x 4 = 3200, plus 5000, gives 8200 gold.
            Assert.Equal(5000 + 80 * 10 * 1 * 4, IdentifyCalculate.GetIdentifyPrice(helm));
            // iscoins is a static flag set by the last price call, so it is read straight after
            // the call it describes.
            Assert.True(IdentifyCalculate.iscoins);
            // Integer arithmetic: 10 x 2 x 2 = 40, halved to 20, plus 50, gives 70 diamonds.
            Assert.Equal(50 + 10 * 2 * 2 / 2, IdentifyCalculate.GetIdentifyPrice(sword));
            Assert.False(IdentifyCalculate.iscoins);
            helm.IsIdentify = 1;
            // Once the helm is identified, the lower base and factor apply: 2000 + 1200 = 3200.
            Assert.Equal(2000 + 30 * 10 * 1 * 4, IdentifyCalculate.GetIdentifyPrice(helm));
        }

        [Fact]
        public void WashPriceFollowsTheItemLevelPartAndQuality()
        {
            InvGameItem helm = ItemsKit.Give(1004);
            helm.ItemLevel = 10;
            InvGameItem armour = ItemsKit.Give(1003);
            armour.ItemLevel = 10;
            armour.IsIdentify = 1;

            Assert.Equal(2, WashCalculate.GetItemAmount());
            Assert.Equal(5000 + 80 * 10 * 1 * 4, WashCalculate.GetWashyPrice(helm));
            Assert.True(WashCalculate.iscoins);
            // In float arithmetic 0.2 x 10 x 1.5 x 2 = 6, so the price is 26 diamonds after the
            // cast.
            Assert.Equal((int)(20 + 0.2f * 10 * 1.5f * 2), WashCalculate.GetWashyPrice(armour));
            Assert.False(WashCalculate.iscoins);
        }

        [Fact]
        public void EachNewHoleIsHarderAndDearerThePunchedOnesFilling()
        {
            InvGameItem sword = Leveled(ItemsKit.Give(1001), 10);
            int price;

            Assert.Equal("rate9", InsetStoneCalCulate.GetBaseSuccess(sword));
            Assert.True(InsetStoneCalCulate.GetHitHolePrice(sword, out price));
            // Worked: 60 x 10 x 2 = 1200, plus 500, doubled to 3400 gold.
            Assert.Equal((500 + 60 * 10 * 2) * 2, price);

            // Two holes are punched and the third is next, so both the rate and the price move to
            // the third-hole values.
            sword.m_HoleData = new[] { 1, 2002, 0, 0 };
            Assert.Equal("rate5", InsetStoneCalCulate.GetBaseSuccess(sword));
            Assert.False(InsetStoneCalCulate.GetHitHolePrice(sword, out price)); // third hole: diamonds
            // Worked: 0.8 x 10 x 2 = 16, plus 50, doubled to 132 diamonds.
            Assert.Equal((int)((50 + 0.8f * 10 * 2) * 2), price);

            Assert.True(InsetStoneCalCulate.GetPickUpPrice(sword, out price));
            // Worked: 50 x 10 x 2 x 2 = 2000, plus 2000, gives 4000 gold.
            Assert.Equal(2000 + 50 * 10 * 2 * 2, price);
        }

        [Fact]
        public void VipRaisesTheHoleSuccessAndTheRuneMakesItCertain()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // Three non-zero hole entries, so the next punch is the fourth hole.
            sword.m_HoleData = new[] { 1, 1, 1, 0 };
            Assert.Equal("rate3", InsetStoneCalCulate.GetBaseSuccess(sword)); // the fourth hole: 30 %
            Hero.MyHero.VipLevel = 7; // VipConfig: hole rate +10 %
            Assert.Equal("rate4", InsetStoneCalCulate.GetBaseSuccess(sword));

            // The tip panel is placed and run for one frame before the final rate is read.
            Place<HitHoleTipShow>();
            Host.Run(1);
            Assert.Equal("rate4", InsetStoneCalCulate.GetFinalSuccess(sword)); // no rune in the bag
            // With item 440001 in the bag, the final rate becomes certain whatever the base rate
            // is.
            ItemsKit.Give(440001);
            Assert.Equal("rate10", InsetStoneCalCulate.GetFinalSuccess(sword));
        }
    }
}
