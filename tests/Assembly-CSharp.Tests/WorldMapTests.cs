/*
 * Runs xUnit tests on HostTest that put map components in a scene, step the host a set number of
 * frames with Host.Run or RunUntil, and then check which objects, colliders and flags changed. The
 * Player helper builds the collider that triggers are fed, and the Key helper wires a StopKey to
 * its Stopper. Several tests change static state: the net flag, input, loaded map designs and the
 * hero. Dispose puts that state back so later tests start clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Inside a map: puzzles, sections, regions, teleport pads and visibility zones, entered by the player.
    public class WorldMapTests : HostTest
    {
        /// <summary>
        /// Undoes what the tests change. The net test sets IsNetGame, the teleport test turns off
        /// PlayerInput.ms_active, and the story test fills the map data and design set. The hero
        /// instance is cleared after the base Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            Game.Instance.IsNetGame = false;
            PlayerInput.ms_active = true;
            MapManager.Instance.ClearMapData();
            StoryMapDesignDatabase.Instance.m_mapDesignSet.Clear();
            base.Dispose();
            Hero.mInstance = null;
        }

        [Fact]
        public void StoryMapControllerLoadsTheSceneDesignAndTakesItsTriggers()
        {
            // The trigger is added before the first frame. An empty list after Host.Run(1) then
            // shows that the controller replaced its triggers with the design's rather than adding
            // to them.
            StoryMapController story = Prepared<StoryMapController>(c => c.m_triggers.Add(new MapTrigger()));
            Host.Run(1);

            StoryMapDesign design = StoryMapDesignDatabase.Instance.m_mapDesignSet["SC003_A"].Designs[0]; // ServerMap/SC003_A.xml
            Assert.Equal(1, design.mapDesignID);
            Assert.Empty(story.m_triggers); // the design's triggers: none yet
        }

        [Fact]
        public void AllPlayersInBoxHoldsOnlyWhileEveryPlayerStandsInside()
        {
            Place<usePhoton>();
            // The parameter string gives the box. The positions below show the result: x 1 with z
            // 1 or 1.5 is inside, while x 5 or z 3 is outside.
            MapCondition inBox = new MapConditionWorld().CreateCondition(new StoryMapConditionData { conditionType = 1, parameters = "0;0;200000;200000" });
            Hero.MyHero.heroObj = new GameObject("Hero");
            Hero.MyHero.heroObj.transform.position = new Vector3(1, 0, 1);
            Assert.True(inBox.IsTrue());

            GameObject other = new GameObject("Other");
            // These three components make the object count as a player. Host.Run(1) lets a frame
            // pass before the condition is checked again.
            other.AddComponent<RoleData>();
            other.AddComponent<PlayerController>();
            other.AddComponent<Health>();
            other.transform.position = new Vector3(5, 0, 1);
            Host.Run(1);
            Assert.False(inBox.IsTrue()); // another player still outside
            other.transform.position = new Vector3(1, 0, 1.5f);
            Assert.True(inBox.IsTrue());
            Hero.MyHero.heroObj.transform.position = new Vector3(1, 0, 3);
            Assert.False(inBox.IsTrue());
        }

        // The local player's body as a trigger sees it: tagged Player, with its role data and collider.
        internal static Collider Player(bool master = true)
        {
            // Triggers are expected to check the Player tag and RoleData.IsMaster. The
            // CharacterController is the collider they receive.
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<RoleData>().IsMaster = master;
            return player.AddComponent<CharacterController>();
        }

        static StopKey Key(Stopper stopper, int id)
        {
            StopKey key = Place<StopKey>();
            key.m_Receiver = stopper;
            key.m_nKeyId = id;
            // With no NetTrigger the key acts only locally. The net test sets m_NetT afterwards.
            key.m_NetT = null;
            return key;
        }

        [Fact]
        public void StopperOpensWhenEveryKeyIsTouched()
        {
            Stopper stopper = Place<Stopper>();
            // The stopper stays shut until keys 1 and 2 have both been touched.
            stopper.m_KeyList = new[] { 1, 2 };
            BoxCollider wall = stopper.gameObject.AddComponent<BoxCollider>();
            StopKey key1 = Key(stopper, 1), key2 = Key(stopper, 2);
            Host.Run(1);
            Assert.False(stopper.m_EffectEnd.activeSelf);

            // After only one of two keys, the wall collider stays on and just that key shows its
            // end effect.
            key1.OnTriggerEnter(Player());
            Assert.True(wall.enabled);
            Assert.True(key1.m_EffectEnd.activeSelf);

            // The second key completes the list, so the wall is disabled and the stopper swaps its
            // normal effect for the end effect.
            key2.OnTriggerEnter(Player());
            Assert.False(wall.enabled);
            Assert.False(stopper.m_EffectNormal.activeSelf);
            Assert.True(stopper.m_EffectEnd.activeSelf);
        }

        [Fact]
        public void NetKeyTellsTheRoomAndTheRoomsTriggerOpensTheKeyElsewhere()
        {
            // A connection plus IsNetGame makes the key report through the room instead of only
            // acting locally.
            Connect();
            Game.Instance.IsNetGame = true;
            Stopper stopper = Place<Stopper>();
            stopper.m_KeyList = new[] { 1 };
            StopKey key = Key(stopper, 1);
            key.m_NetT = key.gameObject.AddComponent<NetTrigger>();
            key.m_NetT.m_Id = 7;
            key.m_NetT.m_MsgReceive = key.gameObject;
            Place<NetTriggerManager>();
            Host.Run(1);

            key.OnTriggerEnter(Player(master: false)); // another player's body: nothing here
            // A body with IsMaster false must not produce event 253.
            Assert.Null(LastSent(253));
            key.OnTriggerEnter(Player());
            // RunUntil steps frames until the event goes out, so the assertion does not depend on
            // an exact frame count.
            Assert.True(RunUntil(() => LastSent(253) != null));
            Dictionary<byte, object> sent = LastSent(253).Parameters;
            // Key 244 carries the event type. The Act hashtable carries the NetTrigger id, here 7.
            Assert.Equal(E_EV_TYPE.EV_SCENE_TRIGGER, sent[244]);
            Assert.Equal(7, ((Hashtable)sent[(byte)ParameterCode.Act])[(byte)E_Act_Trigger.ID]);
            Assert.True(stopper.m_EffectEnd.activeSelf);

            // on a client whose key was not touched, the room's trigger (id 8) opens it
            Stopper other = Place<Stopper>();
            // A second stopper whose key is never touched. It is registered with the manager under
            // id 8, and ActiveTrigger(8) stands for the room's message arriving.
            other.m_KeyList = new[] { 1 };
            StopKey remoteKey = Key(other, 1);
            NetTrigger remote = remoteKey.gameObject.AddComponent<NetTrigger>();
            remote.m_Id = 8;
            remote.m_MsgReceive = remoteKey.gameObject;
            NetTriggerManager.Instance.AddTrigger(remote);
            Host.Run(1);
            NetTriggerManager.Instance.ActiveTrigger(8);
            Assert.True(other.m_EffectEnd.activeSelf);
        }

        [Fact]
        public void RegionControllerOpensOneRegionsObjectsInTurnAndClosesAnother()
        {
            RegionController regions = Place<RegionController>();
            GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c");
            a.SetActive(false);
            b.SetActive(false);
            regions.m_RegionData = new[]
            {
                new RegionObject { m_nRegionID = 1, m_objData = new[] { a, b } },
                new RegionObject { m_nRegionID = 2, m_objData = new[] { c }, m_bActive = true },
            };

            // Region 1 opens and region 2 closes. Only the first object of region 1 turns on at
            // once, and the rest follow over later frames.
            regions.ActiveRegion(1, 2);
            Assert.True(a.activeSelf);
            Assert.False(b.activeSelf); // 0.1 s later
            Assert.False(c.activeSelf);
            // Four frames are enough for b to turn on. Four more let both regions' m_bActive flags
            // settle.
            Host.Run(4);
            Assert.True(b.activeSelf);
            Host.Run(4);
            Assert.True(regions.m_RegionData[0].m_bActive);
            Assert.False(regions.m_RegionData[1].m_bActive);
        }

        [Fact]
        public void MapSectionTriggerClosesOnePartAndOpensTheNext()
        {
            MapPrefab map = Place<MapPrefab>();
            map.m_MapPrefab = new[] { new GameObject("1"), new GameObject("2") };
            Host.Run(1); // map part 1 opens at the start
            // Instantiate names each copy after its source plus "(Clone)", so the prefix
            // identifies part 1.
            Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("1(Clone"));

            MapControl door = Place<MapControl>();
            door.m_CloseID = 1;
            door.m_OpenID = 2;
            // Part 1 is gone one frame after the door is entered. Part 2 appears only after 16
            // more frames.
            door.OnTriggerEnter(Player());
            Host.Run(1);
            Assert.DoesNotContain(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("1(Clone"));
            Host.Run(16);
            Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("2(Clone"));
        }

        [Fact]
        public void TeleportPadFadesMovesThePlayerAndGivesControlBack()
        {
            // The CameraController is tagged MainCamera so the test can read its FadeAlpha when
            // the move is done.
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            CameraController camera = cam.AddComponent<CameraController>();
            TransPlace pad = Place<TransPlace>();
            pad.m_RadarMap = null;
            pad.m_DestPos.position = new Vector3(30, 0, 12);
            Host.Run(1);
            Collider player = Player();

            // SendMessage calls OnTriggerEnter by name. Input is switched off at once and comes
            // back only after the move, each within 30 frames.
            pad.SendMessage("OnTriggerEnter", player);
            Assert.False(PlayerInput.ms_active);
            Assert.True(RunUntil(() => player.transform.position == new Vector3(30, 0, 12), 30));
            Assert.True(RunUntil(() => PlayerInput.ms_active, 30));
            Assert.Equal(0f, camera.FadeAlpha);
        }

        [Fact]
        public void VisibilityZoneShowsItsObjectsWhileThePlayerIsInside()
        {
            VisibleController zone = Place<VisibleController>();
            GameObject tree = new GameObject("tree");
            zone.m_ObjToControl = new[] { tree };
            // After five frames the zone has hidden its object before any player enters.
            Host.Run(5);
            Assert.False(tree.activeSelf);

            // Each call passes a new Player collider, so entry and exit are each checked with
            // their own collider.
            zone.OnTriggerEnter(Player());
            Assert.True(tree.activeSelf);
            zone.OnTriggerExit(Player());
            Assert.False(tree.activeSelf);
        }
    }
}
