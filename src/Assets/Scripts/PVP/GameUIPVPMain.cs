/*
 * Top-level PVP window that opens on the type-select panel and can switch only to the free lobby;
 * personal and team show a no-function box. Choosing free while in a team goes through a confirm
 * box whose callback leaves the team. Each lobby button handler forwards to m_uiLobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPVPMain : MonoBehaviour
{
	private static GameUIPVPMain mInstance;

	public GameObject m_PanalRoot;

	public GameObject m_PanalTypeSelect;
	public GameObject m_PanalFreeLobby;
	public GameObject m_PanalPersonal;
	public GameObject m_PanalTeam;
	public GameUIPVPLobby m_uiLobby;
	public GameUIPVPPersonal m_uiPersonal;
	public GameUIPVPTeam m_uiTeam;

	void Start()
	{
		m_CurrentPanal = PlayerPVPType.PVPT_SELECT;
		m_PanalRoot.SetActive(false);
	}

	private void Awake()
	{
		mInstance = this;
	}

	private void OnDestroy()
	{
		mInstance = null;
	}

	/// <summary>
	/// Each reopen resets to the type-select panel with the three mode panels hidden.
	/// </summary>
	public void SetShow(bool bValue)
	{
		if (m_PanalRoot.activeSelf != bValue)
		{
			m_PanalRoot.SetActive(bValue);
			if (bValue)
			{
				m_CurrentPanal = PlayerPVPType.PVPT_SELECT;
				m_PanalTypeSelect.SetActive(true);
				m_PanalFreeLobby.SetActive(false);
				m_PanalPersonal.SetActive(false);
				m_PanalTeam.SetActive(false);
			}
		}
	}

	public static GameUIPVPMain Instance
	{
		get
		{
			return mInstance;
		}
	}

	PlayerPVPType m_CurrentPanal;
	/// <summary>
	/// Re-selecting the current mode is ignored. For free play, m_CurrentPanal changes only when
	/// the lobby actually opens, here or in ConfirmSelectFree.
	/// </summary>
	public void SelectType(PlayerPVPType eType)
	{
		if (m_CurrentPanal == eType)
		{
			return;
		}
		switch (eType)
		{
			case PlayerPVPType.PVPT_FREE:
				if (Hero.MyHero.GetHeroTeam() != null)
				{
					GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_BOX_PVP_LEAVETEAM"), ConfirmSelectFree,false);
				}
				else
				{
					m_CurrentPanal = eType;
					m_PanalTypeSelect.SetActive(false);
					m_uiLobby.Show();
				}
				break;
			case PlayerPVPType.PVPT_PERSONAL:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"),null);
				break;
			case PlayerPVPType.PVPT_TEAM:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"),null);
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// On yes, sends the leave request and opens the lobby at once without waiting for a reply.
    /// Returns true for either answer.
    /// </summary>
    public bool ConfirmSelectFree(bool bYes)
	{
        if (bYes)
        {
            Team team = Hero.MyHero.GetHeroTeam();
            if (team != null)
            {
                Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
            }

            m_PanalTypeSelect.SetActive(false);
            m_uiLobby.Show();
            m_CurrentPanal = PlayerPVPType.PVPT_FREE;
        }
        return true;
	}

	/// <summary>
	/// Hides the root but keeps m_CurrentPanal, which SetShow(true) resets.
	/// </summary>
	public void OnBtnRoomClose()
	{
		m_PanalRoot.SetActive(false);
	}

	public void OnBtnRoomPre()
	{
		m_uiLobby.OnBtn_RoomPre();
	}

	public void OnBtnRoomNext()
	{
		m_uiLobby.OnBtn_RoomNext();
	}

	public void OnBtnCreate()
	{
		m_uiLobby.ShowCreatePanal();
	}

	public void OnBtn_CreatePre()
	{
		m_uiLobby.OnBtnCreatePre();
	}

	public void OnBtn_CreateNext()
	{
		m_uiLobby.OnBtnCreateNext();
	}

	public void OnBtn_CreateOK()
	{
		m_uiLobby.OnBtnDoCreate();
	}

	public void OnBtn_CreateClose()
	{
		m_uiLobby.HideCreatePanal();
	}

	public void OnBtnFilter()
	{
		m_uiLobby.ShowFilterPanal();
	}

	public void OnBtn_FilterOK()
	{
		m_uiLobby.OnBtnDoFilter();
	}

	public void OnBtn_FilterClose()
	{
		m_uiLobby.HideFilterPanal();
	}

	public void OnBtn_FilterMapPre()
	{
		m_uiLobby.OnBtnMap(true);
	}

	public void OnBtn_FilterMapNext()
	{
		m_uiLobby.OnBtnMap(false);
	}

	public void OnBtn_FilterHolePre()
	{
		m_uiLobby.OnBtnHole(true);
	}

	public void OnBtn_FilterHoleNext()
	{
		m_uiLobby.OnBtnHole(false);
	}

	/// <summary>
	/// SetRoomList must run first: it sets the page count and clamps the page that RefreshLobby
	/// reads.
	/// </summary>
	public void SetRoomListInfo(List<PvPFreeRoomInfo> lstRoom)
	{
		m_uiLobby.SetRoomList(lstRoom);
		m_uiLobby.RefreshLobby();
	}
}
