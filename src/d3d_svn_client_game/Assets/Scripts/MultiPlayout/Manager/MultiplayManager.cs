/*
 * Keeps the client's multiplayer room state in a singleton that is created on first use. That
 * state covers room members, four room slots (actor ID, lock and ready flags), the browsable room
 * list, and the chosen story, scene and difficulty. Network events enter through
 * BoardcastSyncEvent, which dispatches by event code to team, story-room and UI handlers and then
 * raises onSyncEvent. Many of those handlers, and AddPlayer and LeavePlayer, only enqueue
 * MPEventArgs. UpdateEvent drains that queue in order, applies each event through ProcessMPEvent
 * and then raises onMPEvent, so queued changes take effect only when UpdateEvent runs. Slot
 * assignment logic runs only while IsRoomMaster is true.
 */
using ExitGames.Client.Photon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Hashtable = System.Collections.Hashtable;

public class MultiplayManager
{
    public delegate void OnEventHandler(MPEventArgs args);
    public event OnEventHandler onMPEvent;
    public  delegate void OnSyncEventHandler(EventData eventData);
    public  event OnSyncEventHandler onSyncEvent;
    public  bool IsLoginOK = false;

    private bool m_isRoomMaster = false;
    public bool IsPubZone = false;

    public bool IsTeamGameVer = true;              //是否组队模式

    
    /// <summary>
    /// The getter reports false inside a public zone even when the stored flag is true, so setting
    /// true and reading back can still give false.
    /// </summary>
    public  bool IsRoomMaster
    {
        get {

            return m_isRoomMaster && !IsPubZone;
        }
        set { m_isRoomMaster = value; }
    }

    private bool bAllIsReady = false;
    //房主行为，检查是否完成全部开始
    public bool CheckHostGameStart()
    {
        bool isAllReady = true;
        // Scans the four slots, skipping empty ones (actor ID 0) and the local hero's own slot, so
        // the host never has to be ready itself. Example: slots {host, 12 ready, 0, 15 not ready}
        // stop at 15 and return false; with no other occupied slots the result is true.
        for (int i = 0; i < 4; i++)
        {
            if (m_roomSlots[i].actorID != 0 && m_roomSlots[i].actorID != Hero.MyHero.MPActorID && m_roomSlots[i].isReady == false)
            {
                //条件没有符合
                isAllReady = false;
                break;
            }
        }
        return isAllReady;
    }
    //修改锁定状态
    public void SetRoomSlotLock(int nIndex, bool bValue)
    {
        // nIndex is used directly as an array index, so it must be 0 to 3, the length of
        // m_roomSlots.
        m_roomSlots[nIndex].isLocked = bValue;
        SendRoomSlots();
    }
    //判断是否被锁
    public bool GetRoomSlotIsLocked(int nIndex)
    {
        return m_roomSlots[nIndex].isLocked;
    }

    //判断是否被准备
    public bool GetRoomSlotIsReady(int nIndex)
    {
        return m_roomSlots[nIndex].isReady;
    }

    //检查准备状态
    public bool GetIsReadyByID(int uid)
    {
        // Matches by actor ID and returns the first match's ready flag; an unseated ID, or 0,
        // gives false.
        for (int i = 0; i < 4; i++)
        {
            if (m_roomSlots[i].actorID != 0 && m_roomSlots[i].actorID == uid)
            {
                return m_roomSlots[i].isReady;
            }
        }
        return false;
    }

