/*
 * Drives the free-PVP lobby: a paged room list, a create panel that steps through the PVP map
 * config and takes a password, and a filter panel choosing a map or all maps plus a count option.
 * SetRoomList sets the page count and clamps the current page, then RefreshLobby fills the four
 * room items; GameUIPVPMain calls them in that order. Create and filter only send requests through
 * PVPMsgHandler, and the map count read in Start bounds both panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIPVPLobby : MonoBehaviour
{
	public GameObject m_PanalFreeLobby;
	public GameObject m_PanalCreate;
	public GameObject m_PanalFilter;

	public List<PvPFreeRoomInfo> RoomInfoList;
	public GameUIPVPRoomItem[] m_RoomItem;
	public GameObject m_btn_RoomPre;
	public GameObject m_btn_RoomNext;
	public UILabel m_lbl_RoomPage;
	/// <summary>
	/// Never below 1, so an empty list reads 1 / 1 with both page buttons hidden.
	/// </summary>
	int m_MaxRoomPage = 1;
	public int m_CurPage { get; set; }
	/// <summary>
	/// Rooms per page; every loop indexes m_RoomItem up to this count.
	/// </summary>
	public int m_NumPrePage = 4;

	public UILabel m_lbl_CreateMap;
	public UILabel m_lbl_CreatePassword;
	public GameObject m_btn_CreatePre;
	public GameObject m_btn_CreateNext;
	int m_nCreateMapIdx = 0;
	int m_nCreateMaxMapCount;
	int m_nCreateMapID;
	int m_MaxPasswordLength;

	public UILabel m_lbl_FilterMap;
	public UILabel m_lbl_FilterCount;
	public GameObject m_btn_FilterMapPre;
	public GameObject m_btn_FilterMapNext;
	public GameObject m_btn_FilterCountPre;
	public GameObject m_btn_FilterCountNext;

	int m_nFilterMapIdx = 0;
	int m_nFilterMapID = 0;
	int m_nFilterCountIdx = 0;
	int m_nFilterMaxCountCount;

	void Start()
	{
		m_CurPage = 0;
		m_nCreateMaxMapCount = PVPMapConfig.Instance.GetDataCount();
		m_MaxPasswordLength = 6;
		m_nFilterCountIdx = 0;
		m_nFilterMaxCountCount = 3;
	}

	/// <summary>
	/// Sends the list request and blanks the items; m_CurPage is kept, not reset.
	/// </summary>
	public void Show()
	{
		m_PanalFreeLobby.SetActive(true);
		m_PanalCreate.SetActive(false);
		m_PanalFilter.SetActive(false);
		PVPMsgHandler.Instance.RequestFreeRaceList();
		InitLobby();
	}

	public void SetRoomList(List<PvPFreeRoomInfo> lstRoom)
	{
		RoomInfoList = lstRoom;
		// Ceiling division: 9 rooms give (9 + 3) / 4 = 3 pages, while 0 rooms give 0, which is
		// raised to 1. A current page past the new end moves back to the last page.
		m_MaxRoomPage = (RoomInfoList.Count + m_NumPrePage - 1) / m_NumPrePage;
		if (m_MaxRoomPage <= 0)
		{
			m_MaxRoomPage = 1;
		}
		if (m_CurPage >= m_MaxRoomPage)
		{
			m_CurPage = m_MaxRoomPage - 1;
		}
		if (m_CurPage <= 0)
		{
			m_btn_RoomPre.SetActive(false);
		}
		else
		{
			m_btn_RoomPre.SetActive(true);
		}

		if (m_CurPage >= m_MaxRoomPage - 1)
		{
			m_btn_RoomNext.SetActive(false);
		}
		else
		{
			m_btn_RoomNext.SetActive(true);
		}
	}

	/// <summary>
	/// Page index 2 starts at room 8, so items 0-3 show rooms 8-11 and items past the list end are
	/// cleared. RoomInfoList must already be set by SetRoomList.
	/// </summary>
	public void RefreshLobby()
	{
		int nStartIdx = m_CurPage * m_NumPrePage;
		for (int i = 0; i < m_NumPrePage; i++)
		{
			if (nStartIdx + i >= RoomInfoList.Count)
			{
				m_RoomItem[i].Clear();
			}
			else
			{
				PvPFreeRoomInfo info = RoomInfoList[nStartIdx + i];
				m_RoomItem[i].SetInfo(info);
			}
		}
		m_lbl_RoomPage.text = string.Format("{0} / {1}", m_CurPage + 1, m_MaxRoomPage);
	}

	public void InitLobby()
	{
		ClearRoomList();
		m_lbl_RoomPage.text = string.Format("{0} / {1}", m_CurPage + 1, m_MaxRoomPage);
		if (m_CurPage <= 0)
		{
			m_btn_RoomPre.SetActive(false);
		}
		else
		{
			m_btn_RoomPre.SetActive(true);
		}

		if (m_CurPage >= m_MaxRoomPage - 1)
		{
			m_btn_RoomNext.SetActive(false);
		}
		else
		{
			m_btn_RoomNext.SetActive(true);
		}
	}

	public void ClearRoomList()
	{
		for (int i = 0; i < m_NumPrePage; i++)
		{
			m_RoomItem[i].Clear();
		}
	}

	/// <summary>
	/// The page changes only within bounds, but both buttons are recomputed either way.
	/// </summary>
	public void OnBtn_RoomPre()
	{
		if (m_CurPage > 0)
		{
			--m_CurPage;
			RefreshLobby();
		}
		if (m_CurPage <= 0)
		{
			m_btn_RoomPre.SetActive(false);
		}
		else
		{
			m_btn_RoomPre.SetActive(true);
		}

		if (m_CurPage >= m_MaxRoomPage - 1)
		{
			m_btn_RoomNext.SetActive(false);
		}
		else
		{
			m_btn_RoomNext.SetActive(true);
		}
	}

	public void OnBtn_RoomNext()
	{
		if (m_CurPage < m_MaxRoomPage - 1)
		{
			m_CurPage++;
			RefreshLobby();
		}

		if (m_CurPage <= 0)
		{
			m_btn_RoomPre.SetActive(false);
		}
		else
		{
			m_btn_RoomPre.SetActive(true);
		}

		if (m_CurPage >= m_MaxRoomPage - 1)
		{
			m_btn_RoomNext.SetActive(false);
		}
		else
		{
			m_btn_RoomNext.SetActive(true);
		}
	}

	public void ShowCreatePanal()
	{
		m_PanalCreate.SetActive(true);
		InitCreatePanal();
	}

	/// <summary>
	/// Always restarts at the first map with an empty password; the next button is shown without
	/// checking the map count.
	/// </summary>
	public void InitCreatePanal()
	{
		m_nCreateMapIdx = 0;
		PVPMapSet set = PVPMapConfig.Instance.GetSetByIndex(m_nCreateMapIdx);
		m_nCreateMapID = set.m_GameMapId;
		m_lbl_CreateMap.text = set.m_Name;
		m_lbl_CreatePassword.text = string.Empty;
		m_btn_CreatePre.SetActive(false);
		m_btn_CreateNext.SetActive(true);
	}

	public void OnBtnCreatePre()
	{
		if (m_nCreateMapIdx > 0)
		{
			--m_nCreateMapIdx;
			PVPMapSet set = PVPMapConfig.Instance.GetSetByIndex(m_nCreateMapIdx);
			m_nCreateMapID = set.m_GameMapId;
			m_lbl_CreateMap.text = set.m_Name;
		}
		if (m_nCreateMapIdx <= 0)
		{
			m_btn_CreatePre.SetActive(false);
		}
		else
		{
			m_btn_CreatePre.SetActive(true);
		}

		if (m_nCreateMapIdx < m_nCreateMaxMapCount - 1)
		{
			m_btn_CreateNext.SetActive(true);
		}
		else
		{
			m_btn_CreateNext.SetActive(false);
		}
	}

	public void OnBtnCreateNext()
	{
		if (m_nCreateMapIdx < m_nCreateMaxMapCount - 1)
		{
			m_nCreateMapIdx++;
			PVPMapSet set = PVPMapConfig.Instance.GetSetByIndex(m_nCreateMapIdx);
			m_nCreateMapID = set.m_GameMapId;
			m_lbl_CreateMap.text = set.m_Name;
		}
		if (m_nCreateMapIdx >= m_nCreateMaxMapCount - 1)
		{
			m_btn_CreateNext.SetActive(false);
		}
		else
		{
			m_btn_CreateNext.SetActive(true);
		}

		if (m_nCreateMapIdx > 0)
		{
			m_btn_CreatePre.SetActive(true);
		}
		else
		{
			m_btn_CreatePre.SetActive(false);
		}
	}

	public void OnBtnDoCreate()
	{
		string _pwd = m_lbl_CreatePassword.text;
		// Keeps the first six characters, so a nine-character entry loses its last three.
		if (_pwd.Length > m_MaxPasswordLength)
		{
			_pwd = _pwd.Substring(0, 6);
		}
		PVPMsgHandler.Instance.RequestFreeCreate(m_nCreateMapID, _pwd);
	}
	public void HideCreatePanal()
	{
		m_PanalCreate.SetActive(false);
	}

	public void ShowFilterPanal()
	{
		m_PanalFilter.SetActive(true);
		InitFilterPanal();
	}

	public void HideFilterPanal()
	{
		m_PanalFilter.SetActive(false);
	}

	/// <summary>
	/// Filter index 0 means all maps with ID 0, and index k from 1 to the map count selects config
	/// entry k - 1.
	/// </summary>
	public void InitFilterPanal()
	{
		m_nFilterMapIdx = 0;
		m_nFilterMapID = 0;
		m_lbl_FilterMap.text = GetFilterMapAllText();
		m_nFilterCountIdx = 0;
		m_lbl_FilterCount.text = GetFilterCountText(m_nFilterCountIdx);
		m_btn_FilterMapPre.SetActive(false);
		m_btn_FilterMapNext.SetActive(true);
		m_btn_FilterCountPre.SetActive(false);
		m_btn_FilterCountNext.SetActive(true);
	}

	public void OnBtnDoFilter()
	{
		InitLobby();
		PVPMsgHandler.Instance.RequestFreeRaceListBySort(m_nFilterMapID, m_nFilterCountIdx);
		HideFilterPanal();
	}

	public void OnBtnMap(bool bPre)
	{
		if (bPre)
		{
			if (m_nFilterMapIdx > 0)
			{
				--m_nFilterMapIdx;
				PVPMapSet set = null;
				if (m_nFilterMapIdx > 0)
				{
					set = PVPMapConfig.Instance.GetSetByIndex(m_nFilterMapIdx - 1);
				}
				if (set != null)
				{
					m_nFilterMapID = set.m_GameMapId;
					m_lbl_FilterMap.text = set.m_Name;
				}
				else
				{
					m_nFilterMapID = 0;
					m_lbl_FilterMap.text = GetFilterMapAllText();
				}
			}
		}
		else
		{
			// The index may reach m_nCreateMaxMapCount, since 0 is taken by all maps; with 3 maps,
			// index 3 shows entry 2. A null set falls back to all maps.
			if (m_nFilterMapIdx < m_nCreateMaxMapCount)
			{
				m_nFilterMapIdx++;
				PVPMapSet set = null;
				if (m_nFilterMapIdx > 0)
				{
					set = PVPMapConfig.Instance.GetSetByIndex(m_nFilterMapIdx - 1);
				}
				if (set != null)
				{
					m_nFilterMapID = set.m_GameMapId;
					m_lbl_FilterMap.text = set.m_Name;
				}
				else
				{
					m_nFilterMapID = 0;
					m_lbl_FilterMap.text = GetFilterMapAllText();
				}
			}
		}

		if (m_nFilterMapIdx <= 0)
		{
			m_btn_FilterMapPre.SetActive(false);
		}
		else
		{
			m_btn_FilterMapPre.SetActive(true);
		}

		if (m_nFilterMapIdx < m_nCreateMaxMapCount)
		{
			m_btn_FilterMapNext.SetActive(true);
		}
		else
		{
			m_btn_FilterMapNext.SetActive(false);
		}
	}

	public void OnBtnHole(bool bPre)
	{
		if (bPre)
		{
			if (m_nFilterCountIdx > 0)
			{
				--m_nFilterCountIdx;
				m_lbl_FilterCount.text = GetFilterCountText(m_nFilterCountIdx);
			}
		}
		else
		{
			// Count options run from 0 to m_nFilterMaxCountCount - 1, which is 0-2.
			if (m_nFilterCountIdx < m_nFilterMaxCountCount - 1)
			{
				m_nFilterCountIdx++;
				m_lbl_FilterCount.text = GetFilterCountText(m_nFilterCountIdx);
			}
		}

		if (m_nFilterCountIdx <= 0)
		{
			m_btn_FilterCountPre.SetActive(false);
		}
		else
		{
			m_btn_FilterCountPre.SetActive(true);
		}
		if (m_nFilterCountIdx < m_nFilterMaxCountCount - 1)
		{
			m_btn_FilterCountNext.SetActive(true);
		}
		else
		{
			m_btn_FilterCountNext.SetActive(false);
		}
	}

	string GetFilterCountText(int nIdx)
	{
		// The index is appended to the key, so index 2 reads UIPVP_STR_HOLE2.
		string _textKey = "UIPVP_STR_HOLE" + nIdx;
		return GameConfig.GetString(_textKey);
	}

	string GetFilterMapAllText()
	{
		return GameConfig.GetString("UIPVP_STR_ALLMAP");
	}
}
