/*
 * Keeps client-side state for the melee mode and exchanges it with the server over Photon. The
 * Request methods send an operation type at key 0 under ActionCode.MeleeMassage.
 * ProcessOperationResponse fills room state, champion history, room lists and records from
 * replies. ProcessEventData reacts to events carrying MeleeEventCode by showing warnings, updating
 * state and start time, and opening result boxes. GameUIMelee, when present, is told to refresh
 * after each change, and dialog callbacks lead back into requests or a room return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// One room from a room-list reply: its ID, rule value and member names.
/// </summary>
public class MeleeRoomHead
{
    public int m_nRoomId;
    public int m_nGameStyle;
    public List<string> m_Names;
}

public class MeleeMsgHandler
{
    /// <summary>
    /// ProcessEventData ignores events carrying any other code.
    /// </summary>
    private const byte MeleeEventCode = 196;

    private static MeleeMsgHandler m_Instance;
    public static MeleeMsgHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MeleeMsgHandler();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Holds a MeleeRoomState value; set from detail replies and from the count-start, join and
    /// room-close events.
    /// </summary>
    public byte m_GameState;
    /// <summary>
    /// When the game has started, the moment its countdown ends. It is parsed from server text, or
    /// computed as local now plus the countdown seconds.
    /// </summary>
    public DateTime m_StartTime;

    /// <summary>
    /// The two count and name pairs are filled from entries 1 and 2 of the detail reply's
    /// number-info table, count first, then name.
    /// </summary>
    public int m_ChampionTimes40;
    public int m_ChampionTimes60;
    public string m_LastChampion40 = string.Empty;
    public string m_LastChampion60 = string.Empty;

    public int m_OwnerLevel;
    public string m_OwnerHistoryName;

    public List<MeleeRoomHead> m_RoomHeads = new List<MeleeRoomHead>();
    public List<List<string>> m_Records = new List<List<string>>();

    /// <summary>
    /// Resets the cached melee state; m_StartTime is left as it is.
    /// </summary>
    public void Clear()
    {
        m_GameState = 0;
        m_LastChampion40 = string.Empty;
        m_ChampionTimes40 = 0;
        m_LastChampion60 = string.Empty;
        m_ChampionTimes60 = 0;
        m_OwnerLevel = 0;
        m_OwnerHistoryName = string.Empty;
        m_RoomHeads.Clear();
        m_Records.Clear();
    }

    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // The operation type is read from parameter 0, the same key every request here uses for
        // its type.
        byte bOptype = (byte)operationResponse.Parameters[(byte)0];
        switch (bOptype)
        {
            case (byte)MELEE_MSG_OPTYPE.EMMT_DETAIL_GET:
                {
                    m_GameState = (byte)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_NEW_TAG_ROOMSTATE];
                    if (m_GameState == (byte)MeleeRoomState.Started)
                    {
                        // The start time arrives as text only for a started room; a failed parse
                        // leaves m_StartTime at DateTime.MinValue.
                        string tDateString = (string)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_START_TIME];
                        DateTime.TryParse(tDateString, out m_StartTime);
                    }

                    // Entries 0, 1 and 2 are each a table with a number at key 0 and a name at key
                    // 1. They give the owner's level and name, then the count and last champion
                    // for each pair of fields. A missing key throws on the unboxing cast.
                    Hashtable numberInfos = (Hashtable)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_ROOM_NUMBERINFO];
                    Hashtable stcHistory = (Hashtable)numberInfos[(object)0];
                    m_OwnerLevel = (int)stcHistory[(object)0];
                    m_OwnerHistoryName = (string)stcHistory[(object)1];

                    stcHistory = (Hashtable)numberInfos[(object)1];
                    m_ChampionTimes40 = (int)stcHistory[(object)0];
                    m_LastChampion40 = (string)stcHistory[(object)1];

                    stcHistory = (Hashtable)numberInfos[(object)2];
                    m_ChampionTimes60 = (int)stcHistory[(object)0];
                    m_LastChampion60 = (string)stcHistory[(object)1];


                    if (GameUIMelee.Instance != null)
                    {
                        GameUIMelee.Instance.Refresh();
                    }
                }
                break;
            case (byte)MELEE_MSG_OPTYPE.EMMT_ERROR:
                {
                    // The error byte becomes a MELEE_MSG_RESULT and is shown through
                    // ShowResultBox.
                    byte bErrorType = (byte)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_ERROR];
                    ShowResultBox((MELEE_MSG_RESULT)bErrorType);       
                }
                break;
			case (byte)MELEE_MSG_OPTYPE.EMMT_ROOM_REQUEST:
				{
					m_RoomHeads.Clear();
					Hashtable numberInfos = (Hashtable)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_ROOM_NUMBERINFO];
					// Hashtable.Values has no defined order, so m_RoomHeads need not follow the
					// server's keys.
					foreach (object o in numberInfos.Values)
					{
						MeleeRoomHead mrinfo = new MeleeRoomHead();
						mrinfo.m_Names = new List<string>();
						Hashtable hitem = (Hashtable)o;
						// Names are read from keys 0 up to Count - 3; the two remaining entries
						// are the room ID and rule read below. Example: Count 5 gives names at
						// keys 0, 1 and 2.
						for (int i = 0, icnt = hitem.Count; i < icnt - 2; ++i)
						{
							mrinfo.m_Names.Add((string)hitem[(object)i]);
						}
                        // The keys are boxed ints; Hashtable matches keys by boxed type and value,
                        // so a byte key of the same number would not be found.
                        mrinfo.m_nRoomId = (int)hitem[(object)(int)MELEE_MSG_ROOM_VALUE.EMMRV_ROOMID];
						mrinfo.m_nGameStyle = (int)hitem[(object)(int)MELEE_MSG_ROOM_VALUE.EMMRV_RULE];
						m_RoomHeads.Add(mrinfo);
					}

					if (GameUIMelee.Instance != null)
					{
						GameUIMelee.Instance.RefreshRooms();
					}
				}
				break;
			case (byte)MELEE_MSG_OPTYPE.EMMT_RECODE_REQUEST:
				{
					// Each record table's strings are copied in key order from 0 to Count - 1.
					m_Records.Clear();
					Hashtable numberInfos = (Hashtable)operationResponse.Parameters[(byte)MELEE_MSG_PRAMATERS.EMMPT_RECODE_REQUEST];
					foreach (object o in numberInfos.Values)
					{
						List<string> sor = new List<string>();
						Hashtable hitem = (Hashtable)o;
						for (int i = 0, icnt = hitem.Count; i < icnt; ++i)
						{
							sor.Add((string)hitem[(object)i]);
						}
						m_Records.Add(sor);
					}
					if (GameUIMelee.Instance != null)
					{
						GameUIMelee.Instance.RefreshRecords();
					}
				}
				break;
        }
    }
    

    public void ProcessEventData(EventData eventData)
    {
        if (eventData.Code != MeleeEventCode)
        {
            return;
        }
        // Event types without a case below are ignored.
        byte etype = (byte)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_ETYPE];
        switch (etype)
        {
            case (byte)MELEE_MSG_ETYPE.EMMET_ONECOUNTSTART:
                {
                    int countDown = (int)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_ONECOUNTVALUE];
                    string warningStr = string.Empty;
                    // A countdown over 60 seconds is shown in whole minutes by integer division,
                    // so 150 gives 2; otherwise it is shown in seconds.
                    if (countDown > 60)
                    {
                        warningStr = string.Format(GameConfig.GetString("MELEE_WARN0"), countDown / 60);
                    }
                    else
                    {
                        warningStr = string.Format(GameConfig.GetString("MELEE_WARN1"), countDown);
                    }
                    // Each warning shows both as a 5-second banner and as a system chat line.
                    UIFirstBlood.Instance.showDetail(warningStr, 5.0f);
                    ShowSystemChat(warningStr);
                    // A count-start event always marks the game started and resets the start time
                    // to now plus the countdown, overriding any earlier value.
                    m_GameState = (byte)MeleeRoomState.Started;
					m_StartTime = DateTime.Now.AddSeconds(countDown);
                    if (GameUIMelee.Instance != null)
                    {
                        GameUIMelee.Instance.NewStateCome();
                    }
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_PLAYERJOIN:
                {
                    int countDown = (int)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_PLAYERJIONCOUNT];
                    string warningStr = string.Empty;
                    if (countDown > 60)
                    {
                        warningStr = string.Format(GameConfig.GetString("MELEE_WARN0"), countDown / 60);
                    }
                    else
                    {
                        warningStr = string.Format(GameConfig.GetString("MELEE_WARN1"), countDown);
                    }
                    UIFirstBlood.Instance.showDetail(warningStr, 5.0f);
                    ShowSystemChat(warningStr);

                    // Only a hero on a zone map is asked to join; answering yes sends
                    // RequestJoinGame through ConfirmJoin.
                    if (Hero.MyHero.GetGameMapType() == (byte)MapType.ZoneMap)
                    {
                        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MELEE_JOINNOW"), new GameUIMessageBox.MsgBoxResultHandler(ConfirmJoin), false);
                    }

                    // Unlike count-start, a join notice sets the start time only when the game had
                    // not started, so an existing countdown is kept.
                    if (m_GameState == (byte)MeleeRoomState.NotStart)
                    {
                        m_GameState = (byte)MeleeRoomState.Started;
						m_StartTime = DateTime.Now.AddSeconds(countDown);
                    }
                    if (GameUIMelee.Instance != null)
                    {
                        GameUIMelee.Instance.NewStateCome();
                    }
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_ROOMCLOSE:
                {
                    string warningStr = GameConfig.GetString("MELEE_TIMESTART");
                    UIFirstBlood.Instance.showDetail(warningStr, 5.0f);
                    ShowSystemChat(warningStr);
                    // Room close likewise marks the game started with the start time set to now,
                    // but only from NotStart.
                    if (m_GameState == (byte)MeleeRoomState.NotStart)
                    {
                        m_GameState = (byte)MeleeRoomState.Started;
                        m_StartTime = DateTime.Now;
                    }
                    if (GameUIMelee.Instance != null)
                    {
                        GameUIMelee.Instance.NewStateCome();
                    }
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_GAMEOVER:
                {
                    int nGameStyle = (int)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_RULE];
                    string ownerName = (string)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_OWNERNAME];
                    Hashtable names = (Hashtable)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_RESULTWINS];
                    
                    string defendNames = string.Empty;
                    // Winner names are joined with commas in Hashtable order, for example "A,B".
                    foreach (object o in names.Values)
                    {
                        string roleName = (string)o;
                        if (defendNames == string.Empty)
                        {
                            defendNames = roleName;
                        }
                        else
                        {
                            defendNames += ",";
                            defendNames += roleName;
                        }
                    }
                    string warningStr = string.Empty;
                    // Only the two known rule values produce a message; any other rule shows
                    // nothing.
                    if (nGameStyle == (int)MELEE_MSG_GAMESTYLE.EMMG_UPPER)
                    {
						warningStr = string.Format(GameConfig.GetString("MELEE_GOTWINERSTYLE1"), ownerName, defendNames);
                    }
                    else if (nGameStyle == (int)MELEE_MSG_GAMESTYLE.EMMG_HIGHER)
                    {
						warningStr = string.Format(GameConfig.GetString("MELEE_GOTWINERSTYLE2"), ownerName);
                    }

                    if (warningStr != string.Empty)
                    {
                        UIFirstBlood.Instance.showDetail(warningStr, 5.0f);
                    }
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_GOTOPRESS:
                {
					// Clears the main text log, returns to the main HUD when it exists, and
					// re-enables player input.
					GameUITextLog.Instance.ClearMainText();
                    if (GameUIHUD.Instance != null)
                    {
                        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                    }
					PlayerInput.ms_active = true;
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_RESULTPRESS:
                {
                    int winId = (int)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_USERID];
                    Hashtable hroles = (Hashtable)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_DATA];                    
                    string winName = string.Empty;
                    // Scans the role tables for the entry whose role ID equals winId, to get the
                    // winner's name.
                    foreach (object item in hroles.Values)
                    {
                        Hashtable roleValues = (Hashtable)item;
                        ResultPlayerInfo info = new ResultPlayerInfo();
                        // These keys are boxed bytes, unlike the int keys of the room tables, and
                        // must stay that type to match.
                        info.m_RoleId = (int)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_ROLEID];
                        info.m_Name = (string)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_ROLENAME];
                        info.m_Level = (int)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_LEVEL];
                        info.m_FaceID = (byte)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_FACEID];
                        info.m_Type = (byte)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_TYPE];
                        info.m_Sex= (byte)roleValues[(object)(byte)REAL_SEE_MSG_VALUE_TYPE.ERSMVT_SEX];
                        if (info.m_RoleId == winId)
                        {
                            winName = info.m_Name;
                        }
                    }

                    // A winId of 0 or less shows the draw box. Otherwise the local hero sees a
                    // win, or a loss naming the winner, with winName left empty if no role
                    // matched.
                    if (winId > 0)
                    {
                        if (winId == Hero.MyHero.myRoleData.RoleID)
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MELEE_YOUWIN"), new GameUIMessageBox.OkBoxResultHandler(ConfirmWin));
                        }
                        else
                        {
                            GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("MELEE_YOULOSE"), winName), new GameUIMessageBox.OkBoxResultHandler(ConfirmNotWin));
                        }
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MELEE_YOUDRAW"), new GameUIMessageBox.OkBoxResultHandler(ConfirmNotWin));
                    }
                }
                break;
            case (byte)MELEE_MSG_ETYPE.EMMET_ANNOUNCE:
                {
                    string oldOwner = (string)(object)eventData[(byte)MELEE_MSG_PRAMATERS.EMMPT_OLDOWNER];
                    string playerSay = string.Format(GameConfig.GetString("MELEE_CANCEL"), oldOwner);
                    ShowSystemChat(playerSay);
                }
                break;
        }
    }
    /// <summary>
    /// Sends the same operation type that ProcessOperationResponse handles in its detail case.
    /// </summary>
    public void RequestWhenUIOpen()
    {
        Dictionary<byte, object> parameter = new Dictionary<byte, object>
        {
            {0, (byte)MELEE_MSG_OPTYPE.EMMT_DETAIL_GET},
        };
        Game.Instance.SendToServer((byte)ActionCode.MeleeMassage, parameter, true);
    }

    public void RequestJoinGame()
    {
        Dictionary<byte, object> parameter = new Dictionary<byte, object>
        {
            {0, (byte)MELEE_MSG_OPTYPE.EMMT_PLAYERJOIN},
        };
        Game.Instance.SendToServer((byte)ActionCode.MeleeMassage, parameter, true);
    }

    public void RequestRoomReturn()
    {
        Dictionary<byte, object> parameter = new Dictionary<byte, object>
        {
            {0, (byte)MELEE_MSG_OPTYPE.EMMP_RETURN_ORIGIN_ROOM},
        };
        Game.Instance.SendToServer((byte)ActionCode.MeleeMassage, parameter, true);
    }
	/// <summary>
	/// The room ID goes at key 1, after the operation type at key 0.
	/// </summary>
	public void RequestVisterRoom( int nRoomID)
	{
		Dictionary<byte, object> parameter = new Dictionary<byte, object>
        {
            {0, (byte)MELEE_MSG_OPTYPE.EMMP_VISIT_ROOM},
			{1,nRoomID}
        };
		Game.Instance.SendToServer((byte)ActionCode.MeleeMassage, parameter, true);
	}

	#region callback
    /// <summary>
    /// Success shows nothing. Any other result uses its enum name as a text key, and an empty or
    /// "UNKNOWN" lookup also shows nothing.
    /// </summary>
    void ShowResultBox(MELEE_MSG_RESULT eRlt)
    {
        if (MELEE_MSG_RESULT.EMMR_SUCCEED == eRlt)
        {
            return;
        }
        string jsonStr = eRlt.ToString();
        string szContent = GameConfig.GetString(jsonStr);
        if (szContent == string.Empty || szContent == "UNKNOWN")
        {
            return;
        }
        GameUIMessageBox.DoMessageOKBox(szContent, null);
    }

    void ShowSystemChat(string sContent)
    {
        GameUIHUDChatBox.Instance.ShowAA(sContent, 8, string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// Sends the join request only when the player answers yes.
    /// </summary>
    bool ConfirmJoin(bool bYes)
    {
        if (bYes)
        {
            RequestJoinGame();
        }
        return true;
    }

	/// <summary>
	/// Win and loss both call ConfirmRoomReturn(false); the two handlers differ only in name.
	/// </summary>
	bool ConfirmNotWin()
	{
		Game.Instance.ConfirmRoomReturn( false );
		return true;
	}
	
	bool ConfirmWin()
	{
		Game.Instance.ConfirmRoomReturn( false );
		return true;
	}
	#endregion
}
