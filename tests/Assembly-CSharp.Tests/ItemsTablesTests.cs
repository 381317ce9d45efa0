/*
 * Reads the forge's config tables through the static lookups the game uses. The tests check row
 * values, what a missing key returns (null or 0) and values derived from table rows. The later
 * tests drive ActionManager's potion cooldown and VIP reduction, and Hero.SortBackpack. The hero
 * is built once per test; cooldowns and the item kit are reset on dispose, since both outlive the
 * test instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The forge's config tables as GameConfig loads them, read through the lookups the game uses.
    public class ItemsTablesTests : HostTest
    {
        public ItemsTablesTests()
        {
            ItemsKit.MakeHero();
        }

        public override void Dispose()
        {
            // Cooldowns and the item kit are cleared before base.Dispose so no cooldown or stocked
            // item carries over.
            ActionManager.Instance.CleanCD();
            ItemsKit.Reset();
            base.Dispose();
        }

        [Fact]
        public void AdvanceTableMapsTheItemToItsAdvancedForm()
        {
            GameConfig config = GameConfig.Instance;
            Assert.Equal(1002, upgradeItemConfig.m_AdvanceItemList[1001].m_ItemTwoUID);
            // Only the target of an advance row counts as advanced, not its source.
            Assert.True(upgradeItemConfig.IsAdvancedItem(1002));
            Assert.False(upgradeItemConfig.IsAdvancedItem(1001));
        }

        [Fact]
        public void SoulPropertyTableGivesTheRowByUid()
        {
            GameConfig config = GameConfig.Instance;
            ESoulData soul = EquipSoulDataManager.GetSoulDataValue(3);
            Assert.Equal(7, soul.nProType);
            Assert.Equal(20, soul.nMaxLevel);
            Assert.Equal(10, soul.nValue);
            // An unknown uid gives null rather than throwing.
            Assert.Null(EquipSoulDataManager.GetSoulDataValue(99));
        }

        [Fact]
        public void SuitTableGivesThePropertiesOfTheWornPieceCount()
        {
            GameConfig config = GameConfig.Instance;
            Assert.Equal(1, SuitManager.GetEquipSuit(1004));
            // 0 means the item belongs to no suit.
            Assert.Equal(0, SuitManager.GetEquipSuit(1002));
            Assert.Equal(3, SuitManager.GetSuitEquipCount(1));
            Assert.Equal("Iron Set", SuitManager.GetSuitName(1));
            // Bonuses add up with the pieces worn: 1 piece none, 2 pieces one property, 3 pieces
            // both.
            Assert.Equal(new Dictionary<int, int> { { 1, 10 } }, SuitManager.GetSuitProperty(1, 2));
            Assert.Equal(new Dictionary<int, int> { { 1, 10 }, { 2, 10 } }, SuitManager.GetSuitProperty(1, 3));
            Assert.Empty(SuitManager.GetSuitProperty(1, 1));
        }

        [Fact]
        public void GemCombineTableGivesTheGemAndTheTypesMaximum()
        {
            GameConfig config = GameConfig.Instance;
            StoneCombineUID gem = StoneCombine.GetGemData(2002);
            Assert.Equal(7, gem.type);
            Assert.Equal(1000, gem.Coins);
            // The stored value is WaterRuleShowDigital(100), not the raw 100.
            Assert.Equal(Hero.WaterRuleShowDigital(100), gem.values);
            // The type's maximum equals this gem's value; an unknown type gives 0.
            Assert.Equal(gem.values, StoneCombine.GetGemMaxValue(7));
            Assert.Equal(0, StoneCombine.GetGemMaxValue(42));
            Assert.Null(StoneCombine.GetGemData(2001));
        }

        [Fact]
        public void OreToGemTableGroupsTheGoodsByOre()
        {
            OreToGemConfiger formula = GameConfig.Instance.OreToGemFormula;
            Assert.Equal(2001, formula.GetFirstGoldID());
            Assert.Equal(new List<int> { 1 }, formula.GetItemListsByGoldID(2001));
            Assert.Equal(2002, formula.GetDataByGoodsID(1).m_GoodsItemID);
            Assert.Equal("Enhance Stone", formula.GetDataByGoodsID(1).m_GoodsName);
            // An id that has no goods listed returns null.
            Assert.Null(formula.GetItemListsByGoldID(2002));
        }

        [Fact]
        public void EquipChipTableGivesTheNextLevelAndQuality()
        {
            GameConfig config = GameConfig.Instance;
            equipchipID chip = EquipChipConfig.GetGemData(2002);
            Assert.Equal(1004, chip.NextLevel);
            Assert.Equal(5, chip.LevelUpNum);
            Assert.Equal(10, chip.QualityUpNum);
            Assert.Null(EquipChipConfig.GetGemData(1001));
        }

        [Fact]
        public void BlacksmithTableSplitsTheNeededItems()
        {
            BlacksmithBase rule = GameConfig.Instance.BlacksmithDB.FindRuleByID(2);
            Assert.Equal(10, rule.level);
            // needItem and needCount are parallel arrays: 2 of 2002 and 1 of 2001.
            Assert.Equal(new[] { 2002, 2001 }, rule.needItem);
            Assert.Equal(new[] { 2, 1 }, rule.needCount);
            Assert.Null(GameConfig.Instance.BlacksmithDB.FindRuleByID(0));
        }

        [Fact]
        public void EnhanceSuccessTableGivesTheRatesOfTheNextLevel()
        {
            GameConfig config = GameConfig.Instance;
            Assert.Equal(80, EnhancePercent.GetEnhancePercent(3).m_SuccessPercent);
            Assert.Equal(10, EnhancePercent.GetEnhancePercent(3).m_DownPercent);
            Assert.Equal(2, EnhancePercent.GetHpSuck(4));
            Assert.Equal(1, EnhancePercent.GetPVPDef(3));
            // Level 0 has no row; an unknown level's HP-suck value is 0.
            Assert.Null(EnhancePercent.GetEnhancePercent(0));
            Assert.Equal(0, EnhancePercent.GetHpSuck(99));
        }

        [Fact]
        public void EnhanceMaterialTablesAreKeptByRow()
        {
            GameConfig config = GameConfig.Instance;
            // Both tables are lists indexed by row; row 1 of the level table is level 10.
            Assert.Equal(10, EnhanceConfig_L.m_Enhance_L[1].m_LV);
            Assert.Equal(2, EnhanceConfig_L.m_Enhance_L[1].m_NeedAmount2);
            Assert.Equal(440001, EnhanceConfig_L.m_Enhance_L[0].m_material2);
            Assert.Equal(2, EnhanceConfig_Q.m_Enhance_Q[1].m_Quality);
            Assert.Equal(2002, EnhanceConfig_Q.m_Enhance_Q[1].m_material1);
        }

        [Fact]
        public void GodBlessTableHoldsOneRowALevel()
        {
            GameConfig config = GameConfig.Instance;
            Assert.Equal(1, GodBlessConfig.m_GodBlessList[1, (int)GodBlessEnum.Level]);
            Assert.Equal(2, GodBlessConfig.m_GodBlessList[1, (int)GodBlessEnum.Amount1]);
            // The grid is also read by raw column index, here column 35 of row 3.
            Assert.Equal(20, GodBlessConfig.m_GodBlessList[3, 35]);
        }

        [Fact]
        public void PotionActionStartsTheSharedCooldownUntilItRunsOut()
        {
            Hero.MyHero.heroObj = new GameObject("Hero");
            ActionManager.Instance.CleanCD();

            Assert.True(ActionManager.Instance.PlayAction(1));
            // The shared cooldown blocks action 2 for the full 5000 ms.
            Assert.False(ActionManager.Instance.IsCDFinishedByActID(2)); // both potions share cooldown 1
            Assert.Equal(5000, ActionManager.Instance.GetCDLeftMSByActID(2));

            // 151 host steps is just past 5000 ms at the step rate that makes 140 steps 4.67 s;
            // UpdateCD must run before the finish shows.
            Host.Run(151);
            ActionManager.Instance.UpdateCD();
            Assert.True(ActionManager.Instance.IsCDFinishedByActID(1));
            Assert.Equal(0, ActionManager.Instance.GetCDLeftMSByActID(1));
            Assert.False(ActionManager.Instance.PlayAction(new ActionBase { ActionType = 14 }));
        }

        [Fact]
        public void VipShortensThePotionCooldown()
        {
            Hero.MyHero.heroObj = new GameObject("Hero");
            Hero.MyHero.VipLevel = 3; // VipConfig: potion cooldown -10 %
            ActionManager.Instance.CleanCD();

            Assert.True(ActionManager.Instance.PlayAction(2));

            // 5000 ms − 10 % = 4500 ms.
            Assert.Equal(4500, ActionManager.Instance.GetCDLeftMSByActID(1));
            // 4.67 s is past 4.5 s but short of 5 s, so finishing here proves the VIP cut applied.
            Host.Run(140); // 4.67 s
            ActionManager.Instance.UpdateCD();
            Assert.True(ActionManager.Instance.IsCDFinishedByActID(1));
        }

        [Fact]
        public void BagSortPutsWeaponsThenArmourThenOtherItemsByType()
        {
            // Registers 450001 as ore so the sort files it with the other items.
            ItemsKit.Stock(450001, (int)EItemType.EIT_ORE, "Iron Ore");
            InvGameItem ore = ItemsKit.Give(450001);
            InvGameItem potion = ItemsKit.Give(2001);
            InvGameItem helm = ItemsKit.Give(1004);
            InvGameItem sword = ItemsKit.Give(1001);

            Hero.MyHero.SortBackpack();

            HeroBackpack bag = Hero.MyHero.HeroBackpack;
            // The items were given in the reverse of the expected order, so this order comes from
            // the sort, not from arrival.
            Assert.Equal(new[] { sword, helm, potion, ore }, new[] { bag.GetItemByIndex(0), bag.GetItemByIndex(1), bag.GetItemByIndex(2), bag.GetItemByIndex(3) });
            Assert.Equal((int)EItemSort.EIS_OTHER, ore.GetItemSort());
            // Ore sorts as other and sells at auction as other; the potion sells as a drug.
            Assert.Equal((int)EItemType.EIT_AUCTION_OTHER, ore.GetAuctionItemType());
            Assert.Equal((int)EItemType.EIT_DRUG, potion.GetAuctionItemType());
        }
    }
}
