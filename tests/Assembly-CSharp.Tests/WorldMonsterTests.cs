/*
 * Checks monster numbers and drops. MonsterAttrCalc's HP, attack, drop exp and level are computed
 * from config and the story difficulty. MonsterSPAttr is looked up by attribute id. A gold drop
 * lands and is then picked up. Expected stats are written as their formula parts so each term can
 * be traced. The story id on Hero.MyHero and the room's member count pick the multipliers, and
 * Dispose resets both because they are static.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Monsters' numbers and what they leave on the ground.
    public class WorldMonsterTests : HostTest
    {
        public override void Dispose()
        {
            Hero.MyHero.CurStoryID = 0;
            MultiplayManager.Instance.MembersInRoom.Clear();
            base.Dispose();
        }

        [Fact]
        public void MonsterStatsGrowWithLevelPlayersAndStoryDifficulty()
        {
            GameConfig config = WorldTablesTests.Config();
            config.StorymodeDB.Init();
            MonsterAttrCalc.Init();
            // Config id 1 exists. The unknown id 999 at the end of this test returns false
            // instead.
            Assert.True(MonsterAttrCalc.GetDataFromConfig(1));

            Hero.MyHero.CurStoryID = 2001; // normal, alone
            // Story 2001 with no one else in the room, at level 10. HP is 200 + (18 + 27) × 10 =
            // 650. Attack is 20 + (20 + 27) × 2 = 114. The level stays 10.
            Assert.Equal(200 + (18 + 3 * 9) * 10, MonsterAttrCalc.GetMonsterMaxHp(10));
            Assert.Equal(20 + (20 + 3 * 9) * 2, MonsterAttrCalc.GetMonsterAttackPower(10));
            Assert.Equal(60, MonsterAttrCalc.GetMonsterDropExp(10));
            Assert.Equal(10, MonsterAttrCalc.AdjustLevelByDiff(10));

            Hero.MyHero.CurStoryID = 2011; // nightmare, three players
            MultiplayManager.Instance.MembersInRoom.AddRange(new[] { new Player(1), new Player(2), new Player(3) });
            // Three members under story 2011 scale the same base values. HP becomes 650 × 270 /
            // 100 = 1755. Attack becomes 114 × 110 / 100 = 125, since integer division drops the
            // .4. The level is raised from 10 to 35.
            Assert.Equal(650 * 270 / 100, MonsterAttrCalc.GetMonsterMaxHp(10));
            Assert.Equal(114 * 110 / 100, MonsterAttrCalc.GetMonsterAttackPower(10));
            Assert.Equal(35, MonsterAttrCalc.AdjustLevelByDiff(10));

            Hero.MyHero.CurStoryID = 2021; // hell, three players
            // Story 2021 with the same three members gives 650 × 290 / 100 = 1885 HP and raises
            // the level to 60.
            Assert.Equal(650 * 290 / 100, MonsterAttrCalc.GetMonsterMaxHp(10));
            Assert.Equal(60, MonsterAttrCalc.AdjustLevelByDiff(10));
            Assert.False(MonsterAttrCalc.GetDataFromConfig(999));
        }

        [Fact]
        public void MonsterSpecialAttributesAnswerWhatTheMonsterIsSetWith()
        {
            MonsterSPAttr attrs = new GameObject("5009").AddComponent<MonsterSPAttr>();
            // Only E_DISABLE_BEHITFLY is set, with the value 3, so any other attribute reads as
            // absent.
            attrs.m_datas = new[] { new SPAttr_DATA { attribute = (int)MonsterSPAttr.EATTR.E_DISABLE_BEHITFLY, value = 3 } };

            int value;
            Assert.True(attrs.IsExistedAttrInt((int)MonsterSPAttr.EATTR.E_DISABLE_BEHITFLY));
            Assert.False(attrs.IsExistedAttrInt((int)MonsterSPAttr.EATTR.E_DISABLE_HATEBYMATE));
            Assert.True(attrs.GetAttrInt((int)MonsterSPAttr.EATTR.E_DISABLE_BEHITFLY, out value));
            Assert.Equal(3, value);
        }

        [Fact]
        public void GoldLandsThenIsPickedUpWhenTheLocalPlayerWalksOverIt()
        {
            Connect();
            Place<AssetHolder>();
            GameObject gold = new GameObject("gold");
            gold.SetActive(false);
            BoxCollider pickArea = gold.AddComponent<BoxCollider>();
            DropItemInfo drop = gold.AddComponent<DropItemInfo>();
            drop.m_ItemID = -1;
            // Drop id 55 is the value the pickup later sends to the room.
            drop.m_nDropID = 55;
            gold.SetActive(true);
            Host.Run(1);
            // While the drop is still jumping, its pick area stays disabled, so nothing can take
            // it in mid-air. It is already listed in s_DropItemSets.
            Assert.True(drop.m_jumping);
            Assert.False(pickArea.enabled);
            Assert.Contains(drop, DropItemInfo.s_DropItemSets);

            Collider player = WorldMapTests.Player();
            // A master PlayerController marks this collider as the local player's.
            player.gameObject.AddComponent<PlayerController>().m_bIsMaster = true;
            Assert.True(RunUntil(() => !drop.m_jumping, 30));
            Assert.True(pickArea.enabled);

            // SendMessage calls OnTriggerEnter the way a physics contact would.
            gold.SendMessage("OnTriggerEnter", player);
            Assert.True(RunUntil(() => LastSent(177) != null));
            // The pickup is sent as op 177, with drop id 55 under key 14 of parameter 11.
            Assert.Equal(55, ((Hashtable)LastSent(177).Parameters[11])[(byte)14]);
        }
    }
}
