/*
 * Runs combat and map-trigger components in a connected net game. The tests use
 * WorldMorePlayerTests' player and bare monster helpers, and check both directions: server events
 * fed through Peer.ServerEvent, and the operations sent back, read with Sent and HitList. Damage
 * arrives as ERCS_DAMAGE_NEW and is applied by Health. A boss's death raises its NetTrigger as op
 * 253 EV_SCENE_TRIGGER, and the same event arriving from the room unlocks a StopKey through
 * NetTriggerManager. Traps and bullets act on the player's behalf and report hits as op 177 with
 * sub-code 10. Dispose resets the hero, region, boss line and room list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // What hurts in a map (health, traps, bullets, melee) and the map's own triggers, with the player's body of
    // WorldMorePlayerTests as the shooter.
    public class WorldMoreCombatTests : WorldNetTest
    {
        public override void Dispose()
        {
            Game.Instance.IsNetGame = false;
            Hero.MyHero.SetPlayerController(null);
            Hero.MyHero.myRoleData = null;
            Hero.MyHero.m_SceneMapRegion = 0;
            Hero.MyHero.BossHPLine = 0;
            RoomObjectController.Instance.Clear();
            base.Dispose();
        }

        [Fact]
        public void MonsterHitByThePlayerLosesHealthAndFloatsTheNumberAndABossDeathUnlocksItsTrigger()
        {
            Connect();
            // NetMsgHandler passes server events on to the bodies the room lists.
            Place<NetMsgHandler>();
            PlayerController player = WorldMorePlayerTests.Player(7);
            Object.Instantiate(Resources.Load("RealCommon")); // its floating number's prefab
            // The helper's default gives the boss 1000 HP. Because IsEndMonster is set, its health
            // also drives the hero's boss line.
            Health boss = WorldMorePlayerTests.Monster(501, new Vector3(0, 0, 3));
            boss.HpLostPos = new GameObject("HpLostPos").transform;
            boss.IsEndMonster = true;
            NetTrigger door = boss.gameObject.AddComponent<NetTrigger>();
            door.m_Id = 12;
            boss.m_NetTrigger = door;
            // Listing the boss under id 501 is how the damage event for 501 finds this body.
            InRoom(boss, ROOMOBJ_TYPE.OBJ_TYPE_MONSTER);
            Host.Run(2);

            Peer.ServerEvent(new EventData // the server's damage: player 7 hit 501 for 120, critically
            {
                Code = (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_DAMAGE_NEW,
                Parameters = { { 1, 7 }, { 5, 0 }, { 6, 0 }, { 4, new Hashtable { { 501, new Hashtable { { (byte)1, (byte)1 }, { (byte)4, 120 } } } } } },
            });
            // 1000 − 120 leaves 880, and the boss line shows 880 / 1000 = 0.88.
            Assert.True(RunUntil(() => boss.realHealth == 880, 10));
            Assert.Equal(0.88f, Hero.MyHero.BossHPLine);
            ExpEffect shown = (ExpEffect)Object.FindObjectOfType(typeof(ExpEffect));
            Assert.Equal("-120", shown.m_Label.text);
            Assert.Equal(Color.yellow, shown.m_Label.color); // critical
            boss.OnNetDamage(50, 0, 1, true);
            Assert.Equal(880, boss.realHealth); // dodged
            Assert.Equal("Miss", ((ExpEffect)Object.FindObjectsOfType(typeof(ExpEffect)).Last()).m_Label.text);

            // The server's left HP overrides the local value, setting it to 30.
            boss.OnNetDamage(0, 0, 0, false, true, 30); // the server's left HP
            Assert.Equal(30, boss.realHealth);
            // Dying empties the boss line and sends trigger 12 as an EV_SCENE_TRIGGER.
            boss.ImmediateDie(1);
            Assert.True(boss.isDead);
            Assert.Equal(0f, Hero.MyHero.BossHPLine);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_SCENE_TRIGGER).Count > 0, 10));
            Assert.Equal(12, ((Hashtable)Sent(253, (byte)E_EV_TYPE.EV_SCENE_TRIGGER).Single().Parameters[(byte)ParameterCode.Act])[(byte)E_Act_Trigger.ID]);
            boss.OnNetDamage(10, 0, 0, true);
            Assert.Equal(0, boss.realHealth); // the dead take no more
        }

        [Fact]
        public void SceneTriggerFromTheRoomUnlocksItsKeyOnThisClient()
        {
            Connect();
            Place<NetMsgHandler>();
            Stopper stopper = Place<Stopper>();
            // The stopper waits for key 1. The key unlocks when net trigger 8 messages its own
            // object.
            stopper.m_KeyList = new[] { 1 };
            StopKey key = Place<StopKey>();
            key.m_Receiver = stopper;
            key.m_nKeyId = 1;
            key.m_NetT = key.gameObject.AddComponent<NetTrigger>();
            key.m_NetT.m_Id = 8;
            key.m_NetT.m_MsgReceive = key.gameObject;
            Place<NetTriggerManager>();
            Host.Run(2);
            Assert.False(stopper.m_EffectEnd.activeSelf);

            Peer.ServerEvent(new EventData
            {
                Code = (byte)E_EV_TYPE.EV_SCENE_TRIGGER,
                Parameters = { { (byte)ParameterCode.Act, new Hashtable { { (byte)E_Act_Trigger.ID, 8 } } } },
            });
            // The trigger from the room unlocks the key on this client, which ends the stopper and
            // shows its end effect.
            Assert.True(RunUntil(() => stopper.m_EffectEnd.activeSelf, 30));
            Assert.True(key.m_NetT.m_bUnlock);
        }

        [Fact]
        public void TrapArmsWhenAMonsterStepsInAndHitsEveryMonsterAroundEachSecond()
        {
            Connect();
            PlayerController player = WorldMorePlayerTests.Player(7);
            Health near = WorldMorePlayerTests.Monster(501, new Vector3(1, 0, 0));
            Health far = WorldMorePlayerTests.Monster(502, new Vector3(4, 0, 0));
            Host.Run(2);
            GameObject trapObj = new GameObject("Trap");
            trapObj.SetActive(false);
            TrapObject trap = Host.FillSceneReferences(trapObj.AddComponent<TrapObject>());
            // The trap arms when a monster comes within 2 m and hurts everything within 5 m. 501
            // at 1 m arms it, and both 501 and 502 (4 m away) are hit.
            trap.m_Radius = 2;
            trap.m_EffectRadius = 5;
            trap.m_OpenedTime = 2.5f;
            trap.m_pow = 50;
            trap.m_skid = 2001;
            trap.m_bPlayer = true;
            trap.m_Shooter = player.gameObject;
            trapObj.SetActive(true);
            Host.Run(2);
            Assert.True(trap.m_EffectActive.activeSelf); // 501 stepped within 2 m
            Assert.False(trap.m_EffectNormal.activeSelf);

            Assert.True(RunUntil(() => Sent(177, 10).Count > 0, 10));
            Assert.Equal(new[] { 501, 502 }, HitList(Sent(177, 10)[0]));
            Assert.Equal(2001, ((Hashtable)Sent(177, 10)[0].Parameters[245])[(byte)2]);
            // The far monster also records the player as its attacker, because the trap fires on
            // his behalf.
            Assert.Same(player.gameObject, far.m_Attacker);
            // The trap stays open 2.5 s, about 75 frames, hitting once a second. That gives at
            // least 2 and at most 3 reports before the component is destroyed.
            Host.Run(31);
            Assert.True(RunUntil(() => Sent(177, 10).Count > 1, 10));
            Host.Run(60);
            Assert.Null(trapObj.GetComponent<TrapObject>()); // gone after its open time
            Assert.InRange(Sent(177, 10).Count, 2, 3);
        }

        [Fact]
        public void PiercingBulletHitsEachMonsterInItsPathOnceAndIsGoneAfterItsLife()
        {
            Connect();
            PlayerController player = WorldMorePlayerTests.Player(7);
            WorldMorePlayerTests.Monster(501, new Vector3(0, 0, 2));
            WorldMorePlayerTests.Monster(502, new Vector3(0, 0, 4));
            WorldMorePlayerTests.Monster(503, new Vector3(3, 0, 3)); // beside the path
            Host.Run(2);
            GameObject shot = new GameObject("Bullet");
            shot.SetActive(false);
            SimpleBullet bullet = shot.AddComponent<SimpleBullet>();
            // At 15 m/s the bullet covers 6 m in 12 frames (0.4 s). That carries it past 501 at z
            // = 2 and 502 at z = 4, while 503 at x = 3 stays off its path.
            bullet.speed = 15;
            bullet.lifeTime = 0.6f;
            bullet.m_bPierce = true;
            bullet.m_bPlayer = true;
            bullet.m_pow = 80;
            bullet.m_skid = 2001;
            bullet.m_Shooter = player.gameObject;
            shot.SetActive(true);

            Host.Run(12);
            Assert.True(shot.transform.position.z > 4);
            Assert.True(RunUntil(() => Sent(177, 10).Count >= 2, 10));
            Assert.Equal(new[] { 501, 502 }, Sent(177, 10).SelectMany(HitList).OrderBy(k => k));
            Host.Run(10);
            // After 22 frames, past its 0.6 s life, the bullet is either destroyed or back in the
            // pool inactive. Either way it has sent no further hit.
            Assert.True(shot == null || !shot.activeInHierarchy);
            Assert.Equal(2, Sent(177, 10).Count);
        }

        [Fact]
        public void WalkingIntoAMapNodeMovesThePlayerToItsRegionAndTellsTheRoom()
        {
            Connect();
            PlayerController player = WorldMorePlayerTests.Player(7);
            // The room lists player 7 in region 1, so entering node 2 changes his region.
            RoomObjectController.Instance.Add(7, 1, true);
            MapNodeTrigger node = Place<MapNodeTrigger>();
            node.m_NodeId = 2;
            Host.Run(2);
            // The node's rigidbody becomes kinematic once the node has started, so the node can
            // take trigger contacts without being moved by physics.
            Assert.True(node.rigidbody.isKinematic);

            node.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
            Host.Run(1);

            Assert.Equal(2, RoomObjectController.Instance.GetRoomObject(7).MapRegionID);
            Assert.Equal(2, Hero.MyHero.m_SceneMapRegion);
            Assert.True(RunUntil(() => LastSent(177) != null, 10));
            // The region change is sent under parameter 11, with the player's id under key 2 and
            // the new region under key 3.
            Hashtable change = (Hashtable)LastSent(177).Parameters[11];
            Assert.Equal(7, change[(byte)2]);
            Assert.Equal(2, change[(byte)3]);
        }

        [Fact]
        public void ArrowIsPickedUpOnlyByAPlayer()
        {
            PlayerArrow arrow = Place<PlayerArrow>();
            GameObject rock = new GameObject("rock");

            // A rock's collider leaves the arrow in place. Only the player's collider picks it up.
            arrow.OnTriggerEnter(rock.AddComponent<BoxCollider>());
            Assert.True(arrow.gameObject.activeSelf);
            arrow.OnTriggerEnter(WorldMapTests.Player());
            Assert.False(arrow.gameObject.activeSelf);
        }
    }
}
