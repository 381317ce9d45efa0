/*
 * Tests for the Hero singleton's task flow, auction lists and auto-path, and for RoleData's scene
 * registration and item reset, all against a connected test host. The task test follows the usual
 * round trip: the hero sends a request, the test then plays the server's reply through the
 * matching ByServer method, and finally it checks the hero's state and the NPC offers. Dispose
 * clears the hero and the static role list so each test starts without registered roles.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The Hero singleton's task, auction and auto-path state, and the role data it is built on.
    public class HeroMoreTests : HostTest
    {
        public HeroMoreTests()
        {
            HeroTablesTests.LoadConfig();
            Connect();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            // RoleData.m_Roles is static, and without clearing it roles from one test would still
            // be listed in the next.
            RoleData.m_Roles.Clear();
            base.Dispose();
        }

        [Fact]
        public void CompletedTaskIsAskedForThenItsFollowerIsOfferedAndTakenUp()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.InitTask(110101, TaskManager.GetTaskData(110101)); // a talk task (type 8) is done once taken
            Assert.True(hero.TaskComplete(110101));
            SentOperation sent = HeroTests.Sent(223);
            Assert.Equal((byte)TASK_OP_CODE.TASK_COMPLETE, sent.Parameters[1]);
            Assert.Equal(110101, sent.Parameters[3]);

            // Only the server's confirmation marks the task complete and takes it off the active
            // count.
            hero.TaskCompleteByServer(110101);
            Assert.True(hero.IsCompleteTask(110101));
            Assert.Equal(0, hero.nTaskCount);
            List<StaticTaskData> offered = new List<StaticTaskData>();
            hero.GetNpcTask(10004, ref offered);
            Assert.Equal(110111, Assert.Single(offered).nTaskID);

            Assert.True(hero.NewTask(110111));
            sent = HeroTests.Sent(223);
            Assert.Equal((byte)TASK_OP_CODE.TASK_NEWTASK, sent.Parameters[1]);
            Assert.Equal(110111, sent.Parameters[3]);
            // The server reply takes up the follower with a phase of 0, and the phase is the kill
            // count that TaskComplete checks.
            hero.TaskNewByServer(110111, 0);
            Assert.False(hero.TaskComplete(110111)); // 0 of 3 wolves
            hero.TaskPhaseByServer(110111, 3);
            Assert.True(hero.TaskComplete(110111));
            offered.Clear();
            // Once the follower has been taken, NPC 10004 has nothing left to offer.
            hero.GetNpcTask(10004, ref offered);
            Assert.Empty(offered);
        }

        [Fact]
        public void TaskMissingFromTheTableIsNeitherAskedForNorTakenUp()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            Assert.False(hero.NewTask(999999));
            // An id missing from the task table is ignored on every path, whether asked for, sent
            // by the server or deleted.
            hero.TaskNewByServer(999999, 0);
            Assert.False(hero.DelTaskByServer(999999));
            Assert.Equal(0, hero.nTaskCount);
            Host.Run(3);
            Assert.DoesNotContain(Peer.SentOperations, o => o.OperationCode == 223);
        }

        [Fact]
        public void AuctionSearchResultsAreKeptByTypeAndFoundByAuctionId()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            InvAuctionItem found = new InvAuctionItem();
            found.LoadActionItem(new Hashtable
            {
                { (byte)ObjAttr.P_ITEMID, 2001 }, { (byte)ObjAttr.P_COUNT, 5 }, { (byte)ObjAttr.P_REMAIN_TIME, 60 },
                { (byte)ObjAttr.P_BID_PRICE, 10 }, { (byte)ObjAttr.P_FIX_PRICE, 50 }, { (byte)ObjAttr.P_AUCTION_ID, 9000000001L },
            });
            // The list for a type has to be set up before items of that type are added.
            hero.InitSearchAuctionByType(found.GetAuctionItemType()); // as GameUIAuction does before searching
            hero.AddAuctionItem(found);
            Assert.Same(found, Assert.Single(hero.GetAuctionList(found.GetAuctionItemType())));
            // The lookup takes a long id, so an auction id above the int range, such as
            // 9000000001, is still found.
            Assert.Same(found, hero.GetAuctionItemByUID(9000000001L));

            InvGameItem potions = HeroTests.Item(70, 2001); // 5 potions put up, 2 of them sold
            potions.CountOfStack = 5;
            hero.ReplaceAuctionItem(potions);
            hero.m_tryAuctionItemAmont = 2;
            // Finishing takes the amount tried from the stack, 5 − 2 = 3, and clears the pending
            // item.
            hero.FinishAuctionItem();
            Assert.Equal(3, hero.HeroBackpack.GetItemByUID(70).CountOfStack);
            Assert.Null(hero.GetTryAuctionItem());
        }

        [Fact]
        public void RoleDataJoinsTheSceneRolesAndClearsItsItems()
        {
            RoleData role = Place<RoleData>();
            role.RoleType = 2;
            role.IsMaster = true;
            // The role joins m_Roles when it starts, and its RoleType is copied into DataRaw.
            Host.Run(1);
            Assert.Contains(role, RoleData.m_Roles);
            Assert.Equal(2, role.DataRaw.RoleType);

            RoleDataRaw raw = role.DataRaw;
            raw.Equipments[2] = new InvGameItem();
            raw.DressingModels[0] = 7;
            raw.BackpackItems.Add(new InvGameItem());
            raw.WarehouseItems.Add(new InvGameItem());
            // ClearItems empties the equipment slots and zeroes the dressing models, keeping the
            // sizes at 11 and 8, and clears the backpack.
            raw.ClearItems();
            Assert.Equal(11, raw.Equipments.Length);
            Assert.Null(raw.Equipments[2]);
            Assert.Equal(new int[8], raw.DressingModels);
            Assert.Empty(raw.BackpackItems);
            Assert.Single(raw.WarehouseItems); // the warehouse is loaded apart

            Object.DestroyImmediate(role.gameObject);
            // Destroying the object takes the role out of the static list.
            Assert.DoesNotContain(role, RoleData.m_Roles);
        }

        [Fact]
        public void AutoPathWalksToANpcOfThisMapAndGivesUpWithoutARoad()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            Place<PublicZoneController>();
            GameObject player = new GameObject("Player");
            player.AddComponent<RoleData>().IsMaster = true;
            PlayerController pc = player.AddComponent<PlayerController>();
            pc.m_Motor = player.AddComponent<CharacterMovementMotor>();
            hero.SetPlayerController(pc);
            Host.Run(1);

            hero.GameMapId = 401; // the elder stands in town; no teleporter leads there from here
            hero.AutoWayToNpc(10004);
            // With no road to the NPC's map the walk is abandoned, the NPC id is reset to 0 and
            // path-finding is never started.
            Assert.Equal(0, hero.GetAutoWayNpcID());
            Assert.False(pc.IsOnFindWay);

            hero.GameMapId = 101;
            GameObject npc = new GameObject("Elder");
            // The NPC stays inactive until its id is set, so it registers with the right id when
            // it is switched on.
            npc.SetActive(false);
            npc.AddComponent<NpcController>().npcID = 10004;
            npc.transform.position = new Vector3(10, 0, 20);
            npc.SetActive(true);
            hero.AutoWayToNpc(10004);
            Assert.Equal(10004, hero.GetAutoWayNpcID());
            Assert.True(pc.IsOnFindWay);
            NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
            // The agent is sent to the NPC's own position, x = 10 and z = 20.
            Assert.Equal(10f, agent.destination.x);
            Assert.Equal(20f, agent.destination.z);
        }
    }
}
