/*
 * Checks rows that GameConfig loads into the gift tab, active task, gift bag, gacha and gift key
 * tables. The constructor calls Init, and xUnit builds a new instance for each test, so every test
 * reads freshly loaded tables. Dispose drops the hero afterwards.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The reward tables as GameConfig loads them from src/Resources/GC.
    public class RewardsTableTests : HostTest
    {
        public RewardsTableTests()
        {
            GameConfig.Instance.Init();
        }

        public override void Dispose()
        {
            base.Dispose();
            Hero.mInstance = null;
        }

        [Fact]
        public void GiftTabTableHoldsItsRowsAndTheExtraTabs()
        {
            GameConfig.Instance.giftStringConfig.Init();
            Assert.Equal("Level Gift", GiftStringConfig.m_Datas[3].btnKey);
            Assert.Equal(1, GiftStringConfig.m_Datas[3].uiIndex);
            Assert.False(GiftStringConfig.m_Datas.ContainsKey(-1));

            // With IsCodeAward set to 1, AddExtraGift adds extra tabs at keys -1, -2 and -3, none
            // of which is present after Init alone.
            Hero.MyHero.IsCodeAward = 1;
            GameConfig.Instance.giftStringConfig.AddExtraGift();
            Assert.Equal(GameConfig.GetString("Btn_CumulativeRecharge"), GiftStringConfig.m_Datas[-1].btnKey);
            Assert.Equal(GameConfig.GetString("ExchangeBagButton"), GiftStringConfig.m_Datas[-2].btnKey);
            Assert.Equal(5, GiftStringConfig.m_Datas[-3].uiIndex);

            // a tab lists the active tasks of its type
            Assert.Equal(new[] { 102, 103 }, GiftStringConfig.m_Datas[3].activeTaskInfos.ConvertAll(t => t.taskId).ToArray());
            // Init runs again so the extra tabs leave the static m_Datas, which other tests read.
            GameConfig.Instance.giftStringConfig.Init();
        }

        [Fact]
        public void ActiveTaskTableFindsTasksByIdAndType()
        {
            Activetaskconfig tasks = GameConfig.Instance.Activetaskconfiger;
            ActiveTaskInfo weekend = tasks.FindGoftById(104);
            Assert.Equal(50, weekend.taskGem);
            Assert.Equal(14, weekend.taskType);
            // An unknown id gives null rather than an error; the gift bag and gift key lookups
            // below behave the same way.
            Assert.Null(tasks.FindGoftById(999));
            Assert.Equal(2, tasks.FindGoftByType(3).Count);
            Assert.Contains(14, tasks.getAllTypes());
        }

        [Fact]
        public void GiftBagTableGivesTheRewardsOfABag()
        {
            GiftBase bag = GameConfig.Instance.GiftDB.FindDataByID(5001);
            Assert.Equal(1000, bag.gold);
            Assert.Equal(2001, bag.RewardOne);
            Assert.Equal(5, bag.AmountOne);
            Assert.Equal(2002, bag.RewardTwo);
            Assert.Null(GameConfig.Instance.GiftDB.FindDataByID(1));
        }

        [Fact]
        public void GachaTablesSplitTheirColumnsIntoCopperSilverAndGold()
        {
            // The copper, silver and gold lists each hold different rows of the same table.
            Assert.Equal(1001, GameConfig.Instance.GaqiabigDB.GetCopperList()[0].UID);
            Assert.Equal(1004, GameConfig.Instance.GaqiabigDB.GetSilverList()[0].UID);
            Assert.Equal(2002, GameConfig.Instance.GaqiabigDB.GetGoldList()[0].UID);
            Assert.Equal(270, Gaqia_Price.m_gaqiaprice[1].m_priceTen);
            Assert.Equal("Steel Helm", GameConfig.Instance.LotteryAwardDB.GetSilverList()[0].Name);
            Assert.Equal("2", GameConfig.Instance.LotteryAwardDB.GetGoldList()[0].Quality);
        }

        [Fact]
        public void GiftKeyTableNamesTheStringsOfEachGiftType()
        {
            TaskInfo firstPay = GiftDefine.instance.findKeyById(1);
            Assert.Equal("ui_gift_first_pay_btnkey", firstPay.btnKey);
            Assert.True(firstPay.hidden);
            Assert.Null(GiftDefine.instance.findKeyById(999));
        }
    }
}
