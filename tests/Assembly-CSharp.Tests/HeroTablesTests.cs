/*
 * Checks the hero's config tables after loading, and the formulas and small data holders that read
 * them. LoadConfig is also called by the other test classes: it runs GameConfig.Init, then
 * initializes the exp and CSP databases explicitly. The table tests look rows up by id, check
 * known values, and check the null or zero returned for ids or levels outside a table. The
 * attribute tests trace warrior class 1 at level 10 through HeroAttrData, while the water-rule and
 * shortcut tests read no table.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The hero's config tables as GameConfigLoader loads them, and the formulas that read them.
    public class HeroTablesTests : HostTest
    {
        // GameConfig.Init, then every CsvLoader's table as GameConfigLoader.LoadResConfig hands them on.
        internal static void LoadConfig()
        {
            // The exp and CSP databases are not covered by Init alone here, so each is initialized
            // by its own call afterwards.
            GameConfig.Instance.Init();
            GameConfig.Instance.m_ExpDB.Init();
            GameConfig.Instance.CSPDB.Init();
        }

        public HeroTablesTests()
        {
            LoadConfig();
        }

        public override void Dispose()
        {
            // The dodge test writes into Hero.MyHero's equipment values, so the singleton is
            // dropped to keep the next test from inheriting them.
            Hero.mInstance = null;
            base.Dispose();
        }

        [Fact]
        public void ExpTableGivesTheExpOfEachLevelAndZeroOutOfRange()
        {
            HeroExpDatabase db = GameConfig.Instance.m_ExpDB;
            Assert.Equal(100, db.GetUpExpByLevel(1));
            Assert.Equal(2500, db.GetUpExpByLevel(5));
            // Level 71 lies past the table's last level and 0 lies before its first. Both return 0
            // rather than throwing.
            Assert.Equal(0, db.GetUpExpByLevel(71));
            Assert.Equal(0, db.GetUpExpByLevel(0));
        }

        [Fact]
        public void TalentTableSplitsPreconditionsAndKnowsSoulSkills()
        {
            TalentBase soulSlash = GameConfig.Instance.TalentDB.FindTalentByID(100201);
            // Preconditions is parsed into an int array. A talent with none gives null, not an
            // empty array, as the check on 100101 below shows.
            Assert.Equal(new[] { 100101 }, soulSlash.Preconditions);
            Assert.Equal(1, soulSlash.RoleLimit);
            Assert.True(soulSlash.IsSkillSlot());
            Assert.True(soulSlash.IsSoulSkill());
            Assert.Equal(560101, soulSlash.SoulBookID);
            Assert.Null(GameConfig.Instance.TalentDB.FindTalentByID(100101).Preconditions);
            Assert.False(GameConfig.Instance.TalentDB.FindTalentByID(100101).IsSoulSkill());
        }

        [Fact]
        public void BuffTableGivesTheTimeInSeconds()
        {
            BuffData buff = GameConfig.Instance.BuffDB.GetDataByID(4);
            Assert.Equal("Soul Shield", buff.m_Name);
            Assert.Equal(5f, buff.m_Time);
            Assert.Equal(28, buff.m_Type0);
            Assert.Equal(500, buff.m_Value0);
            Assert.Equal("buff_shield", buff.mstrIcon);
            // An unknown buff id returns null.
            Assert.Null(GameConfig.Instance.BuffDB.GetDataByID(99));
        }

        [Fact]
        public void CspTableGivesTheThreeCostsOfARecoveryCount()
        {
            CSPBase row = GameConfig.Instance.CSPDB.FindByRecoverTime(2);
            // Each row holds three costs, one per recovery level, and GameUICSP's recovery test
            // reads this same row.
            Assert.Equal(new[] { 30, 60, 150 }, row.levelcost);
            // Forty recoveries is beyond the table, so the lookup returns null.
            Assert.Null(GameConfig.Instance.CSPDB.FindByRecoverTime(40));
        }

        [Fact]
        public void RoleAttrTableGivesTheRowOfAClassAndSkipsTheHeader()
        {
            // The caller sizes the buffer with Role_Num_Index, and GetAttrGroupData fills it
            // through ref. It returns false for an unknown class such as 99.
            int[] row = new int[(int)RoleAttrIndex.Role_Num_Index];
            Assert.True(RoleAttrDatabase.Instance.GetAttrGroupData(2, ref row));
            Assert.Equal(22, row[(int)RoleAttrIndex.Role_INT]);
            Assert.Equal(150, row[(int)RoleAttrIndex.Role_BaseHp]);
            Assert.Equal(100, row[(int)RoleAttrIndex.Role_Soul]);
            Assert.False(RoleAttrDatabase.Instance.GetAttrGroupData(99, ref row));
        }

        [Fact]
        public void SkillTableReadsRangeCooldownAndBuff()
        {
            SkillData slash = GameConfig.Instance.SkillDB.GetSkillByID(1001);
            Assert.Equal("Slash", slash.m_Name);
            Assert.Equal(1, slash.m_DmgRangeType);
            Assert.Equal(0.5f, slash.m_FanCos);
            Assert.Equal(2000, slash.m_ColdDown);
            SkillData warCry = GameConfig.Instance.SkillDB.GetSkillByID(1003);
            Assert.Equal(3, warCry.m_TargetType);
            Assert.Equal(1, warCry.m_BuffId);
            // An id that is not in the skill table gives null.
            Assert.Null(GameConfig.Instance.SkillDB.GetSkillByID(7));
        }

        [Fact]
        public void KiteSkillTableUnescapesNewLines()
        {
            KiteSkillData guard = KiteSkillConfig.GetSkillDataByID(9002);
            Assert.Equal("Kite Guard", guard.m_SkillName);
            // The stored explanation holds an escaped \n, which the loader turns into a real
            // newline.
            Assert.Equal("The kite protects its master.\nAbsorbs damage for 5 s.", guard.m_SkillExplain);
            Assert.Null(KiteSkillConfig.GetSkillDataByID(1));
        }

        // Warrior (class 1) at level 10: STR 20+3×10, VIT 18+3×10, AGI 10+2×10.
        [Fact]
        public void AttributeFormulasFollowTheClassRowAndLevel()
        {
            // InitHeroAttrData(1) loads the warrior row and returns true, and the level is set
            // afterwards for the getters to use.
            HeroAttrData data = new HeroAttrData();
            Assert.True(data.InitHeroAttrData(1));
            data.HeroLevel = 10;

            Assert.Equal(50, data.GetHeroSTR());
            Assert.Equal(200 + 48 * 10, data.GetHeroBaseHp());
            Assert.Equal(20 + 50 * 2, data.GetHeroAttackPower());
            Assert.Equal(10 + 50 * 2, data.GetHeroDefPower());
            // dodge 50 + 30×2 = 110 → 110 × 5 %
            Assert.Equal(5, data.GetHeroDodgeRate());
        }

        [Fact]
        public void DodgeRateFallsBandByBand()
        {
            HeroAttrData data = new HeroAttrData();
            data.InitHeroAttrData(1);
            // The value goes into the singleton's equipment array before the level is set. 20000
            // counts as 2000 dodge, a tenth, which gives 2110 with the class's own 110.
            Hero.MyHero.HeroEquipValue[(int)EQUIP_PROPERTY.EQUIP_PROPERTY_DODGE] = 20000; // +2000 dodge from equipment
            data.HeroLevel = 10;
            // 2110: 200×5 % + 800×2 % + 1000×1 % + 110×0.5 % = 10 + 16 + 10 + 0.55
            Assert.Equal(36, data.GetHeroDodgeRate());
        }

        [Fact]
        public void WaterRuleAddsATenthBelowOneHundredThousandElseAPercentage()
        {
            // Below 100000 the second argument adds a tenth: 50 adds 5 to 100. From 100000 up it
            // is a percentage in units of 100000: 1000000 is 10 %, so 100 becomes 110. ShowDigital
            // gives those same increments, and WaterRuleAdd(10, 50) is 10 + 5.
            Assert.Equal(105, Hero.WaterRule(100, 50));
            Assert.Equal(110, Hero.WaterRule(100, 1000000)); // 10 %
            Assert.Equal(5, Hero.WaterRuleShowDigital(50));
            Assert.Equal(10, Hero.WaterRuleShowDigital(1000000));
            Assert.Equal(15, Hero.WaterRuleAdd(10, 50));
        }

        [Fact]
        public void ShortcutDataKeepsSixSkillsThenTwoItems()
        {
            HeroShortCut shortCut = new HeroShortCut();
            // Item slot 1 lands at index 7 of shortCutSet because six skill slots (0–5) come
            // first, then the two item slots (6–7).
            shortCut.SetShortCutValue(false, 1, 510001);
            // An item shortcut doesn't count as a skill.
            Assert.False(shortCut.HasShortCutSkill());
            Assert.Equal(510001, shortCut.shortCutSet[7]);
            shortCut.SetShortCutValue(true, 5, 1001);
            Assert.True(shortCut.HasShortCutSkill());
            // Any change sets m_bChanged, which the hero's save check reads.
            Assert.True(shortCut.m_bChanged);
            // Clearing skill slot 5 leaves item slot 1 untouched.
            shortCut.CleanShortCut(true, 5);
            Assert.False(shortCut.HasShortCutSkill());
            Assert.Equal(510001, shortCut.GetShortCutValue(false, 1));
        }
    }
}
