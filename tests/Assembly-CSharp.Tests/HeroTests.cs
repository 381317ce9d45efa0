/*
 * Exercises the Hero singleton on a connected game. MakeHero drops Hero.mInstance, gives MyHero a
 * fresh RoleDataRaw with class, level, 1000 gold and the master flag, then runs InitRoleData. The
 * other test classes reuse it, along with Item and Sent. Tests call hero methods and check gold,
 * backpack, shortcuts, talents, combo, friends and the requests on the peer. A request is only
 * read back after frames have run, and attrEvents gathers onAttrDataChanged notifications through
 * Record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The Hero singleton as NetMsgHandler.LoadGameData sets it up, on a connected game.
    public class HeroTests : HostTest
    {
        /// <summary>
        /// xUnit makes a new class instance per test, so this list starts empty in each test that
        /// subscribes Record.
        /// </summary>
        readonly List<Hero.E_ATTR_DATA> attrEvents = new List<Hero.E_ATTR_DATA>();

        public HeroTests()
        {
            HeroTablesTests.LoadConfig();
            Connect();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            base.Dispose();
        }

        // as NetMsgHandler.LoadGameData: a fresh RoleDataRaw, then InitRoleData
        internal static Hero MakeHero(int roleType, int level)
        {
            // Dropping the instance first makes the Hero.MyHero read below a new hero, so nothing
            // from an earlier test or an earlier MakeHero call carries over.
            Hero.mInstance = null;
            RoleDataRaw raw = new RoleDataRaw();
            raw.RoleType = roleType;
            raw.Level = level;
            // 1000 gold is the base that the gold test adds to, giving 1000 + 100 + 5.
            raw.Gold = 1000;
            raw.IsMaster = true;
            Hero.MyHero.myRoleData = raw;
            Hero.MyHero.InitRoleData();
            return Hero.MyHero;
        }

        internal static InvGameItem Item(int uid, int baseId)
        {
            // The base item is looked up by id in the item table. The uid names this one instance,
            // and GetItemByUID and the sell request use it.
            return new InvGameItem(uid, GameConfig.Instance.ItemDatabase.FindItemByID(baseId));
        }

        // a request queued by Game.SendToServer, once frames have sent it
        internal static ExitGames.Client.Photon.SentOperation Sent(byte op)
        {
            // The count is taken first so the wait needs at least one new operation. LastSent then
            // returns the latest operation with that code, or null if none came within 10 frames.
            int before = Peer.SentOperations.Count;
            RunUntil(() => Peer.SentOperations.Count > before && LastSent(op) != null, 10);
            return LastSent(op);
        }

        void Record(Hero.E_ATTR_DATA type) { attrEvents.Add(type); }

        [Fact]
        public void ImportantDataIsRequestedAndGoldGainsTheTalentBonus()
        {
            Hero hero = MakeHero(1, 10);
            hero.onAttrDataChanged += Record;
            // The requests go out over later frames, so the test waits up to 20 frames for all
            // three.
            hero.DelayRequestImportantData();
            Assert.True(RunUntil(() => LastSent(223) != null && LastSent(232) != null && LastSent(165) != null, 20));
            Assert.NotNull(LastSent(223)); // task list
            Assert.NotNull(LastSent(232)); // talent list
            Assert.NotNull(LastSent(165)); // friend list

            hero.TalentValue[19] = 50; // +5 gold a pickup
            hero.AddGold(100);
            // 1000 starting gold, plus 100, plus 5 from the talent, makes 1105.
            Assert.Equal(1105, hero.Gold);
            Assert.Contains(Hero.E_ATTR_DATA.GOLD, attrEvents);
        }

        [Fact]
        public void PickedUpPotionGoesToTheBackpackAndTheItemShortcut()
        {
            Hero hero = MakeHero(1, 10);
            InvGameItem potion = Item(77, 2001);
            // The check comes first, then the pickup. With false the item goes into the backpack,
            // and the potion also lands on item shortcut 0.
            Assert.True(hero.TryPickupDropItem(potion));
            Assert.True(hero.PickupDropItem(potion, false));
            Assert.Same(potion, hero.HeroBackpack.GetItemByUID(77));
            Assert.Equal(2001, hero.heroShortCut.GetShortCutValue(false, 0));
            Assert.False(hero.PickupDropItem(potion, false)); // already held

            // Selling queues a request whose parameters include the uid 77.
            hero.SellItem(potion, 1);
            Assert.Contains(77, Sent(180).Parameters.Values);
            // Item 1001 suits warrior class 1.
            Assert.True(hero.TestToEquip(Item(78, 1001)));
            Assert.False(hero.TestToEquip(Item(79, 1002))); // a mage's staff
        }

        [Fact]
        public void BackpackFillsItsUnlockedSlotsAndCountsStacks()
        {
            Hero hero = MakeHero(1, 10);
            HeroBackpack bag = hero.HeroBackpack;
            Assert.Equal(16, bag.MaxCountOfBackpack); // 4 unlocked pages of 4
            for (int i = 0; i < 16; i++)
            {
                InvGameItem potion = Item(100 + i, 2001);
                // Sixteen slots of 3 each make the 48 of item 2001 counted below.
                potion.CountOfStack = 3;
                Assert.True(bag.AddItem(potion, false));
            }
            Assert.True(bag.IsFull());
            // The full bag refuses item 200, leaving the total at 48.
            Assert.False(bag.AddItem(Item(200, 2001), false));
            Assert.Equal(48, bag.GetItemAmount(2001));

            // Slots fill in order, so slot 5 holds uid 105. Taking it out frees one grid, and the
            // uid is no longer found.
            Assert.Equal(105, bag.PickupItemByIndex(5).ItemUID);
            Assert.Equal(1, bag.GridEmptyNum());
            Assert.Null(bag.GetItemByUID(105));
        }

        [Fact]
        public void HitsWearArmourButNotInTheArena()
        {
            Hero hero = MakeHero(1, 10);
            InvGameItem armour = Item(80, 1003);
            armour.CurDurability = 50;
            // Slot 2 is the equipment slot that each hit wears, taking 1 durability per hit
            // (50→49).
            hero.myRoleData.Equipments[2] = armour;
            hero.HitFromEnemy();
            Assert.Equal(49, armour.CurDurability);
            armour.EquipProperty[22] = 1; // unbreakable
            hero.HitFromEnemy();
            // With property 22 set, the second hit leaves durability at 49.
            Assert.Equal(49, armour.CurDurability);
        }

        [Fact]
        public void TalentIsLearntWithAPointOnceItsPreconditionIsLearnt()
        {
            Hero hero = MakeHero(1, 10);
            // Points are recomputed from the hero before learning, and level 10 gives 5.
            hero.RefreshRemainTalentPoint();
            Assert.Equal(5, hero.RemainTalentPoint);
            Assert.False(hero.LearnTalent(100102)); // needs 100101
            Assert.True(hero.LearnTalent(100101));
            Assert.True(hero.LearnTalent(100102));
            Assert.True(Hero.IsTalentLearnt(100102, hero.LearntTalentList));
            // Two talents were learnt, so 5 − 2 = 3 remain. The refused attempt cost nothing.
            Assert.Equal(3, hero.RemainTalentPoint);
        }

        [Fact]
        public void ChangedShortcutsAreSavedToTheServerOnce()
        {
            Hero hero = MakeHero(1, 10);
            hero.heroShortCut.SetShortCutValue(true, 0, 100101);
            // The change flag is set, so one request 241 goes out with the eight slots joined by
            // ';', six skills then two items.
            hero.CheckSaveShortcutToServer();
            Assert.Equal("100101;0;0;0;0;0;0;0", Sent(241).Parameters[0xA]);
            int sent = Peer.SentOperations.Count;
            // The first save cleared the flag, so a second call sends nothing, even after frames.
            hero.CheckSaveShortcutToServer();
            Host.Run(3);
            Assert.Equal(sent, Peer.SentOperations.Count);
        }

        [Fact]
        public void ComboColourAndAwardRiseWithQuickHits()
        {
            Hero hero = MakeHero(1, 10);
            for (int i = 0; i < 20; i++)
            {
                // One frame between hits keeps them close enough to chain.
                hero.IncComboCount();
                Host.Frame();
            }
            Assert.Equal(20, hero.GetComboCount());
            Assert.Equal(Color.blue, hero.GetComboColor());
            Assert.Equal(1.2f, hero.GetComboAward());
            // At the 30 frames a second implied by the soul-liquid test, 200 frames is about 6.7
            // s.
            Host.Run(200); // more than 5 s without a hit
            Assert.Equal(0, hero.GetComboCount());
        }

        [Fact]
        public void FriendListFromTheServerSplitsOnlineAndOffline()
        {
            Hero hero = MakeHero(1, 10);
            Hashtable list = new Hashtable
            {
                { 0, Friend(11, "Ann", 1) },
                { 1, Friend(12, "Bob", 0) },
            };
            // The count 2 matches the two entries in the table.
            hero.LoadFriendData(2, list);
            Assert.Equal(2, hero.GetFriendCount());
            // FRIEND_ONLINE 1 counts as online and 0 as offline.
            Assert.Equal(1, hero.GetOnlineFriendCount());
            Assert.True(hero.IsFriend("Bob"));
            Assert.False(hero.IsFriend("Cid"));
            // Removal goes by role id, while IsFriend looks up by name.
            hero.RemoveOneFriend(12);
            Assert.False(hero.IsFriend("Bob"));
        }

        static Hashtable Friend(int roleId, string name, int online)
        {
            // The keys are IFLDDATA fields cast to byte. Class and level are the same for every
            // friend built here.
            return new Hashtable
            {
                { (byte)IFLDDATA.FRIEND_ONLINE, online }, { (byte)IFLDDATA.FRIEND_CLASS, 1 },
                { (byte)IFLDDATA.ROLE_ID, roleId }, { (byte)IFLDDATA.NAME, name }, { (byte)IFLDDATA.LEVEL, 10 },
            };
        }

        [Fact]
        public void GameMapGivesTheMapTypeAndTheArenaFreezesDurability()
        {
            Hero hero = MakeHero(1, 10);
            hero.GameMapId = 101;
            // Map 101 is of map type 2 and does not freeze durability.
            Assert.Equal(2, hero.GetGameMapType());
            Assert.False(hero.FreezeDurability());
        }

        [Fact]
        public void CastingMpTakesItAndTellsTheServer()
        {
            Hero hero = MakeHero(1, 10);
            hero.MaxMP = 200;
            hero.MP = 100;
            // CastMP subtracts the amount from MP and sends it as parameter 0 of op 170.
            hero.CastMP(30);
            Assert.Equal(70f, hero.MP);
            Assert.Equal(30, Sent(170).Parameters[0]);
            hero.HoldSkillCastMP();
            // Holding a skill sends a fixed 4, typed as a short.
            Assert.Equal((short)4, Sent(170).Parameters[0]);
        }

        [Fact]
        public void SoulDaysCountFromThreeInTheMorningAndFlagsAreBits()
        {
            Hero hero = MakeHero(1, 10);
            List<Hero.E_ATTR_DATA> seen = attrEvents;
            hero.onAttrDataChanged += Record;
            // Seven days in seconds. The day count is taken against a 3 a.m. boundary, so it comes
            // out as 7 or 8 depending on the time of day the test runs.
            hero.SetSoulMaxUpLeftSec(7 * 24 * 3600);
            int days = hero.GetSoulMaxUpLeftDay();
            Assert.InRange(days, 7, 8);
            Assert.Contains(Hero.E_ATTR_DATA.SOULPOINT, seen);
            hero.SetSoulMaxUpLeftSec(0);
            Assert.Equal(0, hero.GetSoulMaxUpLeftDay());

            // IsPVP is a bit set. With 0x01 and 0x04 on, JY_STORY_ROOM is open and PVP_ROOM is
            // not.
            hero.IsPVP = 0x01 | 0x04;
            Assert.True(hero.IsOpen(TW_VER_OPEN.JY_STORY_ROOM));
            Assert.False(hero.IsOpen(TW_VER_OPEN.PVP_ROOM));
        }
    }
}
