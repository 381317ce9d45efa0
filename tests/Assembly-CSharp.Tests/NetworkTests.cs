/*
 * Exercises the Photon client through HostTest. Connect places the NetMsgHandler dispatcher and
 * connects. Answer and Event push a server response or event and run frames, up to 100, until a
 * condition holds. Responses are routed by operation code (164 queue, 165 friends, 169 level, 170
 * attribute, 177 room object, 180 items, 211 auction, 223 tasks, 229 shop buy), and events by
 * their code (158 team, 165 notices, 192 room setting, 199 sprite). The full event args are
 * recorded, so the tests can check UID and Params as well as the type. Dispose clears the
 * singletons and static flags these tests change, so none leaks into the next test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The Photon client, the dispatcher and the answers it hands to the hero, the bag and the room.
    public class NetworkTests : HostTest
    {
        /// <summary>
        /// Holds whole MPEventArgs, unlike the login tests, because some asserts read UID and
        /// Params.
        /// </summary>
        readonly List<MPEventArgs> events = new List<MPEventArgs>();

        void Record(MPEventArgs args) { events.Add(args); }

        public NetworkTests()
        {
            // Attached in the constructor, so every event from the start of each test is recorded.
            MultiplayManager.Instance.onMPEvent += Record;
        }

        public override void Dispose()
        {
            MultiplayManager.Instance.onMPEvent -= Record;
            // Clears the hero and dispatcher singletons, the room objects, and the sprite attack
            // and show flag set by the attribute and sprite tests.
            Hero.mInstance = null;
            NetMsgHandler.Instance = null;
            RoomObjectController.Instance.Clear();
            KiteDatas.Instance.m_ProAtk = 0;
            KiteDatas.m_KiteShow = false;
            base.Dispose();
        }

        bool Raised(MPETypes type) { return events.Exists(e => e.Type == type); }

        // The config tables, as GameConfigLoader loads them.
        internal static void LoadTables()
        {
            // The instance is created before Init loads the tables into it.
            GameConfig.CreateInstance();
            GameConfig.Instance.Init();
        }

        // A hero with role data, as after the role login.
        internal static Hero NewHero()
        {
            // After the singleton is cleared, Hero.MyHero returns a new hero, which then gets
            // empty role data.
            Hero.mInstance = null;
            Hero.MyHero.myRoleData = new RoleDataRaw();
            return Hero.MyHero;
        }

        // A connected game with the dispatcher placed.
        internal static void Connect()
        {
            Place<NetMsgHandler>();
            // Qualified because this class's own Connect hides the base one, so an unqualified
            // call would call itself. The dispatcher is placed first so that answers are handled.
            HostTest.Connect();
        }

        // The server's answer for op, frames run until done() holds.
        internal static void Answer(byte op, short returnCode, Dictionary<byte, object> parameters, Func<bool> done)
        {
            // A null parameter set becomes an empty dictionary, so handlers always get a
            // Parameters table.
            Peer.ServerRespond(new OperationResponse { OperationCode = op, ReturnCode = returnCode, Parameters = parameters ?? new Dictionary<byte, object>() });
            Assert.True(RunUntil(done, 100));
        }

        internal static void Event(byte code, Dictionary<byte, object> parameters, Func<bool> done)
        {
            // Event parameters are passed on as given, with no null replacement.
            Peer.ServerEvent(new EventData { Code = code, Parameters = parameters });
            Assert.True(RunUntil(done, 100));
        }

        [Fact]
        public void ConnectReportsOkAndATaskRequestGoesOutAsOp223()
        {
            Connect();
            Assert.True(RunUntil(() => Raised(MPETypes.CONNECTSERVER_OK)));

            // RequestTask returns true once the request is queued. The operation carries the
            // sub-operation under key 1 and the task id under key 3.
            Assert.True(Game.Instance.RequestTask(TASK_OP_CODE.TASK_DAILY_QUICK_FINISH, 120001));
            Assert.True(RunUntil(() => LastSent(223) != null));
            Dictionary<byte, object> sent = LastSent(223).Parameters;
            Assert.Equal((byte)TASK_OP_CODE.TASK_DAILY_QUICK_FINISH, sent[1]);
            Assert.Equal(120001, sent[3]);
        }

        [Fact]
        public void PausingTheAppTellsTheServer()
        {
            Connect();
            // Sends the pause callback as Unity would, with true for paused. The server hears of
            // it as op 242 with 1 under key 244.
            NetMsgHandler.Instance.SendMessage("OnApplicationPause", true);
            Assert.True(RunUntil(() => LastSent(242) != null));
            Assert.Equal((byte)1, LastSent(242).Parameters[244]);
            Assert.True(NetMsgHandler.Instance.IsOnPause);
        }

        [Fact]
        public void QueueAnswerStoresTheWaitAndRaisesQueueUp()
        {
            Connect();
            // Key 1 is the wait left (90) and key 2 the queue length (12).
            Answer(164, 0, new Dictionary<byte, object> { { 1, 90 }, { 2, 12 } }, () => Raised(MPETypes.SERVER_QUEUE_UP));

            Assert.Equal(90, ServerManager.Instance.QueueLeftTime);
            Assert.Equal(12, ServerManager.Instance.QueueMemberCount);
        }

        [Fact]
        public void LevelAnswerLevelsTheHeroUpAndFillsHpAndMp()
        {
            LoadTables();
            Connect();
            // HP is set to 1 so the refill can be seen. The level (5) travels as the return code.
            NewHero().HP = 1;
            Answer(169, 5, null, () => Hero.MyHero.Level == 5);

            Assert.Equal(5, Hero.MyHero.Level);
            Assert.Equal(Hero.MyHero.MaxHP, Hero.MyHero.HP);
            Assert.Equal(Hero.MyHero.MaxMP, Hero.MyHero.MP);
        }

        // An item as the server sends it: its bag position (key 2) and index there (key 3) beside the item's own keys.
        internal static Hashtable NetItem(int uid, int baseId, int count, int index, int position)
        {
            // Keys 2 and 3 are plain bytes for the bag position and index, beside the
            // ITEM_OP_PARAM keys for uid, base item, stack count and bind flag.
            return new Hashtable
            {
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_UID, uid }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID, baseId },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK, count }, { (byte)3, index },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG, 0 }, { (byte)2, position },
            };
        }

        [Fact]
        public void ItemListAnswerFillsTheBag()
        {
            LoadTables();
            NewHero();
            Connect();
            // One stack of five 2001 items at index 3 in bag position 2, under entry key 1.
            Hashtable items = new Hashtable { { 1, NetItem(501, 2001, 5, 3, 2) } };
            Answer(180, 0, new Dictionary<byte, object> { { 0, (byte)1 }, { 15, items } }, () => Raised(MPETypes.LOAD_ROLE_ITEM));

            InvGameItem potion = Hero.MyHero.HeroBackpack.GetItemByIndex(0); // the bag is sorted after loading
            Assert.NotNull(potion);
            Assert.Equal(501, potion.ItemUID);
            Assert.Equal(5, Hero.MyHero.HeroBackpack.GetItemAmount(2001)); // five potions at bag index 3
        }

        [Fact]
        public void NewTaskAnswerAddsTheTaskAtTheGivenPhase()
        {
            LoadTables();
            Connect();
            // Sub-operation 2 is a new task, key 3 the task id and key 4 its current phase.
            Answer(223, 0, new Dictionary<byte, object> { { 1, (byte)2 }, { 3, 110111 }, { 4, 2 } }, () => Raised(MPETypes.TASK_NEW));

            Assert.True(Hero.MyHero.m_TaskList.ContainsKey(110111));
            Assert.Equal(2, Hero.MyHero.m_TaskList[110111].nCurrentPhase);
        }

        [Fact]
        public void AuctionSellAnswerPassesTheResultOn()
        {
            Connect();
            // The return code (3) reaches the event as its UID.
            Answer(211, 3, null, () => Raised(MPETypes.AUCTION_SELL));

            MPEventArgs sell = events.Find(e => e.Type == MPETypes.AUCTION_SELL);
            Assert.NotNull(sell);
            Assert.Equal(3, sell.UID);
        }

        [Fact]
        public void ShopBuyAnswerRaisesBuyOkWithItemCountAndPrice()
        {
            Connect();
            // Return code 0 is read as a refusal, and return code 1 as a purchase.
            Answer(229, 0, new Dictionary<byte, object> { { 1, 2001 }, { 7, 5 }, { 10, 50 } }, () => Raised(MPETypes.SHOPBUY_ITEM_FAIL));
            Assert.False(Raised(MPETypes.SHOPBUY_ITEM_OK)); // a refusal reads as refused
            Answer(229, 1, new Dictionary<byte, object> { { 1, 2001 }, { 7, 5 }, { 10, 50 } }, () => Raised(MPETypes.SHOPBUY_ITEM_OK));

            MPEventArgs buy = events.Find(e => e.Type == MPETypes.SHOPBUY_ITEM_OK);
            Assert.NotNull(buy);
            // Item, count and price come from keys 1, 7 and 10, in that order.
            Assert.Equal(new object[] { 2001, 5, 50 }, buy.Params.ToArray());
        }

        [Fact]
        public void ServerNoticeEventReplacesTheHeroNotices()
        {
            Connect();
            Hero.MyHero.ServerNotification.Add("old");
            // Key 245 holds a table of notices, and the whole hero list is replaced by its
            // entries.
            Event(165, new Dictionary<byte, object> { { 245, new Hashtable { { 1, "Maintenance at noon" } } } },
                () => !Hero.MyHero.ServerNotification.Contains("old"));

            Assert.Equal(new[] { "Maintenance at noon" }, Hero.MyHero.ServerNotification.ToArray());
        }

        [Fact]
        public void AwardedItemGoesIntoTheBag()
        {
            LoadTables();
            NewHero();
            // Queued straight into the manager and dispatched by UpdateEvent, so no connection is
            // needed.
            MultiplayManager.Instance.AddNewEvent(new MPEventArgs { Type = MPETypes.AWARD_ITEM, Params = { NetItem(601, 2002, 2, 0, 2) } });
            MultiplayManager.Instance.UpdateEvent();

            Assert.Equal(2, Hero.MyHero.HeroBackpack.GetItemAmount(2002));
        }

        [Fact]
        public void PlayerJoiningTheRoomIsListedAndAnnounced()
        {
            MultiplayManager.Instance.AddPlayer(new Player(77));
            MultiplayManager.Instance.UpdateEvent();

            Assert.Contains(MultiplayManager.Instance.MembersInRoom, p => p.PlayerID == 77);
            MPEventArgs join = events.Find(e => e.Type == MPETypes.PLAYER_JOIN);
            Assert.Equal(77, join.UID);
            // The player is removed again because the room member list lives on the manager
            // singleton.
            MultiplayManager.Instance.LeavePlayer(77);
        }

        [Fact]
        public void PvpRoomSettingEventReachesTheOpenRoom()
        {
            Connect();
            GameUIPVPInRoom room = Place<GameUIPVPInRoom>();
            Host.Run(1);
            room.m_Root.SetActive(true); // shown as the room window is
            // Key 1 picks the use-drug setting and key 0 carries its value. The test waits until
            // the room's checkbox sprite shows it.
            Event(192, new Dictionary<byte, object> { { 1, (byte)E_ROOMSET_TYPE.ERT_USEDRUG }, { 0, (byte)0 } },
                () => room.m_SPUseDrug.spriteName == "checkbox_selected");
        }
        [Fact]
        public void FriendListAnswerSortsFriendsByOnlineState()
        {
            Connect();
            Hashtable friend = new Hashtable
            {
                { (byte)IFLDDATA.FRIEND_ONLINE, 1 }, { (byte)IFLDDATA.FRIEND_CLASS, 2 }, { (byte)IFLDDATA.ROLE_ID, 4711 },
                { (byte)IFLDDATA.NAME, "Brakk" }, { (byte)IFLDDATA.LEVEL, 12 },
            };
            // Sub-operation 0 with key 9 set to 1 and the friends under key 5. The handler sets
            // the finish flag once they are stored.
            Answer(165, 0, new Dictionary<byte, object> { { 0, (byte)0 }, { 9, 1 }, { 5, new Hashtable { { 1, friend } } } },
                () => Hero.MyHero.m_bFinishLoadFriendData);

            Assert.Equal(1, Hero.MyHero.GetOnlineFriendCount());
            Assert.Equal("Brakk", Hero.MyHero.GetFriendByRoleId(4711).m_Name);
            Assert.True(Hero.MyHero.IsFriend("Brakk"));
        }

        [Fact]
        public void AnswersAreHandledInTheOrderTheyCame()
        {
            Connect();
            // The first answer needs no wait. The second waits for two queue events, so the values
            // read below must come from the later answer.
            Answer(164, 0, new Dictionary<byte, object> { { 1, 90 }, { 2, 12 } }, () => true);
            Answer(164, 0, new Dictionary<byte, object> { { 1, 30 }, { 2, 4 } }, () => events.FindAll(e => e.Type == MPETypes.SERVER_QUEUE_UP).Count == 2);

            Assert.Equal(30, ServerManager.Instance.QueueLeftTime);
            Assert.Equal(4, ServerManager.Instance.QueueMemberCount);
        }

        [Fact]
        public void RoomObjectRemoveAnswerHidesTheMonster()
        {
            Connect();
            RoomObjectController.Instance.Add(300, 5, true);
            RoomObject wolf = RoomObjectController.Instance.GetRoomObject(300);
            wolf.ObjectType = (byte)ROOMOBJ_TYPE.OBJ_TYPE_MONSTER;
            wolf.m_gameObject = new GameObject("Wolf");
            // Sub-operation ERCS_OBJECT_REMOVE under key 244 and the object id under key 11.
            Answer(177, 0, new Dictionary<byte, object> { { 244, (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REMOVE }, { 11, 300 } },
                () => RoomObjectController.Instance.GetRoomObject(300) == null);

            // The monster's object is deactivated, not destroyed, so the reference can still be
            // read.
            Assert.False(wolf.m_gameObject.activeSelf);
        }

        [Fact]
        public void NewObjectBesideTheHeroIsAskedForItsDetail()
        {
            LoadTables();
            Connect();
            // The hero is placed in map 101, region 5, the same region as the new object, which
            // leads to a detail request.
            NewHero().SceneMapId = 101;
            Hero.MyHero.m_SceneMapRegion = 5;
            RoomObjectController.Instance.ObjectNew(400, 5);

            Assert.True(RunUntil(() => LastSent(177) != null));
            Assert.Equal((byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECTDETAIL, LastSent(177).Parameters[244]);
            // The detail request carries the object id under key 2.
            Assert.Equal(400, LastSent(177).Parameters[2]);
            Assert.NotNull(RoomObjectController.Instance.GetRoomObject(400));
        }

        [Fact]
        public void MasterPlayerLoginDataWearsTheHeroDress()
        {
            RoleDataRaw role = NewHero().myRoleData;
            role.Level = 7;
            Player me = new Player(1) { IsMasterPlayer = true, PlayerName = "Ayla", myRoleData = role };

            RoleLoginData login = me.GenerateLoginData();
            Assert.Equal("Ayla", login.Name);
            Assert.Equal(7, login.Level);
            Assert.Equal(Hero.MyHero.DressingModels, login.ModelIDs);
            // The login data gets an equal copy of the hero's dress models, so later changes to
            // one do not change the other.
            Assert.NotSame(Hero.MyHero.DressingModels, login.ModelIDs);
        }

        [Fact]
        public void ConnectingToAnAddressOffThisMachineReportsANetworkError()
        {
            Place<NetMsgHandler>();
            // The host name cannot be reached, so the connect attempt raises NETWORKERROR.
            Game.Instance.StartNewConnect("login.invalid:4530", "LoginServer");

            Assert.True(RunUntil(() => Raised(MPETypes.NETWORKERROR)));
            Assert.False(Game.Instance.Connected);
        }

        [Fact]
        public void TaskListAnswerSplitsDoneAndOpenTasksAndOffersTheNextOnes()
        {
            LoadTables();
            NewHero();
            Connect();
            // Key 5 set to 1 marks 110101 as done. 110111 is open at phase 2.
            Hashtable tasks = new Hashtable
            {
                { 110101, new Hashtable { { (byte)5, 1 } } },
                { 110111, new Hashtable { { (byte)4, 2 }, { (byte)5, 0 } } },
            };
            // Sub-operation 1 is the full task list, under key 2.
            Answer(223, 0, new Dictionary<byte, object> { { 1, (byte)1 }, { 2, tasks } }, () => Raised(MPETypes.LOAD_ROLE_TASK));

            Assert.Equal(new[] { 110101 }, Hero.MyHero.m_CompleteTask.ToArray());
            Assert.Equal(2, Hero.MyHero.m_TaskList[110111].nCurrentPhase);
            Assert.Contains(130001, Hero.MyHero.m_FutureTask); // also follows 110101
            Assert.DoesNotContain(110111, Hero.MyHero.m_FutureTask); // already accepted
            Assert.DoesNotContain(110101, Hero.MyHero.m_FutureTask); // done
            Assert.True(Hero.MyHero.m_bFinishLoadTaskData);
        }

        [Fact]
        public void TaskCompleteAnswerEndsATaskButKeepsADailyOneAsDone()
        {
            LoadTables();
            NewHero();
            Connect();
            Hero.MyHero.InitTask(110111, TaskManager.GetTaskData(110111));
            RoleTaskData daily = TaskManager.GetTaskData(120001);
            // Status 2 on the daily task changes how its completion is handled below.
            daily.nTaskStatus = 2;
            Hero.MyHero.InitTask(120001, daily);

            // Sub-operation 3 completes task 110111. It leaves the task list, joins the done list,
            // and its follow-up 110120 is offered.
            Answer(223, 0, new Dictionary<byte, object> { { 1, (byte)3 }, { 3, 110111 }, { 5, 1 } }, () => Raised(MPETypes.TASK_COMPLETE));
            Assert.False(Hero.MyHero.m_TaskList.ContainsKey(110111));
            Assert.Contains(110111, Hero.MyHero.m_CompleteTask);
            Assert.Contains(110120, Hero.MyHero.m_FutureTask);

            events.Clear();
            Answer(223, 0, new Dictionary<byte, object> { { 1, (byte)3 }, { 3, 120001 }, { 5, 1 } }, () => Raised(MPETypes.TASK_COMPLETE));
            // The daily task stays listed, with status 3 and phase 5, and is not added to the done
            // list.
            Assert.Equal(3, Hero.MyHero.m_TaskList[120001].nTaskStatus);
            Assert.Equal(5, Hero.MyHero.m_TaskList[120001].nCurrentPhase);
            Assert.DoesNotContain(120001, Hero.MyHero.m_CompleteTask);
        }
        [Fact]
        public void AttributeAnswerGoesToTheHeroTheGuildBonusOrTheSprite()
        {
            LoadTables();
            NewHero();
            Connect();
            // The return code picks the attribute (10 strength, 8 sprite attack, 16 move speed)
            // and key 245 carries the value. With no key 246 the value goes to the hero's base, 6
            // sends it to the guild bonus and 7 to the sprite.
            Answer(170, 10, new Dictionary<byte, object> { { 245, 40 } }, () => Hero.MyHero.HeroSTR == 40);
            Answer(170, 10, new Dictionary<byte, object> { { 245, 7 }, { 246, (short)6 } }, () => Hero.MyHero.GuildAdd_HeroSTR == 7);
            Answer(170, 8, new Dictionary<byte, object> { { 245, 55 }, { 246, (short)7 } }, () => KiteDatas.Instance.m_ProAtk == 55);
            Answer(170, 16, new Dictionary<byte, object> { { 245, 6.5f } }, () => Hero.MyHero.MoveSpeed == 6.5f);

            Assert.Equal(40, Hero.MyHero.HeroSTR); // the bonuses leave the base value alone
        }
        [Fact]
        public void TeamEventsAddAndDropMembers()
        {
            Connect();
            NewHero().SetTeam(new Team());
            // Member fields by key: 3 role id 88, 4 name, 5 level 9, 11 guild 3, and 12.
            Hashtable brakk = new Hashtable { { (byte)3, 88 }, { (byte)4, "Brakk" }, { (byte)5, 9 }, { (byte)11, 3 }, { (byte)12, 2 } };
            Event(158, new Dictionary<byte, object> { { 1, (byte)E_TeamOp.TEAM_MEMBER_JOIN }, { 7, new Hashtable { { 1, brakk } } } },
                () => Raised(MPETypes.TEAM_OP_EVENT));

            Team team = Hero.MyHero.GetHeroTeam();
            Assert.True(team.IsInTeam("Brakk"));
            Assert.Equal(3, team.GetMemberByIndex(0).guildID);
            Assert.Equal(9, team.GetMemberByIndex(0).level);

            // Leave names the member by role id under key 3. The team object itself is kept, only
            // emptied.
            Event(158, new Dictionary<byte, object> { { 1, (byte)E_TeamOp.TEAM_MEMBER_LEAVE }, { 3, 88 } }, () => team.GetMemberCount() == 0);
            Assert.Same(team, Hero.MyHero.GetHeroTeam());
        }
        [Fact]
        public void SpriteEventSetsTheHeroSpriteShown()
        {
            Connect();
            NewHero().myRoleData.RoleID = 12;
            KiteDatas.m_KiteShow = false;
            // Key 36 matches the hero's role id 12, and key 19 set to 1 turns the sprite display
            // on.
            Event(199, new Dictionary<byte, object> { { 36, 12 }, { 4, 3 }, { 19, (byte)1 } }, () => KiteDatas.m_KiteShow);
        }
    }
}
