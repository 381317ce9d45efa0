/*
 * Handles the guild-room exchange with the server. The three Request methods each build a
 * byte-keyed parameter dictionary and send it on operation code 158. ProcessOperationResponse
 * takes the reply and reads its request-type byte under key 0. For a room list it rebuilds the
 * list in UIGuildCopy; for a create or join result it shows a localized message box. The class
 * keeps no state of its own and is reached through a lazily created shared instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameRoomsMsgHandle
{
    // 公会房间消息的参数键
    private const byte PARAM_REQUEST_TYPE = 0;
    private const byte PARAM_CODE = 2;
    private const byte PARAM_ROOM_LIST = 4;
    private const byte PARAM_RESULT = 7;
    // 房间列表消息的代码
    private const int ROOM_LIST_CODE = 8;

    /// <summary>
    /// Built on the first read of Instance and reused afterwards.
    /// </summary>
    static GameRoomsMsgHandle m_Instance = null;
    public static GameRoomsMsgHandle Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameRoomsMsgHandle();
            }
            return m_Instance;
        }
    }

	public void ProcessOperationResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
	{      
        // This unboxing cast needs the value under key 0 to be stored as a byte, or it throws; a
        // request type not listed below is ignored.
        byte nTypeId = (byte)operationResponse.Parameters[PARAM_REQUEST_TYPE];
        switch (nTypeId)
        {
            case (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_ROOM_LIST:
                {
                    //收到的消息是取得房间列表的返回信息

                    int nErrorCode = (int)operationResponse.Parameters[PARAM_CODE];
                    // Only a reply whose code equals ROOM_LIST_CODE (8, the value RequestRoomsList
                    // sends) touches the UI; any other code leaves the shown list as it was.
                    if (nErrorCode == ROOM_LIST_CODE)
                    {
                        //成功获得公会房间列表

                        //首先清除原有的列表
                        UIGuildCopy.Instance.ClearRoomInfo();

                        // Each value in this table is itself a table describing one room, keyed by
                        // GuildRoomKey bytes; the outer keys are not read.
                        Hashtable lstRooms = (Hashtable)operationResponse.Parameters[PARAM_ROOM_LIST];
                        // Rooms are passed to AddRoomInfo in the table's enumeration order.
                        foreach (object obRoom in lstRooms.Values)
                        {
                            Hashtable RoomInfoHashtable = (Hashtable)obRoom;
                            GuildRoomShowInfo ShowInfo = new GuildRoomShowInfo();
                            // The int fields are unboxed to the exact type, so a missing one or
                            // one stored as another numeric type throws and aborts the loop before
                            // RefreshGrid; a missing leader name just gives null.
                            ShowInfo.m_ID = (int)RoomInfoHashtable[(byte)GuildRoomKey.EGRK_ID];
                            ShowInfo.m_Leader = (string)RoomInfoHashtable[(byte)GuildRoomKey.EGRK_LEADER_NAME];
                            ShowInfo.m_MapId = (int)RoomInfoHashtable[(byte)GuildRoomKey.EGRK_MAP_ID];
                            ShowInfo.m_Num = (int)RoomInfoHashtable[(byte)GuildRoomKey.EGRK_PLAYER_NUM];
                            UIGuildCopy.Instance.AddRoomInfo(ShowInfo);
                        }
                        //刷新窗口
                        UIGuildCopy.Instance.RefreshGrid();
                    }
                }
                break;
            case (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_CREATE_ROOM:
                {
                    //收到的消息是创建房间的结果
                    byte bRltValue = (byte)operationResponse.Parameters[PARAM_RESULT];
                    // Each listed result maps to one GameConfig string key and only shows a
                    // message box; no other state changes.
                    switch ((CREATE_GUILDROOM_RLT)bRltValue)
                    {
                        case CREATE_GUILDROOM_RLT.CGRR_ERROR:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_ERROR"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_MINLEVEL:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_LEVELLESS"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_WRONGMAP:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_MAPWRONG"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_FROMPUBLIC:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_FROMPUBLIC"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_NOGUILD:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_NOGUILD"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_CREATEFAILE:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_FAILE"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_TIMESENOUGH:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_NOTIMES"), null);
                            break;
                        case CREATE_GUILDROOM_RLT.CGRR_INOTHER:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_INOTHER"), null);
                            break;
                        default:
                            // An unlisted result shows the generic error text with the raw byte
                            // appended after a space, so unknown codes stay visible to the player.
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_C_ERROR")+ " " + bRltValue, null);
                            break;
                    }
                }
                break;
            case (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_JOIN_ROOM:
                {
                    //收到的消息是加入房间的结果
                    byte bRltValue = (byte)operationResponse.Parameters[PARAM_RESULT];
                    // Same pattern as the create result, using JOIN_GUILDROOM_RLT codes and
                    // GUILDR_J_ keys, with extra cases for a full room, a missing room and a wrong
                    // guild.
                    switch ((JOIN_GUILDROOM_RLT)bRltValue)
                    {
                        case JOIN_GUILDROOM_RLT.JGRR_ERROR:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_ERROR"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_MINLEVEL:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_LEVELLESS"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_WRONGMAP:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_MAPWRONG"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_FROMPUBLIC:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_FROMPUBLIC"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_NOGUILD:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_NOGUILD"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_FULL:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_FULL"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_NOROOM:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_NOROOM"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_WRONGGUILD:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_GUILDWRONG"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_TIMESENOUGH:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_NOTIMES"), null);
                            break;
                        case JOIN_GUILDROOM_RLT.JGRR_INOTHER:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_INOTHER"), null);
                            break;
                        default:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_J_ERROR") + " " + bRltValue, null);
                            break;
                    }
                }
                break;
        }
	}

    public void RequestRoomsList()
    {
        Dictionary<byte, object> OpParam = new Dictionary<byte, object>();
        OpParam.Add(PARAM_REQUEST_TYPE, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_ROOM_LIST);
        // ProcessOperationResponse shows the list only when the reply carries this same value
        // under PARAM_CODE.
        OpParam.Add(PARAM_CODE, ROOM_LIST_CODE);

        // All three requests use operation code 158 with the same flag; only the byte under key 0
        // tells them apart.
        Game.Instance.SendToServer(158, OpParam, true);
    }

    public void RequestCreateGuildRoom(int nMapID)
    {
        Dictionary<byte, object> OpParam = new Dictionary<byte, object>();
        OpParam.Add(PARAM_REQUEST_TYPE, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_CREATE_ROOM);
        // The map id is sent under the same key the room list uses for each room's map.
        OpParam.Add((byte)GuildRoomKey.EGRK_MAP_ID, nMapID);

        Game.Instance.SendToServer(158, OpParam, true);
    }
    public void RequestJoinGuildRoom(int nRoomID)
    {
        Dictionary<byte, object> OpParam = new Dictionary<byte, object>();
        OpParam.Add(PARAM_REQUEST_TYPE, (byte)GUILDROOM_REQUEST.GUILDROOM_REQUEST_JOIN_ROOM);
        // The room id goes under the same key the room list uses for each room's id, so an m_ID
        // from GuildRoomShowInfo can be passed straight in.
        OpParam.Add((byte)GuildRoomKey.EGRK_ID, nRoomID);

        Game.Instance.SendToServer(158, OpParam, true);
    }
}
