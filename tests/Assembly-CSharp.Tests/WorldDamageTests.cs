/*
 * Drives the world's damage components and region spawners in a net game, then checks what this
 * client sends to the room. LoopDamage and LoopDamageLaser are added to inactive prefabs, copied
 * through ObjectPool, and given their shooter and side on the copy. Hits are read back as op 177
 * with sub-code 10 through Sent and HitList from WorldNetTest. The spawn test registers a monster
 * prefab in AssetHolder's loaded assets under its asset id, and a RegionNode's trigger then makes
 * the monster from it. Dispose resets the static game, hero and monster-list state these tests
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Area damage and lasers fired on the player's behalf, and monsters spawned by the map's region spawners.
    public class WorldDamageTests : WorldNetTest
    {
        /// <summary>
        /// Clears the shared MonsterAI.m_Monsters list because the spawn test counts it with
        /// Single. Any monster left over from an earlier test would make that count fail.
        /// </summary>
        public override void Dispose()
        {
            Game.Instance.IsNetGame = false;
            Hero.MyHero.SetPlayerController(null);
            Hero.MyHero.myRoleData = null;
            MonsterAI.m_Monsters.Clear();
            base.Dispose();
        }

        [Fact]
        public void LoopDamageFromThePoolHitsTheMonstersWithinItsRadiusEachInterval()
        {
            Connect();
            PlayerController player = WorldMorePlayerTests.Player(7);
            WorldMorePlayerTests.Monster(501, new Vector3(2, 0, 0));
            WorldMorePlayerTests.Monster(502, new Vector3(5, 0, 0)); // outside
            Host.Run(2);
            // The prefab stays inactive so that adding LoopDamage to it does not wake the
            // component. Only the pooled copy is activated, after its fields are set.
            GameObject pre = new GameObject("Blizzard");
            pre.SetActive(false);
            LoopDamage pr = pre.AddComponent<LoopDamage>();
            pr.m_LifeTime = 2.5f;
            pr.m_Radius = 3;
            pr.m_Interval = 1;

            GameObject go = ObjectPool.poolHandle.CreateObject(pre, Vector3.zero, Quaternion.identity, -1);
            go.SetActive(true);
            LoopDamage ld = go.GetComponent<LoopDamage>();
            // Shooter, side, power and skill id are set on the copy, not the prefab. The hit sent
            // later carries these values.
            ld.m_Shooter = player.gameObject;
            ld.m_bPlayer = true;
            ld.m_pow = 60;
            ld.m_skid = 2001;

            // With radius 3 around the origin, 501 at x = 2 is inside and 502 at x = 5 is outside.
            // The first hit report is expected within 10 frames, well before a whole 1 s interval
            // passes, and it must list only 501.
            Assert.True(RunUntil(() => Sent(177, 10).Count > 0, 10));
            Assert.Equal(new[] { 501 }, HitList(Sent(177, 10)[0]));
        }
            [Fact]
        public void LaserFiredByThePlayerLastsItsLifeThenIsGone()
        {
            Connect();
            PlayerController player = WorldMorePlayerTests.Player(7);
            Host.Run(2);
            GameObject pre = new GameObject("Laser");
            pre.SetActive(false);
            // The laser lives 0.5 s. This prefab is never activated by the test; only the pooled
            // copy runs.
            pre.AddComponent<LoopDamageLaser>().m_LifeTime = 0.5f;
            GameObject go = ObjectPool.poolHandle.CreateObject(pre, Vector3.zero, Quaternion.identity, -1);
            LoopDamageLaser laser = go.GetComponent<LoopDamageLaser>();
            laser.m_bPlayer = true;
            laser.m_Shooter = player.gameObject;

            // After 3 frames the laser must still be active. RunUntil then allows 60 frames for
            // its 0.5 s life to run out. Comparing with null relies on Unity's equality override,
            // which treats a destroyed object as null.
            Host.Run(3);
            Assert.True(go != null && go.activeSelf);
            Assert.True(RunUntil(() => go == null, 60));
        }

        // A monster prefab as the asset bundle holds it: collider, nav agent, role data, health, animation and AI.
        static GameObject MonsterPrefab(int assetId)
        {
            GameObject body = new GameObject("M" + assetId) { layer = 9 };
            // Kept inactive so Health and MonsterAI do not wake with unset fields. The prefab
            // itself is never activated; only the spawner's copy runs.
            body.SetActive(false);
            body.AddComponent<BoxCollider>();
            body.AddComponent<NavMeshAgent>();
            body.AddComponent<RoleData>();
            Health health = body.AddComponent<Health>();
            // The MaxHP of 1 is deliberately not the final value. The spawn test expects the
            // copy's MaxHP to be replaced from the role tables.
            health.MaxHP = 1;
            // The die signal names the prefab's own body. The spawn test asserts that the copy's
            // signal names the copy instead.
            health.dieSignals = new SignalSender { receivers = new[] { new SignalSender.ReceiverItem { receiver = body, action = "DoDie" } } };
            PlayerAnimation ani = Host.FillSceneReferences(body.AddComponent<PlayerAnimation>());
            MonsterAI ai = body.AddComponent<MonsterAI>();
            ai.m_AniScript = ani;
            ai.m_SkillInfos = new[] { new SkillInfo { m_nSkId = 1002, m_Ani0Id = 10 } };
            ai.m_Events = new MonsterEvent[0];
            ai.m_ObjUnactiveList = new GameObject[0];
            ai.m_HitEffect = new KeyParticleInfo[0];
            ai.m_BodyRenders = new Renderer[0];
            ani.scriptWithMethodWhenEnd = ai;
            ani.AniSets = new[] { new AnimationSet { AniClip = new AnimationClip { name = "m0", length = 0.5f }, nState = 0, bLoop = true } };
            // The key is the asset id as a string, the same 88 that the manager and the spawn
            // point list.
            LoadedAssets()[assetId.ToString()] = body; // loaded from its bundle
            return body;
        }

        [Fact]
        public void PlayerEnteringARegionNodeSpawnsItsMonstersWithTheirTypeStatsOnceAndClosesTheNode()
        {
            // Loads the role attribute tables that give the spawned monster its max HP and other
            // stats.
            RoleAttrDatabase.Instance.Init();
            PlayerController player = WorldMorePlayerTests.Player(7);
            MonsterPrefab(88);
            RegionManager manager = Place<RegionManager>();
            manager.m_AssetID = new[] { 88 };
            GameObject nodeObj = new GameObject("Node");
            // The node is a child of the manager, so it belongs to that manager's regions.
            nodeObj.transform.parent = manager.transform;
            RegionNode node = nodeObj.AddComponent<RegionNode>();
            node.m_RegionID = 3;
            Transform at = new GameObject("P").transform;
            at.position = new Vector3(4, 0, 6);
            // One spawn point with monster id 9001, made from asset 88 at (4, 0, 6). Level, type,
            // drop and boss flag are set so each can be checked on the copy.
            node.m_PointData = new[] { new RebornPointData { m_MonsterID = 9001, m_AssetID = 88, m_RebornPosTrans = at, m_MonsterLevel = 3, m_MonsterType = 1, m_DropID = 40, m_EndBoss = true } };
            Host.Run(2);

            // The player's CharacterController is passed as the collider entering the node.
            node.OnTriggerEnter(player.GetComponent<CharacterController>());
            Host.Run(2);
            MonsterAI monster = MonsterAI.m_Monsters.Single();
            Assert.Equal(new Vector3(4, 0, 6), monster.transform.position);
            Assert.Equal(9001, monster.GetComponent<RoleData>().RoleID);
            Assert.True(monster.m_bIsMasterMonster);
            Health health = monster.GetComponent<Health>();
            // 440 must come from the loaded tables for this point's level and type. The prefab's
            // MaxHP of 1 must not survive.
            Assert.Equal(440, health.MaxHP);
            Assert.Equal(3, health.MonsterLevel);
            Assert.Equal(40, health.DropID);
            Assert.True(health.IsEndMonster);
            Assert.Same(monster.gameObject, health.dieSignals.receivers[0].receiver); // its death tells itself, not the prefab
            // The node deactivates itself after spawning, while the manager still records region 3
            // as active.
            Assert.False(nodeObj.activeSelf);
            Assert.True(manager.IsRegionNodeActive(3));

            // Activating region 3 again must not spawn a second monster. The list still holds
            // exactly one.
            manager.ActiveRegion(3, true); // entered again
            Host.Run(2);
            Assert.Single(MonsterAI.m_Monsters);
        }
    }
}
