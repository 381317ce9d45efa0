/*
 * Provides the net-test base class and the player tests built on it. WorldNetTest adds a Connect
 * that also marks the game as a net game, and helpers to filter Peer's sent operations by op code
 * and sub-code, list bodies in RoomObjectController, feed relayed events, and reach AssetHolder's
 * private prefab dictionary by reflection. WorldMorePlayerTests builds a player from the RO1021
 * resource with fixed clip states and skill ids. It checks input, attacks, skills, path finding,
 * death, faint, buffs and the motor through the animation player, the motor and what is sent to
 * the room. Other tests enter the main city and map 201 or 602 and answer the server's room
 * replies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // A net game connected to the Photon stand-in, and what the world sends to the room.
    public abstract class WorldNetTest : HostTest
    {
        /// <summary>
        /// Hides HostTest.Connect so that every net test also turns on net mode. Subclasses'
        /// Dispose methods turn it off again.
        /// </summary>
        protected static new void Connect()
        {
            HostTest.Connect();
            Game.Instance.IsNetGame = true;
        }

        // the room requests of op with sub-code (key 244) evType
        protected static List<SentOperation> Sent(byte op, byte evType)
        {
            // Convert.ToByte matches the sub-code whatever integer type the sender stored under
            // key 244, and operations without that key are skipped. Each call builds a new list,
            // so counts taken at different times can be compared.
            return Peer.SentOperations.Where(o => o.OperationCode == op && o.Parameters.ContainsKey(244) && System.Convert.ToByte(o.Parameters[244]) == evType).ToList();
        }

        // a body the room lists under its role id, as the room's object detail places it
        protected static void InRoom(Component body, ROOMOBJ_TYPE type)
        {
            // The body's RoleID doubles as its room id. It is added in region 0, then bound to its
            // GameObject under the given type.
            int id = body.GetComponent<RoleData>().RoleID;
            RoomObjectController.Instance.Add(id, 0, true);
            RoomObjectController.Instance.ObjectGameObject(id, body.gameObject, type);
        }

        // this client in a net map with the room's events handled, beside another player's body the room lists as 8
        protected static PlayerController AnotherPlayerInRoom()
        {
            Connect();
            Place<NetMsgHandler>();
            WorldMorePlayerTests.Player(7);
            // Player 8 is made without master, so it has no hero data and is driven only by
            // relays.
            PlayerController other = WorldMorePlayerTests.Player(8, master: false);
            InRoom(other, ROOMOBJ_TYPE.OBJ_TYPE_PLAYER);
            return other;
        }

        // another client's op 253 as the server relays it: an event of its E_EV_TYPE from the sender's actor
        protected static void Relayed(E_EV_TYPE type, int actor, Hashtable data)
        {
            // Key 254 carries the sender's actor and key 245 the event's own data, the same layout
            // the tests read from op 253.
            Peer.ServerEvent(new EventData { Code = (byte)type, Parameters = { { 254, actor }, { 245, data } } });
        }

        // the prefabs AssetHolder holds by name, as their bundles load them
        protected static Dictionary<string, GameObject> LoadedAssets()
        {
            return (Dictionary<string, GameObject>)typeof(AssetHolder).GetField("m_CommonAsset", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AssetHolder.Instance);
        }

        // the ids a hit (op 177, sub-code 10) lists
        protected static List<int> HitList(SentOperation hit)
        {
            // Sorted ascending, so expected id arrays can be written in order no matter how the
            // hash table ordered its keys.
            return ((Hashtable)((Hashtable)hit.Parameters[245])[(byte)3]).Keys.Cast<int>().OrderBy(k => k).ToList();
        }
    }

    // The player's body in a map: its controller, motor and animation player, driven by input and animation events,
    // and mirrored to the room through op 177 and op 253.
    public class WorldMorePlayerTests : WorldNetTest
    {
        /// <summary>
        /// Clip states used by Player. Their clip names are "ani" plus the state.
        /// </summary>
        internal const int Stand = 0, Run = 1, Attack = 10, Skill = 11, Die = 20;

        /// <summary>
        /// Kept in a field so Dispose can unsubscribe the handler even when the test's asserts
        /// fail.
        /// </summary>
        MultiplayManager.OnEventHandler m_OnMPEvent;

        public override void Dispose()
        {
            // The kite test adds skill 9100, so only that entry is removed. Hero.mInstance is
            // nulled so the next test gets a new hero.
            MultiplayManager.Instance.onMPEvent -= m_OnMPEvent;
            Game.Instance.IsNetGame = false;
            PlayerInput.ms_active = true;
            Hero.MyHero.MP = 0;
            Hero.MyHero.ClearSkillCD();
            Hero.MyHero.SetPlayerController(null);
            Hero.MyHero.myRoleData = null;
            RoomObjectController.Instance.Clear();
            KiteDatas.Kite_RoleID_list.Clear();
            KiteSkillConfig.m_KiteSkill_List.Remove(9100);
            Hero.mInstance = null;
            base.Dispose();
        }

        /// <summary>
        /// Clips last 1 s unless a length is given. Only the attack and skill clips pass 0.5 s.
        /// </summary>
        static AnimationSet Clip(int state, bool loop, float length = 1f, string end = "", params AniKeyStr[] keys)
        {
            return new AnimationSet
            {
                AniClip = new AnimationClip { name = "ani" + state, length = length },
                nState = state, bLoop = loop, methodWhenEnd = end, m_KeyFrame = keys,
            };
        }

        // A player's body from the start's role bundle (its joins as the bundle holds them), with the role's clips and skills.
        internal static PlayerController Player(int roleId, bool master = true)
        {
            if (AssetHolder.Instance == null) Place<AssetHolder>();
            RegisterScenes();
            GameObject prefab = (GameObject)Resources.Load("RO1021");
            // Deactivating the resource around Instantiate makes the copy start inactive, so its
            // controller can be configured before it wakes. The resource is then reactivated for
            // later loads.
            prefab.SetActive(false);
            GameObject body = (GameObject)Object.Instantiate(prefab);
            prefab.SetActive(true);
            RoleData role = body.GetComponent<RoleData>();
            // Only the master body gets the hero's raw role data and 1000 HP, so it does not start
            // out dead.
            if (master) role.DataRaw = Hero.MyHero.myRoleData = new RoleDataRaw(); // the logged-in role's data
            if (master) Hero.MyHero.MaxHP = (int)(Hero.MyHero.HP = 1000); // alive
            role.IsMaster = master;
            role.RoleID = roleId;
            PlayerController pc = body.GetComponent<PlayerController>();
            pc.m_nStandAniId = Stand;
            pc.m_nRunAniId = Run;
            pc.m_nDieAniId = Die;
            pc.m_Attacks = new[] { new SkillInfo { m_nSkId = 1001, m_Ani0Id = Attack } };
            pc.m_Skills = new[] { new SkillInfo { m_nSkId = 1002, m_Ani0Id = Skill } };
            // The attack and skill clips both call DoAttackDmg at 0.2 s. The attack then ends
            // through AttackAniEnd, the skill through EndOfCmd.
            pc.m_PlayerAni.AniSets = new[]
            {
                Clip(Stand, true), Clip(Run, true), Clip(Die, false),
                Clip(Attack, false, 0.5f, "AttackAniEnd", new AniKeyStr { m_fKeyTime = 0.2f, m_MethodToDo = "DoAttackDmg" }),
                Clip(Skill, false, 0.5f, "EndOfCmd", new AniKeyStr { m_fKeyTime = 0.2f, m_MethodToDo = "DoAttackDmg" }),
            };
            body.SetActive(true);
            // Binding the controller to the hero happens after activation, and only for the
            // master.
            if (master) Hero.MyHero.SetPlayerController(pc);
            return pc;
        }

        /// <summary>
        /// A bare monster: a Health on layer 9 with a role id and no AI, active at once, so it can
        /// be hit without acting.
        /// </summary>
        internal static Health Monster(int roleId, Vector3 pos, int hp = 1000)
        {
            GameObject body = new GameObject("Monster") { layer = 9 };
            body.transform.position = pos;
            body.AddComponent<RoleData>().RoleID = roleId;
            Health health = body.AddComponent<Health>();
            health.MaxHP = hp;
            return health;
        }

        [Fact]
        public void AttackHitsTheMonsterInFrontAndTellsTheRoomThenTheSkillDoesTooAndEnds()
        {
            Connect();
            Place<AssetHolder>();
            PlayerController player = Player(7);
            Health ahead = Monster(501, new Vector3(0, 0, 2)), behind = Monster(502, new Vector3(0, 0, -2));
            // MP is given so the skill later in this test can be paid for.
            Hero.MyHero.MP = 100;
            Host.Run(2);

            player.MouseDown();
            Assert.Equal(Attack, player.m_PlayerAni.m_newState);
            Assert.True(RunUntil(() => Sent(177, 10).Count > 0, 30)); // the hit list, at the attack's key frame
            // Op 177 with sub-code 7 carries the attack's skill id 1001 under key 8 of parameter
            // 4.
            Hashtable attack = (Hashtable)Sent(177, 7).Single().Parameters[4];
            Assert.Equal(1001, attack[(byte)8]);
            Hashtable hit = (Hashtable)Sent(177, 10).Single().Parameters[245];
            Assert.Equal(7, hit[(byte)1]);
            Assert.Equal(new object[] { 501 }, ((Hashtable)hit[(byte)3]).Keys.Cast<object>());
            Assert.Same(player.gameObject, ahead.m_Attacker);
            // 502 stands behind the player, outside the slash, so it records no attacker.
            Assert.Null(behind.m_Attacker);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_NORMALHIT).Count > 0, 30)); // at its end
            Host.Run(2);
            // Two frames after the normal hit is sent, the attack's end has returned him to
            // standing.
            Assert.Equal(Stand, player.m_PlayerAni.GetAniState());

            player.CmdSkillsByIdx(0);
            Assert.Equal(Skill, player.m_PlayerAni.m_newState);
            // The skill is complete once sub-code 23 appears. Its cast is sent as sub-code 8, and
            // its key frame adds a second hit.
            Assert.True(RunUntil(() => Sent(177, 23).Count > 0, 40));
            Hashtable skill = (Hashtable)Sent(177, 8).Single().Parameters[4];
            Assert.Equal(1002, skill[(byte)8]);
            Assert.Equal(2, Sent(177, 10).Count);
            Assert.True(Hero.MyHero.GetLeftCDTimeBySkillID(1002) > 0);
            // The skill's cooldown has started, so a second cast is refused and no second sub-code
            // 8 is sent.
            player.CmdSkillsByIdx(0); // cooling down
            Assert.Single(Sent(177, 8));

            // the slash's fan (cos 0.5) hits a monster close in front but not one far off to the side
            Health near = Monster(503, new Vector3(0.3f, 0, 0.4f)), side = Monster(504, new Vector3(3, 0, 1));
            Host.Run(2);
            // Facing +z, the near monster at (0.3, 0, 0.4) is 0.5 m away with a cosine of 0.4 /
            // 0.5 = 0.8, which is more than 0.5, so it is hit. The side monster at (3, 0, 1) has a
            // cosine of 1 / √10 ≈ 0.32, which is less than 0.5, so it is missed.
            player.MouseDown();
            Assert.True(RunUntil(() => Sent(177, 10).Count > 2, 30));
            Assert.Same(player.gameObject, near.m_Attacker);
            Assert.Null(side.m_Attacker);
        }
        [Fact]
        public void StickInputRunsThePlayerAndTellsTheRoomAndLettingGoStopsHimAfterTenFrames()
        {
            Connect();
            PlayerController player = Player(7);
            Host.Run(2);

            // Input (1, 0, 1) is normalised to about (0.707, 0, 0.707) for both moving and facing.
            // The run is sent as EV_PLAYER_DIRINPUT, with actor 7 and key 76 set to true.
            player.SetMoveDirByInput(new Vector3(1, 0, 1));
            Vector3 dir = new Vector3(1, 0, 1).normalized;
            Assert.Equal(dir, player.m_Motor.movementDirection);
            Assert.Equal(dir, player.m_Motor.facingDirection);
            Assert.Equal(Run, player.m_PlayerAni.m_newState);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DIRINPUT).Count > 0, 10));
            SentOperation pressed = Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DIRINPUT).Single();
            Assert.Equal(7, pressed.Parameters[254]);
            Assert.Equal(true, ((Hashtable)pressed.Parameters[245])[(byte)76]);

            // Ten zero inputs in a row keep the last direction. The eleventh stops him, switches
            // him to standing, and sends key 76 as false.
            for (int i = 0; i < 10; i++) player.SetMoveDirByInput(Vector3.zero); // a short lift keeps him running
            Assert.Equal(dir, player.m_Motor.movementDirection);
            player.SetMoveDirByInput(Vector3.zero);
            Assert.Equal(Vector3.zero, player.m_Motor.movementDirection);
            Assert.Equal(Stand, player.m_PlayerAni.m_newState);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DIRINPUT).Any(o => false.Equals(((Hashtable)o.Parameters[245])[(byte)76])), 10));
        }

        [Fact]
        public void WayButtonWalksTheHeroToItsPointUntilTheStickTakesOver()
        {
            Connect();
            PlayerController player = Player(7);
            Host.Run(2);
            bool finished = false;
            player.onFinishFind += () => finished = true;

            GameObject button = new GameObject("WayButton");
            button.AddComponent<WayButton>();
            // The button sends the hero to (40, 0, 20) by its nav agent, with the motor off.
            button.SendMessage("OnClick");
            Host.Run(1);

            NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
            Assert.Equal(new Vector3(40, 0, 20), agent.destination);
            Assert.False(player.m_Motor.enabled);
            Assert.True(player.IsOnFindWay);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_AUTOWAY).Count > 0, 10));
            Hashtable way = (Hashtable)Sent(253, (byte)E_EV_TYPE.EV_PLAYER_AUTOWAY).Single().Parameters[245];
            // Keys 107 and 109 carry the target's x and z.
            Assert.Equal(40f, way[(byte)107]);
            Assert.Equal(20f, way[(byte)109]);

            player.SetMoveDirByInput(Vector3.forward); // within the first second the stick is ignored
            Assert.True(player.IsOnFindWay);
            // After 31 frames, more than the first second, the stick is no longer ignored. Two
            // stick inputs end the path finding, call onFinishFind, switch the agent off and give
            // the motor back.
            Host.Run(31);
            player.SetMoveDirByInput(Vector3.forward);
            player.SetMoveDirByInput(Vector3.forward);
            Assert.False(player.IsOnFindWay);
            Assert.True(finished);
            Assert.False(agent.enabled);
            Assert.True(player.m_Motor.enabled);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_AUTOWAYSTOP).Count > 0, 10));
        }

        [Fact]
        public void DeathTakesControlAwayAndReviveGivesItBackAndTellsTheRoom()
        {
            Connect();
            PlayerController player = Player(7);
            Hero.MyHero.MaxHP = 500;
            Hero.MyHero.HP = 0;
            Host.Run(2);

            // Dying switches input off, moves the body to layer 0 and disables its
            // CharacterController. While dead, MouseDown leaves the die state as it is.
            player.DoDie();
            Assert.False(PlayerInput.ms_active);
            Assert.Equal(Die, player.m_PlayerAni.m_newState);
            Assert.Equal(0, player.gameObject.layer);
            Assert.False(player.GetComponent<CharacterController>().enabled);
            player.MouseDown();
            Assert.Equal(Die, player.m_PlayerAni.m_newState); // no attack while dead

            // Reviving sets layer 8, refills HP to MaxHP (500), stands him up and sends
            // EV_PLAYER_DOREVIVE from actor 7.
            player.DoRevive();
            Assert.True(PlayerInput.ms_active);
            Assert.Equal(8, player.gameObject.layer);
            Assert.Equal(500f, Hero.MyHero.HP);
            Assert.Equal(Stand, player.m_PlayerAni.m_newState);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DOREVIVE).Count > 0, 10));
            Assert.Equal(7, Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DOREVIVE).Single().Parameters[254]);
        }

        [Fact]
        public void FaintBlocksTheAttackUntilItWearsOffAndBuffsAreMirroredToTheRoom()
        {
            Connect();
            PlayerController player = Player(7);
            Health me = player.GetComponent<Health>();
            Host.Run(2);

            // A faint of 0.5 s is about 15 frames. Input stays off and attacks are refused until
            // it wears off; after 16 frames control is back.
            player.BeginFaint(0.5f);
            Assert.False(PlayerInput.ms_active);
            player.MouseDown();
            Assert.NotEqual(Attack, player.m_PlayerAni.m_newState);
            Host.Run(16);
            Assert.True(PlayerInput.ms_active);
            Assert.True(player.CanControl());

            player.NetSendAddBuff(3, 5f, 20, 9);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_BUFF_ADD).Count > 0, 10));
            Hashtable buff = (Hashtable)Sent(253, (byte)E_EV_TYPE.EV_PLAYER_BUFF_ADD).Single().Parameters[245];
            // The buff is sent with the role id under key 99, followed by the call's own values
            // under keys 97, 98, 103 and 118.
            Assert.Equal(new object[] { 7, 3, 5f, 20, 9 }, new[] { buff[(byte)99], buff[(byte)97], buff[(byte)98], buff[(byte)103], buff[(byte)118] });
            player.NetSendRemoveBuff(3);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_BUFF_REMOVE).Count > 0, 10));
            Assert.Same(me, player.m_MainHealth);
        }

        [Fact]
        public void AnotherPlayersSkillRunMoveAndBuffArePlayedFromTheRoomsEvents()
        {
            PlayerController other = AnotherPlayerInRoom();
            Host.Run(2);

            // Key 76 true makes player 8 run, and false makes him stand.
            Relayed(E_EV_TYPE.EV_PLAYER_DIRINPUT, 8, new Hashtable { { (byte)76, true } });
            Assert.True(RunUntil(() => other.m_PlayerAni.m_newState == Run, 10));
            Relayed(E_EV_TYPE.EV_PLAYER_DIRINPUT, 8, new Hashtable { { (byte)76, false } });
            Assert.True(RunUntil(() => other.m_PlayerAni.m_newState == Stand, 10));

            // A skill relay carries the skill id under key 8 and a three-float array under key 9.
            // The player plays the skill only if it is one of his own.
            Relayed(E_EV_TYPE.EV_PLAYER_SKILL, 8, new Hashtable { { (byte)8, 1002 }, { (byte)9, new float[] { 1, 0, 2 } }, { (byte)21, 0 } });
            Assert.True(RunUntil(() => other.m_PlayerAni.m_newState == Skill, 10));
            Relayed(E_EV_TYPE.EV_PLAYER_SKILL, 8, new Hashtable { { (byte)8, 4242 }, { (byte)9, new float[3] } }); // a skill he lacks: ignored

            // The first two entries of the move array give x and z, so (10, 2) places him at (10,
            // 0, 2). The move does not interrupt the skill that is playing.
            Relayed(E_EV_TYPE.EV_MOVE, 8, new Hashtable { { (byte)46, new float[] { 10, 2, 0, 1, 0, 0 } } });
            Assert.True(RunUntil(() => other.transform.position == new Vector3(10, 0, 2), 10));
            Assert.Equal(Skill, other.m_PlayerAni.m_newState);

            Relayed(E_EV_TYPE.EV_PLAYER_BUFF_ADD, 8, new Hashtable { { (byte)99, 8 }, { (byte)97, 3 }, { (byte)98, 5f }, { (byte)103, 0 }, { (byte)118, 9 } });
            Assert.True(RunUntil(() => other.m_buffCtrl.GetBuff(3) != null, 10));
            // The buff keeps the releaser (9) that was sent under key 118.
            Assert.Equal(9, other.m_buffCtrl.GetBuff(3).m_Releaser);
            Relayed(E_EV_TYPE.EV_PLAYER_BUFF_REMOVE, 8, new Hashtable { { (byte)99, 8 }, { (byte)97, 3 } });
            Assert.True(RunUntil(() => other.m_buffCtrl.GetBuff(3) == null, 10));
        }

        // In the forest road entered from the start, the room lists another player (8), the server details him: the game
        // makes his body, his relayed move and skill and a message about a monster he runs reach them, and his removal
        // tells that he left.
        [Fact]
        public void AnotherPlayersDetailMakesHisBodyWhichHisEventsReachUntilHeLeavesTheRoom()
        {
            List<MPETypes> events = new List<MPETypes>();
            m_OnMPEvent = args => events.Add(args.Type);
            MultiplayManager.Instance.onMPEvent += m_OnMPEvent;
            EnterTheMainCity();
            EnterMap(201);
            Place<RegionManager>(); // the map's spawner
            // the room's objects: the hero 55 in region 1, group 1, and player 8 in region 1; then 8's detail
            Answer(177, new Dictionary<byte, object> { { 244, (byte)0 }, { 1, 55 }, { 3, 1 }, { 4, 1 }, { 5, new Hashtable { { 8, 1 } } } });
            PlayerDetail(8, "Bob");
            // Making the body can take many frames, so up to 60 are allowed.
            Assert.True(RunUntil(() => RoomObjectController.Instance.GetObjectGameObject(8) != null, 60));
            GameObject body = RoomObjectController.Instance.GetObjectGameObject(8);
            // Role 2 in the detail picks the RO1024 resource. The body is made at the detail's
            // (10, 4) and has no PlayerInput, since it is not this client's player.
            Assert.Equal("RO1024(Clone)", body.name); // a woman of role 2
            Assert.Equal(new Vector3(10, 0, 4), body.transform.position);
            Assert.Null(body.GetComponent<PlayerInput>());
            Assert.False(body.GetComponent<RoleData>().IsMaster);

            PlayerController other = body.GetComponent<PlayerController>();
            // Relayed skills are ignored unless the player has them, so the skill is given to him
            // first.
            other.m_Skills = new[] { new SkillInfo { m_nSkId = 1002, m_Ani0Id = Skill } }; // his skill, as his role holds it
            Relayed(E_EV_TYPE.EV_MOVE, 8, new Hashtable { { (byte)46, new float[] { 20, 4, 0, 1, 0, 0 } } });
            Assert.True(RunUntil(() => body.transform.position == new Vector3(20, 0, 4), 10));
            Relayed(E_EV_TYPE.EV_PLAYER_SKILL, 8, new Hashtable { { (byte)8, 1002 }, { (byte)9, new float[3] } });
            Assert.True(RunUntil(() => other.m_PlayerAni.m_newState == Skill, 10));
            Health monster = Monster(501, new Vector3(20, 0, 6)); // a monster he runs, as the room lists it
            InRoom(monster, ROOMOBJ_TYPE.OBJ_TYPE_MONSTER);
            // A HP event from actor 8 about monster 501 makes player 8's body that monster's
            // attacker.
            Relayed(E_EV_TYPE.EV_MONSTER_HP, 8, new Hashtable { { (byte)85, 501 }, { (byte)81, 30 }, { (byte)87, 0 }, { (byte)88, 0 } });
            Assert.True(RunUntil(() => monster.m_Attacker == body, 10));

            // Removing object 8 destroys his body, drops him from the players and raises
            // PLAYER_LEAVE.
            Peer.ServerEvent(new EventData { Code = (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REMOVE_NEW, Parameters = { { 2, 8 } } });
            Assert.True(RunUntil(() => events.Contains(MPETypes.PLAYER_LEAVE), 10));
            Assert.True(body == null);
            Assert.Null(MultiplayManager.Instance.GetPlayerByID(8));
        }

        // The hero's body as the start makes it in the forest road: frames pass with no exception; his attack plays its clip,
        // whose end reaches his controller; the server's showing of his pet makes it from its bundle, following him; his
        // health at 0 reaches his controller's death.
        [Fact]
        public void TheHerosBodyInTheForestRoadAttacksShowsHisPetAndDies()
        {
            EnterTheMainCity();
            EnterMap(201);
            System.IO.TextWriter console = System.Console.Out;
            System.IO.StringWriter log = new System.IO.StringWriter();
            // Console output is captured so any logged exception fails the test. It is restored in
            // finally so a failure does not leave the console redirected.
            System.Console.SetOut(log);
            // 300 frames is about 10 s of the map running.
            try { Host.Run(300); }
            finally { System.Console.SetOut(console); }
            Assert.DoesNotContain("Exception", log.ToString());

            PlayerController hero = Hero.MyHero.heroController;
            hero.MouseDown();
            Host.Run(1);
            // In the map's own data the attack's clip is state 1 and standing is state 0, unlike
            // the constants Player uses.
            Assert.Equal(1, hero.m_PlayerAni.GetAniState()); // the attack's clip
            Assert.True(RunUntil(() => hero.m_PlayerAni.GetAniState() == 0, 5)); // its end stands him again

            Answer(177, new Dictionary<byte, object> { { 244, (byte)0 }, { 1, 55 }, { 3, 1 }, { 4, 1 }, { 5, new Hashtable() } }); // the room has him
            Peer.ServerEvent(new EventData { Code = 199, Parameters = { { 36, 55 }, { 4, 2 }, { 19, (byte)1 } } });
            // Showing the pet loads it from its bundle, which is why up to 60 frames are allowed.
            Assert.True(RunUntil(() => KiteDatas.Kite_RoleID_list.ContainsKey(55), 60));
            KiteController pet = KiteDatas.Kite_RoleID_list[55];
            Assert.Equal("SP30002", pet.name); // the pet of level 2, from its bundle
            // The pet follows the sprite position on the hero's PlayerDress.
            Assert.Same(hero.GetComponent<PlayerDress>().m_SpritePos, pet.GetComponent<KiteFlyFollow>().m_TargetFollow);

            // Setting HP to 0 is enough to bring on the death, which switches input off.
            Hero.MyHero.HP = 0;
            Host.Run(1);
            Assert.False(PlayerInput.ms_active); // dead: no control
        }

        // the server's object detail of a player (a woman of role 2) at (10, 4), with more of his properties
        internal static void PlayerDetail(int id, string name, Hashtable more = null)
        {
            // Eight dress slots, all 0.
            Hashtable dress = new Hashtable { { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 0 }, { 6, 0 }, { 7, 0 }, { 8, 0 } };
            Hashtable detail = new Hashtable
                { { (byte)9, 2 }, { (byte)10, name }, { (byte)11, 0 }, { (byte)12, 1 }, { (byte)13, 300 }, { (byte)14, 400 }, { (byte)25, 0 }, { (byte)26, dress }, { (byte)27, 0 } };
            // Entries in "more" are written over the defaults one key at a time.
            foreach (DictionaryEntry property in more ?? new Hashtable()) detail[property.Key] = property.Value;
            // Sub-code 1 is the object detail. It carries the id, the type, x = 10, z = 4 and the
            // detail table under key 5.
            Answer(177, new Dictionary<byte, object> { { 244, (byte)1 }, { 2, id }, { 6, (byte)ROOMOBJ_TYPE.OBJ_TYPE_PLAYER }, { 7, 10f }, { 8, 4f }, { 9, 1 }, { 5, detail } });
        }

        // Joining a PVP room (op 179 into the arena's waiting map 602): the hero in the room opens the room panel. The room's
        // details put him among its members, so the room's info gives him his seat: he readies, and once leader starts.
        [Fact]
        public void EnteringThePvpRoomMapShowsTheRoomPanelWhereTheHeroReadiesAndAsLeaderStarts()
        {
            EnterTheMainCity();
            EnterMap(602);
            // Entering the waiting map opens the room panel and asks the server for the room's
            // info.
            Assert.True(RunUntil(() => GameUIPVPInRoom.Instance != null && GameUIPVPInRoom.Instance.m_Root.activeSelf, 10));
            Assert.Equal((byte)FREERACE_CMD.EFREECMD_ROOMINFO, LastSent((byte)Operation.FREERACE).Parameters[0]);

            Answer(177, new Dictionary<byte, object> { { 244, (byte)0 }, { 1, 55 }, { 3, 1 }, { 4, 1 }, { 5, new Hashtable { { 8, 1 } } } });
            PlayerDetail(55, "Ann");
            PlayerDetail(8, "Bob");
            Assert.True(RunUntil(() => RoomObjectController.Instance.GetObjectGameObject(8) != null, 60));
            Assert.Same(Hero.MyHero.heroObj, RoomObjectController.Instance.GetObjectGameObject(55)); // no second body
            // The room info seats 55 at 0 and 8 at 4 (key 11). After that, the panel's first seat
            // holds the hero's data.
            Answer((byte)Operation.FREERACE, new Dictionary<byte, object> { { 0, (byte)FREERACE_CMD.EFREECMD_ROOMINFO }, { 19, new Hashtable
                { { (byte)5, "Arena" }, { (byte)50, 1 }, { (byte)53, (byte)1 }, { (byte)18, new Hashtable { { 55, 0 }, { 8, 1 } } },
                  { (byte)11, new Hashtable { { 0, 55 }, { 4, 8 } } } } } });
            GameUIPVPInRoom room = GameUIPVPInRoom.Instance;
            Assert.True(RunUntil(() => room.PosDatas[0].m_PlayerData != null, 10));
            Assert.Equal("Ann", room.PosDatas[0].m_PlayerData.RoleName);

            // While he is not the leader, Start sends READY with 1.
            room.OnBtnStart();
            Assert.True(RunUntil(() => LastSent((byte)Operation.FREERACE).Parameters[0].Equals((byte)FREERACE_CMD.EFREECMD_READY), 5));
            Assert.Equal(1, LastSent((byte)Operation.FREERACE).Parameters[1]);
            Peer.ServerEvent(new EventData { Code = (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_LEADER_CHANGE, Parameters = { { 2, 8 }, { 0, 55 } } });
            // The leader change makes him leader (HeroLeader 1), after which Start sends START.
            Assert.True(RunUntil(() => Hero.MyHero.HeroLeader == 1, 10));
            room.OnBtnStart();
            Assert.True(RunUntil(() => LastSent((byte)Operation.FREERACE).Parameters[0].Equals((byte)FREERACE_CMD.EFREECMD_START), 5));
        }

        [Fact]
        public void KiteCastFromTheRoomPlaysItsEffectOnThatPlayersKite()
        {
            AnotherPlayerInRoom();
            GameObject kite = new GameObject("Kite");
            // Player 8's kite is registered so the cast from actor 8 finds it.
            KiteDatas.Kite_RoleID_list[8] = kite.AddComponent<KiteController>();
            KiteSkillConfig.m_KiteSkill_List[9100] = new KiteSkillData { m_skillID = 9100, m_KiteEffect = 31 };
            LoadedAssets()["ES6031"] = new GameObject("KiteFlash");
            Host.Run(2);

            Peer.ServerEvent(new EventData { Code = (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_SPRITECAST_SKILL, Parameters = { { 2, 8 }, { 8, 9100 } } });
            // The cast attaches the effect's copy as the kite's only child.
            Assert.True(RunUntil(() => kite.transform.childCount == 1, 10));
            Assert.StartsWith("KiteFlash", kite.transform.GetChild(0).name);
        }

        [Fact]
        public void InputToolsShowAfterTwoSecondsAndTheStickDrivesThePlayer()
        {
            Connect();
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            PlayerController player = Player(7);
            GameObject inputObj = new GameObject("PlayerInput");
            // The input object starts inactive so m_PlayerCtrl is set before it wakes.
            inputObj.SetActive(false);
            PlayerInput input = inputObj.AddComponent<PlayerInput>();
            input.m_PlayerCtrl = player;
            inputObj.SetActive(true);
            GameObject joyPrefab = new GameObject("Joystick");
            joyPrefab.SetActive(false);
            joyPrefab.AddComponent<GUITexture>();
            Host.FillSceneReferences(joyPrefab.AddComponent<Joystick>());
            GameObject padPrefab = new GameObject("Touchpad");
            padPrefab.SetActive(false);
            padPrefab.AddComponent<GUITexture>();
            padPrefab.AddComponent<RightTouchpad>();

            input.CreateInputObject(2, joyPrefab, padPrefab);
            // The stick and pad are private fields, so they are read by reflection.
            Joystick stick = (Joystick)typeof(PlayerInput).GetField("m_joystickLeft", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(input);
            RightTouchpad pad = (RightTouchpad)typeof(PlayerInput).GetField("m_touchPad", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(input);
            // The tools stay hidden for 57 frames (about 1.9 s) and show by 62 (about 2.1 s).
            Host.Run(57);
            Assert.False(stick.gameObject.activeSelf);
            Host.Run(5);
            Assert.True(stick.gameObject.activeSelf);
            Assert.True(pad.gameObject.activeSelf);

            // Setting the stick's position directly, before its own frame runs, is read as pushing
            // forward.
            stick.position = new Vector2(0, 1); // the thumb pushed up, read before the stick's own frame
            Host.Run(1);
            Assert.Equal(Vector3.forward, player.m_Motor.movementDirection);
            Assert.True(RunUntil(() => Sent(253, (byte)E_EV_TYPE.EV_PLAYER_DIRINPUT).Count > 0, 10));

            // Disabling the input disables the stick and the pad with it.
            input.enabled = false;
            Assert.False(stick.enabled);
            Assert.False(pad.enabled);
        }

        [Fact]
        public void TouchSkillButtonsCastTheLocalPlayersSkill()
        {
            Connect();
            PlayerController player = Player(7);
            Hero.MyHero.heroObj = player.gameObject;
            Hero.MyHero.MP = 100;
            LoginCode buttons = Place<LoginCode>();
            Host.Run(2);

            // The second skill slot is empty, so nothing is cast.
            buttons.TouchSkill2(); // the second skill: he has only one
            Assert.NotEqual(Skill, player.m_PlayerAni.m_newState);
            buttons.TouchSkill();
            Assert.Equal(Skill, player.m_PlayerAni.m_newState);
            Assert.True(RunUntil(() => Sent(177, 8).Count > 0, 10));
            // Releasing the button leaves a skill that is not held running to its end.
            buttons.TouchSkillUp(); // not a held skill: it goes on
            Assert.Equal(Skill, player.m_PlayerAni.m_newState);
        }

        [Fact]
        public void MotorTurnsAndSendsItsMoveAtMostEveryFifthOfASecondAndSnapsToAFarNetPosition()
        {
            Connect();
            PlayerController player = Player(7);
            CharacterMovementMotor motor = player.m_Motor;
            Host.Run(2);

            motor.SetMoveDir(Vector3.right);
            // The face direction is applied at once, so one frame turns him to face +x.
            motor.SetFaceDir(Vector3.right, true);
            Host.Run(1);
            Assert.Equal(Quaternion.LookRotation(Vector3.right), player.transform.rotation);
            Assert.True(RunUntil(() => Sent(177, 3).Count > 0, 10));
            // The move is sent under key 46 of parameter 4, as six floats.
            float[] move = (float[])((Hashtable)Sent(177, 3).Single().Parameters[4])[(byte)46];
            Assert.Equal(new float[] { 0, 0, 1, 0, 1, 0 }, move);

            int before = Sent(177, 3).Count;
            // Turning every frame for 30 frames (about 1 s) is throttled to one send per fifth of
            // a second. That allows 4 to 6 sends, not 30.
            for (int i = 0; i < 30; i++) // a second of turning back and forth
            {
                motor.SetFaceDir(i % 2 == 0 ? Vector3.forward : Vector3.right);
                Host.Run(1);
            }
            Assert.True(RunUntil(() => Sent(177, 3).Count >= before + 4, 30));
            Assert.InRange(Sent(177, 3).Count - before, 4, 6);

            CharacterMovementMotor remote = Player(8, master: false).m_Motor;
            Host.Run(2);
            // (1, 2) is about 2.2 m from the origin, close enough that the copy walks there
            // instead of jumping.
            remote.NetGetInfo(new float[] { 1, 2, 0, 1, 0, 1 });
            Assert.Equal(Vector3.zero, remote.transform.position); // near: walked to, not snapped
            Assert.Equal(Vector3.forward, remote.movementDirection);
            // (10, 2) is about 10.2 m away, far enough that the copy snaps straight to (10, 0, 2).
            remote.NetGetInfo(new float[] { 10, 2, 0, 1, 0, 0 });
            Assert.Equal(new Vector3(10, 0, 2), remote.transform.position);
        }

        [Fact]
        public void AnimationPlayerCrossFadesTheStateAndCallsItsKeyFrameAndEndOnTheOwner()
        {
            PlayerController player = Player(8, master: false);
            PlayerAnimation ani = player.m_PlayerAni;
            Host.Run(2);
            // Two frames after waking, the stand clip "ani0" is playing.
            Assert.Equal("ani0", ani.m_animation.playing);

            // Speed 2 halves the 0.5 s clip to 0.25 s, about 8 frames. ClampForever holds the last
            // frame until AttackAniEnd stands him up.
            ani.SetAniState(Attack, false, false, 2f);
            Host.Run(1);
            Assert.Equal(Attack, ani.GetAniState());
            Assert.Equal("ani10", ani.m_animation.playing);
            Assert.Equal(WrapMode.ClampForever, ani.m_animation["ani10"].wrapMode);
            Assert.Equal(2f, ani.m_animation["ani10"].speed);
            Assert.Equal(0.5f, ani.GetCurentAniTimeLength());
            Host.Run(8); // at double speed the half-second clip ends after a quarter second: AttackAniEnd stands him up
            Host.Run(1);
            Assert.Equal(Stand, ani.GetAniState());

            // After Stop nothing plays. SetAniState records the new state without starting a clip.
            ani.Stop();
            ani.SetAniState(Run);
            Assert.Equal(Run, ani.m_newState);
            Assert.Null(ani.m_animation.playing);
        }
    }
}
