/*
 * A singleton screen for choosing and starting a survival stage. Showing it builds a list of the
 * hero's unlocked survival stages. Next and Prev page through that list, and Refresh writes the
 * current entry into the labels. DoStart checks the hero's resources before asking for
 * confirmation. HandleStart then enters the map alone or asks the team to select the stage.
 * HandleMPEvent, subscribed in Start and removed in OnDestroy, handles the replies: failed
 * selections, team selection, requests to open this screen and the result of buying extra
 * attempts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUISurvival : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null outside that window.
	/// </summary>
	private static GameUISurvival mInstance = null;
	
	public GameObject m_uiRoot;
	
	private int m_willStartStory; // stroyModeBase uid to start the story
	
	//gui
	public UILabel m_lblSelectedLevel;
	public UILabel m_lblCSP;
	public UILabel m_lblVipCost;
	public UILabel m_lblDecs;
	public UILabel m_lblLimitLevel;
	public UILabel m_lblStartButton;
	
	public GameObject m_btnNext;
	public GameObject m_btnPrev;
	
	public GameObject m_panelVipPay;
	public UILabel m_lblVipPay;
	
	public static GameUISurvival Instance
	{
		get { return mInstance; }
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
		mInstance = null;
	}

	void Start () 
	{
		// If the root is already inactive, the guard in SetShow makes this call do nothing.
		SetShow(false);
		
		MultiplayManager.Instance.onMPEvent += HandleMPEvent;
	}
	
	public void SetShow(bool bValue)
	{
		// InitData runs only on a hidden-to-shown change, so calling SetShow(true) again does not
		// rebuild the list.
		if(m_uiRoot.activeSelf != bValue)
		{
			m_uiRoot.SetActive(bValue);
			
			if(bValue)
			{
				InitData();
			}
			else
			{
				m_panelVipPay.SetActive(false);
			}
		}
	}
	
	private void HandleMPEvent(MPEventArgs args)
	{
		if(args.Type == MPETypes.TEAM_OP_EVENT)
		{
			// Team operation events are ignored while this screen is hidden.
			if(!m_uiRoot.activeSelf)
			{
				return;
			}
			
			// The operation code travels in UID, and the byte cast keeps only its low 8 bits.
			CODE_TEAM_TYPE opType = (CODE_TEAM_TYPE)(byte)args.UID;
			if(opType == CODE_TEAM_TYPE.TEAM_SELECTFAIL)
			{
				// Params[0] must hold a boxed short, because unboxing any other type throws
				// InvalidCastException.
				short reason = (short)args.Params[0];
				if(reason == 4) //EC_LACKCSP
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_LACKCSP"), null);
				}
				else if(reason == 7)//EC_MEMBERINGAME
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_MEMBERINGAME"), null);
				}
				else if(reason == 9)//EC_LACKVIPGOLD
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_LACKVIPGOLD"), null);
				}
				else if(reason == 11) //EC_SRVIVAL_NO_TIMES
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_NO_TIMES"), null);
				}
				else if(reason == 12) //EC_SRVIVAL_LIMIT_LEVEL
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_LIMIT_LEVEL"), null);
				}
				else if(reason == 13) //EC_SRVIVAL_PASS
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_PASS"), null);
				}
				else
				{
					GameUIMessageBox.DoMessageOKBox("Select fail", null);
				}
				
				// Every failure reason ends here, closing the waiting box that the team request
				// opened and turning player input back on.
				GameUIMessageBox.HideWaitingBox();
				PlayerInput.ms_active = true;
			}
			else if(opType == CODE_TEAM_TYPE.TEAM_SELECTSTORY)
			{
				// Only the team leader is moved to the public zone and blocked behind a waiting
				// box. Other members see no change from this event.
				if(Hero.MyHero.IsTeamLeader)
				{
					GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
					GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("WAITING_OTHERS"));
					PlayerInput.ms_active = false;
				}
			}
		}
		else if(args.Type == MPETypes.SHOW_SURVIVAL_GAMEUI)
		{
			GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SURVIVAL);
		}
		else if(args.Type == MPETypes.SHOW_SURVIVAL_REWARD)
		{
			GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SURVIVAL);
		}
		else if(args.Type == MPETypes.SURVIVAL_PAY_VIP_TIMES)
		{
			if(args.UID == 1)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SURVIVAL_PAY_SUCESS"), null);
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SURVIVAL_PAY_FAIL"), null);
			}
			
			// The attempts count on the start button is refreshed whether or not the payment
			// succeeded.
			m_lblStartButton.text = GameConfig.GetString("UIENTERMAP")+"(" + Hero.MyHero.SurvivalDailyTimes + ")";
		}
	}
	
	private void InitData()
	{
		m_list.Clear();
		
		foreach(StoryModeBase storyMode in GameConfig.Instance.StorymodeDB.StoryModeConfigs)
		{
			// For example, a difficulty-10 stage whose section has regionSectionID 5 is listed
			// when SurvivalFinishedWave is 5 or more, and left out when it is 4.
			if(storyMode.difficulty == 10 && Hero.MyHero.GetStoryAvailable(storyMode.uid))
			{
				StorySectionBase section = GameConfig.Instance.StorySectionDB.FindByID(storyMode.storySectionID);
				if(section != null && Hero.MyHero.SurvivalFinishedWave >= section.regionSectionID)
				{
					m_list.Add(storyMode);
				}
			}
		}
		
		// Resetting the index makes each opening start at the first listed stage.
		m_nCurIndexOfShow = 0;
		Refresh();
		
		m_lblStartButton.text = GameConfig.GetString("UIENTERMAP")+"(" + Hero.MyHero.SurvivalDailyTimes + ")";
	}
	
	private void Refresh()
	{
		// With 3 entries at index 1, both buttons show. With an empty list, neither shows, because
		// 0 > 0 and 0 < -1 are both false.
		m_btnPrev.SetActive(m_nCurIndexOfShow > 0);
		m_btnNext.SetActive(m_nCurIndexOfShow < m_list.Count - 1);
		
		// When the list is empty, this returns before any label is touched.
		if(m_nCurIndexOfShow >= m_list.Count || m_list.Count == 0)
		{
			m_nCurIndexOfShow = 0;
			return;
		}
		
		m_curShowingData = m_list[m_nCurIndexOfShow];
		
		//show levelinfo
		m_lblCSP.text = m_curShowingData.stamina.ToString();
		m_lblLimitLevel.text = string.Format(GameConfig.GetString("SURVIVAL_SHOWLEVEL"), m_curShowingData.gameLevel);
		m_lblDecs.text = m_curShowingData.storyDescription;
		m_lblSelectedLevel.text = m_curShowingData.storyTitle;
		m_lblVipCost.text = m_curShowingData.vipGoldCost.ToString();
	}
	
	private int m_nCurIndexOfShow;
	private StoryModeBase m_curShowingData;
	
	private List<StoryModeBase> m_list = new List<StoryModeBase>();
	public void Next()
	{
		// With 3 entries at index 2, Min(3, 2) keeps the index at 2. With an empty list the result
		// is -1, which Refresh resets to 0.
		m_nCurIndexOfShow = Mathf.Min(m_nCurIndexOfShow + 1,  m_list.Count - 1);
		Refresh();
	}
	
	public void Prev()
	{
		m_nCurIndexOfShow = Mathf.Max(m_nCurIndexOfShow - 1, 0);
		Refresh();
	}
	
	public void DoStart()
	{
		// m_curShowingData stays null until Refresh has shown at least one entry.
		if(m_curShowingData == null)
		{
			return;
		}
		
		// Checks run in order: stamina, then VIP gold, then daily attempts. The first one that
		// fails shows its prompt and stops the start.
		if(Hero.MyHero.CurCSP < m_curShowingData.stamina)
		{
			GameUICSP.Instance.SetShow(true);
			GameUICSP.Instance.SetShowText(GameConfig.GetString("UI_CSP_NOTENOUGH"));
			return;
		}
		
		if(Hero.MyHero.VipGold < m_curShowingData.vipGoldCost)
		{
			GameUIMessageBox.Instance.DoNotEnoughVipGold();
			return;
		}
		
		if(Hero.MyHero.SurvivalDailyTimes <= 0)
		{
			//if has vip pay times
			if(Hero.MyHero.SurvivalVipTimes > 0)
			{
				ShowVipPayPanel();
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SURVIVAL_NO_TIMES"), null);
			}
			
			return;
		}
		
		// The player's answer is passed to HandleStart.
		GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_START_SURVIVAL"), HandleStart, false);
	}
	
	public bool HandleStart(bool bYes)
	{
		if(bYes)
		{
			// request to start
			if(Hero.MyHero.GetHeroTeam()==null)
			{
				// A uid of 0 sends no request.
				if(m_curShowingData.uid == 0)
				{
					return true;
				}
				
				Game.Instance.RequestEnterRoom(m_curShowingData.gameMap);
				Hero.MyHero.SetLevelReset();   //for record level data
			}
			else
			{
				Game.Instance.RequestTeamSelectStory(m_curShowingData.uid);
				GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
			}
		}
		
		return true;
	}
	
	public void ViewReward()
	{
		if(m_curShowingData == null)
		{
			return;
		}
		
		int nWave = GameConfig.Instance.StorySectionDB.FindByID(m_curShowingData.storySectionID).regionSectionID;
		GameUISurvivalViewReward.Instance.DoShow(nWave);
	}
	
	public void ShowVipPayPanel()
	{
		m_panelVipPay.SetActive(true);
		
		m_lblVipPay.text = string.Format(GameConfig.GetString("SURVIVAL_PAY_VIP_TIMES"), Hero.MyHero.SurvivalVipPrice);
	}
	
	public void VipPayYes()
	{
		m_panelVipPay.SetActive(false);
		
		// A player whose VIP level is not above 0 is sent to the VIP screen. A VIP player with
		// enough gold sends the request, and its result comes back as SURVIVAL_PAY_VIP_TIMES.
		if(Hero.MyHero.VipLevel > 0)
		{
			if(Hero.MyHero.VipGold < Hero.MyHero.SurvivalVipPrice)
			{
				GameUIMessageBox.Instance.DoNotEnoughVipGold();
			}
			else
			{
				Game.Instance.RequestSurvival(CODE_SURVIVAL_TYPE.VIP_PAY_TIMES);
			}
		}
		else
		{
			GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SHOWVIP);
		}
	}
	
	public void VipPayNo()
	{
		m_panelVipPay.SetActive(false);
	}
}
