/*
 * Drives the melee panel by copying fields of MeleeMsgHandler.Instance into labels and a room
 * grid, and by sending open-panel requests to that handler. While the game state is 1, Update
 * moves a local phase (m_nDetail) from countdown to elapsed time once the start time passes, and
 * it redraws the state label every frame. Showing the panel sends a request only while
 * m_bNeedSendOpenUI is set. Sending clears the flag. NewStateCome sets it again, and so does
 * Update 10 seconds after the last send, unless state 1 is still counting down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GameUIMelee : MonoBehaviour
{
    /// <summary>
    /// Singleton reference, set in Awake and cleared in OnDestroy; it is null until an instance has
    /// awoken.
    /// </summary>
    private static GameUIMelee mInstance = null;
	public GameObject m_Root;
	public UILabel m_lblRecord;
	public UILabel m_lblHistory40;
	public UILabel m_lblHistory60;
	public UILabel m_lblHistorySelf;
	public UILabel m_lblStateAndTime;
	public MeleeRoomsGrid m_gRooms;

	/// <summary>
	/// When true, the next SetShow(true) calls RequestWhenUIOpen. It starts true, so the first
	/// opening sends a request.
	/// </summary>
	private bool m_bNeedSendOpenUI = true;

	/// <summary>
	/// Time.time of the last open-panel request; the 10-second re-arm in Update is measured from
	/// it.
	/// </summary>
	private float m_SendRequest;

	private DateTime m_gameStartTime;
	/// <summary>
	/// 0 means the label counts down to m_StartTime and 1 means it counts up from it; leaving state
	/// 1 or calling NewStateCome resets it to 0.
	/// </summary>
	private int m_nDetail;
	public static GameUIMelee Instance
    {
        get { return mInstance; }
    }

	void Start()
    {
		m_Root.SetActive(false);
	}

	void Awake()
    {
        mInstance = this;
	}
	
	void Update()
    {
		if (MeleeMsgHandler.Instance.m_GameState == 1)
        {
			if (m_nDetail == 0)
            {
				// The switch to elapsed mode is one-way until a reset, so the label never flips
				// back to a countdown within state 1.
				if (DateTime.Now >= MeleeMsgHandler.Instance.m_StartTime)
                {
					m_nDetail = 1;
				}
			}
            else if (m_nDetail == 1)
            {
				// Inside state 1 the request throttle only expires after the start time; during
				// the countdown the flag stays cleared.
				if (!m_bNeedSendOpenUI && Time.time >= m_SendRequest + 10f)
                {
					m_bNeedSendOpenUI = true;
				}
			}
            // Runs every frame in state 1 so that the timer text keeps ticking.
            RefreshState();
		}
        else
        {
			m_nDetail = 0;
			if (!m_bNeedSendOpenUI && Time.time >= m_SendRequest + 10f)
            {
				m_bNeedSendOpenUI = true;
			}
		}
	}

    void OnDestroy()
    {
        mInstance = null;
    }

    void Init()
    {

    }

	public void SetShow(bool bShow)
    {
		// Acts only on a real change, so repeated SetShow(true) calls neither resend nor refresh.
		if (m_Root.activeSelf != bShow)
        {
			m_Root.SetActive(bShow);
			if (bShow)
            {
				if (m_bNeedSendOpenUI)
                {
					MeleeMsgHandler.Instance.RequestWhenUIOpen();
					// Clearing the flag and stamping the time make shows within the next 10
					// seconds skip the request.
					m_bNeedSendOpenUI = false;
					m_SendRequest = Time.time;
				}
				Refresh();
			}
		}
	}

	public void NewStateCome()
    {
		// A new server state restarts the countdown logic and lets the next show send a request at
		// once.
		m_nDetail = 0;
		if (!m_bNeedSendOpenUI)
        {
			m_bNeedSendOpenUI = true;
		}
	}
	
	public void Refresh()
    {
		// An empty champion name blanks the line; otherwise MELEE_HISTORY receives the name as {0}
		// and the count as {1}.
		if (MeleeMsgHandler.Instance.m_LastChampion40 == string.Empty)
        {
			m_lblHistory40.text = string.Empty;
		}
        else
        {
			m_lblHistory40.text = string.Format(GameConfig.GetString("MELEE_HISTORY"), MeleeMsgHandler.Instance.m_LastChampion40, MeleeMsgHandler.Instance.m_ChampionTimes40);
		}
		if (MeleeMsgHandler.Instance.m_LastChampion60 == string.Empty)
        {
			m_lblHistory60.text = string.Empty;
		}
        else
        {
			m_lblHistory60.text = string.Format(GameConfig.GetString("MELEE_HISTORY"), MeleeMsgHandler.Instance.m_LastChampion60, MeleeMsgHandler.Instance.m_ChampionTimes60);
		}
		if (MeleeMsgHandler.Instance.m_OwnerLevel > 0)
        {
			// The level is 1-based against the keys, so level 3 reads MELEE_LEVEL2; a level of 0
			// or less clears the label.
			string levelName = GameConfig.GetString("MELEE_LEVEL" + (MeleeMsgHandler.Instance.m_OwnerLevel - 1));
			m_lblHistorySelf.text = string.Format("{0} {1}", MeleeMsgHandler.Instance.m_OwnerHistoryName, levelName);
		}
        else
        {
			m_lblHistorySelf.text = string.Empty;
        }

		// Repeats Update's transition so that a panel opened after the start time shows elapsed
		// time at once instead of a countdown.
		if (MeleeMsgHandler.Instance.m_GameState == 1 && m_nDetail <= 0)
        {
			if (DateTime.Now >= MeleeMsgHandler.Instance.m_StartTime)
            {
				m_nDetail = 1;
            }
        }
        RefreshState();
        RefreshRooms();
		RefreshRecords();
	}

	private void RefreshState()
    {
		// States 0 and 2 show fixed texts; any other state leaves the label unchanged.
		if (MeleeMsgHandler.Instance.m_GameState == 0)
        {
			m_lblStateAndTime.text = GameConfig.GetString("MELEE_STATEBEFORE");
		}
        else if (MeleeMsgHandler.Instance.m_GameState == 1)
        {
			if (m_nDetail == 0)
            {
				TimeSpan span = MeleeMsgHandler.Instance.m_StartTime - DateTime.Now;
				string strTime = string.Empty;
				// Only the Hours, Minutes and Seconds components are used, without padding. For
				// example, 1 h 5 min 3 s gives "1:5:3" and 90 s gives "1:30"; whole days are not
				// shown.
				if (span.Hours > 0)
                {
					strTime = string.Format("{0}:{1}:{2}", span.Hours, span.Minutes, span.Seconds);
				}
                else
                {
					strTime = string.Format("{0}:{1}", span.Minutes, span.Seconds);
				}
				m_lblStateAndTime.text = strTime;
			}
            else if (m_nDetail == 1)
            {
				TimeSpan span = DateTime.Now - MeleeMsgHandler.Instance.m_StartTime;
				string strTime = string.Empty;
				if (span.Hours > 0)
                {
					strTime = string.Format("{0}:{1}:{2}", span.Hours, span.Minutes, span.Seconds);
				}
                else
                {
					strTime = string.Format("{0}:{1}", span.Minutes, span.Seconds);
				}
				m_lblStateAndTime.text = strTime;
			}
		}
        else if (MeleeMsgHandler.Instance.m_GameState == 2)
        {
			m_lblStateAndTime.text = GameConfig.GetString("MELEE_STATEAFTER");
		}
	}

	public void RefreshRooms()
    {
		m_gRooms.RefreshGrid();
	}
	
	public void RefreshRecords()
    {
		string text = string.Empty;
		// Element 0 of a record is the winner (empty for a draw), and the rest are names joined by
		// commas. For example, ["A","B","C"] fills MELEE_RECORDWINER with A and "B,C". Records are
		// separated by newlines, and empty records are skipped.
		for (int i = 0; i < MeleeMsgHandler.Instance.m_Records.Count; i++)
        {
			List<string> record = MeleeMsgHandler.Instance.m_Records[i];
			if (record.Count <= 0)
            {
				continue;
			}
			string names = string.Empty;
			for (int j = 1; j < record.Count; j++)
            {
				if (j == 1)
                {
					names = record[j];
				}
                else
                {
					names += ",";
					names += record[j];
				}
			}
			if (record[0] == string.Empty)
            {
				names = string.Format(GameConfig.GetString("MELEE_RECORDDRAW"), names);
			}
            else
            {
				names = string.Format(GameConfig.GetString("MELEE_RECORDWINER"), record[0], names);
			}
			if (i == 0)
            {
				text = names;
			}
            else
            {
				text += "\n";
				text += names;
			}
		}
		m_lblRecord.text = text;
	}
	
	public void OnBtnClose()
    {
		// Closing hands control back to the main menu in its public-zone status.
		GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
	}

	public void OnBtnHelp()
    {

	}

	public void OnBtnJoin()
    {
		MeleeMsgHandler.Instance.RequestJoinGame();
	}

	public void OnBtnViste(int nRoomID)
    {
		MeleeMsgHandler.Instance.RequestVisterRoom(nRoomID);
	}
}
