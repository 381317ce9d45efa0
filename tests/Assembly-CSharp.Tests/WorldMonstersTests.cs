/*
 * Builds a fully wired monster in code and runs its MonsterAI against a connected player. The
 * first test checks the animation states the monster picks, its NavMeshAgent destination, the hit
 * it sends as op 177 with sub-code 10, and its death passing through Health's signals to onDie.
 * The second test turns the monster into another client's copy registered in the room, then plays
 * relayed events on it. The state constants serve as animation ids and as clip names, so Clip and
 * Monster must agree with them. Dispose resets the net, hero, room and time-scale state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Monsters as their prefabs wire them: the AI that chases, strikes and dies, and the area damage and lasers
    // that hurt on a monster's or a player's behalf.
    public class WorldMonstersTests : WorldNetTest
    {
        /// <summary>
        /// Claw is the first animation of the monster's only skill, so striking plays state 10.
        /// </summary>
        const int Stand = 0, Move = 1, Run = 2, Claw = 10, Hurt = 11, Die = 12;

        public override void Dispose()
        {
            Game.Instance.IsNetGame = false;
            Hero.MyHero.SetPlayerController(null);
            Hero.MyHero.myRoleData = null;
            Hero.MyHero.HP = 0;
            MonsterAI.m_Monsters.Clear();
            RoomObjectController.Instance.Clear();
            Time.timeScale = 1f;
            base.Dispose();
        }

        /// <summary>
        /// Every clip lasts 0.5 s. A non-looping clip calls its end method on the AI about 15
        /// frames after it starts, and each key frame calls its method at m_fKeyTime.
        /// </summary>
        static AnimationSet Clip(int state, bool loop, string end = "", params AniKeyStr[] keys)
        {
            return new AnimationSet { AniClip = new AnimationClip { name = "m" + state, length = 0.5f }, nState = state, bLoop = loop, methodWhenEnd = end, m_KeyFrame = keys };
        }

        // A monster as its prefab carries it: collider, nav agent, role data, health whose die/damage signals reach the
        // AI, the animation player calling back the AI, and the recycler its death hands it to.
        static MonsterAI Monster(int roleId, Vector3 pos, int normalAttack)
        {
            // Only one AssetHolder is placed per test, however many monsters are made.
            if (AssetHolder.Instance == null) Place<AssetHolder>();
            GameObject body = new GameObject("Monster") { layer = 9 };
            body.SetActive(false);
            body.transform.position = pos;
            body.AddComponent<BoxCollider>();
            body.AddComponent<NavMeshAgent>();
            body.AddComponent<RoleData>().RoleID = roleId;
            body.AddComponent<DestroyObject>();
            Health health = body.AddComponent<Health>();
            health.MaxHP = 500;
            // Both signals are sent to this same body. Death calls DoDie and damage calls DoHurted
            // on the AI.
            health.dieSignals = new SignalSender { receivers = new[] { new SignalSender.ReceiverItem { receiver = body, action = "DoDie" } } };
            health.damageSignals = new SignalSender { receivers = new[] { new SignalSender.ReceiverItem { receiver = body, action = "DoHurted" } } };
            PlayerAnimation ani = Host.FillSceneReferences(body.AddComponent<PlayerAnimation>());
            MonsterAI ai = body.AddComponent<MonsterAI>();
            ai.SetMasterMonster(true, roleId); // the room made this client the monster's master
            ai.m_AniScript = ani;
            ai.m_AniIdStand = Stand;
            ai.m_AniIdMove = Move;
            ai.m_AniIdRun = Run;
            ai.m_AniIdHurted = Hurt;
            ai.m_AniIdDie = Die;
            ai.m_SkillInfos = new[] { new SkillInfo { m_nSkId = normalAttack, m_Ani0Id = Claw } };
            ai.m_Events = new MonsterEvent[0];
            ai.m_ObjUnactiveList = new GameObject[0];
            ai.m_HitEffect = new KeyParticleInfo[0];
            ai.m_BodyRenders = new Renderer[0];
            // Animation end and key-frame calls go to the AI, which is why its clips name AI
            // methods.
            ani.scriptWithMethodWhenEnd = ai;
            ani.AniSets = new[]
            {
                Clip(Stand, true), Clip(Move, true), Clip(Run, true), Clip(Hurt, false, "HurtedAniEnd"), Clip(Die, false, "DieAniEnd"),
                Clip(Claw, false, "AttackAniEnd", new AniKeyStr { m_fKeyTime = 0.2f, m_MethodToDo = "AttackTarget" }),
            };
            body.SetActive(true);
            return ai;
        }

        [Fact]
        public void MonsterSeesThePlayerRunsAtHimStrikesThenDiesAndTellsItsSpawner()
        {
            Connect();
            GameConfig.Instance.Init();
            PlayerController player = WorldMorePlayerTests.Player(7);
            // The player stands 8 m away, within the 10 m the AI sees.
            player.transform.position = new Vector3(0, 0, 8);
            Hero.MyHero.HP = 100;
            MonsterAI monster = Monster(501, Vector3.zero, 1002); // strikes all around within its range
            Host.Run(2);
            Assert.Contains(monster, MonsterAI.m_Monsters);
            Assert.Equal(Stand, monster.m_AniScript.GetAniState());

            Assert.True(RunUntil(() => monster.m_AniScript.m_newState == Run, 20)); // seen within 10 m
            // The agent heads for the player's position.
            Assert.Equal(new Vector3(0, 0, 8), monster.GetComponent<NavMeshAgent>().destination);

            Assert.True(RunUntil(() => Sent(177, 10).Count > 0, 120)); // the claw's key frame
            // In the hit table, key 1 holds the monster's id, key 2 the skill id, and the keys of
            // the table under 3 are the ids hit.
            Hashtable hit = (Hashtable)Sent(177, 10)[0].Parameters[245];
            Assert.Equal(501, hit[(byte)1]);
            Assert.Equal(1002, hit[(byte)2]);
            Assert.Equal(new object[] { 7 }, ((Hashtable)hit[(byte)3]).Keys.Cast<object>());

            MonsterAI dead = null;
            monster.onDie += ai => dead = ai;
            Health health = monster.m_Health;
            // The attacker is set and the server's left HP is reported as 0 before Die runs, so
            // the death has a killer.
            health.m_Attacker = player.gameObject;
            health.OnNetDamage(0, 0, 0, false, true, 0); // the server's left HP
            health.Die(true, true);
            Host.Run(1);
            Assert.True(monster.m_bDieing);
            Assert.Equal(Die, monster.m_AniScript.m_newState);
            // The collider is switched off at once, so the dying monster can no longer be hit.
            Assert.False(monster.collider.enabled);
            // onDie fires only when the die animation ends, and m_bDieing is cleared by then.
            Assert.True(RunUntil(() => dead == monster, 60)); // told at the die animation's end
            Assert.False(monster.m_bDieing);
        }

        [Fact]
        public void MonsterRunByAnotherClientTakesTheAnimationAndPlaceTheRoomRelays()
        {
            AnotherPlayerInRoom();
            Place<RegionManager>();
            MonsterAI monster = Monster(501, new Vector3(0, 0, 30), 1002);
            // This client is not the monster's master, so the monster follows the room's relays
            // instead of thinking for itself.
            monster.SetMasterMonster(false, 501);
            InRoom(monster, ROOMOBJ_TYPE.OBJ_TYPE_MONSTER);
            Host.Run(2);

            // Key 85 holds the monster's role id and key 80 the animation state to play.
            Relayed(E_EV_TYPE.EV_MONSTER_ANI, 8, new Hashtable { { (byte)85, 501 }, { (byte)80, Claw } });
            Assert.True(RunUntil(() => monster.m_AniScript.m_newState == Claw, 10));
            // Keys 93 and 94 carry x and z, which move the monster to (20, 0, 30).
            Relayed(E_EV_TYPE.EV_MST_TRANS, 8, new Hashtable { { (byte)85, 501 }, { (byte)93, 20f }, { (byte)94, 30f }, { (byte)95, 0f }, { (byte)96, 1f } });
            Assert.True(RunUntil(() => monster.transform.position == new Vector3(20, 0, 30), 10));
        }
    }
}