    public  Player GetPlayerByRoomSlot(int nIndex)
    {
        // Maps a slot to its Player through the actor ID; an empty slot, or an ID with no entry in
        // MembersInRoom, returns null.
        int id = m_roomSlots[nIndex].actorID;
        if (id != 0)
        {
            foreach (Player p in MembersInRoom)
            {
                if (p.PlayerID == id)
                {
                    return p;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 向空位放入新的玩家，适用于加入房间和房主房间
    /// </summary>
    /// <param name="player"></param>
    public void AddPlayer(Player player)
    {
        // Removing any existing entry first keeps at most one Player per ID, so a rejoin replaces
        // the old object instead of adding a duplicate.
        RemovePlayerByID(player.PlayerID);

        MembersInRoom.Add(player);

        // The join event is only queued; listeners see it on the next UpdateEvent.
        MPEventArgs args = new MPEventArgs();
        args.Type = MPETypes.PLAYER_JOIN;
        args.UID = player.PlayerID;
        mEvents.Enqueue(args);

        if (IsRoomMaster)
        {
            IsHadCorrectRoomInfo = true;
            //预留未进来的空位置
            bool bHasSlot;
            // Seats every member that lacks a slot, not just the new player, into the first slot
            // that is unlocked and empty. Members are visited in join order. Example: slots {A,
            // locked, 0, 0} with new member B put B in slot 2.
            foreach (Player p in MembersInRoom)
            {
                bHasSlot = false;
                for (int i = 0; i < m_roomSlots.Length; i++)
                {
                    if (m_roomSlots[i].actorID == p.PlayerID)
                    {
                        bHasSlot = true;
                        break;
                    }
                }
                //执行自动分配插槽
                if (!bHasSlot)
                {
                    for (int i = 0; i < m_roomSlots.Length; i++)
                    {
                        if (!m_roomSlots[i].isLocked && m_roomSlots[i].actorID == 0)
                        {
                            m_roomSlots[i].actorID = p.PlayerID;
                            break;
                        }
                    }
                }
            }

            // If every unlocked slot was already taken, the new player stays unseated and is
            // passed to SendKickPlayer.
            bool isFitSlot = false;
            for (int i = 0; i < m_roomSlots.Length; i++)
            {
                if (m_roomSlots[i].actorID == player.PlayerID)
                {
                    isFitSlot = true;
                    break;
                }
            }
            //try to find a slot or kick him
            if (!isFitSlot)
            {
                SendKickPlayer(player.PlayerID);
            }

            // After seating, the slot table goes to SendRoomSlots and an UPDATE_ROOMSLOTS event is
            // queued for the next UpdateEvent.
            SendRoomSlots();
            AddNewEvent(MPETypes.UPDATE_ROOMSLOTS);
        }
    }
     //只针对room master 在room  slot上
    public void LeavePlayer(int uID)
    {
        // Every client drops the member and queues PLAYER_LEAVE; only the room master edits slots.
        RemovePlayerByID(uID);

        MPEventArgs args = new MPEventArgs();
        args.Type = MPETypes.PLAYER_LEAVE;
        args.UID = uID;
        mEvents.Enqueue(args);

        if (IsRoomMaster)
        {
            //如果需要，移除对应的玩家槽
            for (int i = 0; i < m_roomSlots.Length; i++)
            {
                if (m_roomSlots[i].actorID == uID)
                {
                    // The ready flag is cleared along with the ID so a later occupant does not
                    // inherit it; the lock flag is kept as it was.
                    m_roomSlots[i].actorID = 0;
                    m_roomSlots[i].isReady = false;
                    break;
                }
            }
            //发送修改后的玩家房间座位
            SendRoomSlots();
            AddNewEvent(MPETypes.UPDATE_ROOMSLOTS);
         }
    }
    //Kick Player just for host
    public void SendKickPlayer(int uID)
    {
        if (!IsRoomMaster)
        {
            return;
        }
    }
    private void RemovePlayerByID(int uID)
    {
        // Removes only the first member with this ID, which is enough because AddPlayer keeps IDs
        // unique.
        for (int i = 0; i < mMembersInRoom.Count; i++)
        {
            if (mMembersInRoom[i].PlayerID == uID)
            {
                MembersInRoom.RemoveAt(i);
                return;
            }
        }
    }
    public Player GetPlayerByID(int uID)
    {
        // Linear search over members; returns null when no member has this ID.
        for (int i = 0; i < mMembersInRoom.Count; i++)
        {
            if (mMembersInRoom[i].PlayerID == uID)
            {
                return mMembersInRoom[i];
            }
        }
        return null;
    }

    public void SendRoomSlots()
    {
    }

    /// <summary>
    /// Created in the constructor; MembersInRoom returns this same list object, so callers can
    /// change it directly.
    /// </summary>
    private List<Player> mMembersInRoom;
    public List<Player> MembersInRoom
    {
        get { return mMembersInRoom; }
    }
    

    /// <summary>
    /// Fixed at four slots. CheckHostGameStart and GetIsReadyByID loop to the literal 4 while the
    /// other methods use Length, so both must change together if the size changes.
    /// </summary>
    private RoomSlot[] m_roomSlots = new RoomSlot[4];
    //房间内相关信息
    private int mSceneID;
    public int SceneID
    {
        get { return mSceneID; }
    }

    private int mSceneLevel;
    public int SceneLevel
    {
        get { return mSceneLevel; }
    }

    private int mStoryID;
    public int StoryID
    {
        get { return mStoryID; }
    }
    public int RoomCount = 0;
    //Room的相关信息
    private List<MPRoomData> mRoomList;//房间信息，内部数据，list型
    public List<MPRoomData> RoomList
    {
        get { return mRoomList; }
    }
    public void AddRoomItem(ArrayList list)
    {
        MPRoomData room;
        // Each string is a comma-separated record: field 0 is the room ID, 2 the name, 3 the scene
        // ID and 6 the member count, and other fields are ignored. int.Parse throws on non-numeric
        // ID, scene or count fields. Example: "7,x,Hall,3,a,b,2" adds room 7 in scene 3 with 2
        // members.
        foreach (string str in list)
        {
            string[] arr = str.Split(',');
            // Rooms already listed are skipped, so a repeated list adds only new rooms and leaves
            // existing entries unchanged.
            if (IsExistRoom(int.Parse(arr[0])))
            {
                continue;
            }
            room = new MPRoomData();
            room.RoomID = int.Parse(arr[0]);
            room.RoomName = arr[2];
            room.SceneID = int.Parse(arr[3]);
            room.MemberCount = int.Parse(arr[6]);
            //添加房间信息
            mRoomList.Add(room);
        }
        // ROOMLIST_CHANGED is queued even when no room was added.
        AddNewEvent(MPETypes.ROOMLIST_CHANGED);
    }
    public bool IsExistRoom(int RoomID)
    {
        foreach (MPRoomData mRoom in mRoomList)
        {
            if (mRoom.RoomID == RoomID)
            {
                return true;
            }
        }
        return false;

    }

    public void SetRoomInfo(int storyID)
    {
        // The story ID is stored even when the config lookup fails; scene ID and level then keep
        // their previous values.
        mStoryID = storyID;
        StoryModeBase data = GameConfig.Instance.StorymodeDB.FindConfigByID(storyID);
        if (data != null)
        {
            mSceneID = data.mapID;
            mSceneLevel = data.difficulty;
        }
    }
    public void InitRoomInfo()
    {
        // Returns to a non-member state: master and in-room flags off, members cleared, every slot
        // emptied, unlocked and unready. The room list and the story, scene and level values are
        // left as they are.
        IsRoomMaster = false;
        IsInRoom = false;
        MembersInRoom.Clear();
        for (int i = 0; i < m_roomSlots.Length; i++)
        {
            m_roomSlots[i].isLocked = false;
            m_roomSlots[i].actorID = 0;
            m_roomSlots[i].isReady = false;
        }
        IsHadCorrectRoomInfo = false;
    }

    /// <summary>
    /// Filled by the network handlers and room methods and drained only by UpdateEvent.
    /// Queue&lt;T&gt; is not synchronized, so enqueueing and draining must happen on one thread or
    /// under outside locking.
    /// </summary>
    private Queue<MPEventArgs> mEvents = new Queue<MPEventArgs>();
    public void AddNewEvent(MPETypes nTypes)
    {
        MPEventArgs args = new MPEventArgs();
        args.Type = nTypes;
        mEvents.Enqueue(args);
    }
    public void AddNewEvent(MPETypes nTypes, int uid)
    {
        MPEventArgs args = new MPEventArgs();
        args.Type = nTypes;
        args.UID = uid;
        mEvents.Enqueue(args);
    }
    public void AddNewEvent(MPEventArgs args)
    {
        mEvents.Enqueue(args);
    }

    //在main 模块中更新事件
    public void UpdateEvent()
    {
        // ProcessMPEvent runs before onMPEvent, so subscribers see hero and UI state already
        // updated. Events queued during processing are drained in the same call because the loop
        // rechecks Count.
        while (mEvents.Count > 0)
        {
            MPEventArgs args = mEvents.Dequeue();
            ProcessMPEvent(args);
            if (onMPEvent != null)
            {
                onMPEvent(args);
            }
        }
    }
    
    public void LeaveGameRoom()
    {
        // Clearing the multiplayer flag also makes MPPlayStart read false; room state is then
        // reset through the singleton.
        Game.Instance.IsMultiPlayer = false;

        Instance.InitRoomInfo();
    }

    public bool IsInRoom = false;
    public bool IsHadCorrectRoomInfo = false;

    public int GetHeroActorID()
    {
        // Returns the role ID from the hero's role data, which is a different value source from
        // the MPActorID used for slots.
        return Hero.MyHero.myRoleData.RoleID;
    }

    /// <summary>
    /// Created lazily by CreateInstance, which Instance calls on every read. The field is public,
    /// so it can also be assigned from outside.
    /// </summary>
    public static MultiplayManager mInstance = null;
    public static MultiplayManager Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    bool m_mpPlayStart = false;
    public bool MPPlayStart
    {
        // True only when both the stored flag and Game.Instance.IsMultiPlayer are set; the setter
        // stores just the flag.
        get { return m_mpPlayStart && Game.Instance.IsMultiPlayer; }
        set { m_mpPlayStart = value; }
    }
    public void SetCheckMPPlayLoadReady()
    {
        // Clears InCreate on every member; ProcessStoryRoomOp calls this just before reloading a
        // map.
        foreach (Player p in MembersInRoom)
        {
            p.InCreate = false;
        }
    }
    //完成加载
    public void FinishEnterMap()
    {
        // Picks the load-finished request by which controller exists: survival first, then Nian,
        // otherwise the story room with argument 0.
        if (null != SurvivalController.Instance)
        {
            Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.LOAD_FINISH);
        }
        else if (null != NianController.Instance)
        {
            Game.Instance.RequestNianRoom(CODE_NIAN_ROOM_TYPE.LOAD_FINISH);
        }
        else
        {
            Game.Instance.RequestStoryRoom(CODE_STORY_ROOM_TYPE.LOAD_FINISH, 0);
        }
    }

    public void SendSectionList()
    {
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MultiplayManager();
        }
    }

    public MultiplayManager()
    {
        // The slot array and event queue come from field initializers; only the two lists are
        // created here.
        mRoomList = new List<MPRoomData>();
        mMembersInRoom = new List<Player>();
    }


    #region Main Function

    private void ProcessEventData(EventData eventData)
    {

        // Team and room operations go to their own handlers. Game start only queues GAME_START_OK,
        // and codes not listed are ignored.
        switch (eventData.Code)
        {
            case (byte)E_NetworkIdentity.E_TeamOpt:
                ProcessTeamOp(eventData);
                break;
            case (byte)E_NetworkIdentity.E_GameStart:
                Debug.Log("GAME_START");
                AddNewEvent(MPETypes.GAME_START_OK);
                break;
            case 165:
                try
                {
                    // Replaces the hero's ServerNotification list with the string values of the
                    // hashtable under parameter 245. A missing key or bad cast is caught and
                    // logged, leaving the list cleared or partly filled.
                    Hero.MyHero.ServerNotification.Clear();
                    Hashtable list = (Hashtable)eventData[245];

                    foreach (System.Collections.DictionaryEntry item in list)
                    {
                        Hero.MyHero.ServerNotification.Add((string)item.Value);
                    }
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
                break;
            case (byte)E_NetworkIdentity.E_RoomOpt:
                ProcessStoryRoomOp(eventData);
                break;
            case 195:       //发布副本
                // Runs only while a PublicZoneController exists. HistoryIcons is rebuilt from each
                // entry's name (key 9) and type (key 4). If the local hero's name appears,
                // SixSecond is called instead of RefreshHistoryIcon.
                if (PublicZoneController.Instance != null)
                {
                    GameUIGaQia.Instance.HistoryIcons.Clear();

                    Hashtable Romm_Other_Data = (Hashtable)eventData[245];
                    bool isDead = false;
                    foreach (Hashtable Player_Data in Romm_Other_Data.Values)
                    {
                        string name = (string)Player_Data[(byte)9];
                        if (Hero.MyHero.HeroName == name)
                        {
                            isDead = true;
                        }
                        int type = (int)Player_Data[(byte)4];
                        GameUIGaQia.Instance.HistoryIcons.Add(new KeyValuePair<string, int>
                            (
                                name,
                                type
                            ));
                    }

                    if (isDead)
                    {
                        GameUIGaQia.Instance.SixSecond();
                    }
                    else
                    {                        
                        GameUIGaQia.Instance.RefreshHistoryIcon();
                    }

                }
                break;
            case 190://组队报名
                // Stores the sender ID and count from parameters 6 and 14 on the message box; no
                // event is queued.
                int PlayerID = (int)eventData[(byte)6];
                int Count = (int)eventData[(byte)14];

                GameUIMessageBox.Instance.QuickTeamPartnerNum = Count;
                GameUIMessageBox.Instance.LeaderID = PlayerID;
                break;
            case (byte)E_EV_TYPE.EV_SCENE_TRIGGER:
                // The trigger ID is read from the Act hashtable; nothing happens when no
                // NetTriggerManager exists.
                if (NetTriggerManager.Instance != null)
                    NetTriggerManager.Instance.ActiveTrigger((int)((Hashtable)eventData[(byte)ParameterCode.Act])[(byte)E_Act_Trigger.ID]);
                break;
            default:
                break;
        }


    }

    public void BoardcastSyncEvent(EventData eventData)
    {
        // Local state and the event queue are updated before onSyncEvent subscribers run, so they
        // see the effects.
        ProcessEventData(eventData);

        if (onSyncEvent != null)
        {
            onSyncEvent(eventData);
        }
    }

    /// <summary>
    /// Applies a dequeued event to the hero, inventory and UI; types not listed here change nothing
    /// before reaching onMPEvent.
    /// </summary>
    void ProcessMPEvent(MPEventArgs args)
    {
        // Reused as the item UID by several cases below.
        int iRemove;
        switch (args.Type)
        {
            case MPETypes.AWARD_ITEM:
            {
                // Params[0] is an item hashtable. If LoadFromNetItem succeeds, key 2 is stored as
                // the item's position and picks the destination: 4 goes to the mailbox, 5 to the
                // backpack's temporary items, and anything else is picked up.
                Hashtable itemData =  (Hashtable)args.Params[0];
                if (itemData != null)
                {
                    InvGameItem item = new InvGameItem();
                    if(item.LoadFromNetItem(itemData))
                    {
                         int InBagType = (int)itemData[(byte)2];
                         item.m_Postion = (InvGameItem.E_ITEM_POSITION)InBagType;
                         if (InBagType == 4)
                         {
                             Hero.MyHero.m_MailBox.AddMailItem(item);
                         }
                         else if (InBagType == 5)
                         {
                             Hero.MyHero.HeroBackpack.AddTempItem(item);
                         }
                         else
                         {
                             Hero.MyHero.PickupDropItem(item, false);
                         }

                    }
                }
            }
            break;
        case MPETypes.REMOVE_ITEM:
            iRemove = (int)args.Params[0];
            // A UID of 0 is ignored; otherwise the item is removed from both the inventory and the
            // mailbox.
            if (iRemove != 0)
            {
                Hero.MyHero.RemoveItem(iRemove);
                Hero.MyHero.m_MailBox.RemoveMailItem(iRemove);
            }
            break;
        case MPETypes.EQUIP_REPAIR:
            {
                iRemove = (int)args.Params[0];
                InvGameItem item = null;
                // UID 0 restores all ten equipment slots to full durability. Otherwise the first
                // equipped match is repaired, the fix status is set and the method returns at
                // once. If no equipped item matches, the backpack is searched, and the status is
                // set afterwards either way.
                if(iRemove == 0)
                {
                    for (int i = 0, max = 10; i < max; i++)
                    {
                        item = Hero.MyHero.myRoleData.Equipments[i];
                        if (item != null)
                        {
                            item.CurDurability = item.baseItem.durabilityValue;
                        }
                    }
 
                }
                else
                {
                    for (int i = 0, max = 10; i < max; i++)
                    {
                        item = Hero.MyHero.myRoleData.Equipments[i];
                        if (item != null && item.ItemUID == iRemove)
                        {
                            item.CurDurability = item.baseItem.durabilityValue;
                            UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.fix);
                            return;
                        }
                    }
                    item = Hero.MyHero.HeroBackpack.GetItemByUID(iRemove);
                    if (item != null)
                    {
                        item.CurDurability = item.baseItem.durabilityValue;
                    }
                }

                UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.fix);
            }
            break;

        case MPETypes.EQUIP_ENHANCE:
            {
                iRemove = (int)args.Params[0];
                int level = (int)args.Params[1];
                // Equipped items are searched before the backpack; the enhance status is set even
                // when no item matched.
                InvGameItem item = Hero.MyHero.GetEquipByUID(iRemove);
                if (item == null)
                {
                    item = Hero.MyHero.HeroBackpack.GetItemByUID(iRemove);
                }
                if (item != null)
                {
                    item.EnhancedLevel = level;
                }
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Enhance);
            }
            break;
        case MPETypes.EQUIP_IDENTIFY:
            {
                //丹药鉴定
                #region 丹药鉴定

                int uid = (int)args.Params[0];
                Dictionary<int, int> dic = (Dictionary<int, int>)args.Params[1];
                Dictionary<int, int> dicstar = (Dictionary<int, int>)args.Params[2];

                // Params hold the UID, a property-to-value dictionary and a property-to-star
                // dictionary. An unidentified item only gets its flag set; an already identified
                // item takes both dictionaries.
                InvGameItem item = Hero.MyHero.GetEquipByUID(uid);

                if (item == null)
                {
                    item = Hero.MyHero.HeroBackpack.GetItemByUID(uid);
                }
                if (item != null)
                {
                    if (item.IsIdentify == 0)
                    {
                        item.IsIdentify = 1;
                    }
                    else
                    {
                        item.m_HideEquipProperty = dic;
                        item.identify_star = dicstar;
                    }
                }
                string info = string.Empty;
                // Builds one tip line per property. Values 1 to 9 show a fixed "1" with a 10-star
                // label. Other values show the displayed value, plus the star count from
                // GetStarNum when the item has a non-zero star entry for that property.
                foreach (KeyValuePair<int, int> kvp in dic)
                {
                    EQUIP_PROPERTY prop = (EQUIP_PROPERTY)kvp.Key;
                    string path = GameConfig.GetString(prop.ToString());
                    if (kvp.Value < 10 && kvp.Value > 0)
                    {
                        info = info + "     " + ItemTipPanel.kBlue2 + string.Format(path, "1") + "  (10" + GameConfig.GetString("LBL_STAR") + ")\n";
                    }
                    else
                    {
                        if (item.identify_star.ContainsKey(kvp.Key) && item.identify_star[kvp.Key] != 0)
                        {
                            info = info + ItemTipPanel.kBlue2 + "     " + string.Format(path, Hero.WaterRuleShowDigital(kvp.Value)) + "  (" + UIEnhancePanel.Instance.GetStarNum(item.identify_star[kvp.Key], kvp.Value, item).ToString() + GameConfig.GetString("LBL_STAR") + ")\n";
                        }
                        else
                        {
                            info = info + ItemTipPanel.kBlue2 + "     " + string.Format(path, Hero.WaterRuleShowDigital(kvp.Value)) + "\n";
                        }

                    }

                }

                // The text is filled before the tip object is activated.
                UIEnhancePanel.Instance.IdentifyTip.GetComponent<IdentifyTip>().Identify_detail.text = info;
                UIEnhancePanel.Instance.IdentifyTip.SetActive(true);

                #endregion
            }
            break;

            case MPETypes.ITEM_BIND:
            {
                iRemove = (int)args.Params[0];
                // Marks the item bound, searching equipped items first and then the backpack.
                InvGameItem item = Hero.MyHero.GetEquipByUID(iRemove);
                if (item == null)
                {
                    item = Hero.MyHero.HeroBackpack.GetItemByUID(iRemove);
                }
                if (item != null)
                {
                    item.BindFlag = 1;
                }
            }
            break;
        case MPETypes.ROLE_LOOK:
            {
                Hashtable RoleData = (Hashtable)args.Params[0];
                if (RoleData != null)
                {
                    // Overwrites the shared RoleLookInfo. Guild name and post are optional and
                    // default to empty and 0, and equipment is applied only when present.
                    RoleLookInfo Info = Hero.MyHero.m_RoleLookInfo;
                    Info.RoleID = (int)RoleData[(int)ERoomhead.ER_RoomUserActorID];
                    Info.RoleName = (string)RoleData[(int)ERoomhead.ER_RoomUserNickName];
                    Info.RoleType = (int)RoleData[(int)ERoomhead.ER_RoomUserType];
                    Info.RoleSex = (int)RoleData[(int)ERoomhead.ER_RoomUserSex];
                    Info.Level = (int)RoleData[(int)ERoomhead.ER_RoomUserLevel];

                    //帮会信息
                    if (RoleData.ContainsKey((int)ERoomhead.ER_GuildName))
                    {
                        Info.GuildName = (string)RoleData[(int)ERoomhead.ER_GuildName];
                    }
                    else
                    {
                        Info.GuildName = string.Empty;
                    }

                    if (RoleData.ContainsKey((int)ERoomhead.ER_GuildPost))
                    {
                        Info.GuildPost = (int)RoleData[(int)ERoomhead.ER_GuildPost];
                    }
                    else
                    {
                        Info.GuildPost = 0;
                    }

                    Hashtable EquipData = (Hashtable)RoleData[(int)ERoomhead.ER_RoomUserEquipment];
                    if (EquipData != null)
                    {
                        Info.SetEquipment(EquipData);
                    }
                }

                if (GameUILook.Instance)
                {
                    // The look panel is shown first; if the equipment root UI is active, it and
                    // the friend panel are hidden after that.
                    GameUILook.Instance.SetShow(true, MPETypes.ROLE_LOOK);

                    if (GameUIEquipment.Instance.m_characterRootUI.activeSelf)
                    {
                        GameUIFriend.Instance.SetShow(false);
                        GameUIEquipment.Instance.SetRootShow(false);
                    }
                }

                GameUIRoleMenu.Instance.SetShow(false);           
            }
            break;
        case MPETypes.ROLE_LADDER_INFO:
            {
                Hashtable RoleData = (Hashtable)args.Params[0];
                if (RoleData != null)
                {
                    // Same fill as ROLE_LOOK, but the look panel opens in ladder mode and the
                    // equipment and friend panels are left alone.
                    RoleLookInfo Info = Hero.MyHero.m_RoleLookInfo;
                    Info.RoleID = (int)RoleData[(int)ERoomhead.ER_RoomUserActorID];
                    Info.RoleName = (string)RoleData[(int)ERoomhead.ER_RoomUserNickName];
                    Info.RoleType = (int)RoleData[(int)ERoomhead.ER_RoomUserType];
                    Info.RoleSex = (int)RoleData[(int)ERoomhead.ER_RoomUserSex];
                    Info.Level = (int)RoleData[(int)ERoomhead.ER_RoomUserLevel];

                    //帮会信息
                    if (RoleData.ContainsKey((int)ERoomhead.ER_GuildName))
                    {
                        Info.GuildName = (string)RoleData[(int)ERoomhead.ER_GuildName];
                    }
                    else
                    {
                        Info.GuildName = string.Empty;
                    }

                    if (RoleData.ContainsKey((int)ERoomhead.ER_GuildPost))
                    {
                        Info.GuildPost = (int)RoleData[(int)ERoomhead.ER_GuildPost];
                    }
                    else
                    {
                        Info.GuildPost = 0;
                    }

                    Hashtable EquipData = (Hashtable)RoleData[(int)ERoomhead.ER_RoomUserEquipment];
                    if (EquipData != null)
                    {
                        Info.SetEquipment(EquipData);
                    }
                }

                if (GameUILook.Instance)
                {
                    GameUILook.Instance.SetShow(true, MPETypes.ROLE_LADDER_INFO);
                }

                GameUIRoleMenu.Instance.SetShow(false);
            }
            break;
        case MPETypes.ROLE_ITEM_LOOK:
            {
                //道具查看
                Hashtable itemData = (Hashtable)args.Params[0];
                if (itemData != null)
                {
                    // The item is built only for display and is not added to any inventory.
                    InvGameItem item = new InvGameItem();
                    item.LoadFromNetItem(itemData);
                    GameUIEquipProperty.Instance.showitem(item, false, false, GameUIEquipProperty.E_WHERE.E_NONE);
                }
            }
            break;
            case MPETypes.CREATE_ROLE_OK:
            {
                //查看角色列表
                CharacterFacegrids.Instance.faceNew = true;
                GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_SELECT);
                GameUICharacter.Instance.ClearLocker();
            }
            break;
            case MPETypes.CREATE_ROLE_FAIL:
            {
                //结果值在uid中传递
                if(args.UID == (int)Server_CreateRetCode.Server_CreateUserName)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_NAMEEXISTED"), null);
                }
                else if(args.UID == (int)Server_CreateRetCode.Server_Illegal)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_ILLEGAL"), null);
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLEFAIL"), null);
                }

