/*
 * Tests that the game's config tables load from GameConfig's shared instance and that lookup
 * methods and scripts return the right values from them. Each test first calls Config(), which
 * fills the two tables GameConfig.Init leaves empty, and then reads one table directly or runs a
 * script that reads it. The door test also uses the base class's Connect, RunUntil and LastSent to
 * watch what the script sends. Dispose clears the hero's team after each test.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The world's config tables as GameConfig loads them, and the scripts that read them.
    public class WorldTablesTests : HostTest
    {
        // GameConfig.Init loads most tables; the CsvLoaders it only creates (teleporterconfig, monstername) the
        // game fills through GameConfigLoader's bundles, so here their own Init loads them, once.
        internal static GameConfig Config()
        {
            // GameConfig.Instance is shared by every test, so the empty-count checks let each
            // table load only on the first call.
            GameConfig config = GameConfig.Instance;
            if (config.TeleporterDB.m_list.Count == 0) config.TeleporterDB.Init();
            if (config.MonsterNameDB.AllMonsterSet.Count == 0) config.MonsterNameDB.Init();
            return config;
        }

        public override void Dispose()
        {
            // Clears the hero's current team before the base cleanup, so no test starts with a
            // team left over from an earlier one.
            Hero.MyHero.m_curTeam = null;
            base.Dispose();
        }

        [Fact]
        public void SummonTableGivesTheSummonsModelLevelsAndDrop()
        {
            SummonData summon = Config().SummonDB.GetDataByID(7001);

            Assert.Equal(3005, summon.m_AssetId);
            Assert.Equal(-2, summon.m_levelOffset1);
            Assert.Equal(3, summon.m_levelOffset2);
            Assert.Equal(801, summon.m_DropId);
            Assert.Equal(2, summon.m_MonsterType);
            // An id that is not in the summon table gives null, not a default row.
            Assert.Null(Config().SummonDB.GetDataByID(7999));
        }

        [Fact]
        public void TeleporterRouteLeadsThroughTheMapsBetween()
        {
            TeleporterDatabase db = Config().TeleporterDB;

            // Asks for the list of teleporters that leads from scene 101 to scene 103.
            List<TeleporterBase> road = db.searchRoad(101, 103);

            // The two uids in this order mean the route goes through the map between the two
            // scenes.
            Assert.Equal(new[] { 1, 3 }, road.Select(t => t.uid));
            Assert.Equal("To the Forest Gate", db.FindByID(1).desc);
            Assert.True(db.FindByID(1).isWildDoor);
            Assert.Equal(2, db.GetTeleporterBySceneID(101).Count);
            // If no route reaches the target scene, the result is an empty list, not null.
            Assert.Empty(db.searchRoad(101, 999));
        }

        [Fact]
        public void WildRoomTableFindsTheRoomForAHeroLevel()
        {
            WildRoomConfiger rooms = Config().mWildRoomConfiger;

            // Level 20 still falls in the first room and level 21 in the next, so each room's
            // upper bound is inclusive.
            Assert.Equal(101, rooms.GetRoomSetByLevel(20).m_MapId);
            Assert.Equal(102, rooms.GetRoomSetByLevel(21).m_MapId);
            // A level above every room's range finds no room.
            Assert.Null(rooms.GetRoomSetByLevel(99));
            Assert.Equal(40, rooms.GetRoomSet(102).m_MaxLvl);
        }

        [Fact]
        public void WildRoomDoorAsksToEnterTheRoomOfTheHerosLevel()
        {
            Config();
            Connect();
            GameObject door = new GameObject("WildDoor");
            door.AddComponent<WildRoomDoor>();
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<RoleData>().IsMaster = true;

            // SendMessage calls the door's OnTriggerEnter with the player's CharacterController,
            // as a physics trigger would.
            door.SendMessage("OnTriggerEnter", player.AddComponent<CharacterController>());

            // RunUntil keeps running until an operation with code 179 has been sent, so the
            // assertion does not depend on timing.
            Assert.True(RunUntil(() => LastSent(179) != null));
            Assert.Equal(101, LastSent(179).Parameters[1]); // level 1: the 1-20 room
        }

        [Fact]
        public void WeaponTakesItsHitAndBulletEffectsFromTheWeaponEffectTable()
        {
            Config();
            Place<AssetHolder>(); // the effect bundle itself is art this repository lacks
            WeaponInf weapon = Place<WeaponInf>();

            // Effect config id 1 sets the hit effect, the bullet and the effect info together.
            weapon.SetEffectConfigId(1);

            Assert.Equal(45, weapon.m_ShoujiEffectID);
            Assert.Equal(12, weapon.m_BulletId);
            Assert.Equal(new[] { "Fire Blade", "Flame Edge" }, weapon.m_EffectInfo.m_Names);
            Assert.Equal("wpe_fire", weapon.m_EffectInfo.m_BundleEffect);
        }

        [Fact]
        public void LocalEffectTableAnswersWhichEffectsAreLocal()
        {
            EffectDatabase effects = Config().EffectDB;

            Assert.True(effects.FindLocalEffect(414));
            Assert.True(effects.FindLocalEffect(423));
            // An id missing from the local effect list gives false.
            Assert.False(effects.FindLocalEffect(500));
        }

        [Fact]
        public void MonsterNameTableGivesNameSoundAndBossText()
        {
            MonsterNameDatabase names = Config().MonsterNameDB;

            Assert.Equal("Flame Lord", names.GetMonsterNameByID(5009));
            Assert.Equal(12, names.GetDeadSoundByID(5009));
            Assert.Equal("Boss of the burning hall", names.GetBossDesc(5009));
            // An unknown monster id gives the text "UNKNOWN" rather than null.
            Assert.Equal("UNKNOWN", names.GetMonsterNameByID(4242));
        }

        [Fact]
        public void NewEquipmentGetsItsAffixesFromTheAffixTables()
        {
            Config();

            // the iron sword (quality 1, random affixes): one or two of those for weapons of its level
            InvGameItem sword = InvGameItem.createNewItem(1001, 5);
            // The affixes are drawn at random, so the checks cover the allowed count, keys and
            // value ranges, not exact values.
            Assert.InRange(sword.m_EquipProperty.Count, 1, 2);
            Assert.All(sword.m_EquipProperty.Keys, k => Assert.Contains(k, new[] { 3, 5 }));
            if (sword.m_EquipProperty.ContainsKey(3)) Assert.InRange(sword.m_EquipProperty[3], 5, 9);
            if (sword.m_EquipProperty.ContainsKey(5)) Assert.InRange(sword.m_EquipProperty[5], 5, 14); // ×level

            // fixed affixes by item id, and affixes drawn from a given list
            Assert.Equal(new Dictionary<int, int> { { 3, 25 }, { 5, 10 } }, DropRuleManager.GetEquipPropertyStatic(1003));
            // Drawing from item 1004's list at level 5 gives both keys 3 and 5.
            Dictionary<int, int> drawn = DropRuleManager.CreateDynamicProperty(1004, 5);
            Assert.Equal(new[] { 3, 5 }, drawn.Keys.OrderBy(k => k));
            // With the third argument true, key 3 holds DropRuleManager.INVALID_VALUE instead of a
            // drawn number.
            Assert.Equal(DropRuleManager.INVALID_VALUE, DropRuleManager.CreateDynamicProperty(1004, 5, true)[3]);
        }
    }
}
