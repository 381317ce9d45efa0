using System.Collections.Generic;
using CSVHelper;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The config tables as GameConfig loads them from Resources/GC, and the loader the login scene adds.
    public class ConfigTests : HostTest
    {
        /// <summary>
        /// The loader's flags are static and outlive the test, so they are reset here; otherwise
        /// the next test would start with a load already finished, failed or part counted.
        /// </summary>
        public override void Dispose()
        {
            GameLoginRoot.ms_finishLoad = false;
            GameConfigLoader.ms_configError = false;
            GameConfigLoader.ms_finishCount = 0;
            base.Dispose();
        }

        [Fact]
        public void LoadingGameResourcesFillsTheBundleOnlyTablesAndGoesOnToTheRoles()
        {
            Host.RegisterScene("Ayala", typeof(NetMsgHandler), typeof(GameUIUpdater), typeof(GameUILogin),
                typeof(GameUIServerSelector), typeof(GameUICharacter), typeof(GameUIMessageBox), typeof(GameLoginRoot));
            Application.LoadLevel("Ayala");
            Host.Run(5);
            // Cleared after the scene's first frames, so the finish checked below comes from the
            // load this test starts.
            GameLoginRoot.ms_finishLoad = false;

            GameLoginRoot.Instance.SetStatus(GameLoginRoot.E_STATUS.E_LOADING_GAME_RES);
            Assert.Equal(GameConfig.GetString("GAME_RES_INIT"), GameLoginRoot.Instance.m_loadLabel.text);
            // The status moves on to character selection only after the whole load ends, so this
            // wait also covers the tables.
            Assert.True(RunUntil(() => GameLoginRoot.Instance.m_curStatus == GameLoginRoot.E_STATUS.E_CHARACTER_SELECTOR));

            Assert.True(GameConfigLoader.IsFinish); // the tables as <ResourcePath>GC/<md5>.assetBundle, the icon atlases blank
            Assert.False(GameConfigLoader.ms_configError);
            Assert.False(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            GameConfig config = GameConfig.Instance; // the tables that only this loader fills
            Assert.NotEmpty(config.UnlockbagBD.DicMap);
            Assert.NotEmpty(config.m_UnlockwarehouseDB.DicMap);
            Assert.NotEmpty(config.m_UnlockroleDB.DicMap);
            Assert.NotEmpty(config.StorymodeDB.StoryModeConfigs);
            Assert.NotEmpty(CSPDatabase.ms_CSPCost);
            Assert.NotEmpty(config.TeleporterDB.m_list);
            Assert.NotEmpty(config.MonsterNameDB.AllMonsterSet);
            Assert.True(config.m_ExpDB.GetUpExpByLevel(2) > 0);
            Assert.NotEmpty(config.SurvivalRewardDB.SurvivalRewardConfigs);
            Assert.NotEqual("UNKNOWN", GameConfig.GetString("GAME_RES_LOAD_ERR")); // the Resources tables stay loaded
        }

        [Fact]
        public void ParseCsvKeepsTheHeaderAndEndsWithAnEmptyRow()
        {
            // Row 0 is the header row and the last row is empty, so code reading data rows has to
            // skip both.
            List<CsvRow> rows = CsvHelper.ParseCSV("unlockbag");

            Assert.Equal("slot", rows[0][0]);
            // The first data row is slot 1 at 1000 gold and 10 diamonds, matching the slot 3
            // prices checked further down.
            Assert.Equal(new[] { "1", "1000", "10" }, rows[1].ToArray());
            Assert.Empty(rows[rows.Count - 1]);
        }

        [Fact]
        public void StringLookupsFormatNamesFacesAndTimes()
        {
            Assert.Equal("UNKNOWN", GameConfig.GetString("NO_SUCH_KEY"));
            Assert.Equal("Ranger", GameConfig.GetRoleClassName(4)); // class bit 1 << 2
            Assert.Equal("Hard", GameConfig.GetDifficultName(2));
            Assert.Equal("Mage_Girl_1", GameConfig.GetFace(2, 1, 0));
            // 3725 seconds is one hour (3600), two minutes (120) and five seconds.
            Assert.Equal("1h2m5s", GameConfig.GetLeftTimeString(3725));
            // Under a minute the time reads as a phrase instead of "0h0m30s".
            Assert.Equal("Ending soon", GameConfig.GetLeftTimeString(30));
            Assert.Equal("Training Ground", GameConfig.GetMapName(401));
        }

        [Fact]
        public void ItemTableFindsItemsDropsMoneyAndIconAtlas()
        {
            ItemDatabase items = GameConfig.Instance.ItemDatabase;

            ItemBase sword = items.FindItemByID(1001);
            Assert.Equal("Iron Sword", sword.name);
            Assert.Equal("A plain iron sword.\nGood for a beginner.", sword.description);
            Assert.Equal(1004, items.ChooseItem(2, 5, 3).uid); // no quality 3 helm: the quality 2 one
            Assert.Null(items.ChooseItem(2, 20, 2));
            // The money item is chosen by amount: 50 gives item 3001 and 500 gives item 3002.
            Assert.Equal(3001, items.GetMoneyItem(50).uid);
            Assert.Equal(3002, items.GetMoneyItem(500).uid);

            UIAtlas atlas = new GameObject("Item_Atlas").AddComponent<UIAtlas>();
            atlas.spriteList.Add(new UIAtlas.Sprite { name = "Item_Sword_01" });
            // The item was fetched before the atlas was saved, yet it still reaches the atlas, so
            // iconAtlas is looked up on read.
            GameConfig.Instance.IconSet.SaveUIAtlas(0, atlas);
            Assert.Same(atlas, sword.iconAtlas);
            // Item 1002's sprite is not in the saved atlas, so it gets no atlas.
            Assert.Null(items.FindItemByID(1002).iconAtlas);
        }

        [Fact]
        public void MapTablesOrderPassesByIndexAndFindGameMaps()
        {
            MapDatabase maps = GameConfig.Instance.MapDB;

            // Passes follow their index, not their id: 401 comes before 201.
            Assert.Equal(new[] { 101, 401, 201 }, maps.PassList.ConvertAll(m => m.uid).ToArray());
            Assert.Equal(201, maps.GetMapIdByPassName("Forest Road"));
            // An unknown pass name gives -1, not an exception.
            Assert.Equal(-1, maps.GetMapIdByPassName("Nowhere"));
            // Index 2 is 201's place in the pass list above.
            Assert.Equal(2, maps.GetIndexByMapId(201));
            GameMapBase story = GameConfig.Instance.GameMapDB.FindByMapID(201);
            Assert.Equal(3, story.MapType);
            Assert.Equal(4, story.MaxPlayer);
            Assert.Null(GameConfig.Instance.GameMapDB.FindByMapID(999));
        }

        [Fact]
        public void SceneTableLinksNeighbourRegions()
        {
            SceneInfoConfig scenes = GameConfig.Instance.SceneInfoConfigs;

            SceneInfo forest = scenes.FindSceneInfo(201);
            Assert.Equal("SC003_B", forest.m_SceneName);
            Assert.Equal(1, forest.m_BornRegion);
            // In map 201, regions 3 and 4 are neighbours and regions 1 and 3 are not; an unknown
            // map is never a neighbour.
            Assert.True(scenes.BArroundA(201, 3, 4));
            Assert.False(scenes.BArroundA(201, 1, 3));
            Assert.False(scenes.BArroundA(999, 1, 2));
        }

        [Fact]
        public void UnlockTableKeepsTheLastUnlocksTaskAndLevel()
        {
            Assert.Equal("skill", UnLockConfig.m_UnlockDataList[3].m_unlockPanelName);
            Assert.Equal("unlock_enhance", UnLockConfig.m_UnlockDataList[4].m_unlockIconName);
            Assert.Equal(110321, UnLockConfig.m_MaxTaskID);
            Assert.Equal(10, UnLockConfig.m_MaxUnlockLvl);
        }

        [Fact]
        public void SlotUnlockTablesGivePricesBySlot()
        {
            GameConfig config = GameConfig.Instance;
            config.UnlockbagBD.Init();
            config.m_UnlockroleDB.Init();

            Assert.Equal(4000, config.UnlockbagBD.DicMap[3].nGold);
            Assert.Equal(40, config.UnlockbagBD.DicMap[3].nVipGold);
            Assert.Equal(200, config.m_UnlockroleDB.DicMap[4].nVipGold);
            Assert.False(config.m_UnlockroleDB.DicMap.ContainsKey(1));
        }

        [Fact]
        public void SensitiveWordsAreStarredOrRefused()
        {
            GameConfig.CreateInstance();

            // Each listed word becomes three stars whatever its length: "damn" and "fool" both
            // have four letters.
            Assert.Equal("you *** ***!", SensitiveWords.filter("you damn fool!"));
            Assert.Equal("hello", SensitiveWords.filter("hello"));
            // With the second argument true, a text holding a listed word is refused as null
            // instead of starred.
            Assert.Null(SensitiveWords.filter("a badword", true));
        }
    }
}