                // With no characters and the selection screen showing, the UI goes back to
                // creation, since there is nothing to select.
                if (CharacterFacegrids.Instance.characterNum == 0 && GameUICharacter.Instance.mCurStatus == GameUICharacter.E_UISTATUS.E_STATUS_SELECT)
                {
                    GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_CREATE);
                }
            }
            break;
        case MPETypes.EQUIP_ADVANCE_REFRESH:
            {                
                UIBombSoul_Advance.Instance.RefreshData();
            }
            break;

        }

    }
    void ProcessTeamOp(EventData eventData)
    {
        try
        {
            // Any missing key or wrong cast in this method is caught and logged with a TEAM
            // prefix, so a malformed event stops partway and does not propagate to
            // BoardcastSyncEvent's caller.
            Dictionary<byte, object> dataTable = eventData.Parameters;

            if (dataTable.ContainsKey((byte)E_ProtocolData.E_SystemTeam))
            {
                // The system-team flag is updated only when the event carries it, before the
                // operation code is read.
                TeamSystemManager.Instance.isInSystemTeam = (bool)dataTable[(byte)E_ProtocolData.E_SystemTeam];
            }

            byte Tag = (byte)dataTable[(byte)E_ProtocolData.E_OptCode];
            switch (Tag)
            {
                case (byte)E_TeamOp.TEAM_MEMBER_JOIN:
                    {

                        Hashtable memberlist = (Hashtable)dataTable[(byte)E_ProtocolData.E_TeamList];

                        Team team = Hero.MyHero.GetHeroTeam();
                        if(team != null)
                        {
                            foreach(DictionaryEntry item in memberlist)
                            {
                                Hashtable memberInfo = (Hashtable)item.Value;

                                // Each member hashtable supplies the ID (key 3), name (key 4) and
                                // values under keys 5 and 12. The guild argument is 0 when key 11
                                // is absent.
                                team.AddNewMember((int)memberInfo[(byte)3],
                                    (string)memberInfo[(byte)4],
                                    false,
                                    (int)memberInfo[(byte)5],
                                    memberInfo.ContainsKey((byte)11) ? (int)memberInfo[(byte)E_ProtocolData.E_GuildName] : 0,
                                    (int)memberInfo[(byte)12]
                                    );
                            }
                        }
                        else
                        {
                            Debug.Log("Team is null , but recieved TEAM_JOIN");
                        }
                        
                        // The operation code travels in UID so listeners can tell team operations
                        // apart.
                        Instance.AddNewEvent(MPETypes.TEAM_OP_EVENT, Tag);
                        break;
                    }
                case (byte)E_TeamOp.TEAM_MEMBER_LEAVE:
                    {

                        int changeMemberID = (int)dataTable[(byte)3];
                        MPEventArgs args = new MPEventArgs();
                        args.Type = MPETypes.TEAM_OP_EVENT;
                        args.UID = Tag;
                        args.Params.Add(changeMemberID);

                        // If the local hero is the one leaving, the whole team is dropped;
                        // otherwise only that member is removed.
                        if (Hero.MyHero.MPActorID == changeMemberID)
                        {
                            Hero.MyHero.SetTeam(null);
                        }
                        else if (Hero.MyHero.GetHeroTeam() != null)
                        {
                            Hero.MyHero.GetHeroTeam().RemoveMember(changeMemberID);
                        }
                        

                        Instance.AddNewEvent(args);
                        break;
                    }
                case (byte)E_TeamOp.TEAM_LEADER_LEAVE:
                    {

                        int changeMemberID = (int)dataTable[(byte)3];
                        int newLeader = (int)dataTable[(byte)6];

                        MPEventArgs args = new MPEventArgs();
                        args.Type = MPETypes.TEAM_OP_EVENT;
                        args.UID = Tag;
                        args.Params.Add(changeMemberID);

                        // Same as member leave, but when someone else leaves, the leader is also
                        // switched to the ID from key 6.
                        if (Hero.MyHero.MPActorID == changeMemberID)
                        {
                            Hero.MyHero.SetTeam(null);
                        }
                        else if (Hero.MyHero.GetHeroTeam() != null)
                        {
                            Hero.MyHero.GetHeroTeam().RemoveMember(changeMemberID);
                            Hero.MyHero.GetHeroTeam().ChangeLeader(newLeader);
                        }
                        
                        
                        Instance.AddNewEvent(args);
                        break;
                    }
                case (byte)E_TeamOp.TEAM_DISMISS:
                    {
                        Hero.MyHero.SetTeam(null);
                        Instance.AddNewEvent(MPETypes.TEAM_OP_EVENT, Tag);
                        break;
                    }
                case (byte)E_TeamOp.TEAM_SET_ROUTE:
                    {

                        // The story ID from key 9 is both stored on the hero and passed in Params.
                        int StoryID = (int)dataTable[(byte)9];
                        MPEventArgs args = new MPEventArgs();
                        args.Type = MPETypes.TEAM_OP_EVENT;
                        args.UID = Tag;
                        args.Params.Add(StoryID);
                        Hero.MyHero.CurStoryID = StoryID;
                        Instance.AddNewEvent(args);
                        break;
                    }
                case 14://组队报名
                    {
                        // Params carries the string from key 4.
                        MPEventArgs args = new MPEventArgs();
                        args.Type = MPETypes.TEAM_OP_EVENT;
                        args.UID = Tag;
                        args.Params.Add((string)dataTable[(byte)4]);
                        Instance.AddNewEvent(args);
                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("TEAM " + ex.Message);
        }

    }

    void ProcessStoryRoomOp(EventData eventData)
    {
        // There is no catch here, unlike ProcessTeamOp, so a missing key throws out of
        // BoardcastSyncEvent before onSyncEvent runs.
        Dictionary<byte, object> dataTable = eventData.Parameters;

        byte Tag = (byte)dataTable[(byte)BASE_OPERATION_CODE.OPERATION_TYPE];
        switch (Tag)
        {
            case (byte)CODE_STORY_ROOM_TYPE.PLAYER_PREPARED_READY:
                // Queues FINISH_ENTER_MAP and starts the level at once; the queued event is
                // handled on the next UpdateEvent.
                Instance.AddNewEvent(MPETypes.FINISH_ENTER_MAP);
                Hero.MyHero.SetLevelStart();
                break;
            case (byte)CODE_STORY_ROOM_TYPE.LOAD_RETRY:
                Hero.MyHero.SetLevelReset();
                break;
            case (byte)CODE_STORY_ROOM_TYPE.LEVEL_READY_ENTERMAP:
                {
                    // Pauses the hero and uses an assigned spawn position only when PARAM_ALLOC_X
                    // is present; Z is then read too. After that, member InCreate flags are reset
                    // and the story scene is loaded.
                    int StoryID = (int)dataTable[(byte)CODE_STORY_ROOM_PARAM.PARAM_STORY_ID];
                    Hero.MyHero.SetLevelPause();
                    if (dataTable.ContainsKey((byte)CODE_STORY_ROOM_PARAM.PARAM_ALLOC_X))
                    {
                        Hero.MyHero.AllocHeroPos = true;
                        Hero.MyHero.AllocHeroPx = (int)dataTable[(byte)CODE_STORY_ROOM_PARAM.PARAM_ALLOC_X];
                        Hero.MyHero.AllocHeroPz = (int)dataTable[(byte)CODE_STORY_ROOM_PARAM.PARAM_ALLOC_Z];
                    }
                    else
                    {
                        Hero.MyHero.AllocHeroPos = false;
                    }
                   
                    //准备重新进入地图
                    Instance.SetCheckMPPlayLoadReady();
                    GameSceneManager.GoFuben(StoryID);
                    break;
                }
            case (byte)CODE_STORY_ROOM_TYPE.STORY_SECTION:
                {
                    int sectionIndex = (int)dataTable[(byte)CODE_STORY_ROOM_PARAM.PARAM_SECTION_ID];
                    // The section ID is stored on the hero even when no RegionManager exists.
                    Hero.MyHero.CurRegionSectionID = sectionIndex;
                    if (RegionManager.Instance != null)
                    {
                        RegionManager.Instance.SetRegionSectionID(sectionIndex);
                    }
                    break;
                }
            case (byte)CODE_STORY_ROOM_TYPE.LADDER_BOSSTIME_START:
                {
                    Instance.AddNewEvent(MPETypes.LADDER_BOSSTIME_START);
                    break;
                }
            case (byte)CODE_STORY_ROOM_TYPE.LADDER_BOSSTIME_END:
                {
                    Instance.AddNewEvent(MPETypes.LADDER_BOSSTIME_END);
                    break;
                }
            case (byte)CODE_STORY_ROOM_TYPE.STORY_BOSS:
                {
                    // The boss mode value is passed in the event's UID.
                    int bossTime = (int)dataTable[(byte)CODE_STORY_ROOM_PARAM.PARAM_STORY_BOSS_MODE];
                    Instance.AddNewEvent(MPETypes.STORY_BOSS_START, bossTime);
                    break;
                }
        }

    }

    #endregion
}
