/*
 * Client side of the free-race PVP room protocol. Each Request method builds a byte-keyed
 * dictionary with the FREERACE_CMD sub-command under key 0 and sends it through
 * Game.Instance.SendToServer as Operation.FREERACE. Server replies come into
 * ProcessOperationResponse, which reads key 0 again to choose how to decode them. Pushed events
 * come into ProcessEventData, and both paths forward decoded values to the room list, in-room and
 * result UI singletons when those exist. m_RoomPlayerDatas is the shared roster: each room-info
 * reply rebuilds it, and the seat slots and the local-player lookup then read it. EventDataQueue
 * keeps two separately locked FIFO queues, one for incoming events and one for outgoing
 * operations, so one thread can hand data to another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Hashtable = System.Collections.Hashtable;

public class PVPMsgHandler
{
	/// <summary>
	/// Created lazily on the first read of Instance. The constructor is public, so `new
	/// PVPMsgHandler()` still makes a separate instance with its own roster.
	/// </summary>
	private static PVPMsgHandler m_Instance = null;
    /// <summary>
    /// Keyed by role ID. The room-info reply clears and refills it, and the same PVPRoomPlayerData
    /// objects are then stored in the in-room seat slots, so changing an entry also changes what
    /// those slots show.
    /// </summary>
    public Dictionary<int, PVPRoomPlayerData> m_RoomPlayerDatas = new Dictionary<int, PVPRoomPlayerData>();
	
	public static PVPMsgHandler Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new PVPMsgHandler();
			}
			return m_Instance;
		}
	}

    /// <summary>
    /// Looks up the local hero's RoleID in the roster. It returns null before the first room-info
    /// reply and whenever the hero is not among the room members.
    /// </summary>
    public PVPRoomPlayerData m_MyPvpData
    {
        get
        {
            if (m_RoomPlayerDatas.ContainsKey(Hero.MyHero.myRoleData.RoleID))
            {
                return m_RoomPlayerDatas[Hero.MyHero.myRoleData.RoleID];
            }
            return null;
        }
    }

    /// <summary>
    /// Reads the sub-command byte from parameter 0, which must be present. Commands with no case
    /// are ignored. Every cast unboxes directly, so a missing value or one of another boxed type
    /// throws instead of being skipped.
    /// </summary>
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        byte nCmd = (byte)operationResponse.Parameters[(byte)0];
        switch (nCmd)
        {
            case (byte)FREERACE_CMD.EFREECMD_LIST:
                {
                    // Parameter 3 is a Hashtable of per-room Hashtables. Only its values are
                    // walked, so the list order follows hashtable enumeration and is not sorted by
                    // room ID.
                    Hashtable rooms = (Hashtable)operationResponse.Parameters[(byte)3];
                    List<PvPFreeRoomInfo> stRoomInfos = new List<PvPFreeRoomInfo>();
                    foreach (var info in rooms.Values)
                    {
                        Hashtable room = (Hashtable)info;
                        PvPFreeRoomInfo data = new PvPFreeRoomInfo();
                        // Each room reads keys 4 to 9 and 50. All of them except the name at key 5
                        // must be boxed ints.
                        data.RoomID = (int)room[(byte)4];
                        data.RoomName = (string)room[(byte)5];
                        data.MapID = (int)room[(byte)6];
                        data.HasPassword = (int)room[(byte)7];
                        data.PlayerNum = (int)room[(byte)8];
                        data.MaxPlayerNum = (int)room[(byte)9];
                        data.CreaterLevel = (int)room[(byte)50];
                        stRoomInfos.Add(data);
                    }
                    // The whole list is handed to the main PVP UI in one call. This assumes
                    // GameUIPVPMain.Instance exists, because there is no null check here.
                    GameUIPVPMain.Instance.SetRoomListInfo(stRoomInfos);
                } break;
            case (byte)FREERACE_CMD.EFREECMD_ROOMINFO:
                {
                    // The roster is rebuilt from MultiplayManager's members before the UI check
                    // below, so it is refreshed even when no in-room UI is open. RolePosIdx starts
                    // at 0 until the seat table assigns a seat.
                    m_RoomPlayerDatas.Clear();
                    foreach (Player member in MultiplayManager.Instance.MembersInRoom)
                    {
                        PVPRoomPlayerData PlayerData = new PVPRoomPlayerData();
                        PlayerData.RoleID = member.PlayerID;
                        PlayerData.RoleName = member.PlayerName;
                        PlayerData.RoleCharacter = member.RoleType;
                        PlayerData.RoleSex = member.myRoleData.Sex;
                        PlayerData.RoleFaceNum = member.myRoleData.FaceID;
                        PlayerData.RoleLV = member.myRoleData.Level;
                        PlayerData.RoleGS = member.EquipGS;
                        PlayerData.IsLeader = member.IsLeader;
                        PlayerData.RolePosIdx = 0;

                        m_RoomPlayerDatas[member.PlayerID] = PlayerData;
                    }

                    // Returning here skips parameter 19 entirely. Ready flags and seat indexes
                    // then keep their defaults until a later room-info reply arrives while the UI
                    // is open.
                    if(GameUIPVPInRoom.Instance == null)
                    {
                        return;
                    }

                    // Parameter 19 holds the room details: the name at 5, the creator level at 50,
                    // the drug setting as a byte at 53, the ready table at 18 and the seat table
                    // at 11.
                    Hashtable result = (Hashtable)operationResponse.Parameters[(byte)19];
                    GameUIPVPInRoom.Instance.m_RoomName = (string)result[(byte)5];
                    GameUIPVPInRoom.Instance.m_CreaterLevel = (int)result[(byte)50];
                    GameUIPVPInRoom.Instance.Setting_UseDrug = (byte)result[(byte)53];

                    // Maps role ID to a ready int. IDs that are not in the freshly built roster
                    // are skipped rather than added.
                    Hashtable regionHt = (Hashtable)result[(byte)18];
                    foreach (int key in regionHt.Keys)
                    {
                        if (m_RoomPlayerDatas.ContainsKey(key))
                        {
                            m_RoomPlayerDatas[key].IsReady = (int)regionHt[key];
                        }
                    }

                    // Maps seat index to a value. -1 gives state 2, 0 gives state 0, and any other
                    // value is a role ID that gives state 1. For example, {3: 1005} with 1005 in
                    // the roster sets that player's RolePosIdx to 3 and points slot 3 at its data.
                    // Keys index PosDatas directly, so they must lie inside its range.
                    Hashtable statusHt = (Hashtable)result[(byte)11];
                    foreach (int key in statusHt.Keys)
                    {
                        int val = (int)statusHt[key];
                        if (val == -1)
                        {
                            GameUIPVPInRoom.Instance.PosDatas[key].m_nState = 2;
                            GameUIPVPInRoom.Instance.PosDatas[key].m_PlayerData = null;
                        }
                        else if (val == 0)
                        {
                            GameUIPVPInRoom.Instance.PosDatas[key].m_nState = 0;
                            GameUIPVPInRoom.Instance.PosDatas[key].m_PlayerData = null;
                        }
                        else
                        {
                            GameUIPVPInRoom.Instance.PosDatas[key].m_nState = 1;
                            // The slot is cleared first, so a failed lookup below leaves no stale
                            // player in the seat.
                            GameUIPVPInRoom.Instance.PosDatas[key].m_PlayerData = null;
                            if (m_RoomPlayerDatas.ContainsKey(val))
                            {
                                m_RoomPlayerDatas[val].RolePosIdx = key;
                                GameUIPVPInRoom.Instance.PosDatas[key].m_PlayerData = m_RoomPlayerDatas[val];
                            }
                            else
                            {
                                Debug.Log("FREERACE_ROOMINFO no player data roleid " + val.ToString());
                                // A seat that names a role missing from the roster is marked
                                // EPOS_UNSET instead of occupied.
                                GameUIPVPInRoom.Instance.PosDatas[key].m_nState = (int)FreeRacePosState.EPOS_UNSET;
                            }
                        }
                    }

                    // Refresh runs only after the name, settings, ready flags and seats are all
                    // applied.
                    GameUIPVPInRoom.Instance.Refresh();
                } break;
            case (byte)FREERACE_CMD.EFREECMD_PLAYERPOS:
                {
                    // Position, role ID and leader flag come from keys 15, 10 and 18. They are
                    // forwarded only if the in-room UI is open, and are otherwise dropped.
                    int nPos = (int)operationResponse.Parameters[(byte)15];
                    int nRoleId = (int)operationResponse.Parameters[(byte)10];
                    int nIsLeader = (int)operationResponse.Parameters[(byte)18];

                    if (GameUIPVPInRoom.Instance != null)
                    {
                        GameUIPVPInRoom.Instance.GetPlayerPosInfo(nPos, nRoleId, nIsLeader);
                    }

                } break;
            // These commands return only a result code in parameter 1. With no parameter 1,
            // nothing happens. On success, only EFREEEEND_AGAIN has an effect, telling the result
            // UI that the request went through. Any other result code goes to ShowResultBox.
            case (byte)FREERACE_CMD.EFREECMD_CREATE:
            case (byte)FREERACE_CMD.EFREECMD_JOIN:
            case (byte)FREERACE_CMD.EFREECMD_READY:
            case (byte)FREERACE_CMD.EFREECMD_POS:
            case (byte)FREERACE_CMD.EFREECMD_KICK:
            case (byte)FREERACE_CMD.EFREECMD_CLOSE:
            case (byte)FREERACE_CMD.EFREECMD_OPEN:
            case (byte)FREERACE_CMD.EFREECMD_START:
            case (byte)FREERACE_CMD.EFREEEEND_AGAIN:
                {
                    if (operationResponse.Parameters.ContainsKey((byte)1))
                    {
                        byte nRlt = (byte)operationResponse.Parameters[(byte)1];
                        if (nRlt == (byte)PVP_MSG_RESULT.EPMR_SUCCEED)
                        {
                            if(nCmd == (byte)FREERACE_CMD.EFREEEEND_AGAIN && GameUIPVPResult.Instance != null)
                            {
                                GameUIPVPResult.Instance.PlayAgainOK();
                            }
                        }
                        else
                        {
                            ShowResultBox((PVP_MSG_RESULT)nRlt);
                        }
                    }
                } break;
        }
    }

    /// <summary>
    /// Dispatches on the raw Photon event code. Each case unboxes its fields first and then
    /// forwards them only if the target UI singleton exists, so events that arrive while that UI is
    /// closed are lost.
    /// </summary>
    public void ProcessEventData(EventData eventData)
    {
        switch (eventData.Code)
        {
            case 142:
                {
                    int nRoleId = (int)eventData[(byte)15];
                    int nIsReady = (int)eventData[(byte)18];
                    if (GameUIPVPInRoom.Instance != null)
                    {
                        GameUIPVPInRoom.Instance.PlayerReady(nRoleId, nIsReady);
                    }
                } break;
            case 187:
                {
                    // Two role/position pairs from keys 10 to 13 are handed over together, so the
                    // UI can apply both sides of a seat change at once.
                    int roleA = (int)eventData[(byte)10];
                    int posA = (int)eventData[(byte)11];
                    int roleB = (int)eventData[(byte)12];
                    int posB = (int)eventData[(byte)13];
                    if (GameUIPVPInRoom.Instance != null)
                    {
                        GameUIPVPInRoom.Instance.PosChange(roleA, posA, roleB, posB);
                    }
                } break;
            case 188:
                {
                    int nWinGroup = (int)eventData[(byte)20];
                    int nScoreA = (int)eventData[(byte)21];
                    int nScoreB = (int)eventData[(byte)22];
                    Hashtable htResult = (Hashtable)eventData[(byte)23];
                    if (GameUIPVPResult.Instance != null)
                    {
                        // Input is switched off and the hero stopped only when the result UI
                        // exists. Without it, the whole result event is ignored, including the HUD
                        // status change.
                        PlayerInput.ms_active = false;
                        Hero.MyHero.heroController.StopAndStand();
                        GameUIPVPResult.Instance.SetResult(nWinGroup, nScoreA, nScoreB, htResult);
                        if (GameUIHUD.Instance != null)
                        {
                            GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_PVPRESULT);
                        }
                    }
                } break;
            case 192:
                {
                    // Parameter 1 says which room setting changed and parameter 0 carries its new
                    // byte value. Only ERT_USEDRUG is handled, and other setting types fall
                    // through silently.
                    byte cCommand = (byte)eventData[(byte)1];
                    switch ((E_ROOMSET_TYPE)cCommand)
                    {
                        case E_ROOMSET_TYPE.ERT_USEDRUG:
                            {
                                byte cData = (byte)eventData[(byte)0];

                                if (GameUIPVPInRoom.Instance != null)
                                {
                                    GameUIPVPInRoom.Instance.ByteValueChange((E_ROOMSET_TYPE)cCommand, cData);
                                }
                            } break;
                    }
                } break;
            case 193:
                {
                    // When the status equals ClientAckFlag.OK, the score comes from key 54 and the
                    // double-group result is shown. Any other status shows the one-group result
                    // and reads no score.
                    int nStatus = (int)eventData[(byte)1];

                    if (nStatus == (int)ClientAckFlag.OK)
                    {
                        int nScore = (int)eventData[(byte)54];
                        if (GameUIPVPResult.Instance != null)
                        {
                            GameUIPVPResult.Instance.AgainResultDoubleGroup(nScore);
                        }
                    }
                    else
                    {
                        if (GameUIPVPResult.Instance != null)
                        {
                            GameUIPVPResult.Instance.AgainResultOneGroup();
                        }
                    }
                } break;
        }
    }

    /// <summary>
    /// Forwards only the role ID. The in-room UI decides how to show the newcomer, and the call
    /// does nothing when that UI is closed.
    /// </summary>
    public void NewPlayerEnter(int nRoleID)
    {
        if (GameUIPVPInRoom.Instance != null)
        {
            GameUIPVPInRoom.Instance.NewPlayerEnter(nRoleID);
        }
    }

    public void RequestFreeRaceList()
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        // Asks for the room list. The reply arrives later as an EFREECMD_LIST response in
        // ProcessOperationResponse.
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_LIST);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeCreate(int nMapId, string pswd)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_CREATE);
        // The map ID goes under key 6 and the password under key 7. These are the same keys the
        // list reply uses for MapID and HasPassword.
        op.Add((byte)6, (int)nMapId);
        op.Add((byte)7, (string)pswd);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceListBySort(int nMapId, int nFreeNum = 0)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_SORT);
        op.Add((byte)6, (int)nMapId);
        // nFreeNum defaults to 0 and is always sent, under key 2, alongside the map ID under key
        // 6.
        op.Add((byte)2, (int)nFreeNum);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceJoin(int nRoomId, string sPasswd)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_JOIN);
        op.Add((byte)4, (int)nRoomId);
        op.Add((byte)7, (string)sPasswd);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceRoomInfo()
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        // The reply goes through the EFREECMD_ROOMINFO case, which rebuilds m_RoomPlayerDatas and
        // the seat slots.
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_ROOMINFO);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceReady(bool bReady)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_READY);
        // The flag is sent as the int 1 or 0, not as a bool.
        op.Add((byte)1, (int)(bReady?1:0));
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceChangeGroup()
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        // Carries no target position. Only the sub-command is sent.
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_POS);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceKick(int nRoleId, int nPos)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_KICK);
        // The seat position goes under key 10 and the role ID under key 15.
        op.Add((byte)10, (int)nPos);
        op.Add((byte)15, (int)nRoleId);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceClose(int nPos)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_CLOSE);
        op.Add((byte)10, (int)nPos);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceOpen(int nPos)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_OPEN);
        op.Add((byte)10, (int)nPos);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceStartGame()
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_START);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }
    
    public void RequestFreeRaceInviteFriend(string sName)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_INVITE);
        op.Add((byte)16, (string)sName);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceInviteApply(int nRoomId, bool bAgree)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_INVITEAPPLY);
        op.Add((byte)4, (int)nRoomId);
        // The room ID goes under key 4 and the answer under key 1 as the int 1 or 0.
        op.Add((byte)1, (int)(bAgree ? 1 : 0));
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRacePlayerPos(int nRoleId)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_PLAYERPOS);
        // The answer comes back through the EFREECMD_PLAYERPOS response case.
        op.Add((byte)15, (int)nRoleId);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    /// <summary>
    /// Uses the enum member's name as the GameConfig text key. Success returns early, and a lookup
    /// that gives empty text or "UNKNOWN" shows no box, so unmapped codes fail silently.
    /// </summary>
    void ShowResultBox(PVP_MSG_RESULT eRlt)
    {
        if (eRlt == PVP_MSG_RESULT.EPMR_SUCCEED)
        {
            return;
        }

        string key = eRlt.ToString();
        string strkey = GameConfig.GetString(key);

        if (strkey == string.Empty || strkey == "UNKNOWN")
        {
            return;
        }

        GameUIMessageBox.DoMessageOKBox(strkey, null);
    }

    public void RequestFreeRaceSetDrug(int nSetting)
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        op.Add((byte)0, (byte)FREERACE_CMD.EFREECMD_CHANGESETTING);
        // The setting is sent as an int under key 1. The room's change comes back as a pushed
        // setting event whose value is a byte.
        op.Add((byte)1, (int)nSetting);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }

    public void RequestFreeRaceEndAgain()
    {
        Dictionary<byte, object> op = new Dictionary<byte, object>();
        // A success reply to this command calls PlayAgainOK on the result UI, and the final
        // outcome comes from the pushed event that reads ClientAckFlag.
        op.Add((byte)0, (byte)FREERACE_CMD.EFREEEEND_AGAIN);
        Game.Instance.SendToServer((byte)Operation.FREERACE, op, true);
    }
}

class PVPParam
{

}

/// <summary>
/// Holds one queued outgoing operation: the command byte, the reliability flag and the parameter
/// dictionary. The dictionary is stored by reference, so changing it after queuing changes what
/// gets sent.
/// </summary>
public class PeerOpCustomData
{
    public bool bReliable;
    public byte cmd;
    public Dictionary<byte, object> dData;

    public PeerOpCustomData(byte pid)
    {
        cmd = pid;
    }
}

public class EventDataQueue
{
    private Queue<EventData> m_DataQueue = new Queue<EventData>();
    private Queue<PeerOpCustomData> m_OpCustomDataQueue = new Queue<PeerOpCustomData>();

    /// <summary>
    /// Created once when the type initializes. The constructor is still public, so other instances
    /// with their own queues can exist.
    /// </summary>
    public static readonly EventDataQueue Instance = new EventDataQueue();

    public EventDataQueue()
    {
    }

    public void EnEventData(EventData ed)
    {
        // Each queue locks on its own object, so event traffic and operation traffic never wait on
        // each other.
        System.Threading.Monitor.Enter(m_DataQueue);
        m_DataQueue.Enqueue(ed);
        System.Threading.Monitor.Exit(m_DataQueue);
    }

    /// <summary>
    /// Sets outdata to null when the queue is empty, so a caller can drain it by calling until it
    /// gets null. Assigning the result outside the lock keeps the locked section short.
    /// </summary>
    public void DeEventData(out EventData outdata )
    {
        EventData tmpData = null;
        System.Threading.Monitor.Enter(m_DataQueue);
        if (m_DataQueue.Count > 0)
        {
            tmpData = m_DataQueue.Dequeue();
        }
        System.Threading.Monitor.Exit(m_DataQueue);

        outdata = tmpData;
    }

    public void ClearEventData()
    {
        System.Threading.Monitor.Enter(m_DataQueue);
        m_DataQueue.Clear();
        System.Threading.Monitor.Exit(m_DataQueue);
    }

    public void EnOpCustomData(byte cmd, Dictionary<byte, object> dt, bool bReliable)
    {
        // The wrapper is built before the lock is taken, so only the enqueue itself is held under
        // the lock.
        PeerOpCustomData pDt = new PeerOpCustomData(cmd);
        pDt.bReliable = bReliable;
        pDt.dData = dt;
        System.Threading.Monitor.Enter(m_OpCustomDataQueue);
        m_OpCustomDataQueue.Enqueue(pDt);
        System.Threading.Monitor.Exit(m_OpCustomDataQueue);
    }

    public void DeOpCustomData(out PeerOpCustomData outdata)
    {
        // Like DeEventData, this gives null when no operation is waiting.
        PeerOpCustomData tmpData = null;
        System.Threading.Monitor.Enter(m_OpCustomDataQueue);
        if (m_OpCustomDataQueue.Count > 0)
        {
            tmpData = m_OpCustomDataQueue.Dequeue();
        }
        System.Threading.Monitor.Exit(m_OpCustomDataQueue);

        outdata = tmpData;
    }
}
