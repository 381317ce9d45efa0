/*
 * Drives a two-step level picker: a grid of available story maps, then a story panel with four
 * difficulty checkboxes listing the stories for the chosen map and difficulty. SetShow subscribes
 * to multiplayer events. It then either shows the map grid or, for an auto-find-way entry, jumps
 * to a stored story after a short delay. Picking a map records m_tryStartMapID and switches
 * panels. Selecting a difficulty fills m_shownList, which GetStoryByIndex serves by index, and
 * ShowLevelDetail records m_tryStartStoryID. StartGamePlay checks stamina, asks for confirmation,
 * then either enters a room alone or asks the team to select the story; server replies come back
 * through HandleMPEvent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One map grid entry built by RefreshMapMode. sceneID is the map key, and nIndex is the configured
/// map order used for sorting.
/// </summary>
public class UILevelInfo
{
    public string LevelName;
    public string LevelContent;
    public string MapIcon;
    public bool isLocked;
    public int sceneID;
	public int nIndex;
}

public class GameUILevelSelector : MonoBehaviour
{
    public enum UISTATUS
    {
        E_STORYMODE = 0, // 可选择【关卡】
        E_SURVIVALMODE = 1, // 可选择【幸存者】
    }

	/// <summary>
	/// When true, RefreshMapMode lists only map 1; otherwise map 1 is left out.
	/// </summary>
	public bool IsNewbie = false;
	public bool IsAutoFindWayEnter = false;
	/// <summary>
	/// Copied from the hero when the panel opens, so ShowAutoFindWayEnter still has it after the
	/// delayed call.
	/// </summary>
	int m_uiJumpToStoryID = 0;
	
    private static GameUILevelSelector mInstance = null;

    public GameObject m_rootUI = null;
    public GameObject m_panelMap = null;     //选择地图界面
    public GameObject m_panelStory = null;   //选择章节界面

    public LevelInfoGrid m_grid = null;
    public UIDraggablePanel m_panelGrid = null;
    
    public UISprite m_storyIcon = null;          //地图图片
    public UILabel m_storyTitle = null;
    public UILabel m_storyDescription = null;
    public UICheckbox[] m_chkDiffs = null;
    public UILabel m_lblCSP = null;
    public UILabel m_storyLevel = null;
    public UILabel m_needCsp = null;
    public MainMenuButton m_btnStartMap;
    public UILabel m_ladderMember = null;

    public UISprite m_imgDif2 = null;
    public UILabel m_lblDif2 = null;
    public UISprite m_imgDif3 = null;
    public UILabel m_lblDif3 = null;
    public UISprite m_imgDif4 = null;
    public UILabel m_lblDif4 = null;
	public UILabel m_lblLadder = null;

    private UISTATUS m_curStatus = UISTATUS.E_STORYMODE;


    public static GameUILevelSelector Instance { get { return mInstance; } }
    /// <summary>
    /// Controls both the fourth difficulty checkbox and whether an auto-jump to a difficulty 4
    /// story may go ahead.
    /// </summary>
    public bool isShowDiff4
    {
        get { return Hero.MyHero.IsOpen (TW_VER_OPEN.JY_STORY_ROOM); }
    }

    public void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
        MultiplayManager.Instance.onMPEvent -= this.HandleMPEvent;
    }

    private void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                // When the tutorial is at flow 3, step 9, opening this panel moves it to its next
                // sub-step.
                if (UITeachingMain.instance && HelpFlowConfig.CurrentHelpFlowID == 3 && HelpFlowConfig.CurrentSequenceNumber == 9)
                {
                    UITeachingMain.instance.ShowHelpSubFlowNext();
                }

				if (IsAutoFindWayEnter && Hero.MyHero.UIJumpToStoryID > 0  
					&& Hero.MyHero.GetStoryAvailable(Hero.MyHero.UIJumpToStoryID))
				{
					m_uiJumpToStoryID = Hero.MyHero.UIJumpToStoryID;
					//msg to update prev map
					RefreshMapMode();
					
					// Invoke finds ShowAutoFindWayEnter by name after 0.1 seconds, so renaming
					// that method breaks this call without a compile error.
					this.Invoke("ShowAutoFindWayEnter",0.1f);
				}
				else
				{
                	SetShowMap(true);
				}
                
                MultiplayManager.Instance.onMPEvent += this.HandleMPEvent;

                // Requires m_chkDiffs to hold at least four checkboxes.
                m_chkDiffs[3].gameObject.SetActive(isShowDiff4);

            }
            else
            {
                MultiplayManager.Instance.onMPEvent -= this.HandleMPEvent;
            }
        }
    }

    /// <summary>
    /// Passing needRefreshMap = false shows the map panel without rebuilding its grid.
    /// </summary>
    public void SetShowMap(bool bShowMap, bool needRefreshMap = true)
    {
        m_panelMap.SetActive(bShowMap);
        m_panelStory.SetActive(!bShowMap);

        if (bShowMap)
        {
            if (needRefreshMap)
            {
                RefreshMapMode();
            }
        }
        else
        {
            // Resets to difficulty 1 each time the story panel opens. SelectDifficult1 fills the
            // list only when that difficulty is available.
            m_chkDiffs[0].isChecked = true;
            SelectDifficult1(true);

            // For difficulties 2 to 4, the label shows when the difficulty is available and the
            // lock image shows otherwise, so exactly one of each pair is visible.
            m_lblDif2.enabled = Hero.MyHero.GetDifficultAvailable(m_tryStartMapID, 2);
            m_imgDif2.gameObject.SetActive(!m_lblDif2.enabled);
            m_lblDif3.enabled = Hero.MyHero.GetDifficultAvailable(m_tryStartMapID, 3);
            m_imgDif3.gameObject.SetActive(!m_lblDif3.enabled);
            m_lblDif4.enabled = Hero.MyHero.GetDifficultAvailable(m_tryStartMapID, 4);
            m_imgDif4.gameObject.SetActive(!m_lblDif4.enabled);
        }
    }

    public void SelectTabStory(bool bValue)
    {
        if (bValue)
        {
            m_curStatus = UISTATUS.E_STORYMODE;
            RefreshMapMode();
        }
    }
#region MultiplayManager
    void HandleMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.ADD_CSP_OK)
        {
            m_lblCSP.text = string.Format(GameConfig.GetString("UI_CSP_SHOW"),
                                          Hero.MyHero.CurCSP, Hero.MyHero.MaxCSP);
        }
        else if (args.Type == MPETypes.TEAM_OP_EVENT)
        {
            // The team operation is taken from the low byte of args.UID; for example, UID 0x105
            // becomes 5.
            CODE_TEAM_TYPE op1 = (CODE_TEAM_TYPE)(byte)args.UID;
            if (CODE_TEAM_TYPE.TEAM_SELECTFAIL == op1)
            {
                // Params[0] must hold a boxed short, because unboxing to short throws if the boxed
                // type differs, such as an int.
                short reason = (short)args.Params[0];
                // Maps server reason codes to localized texts. Some codes share a text (9 and 10,
                // 11 and 15, 12 and 14), and any other code shows the fixed "Select fail".
                if (reason == 4)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_LACKCSP"), null);
                }
                else if (reason == 7)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_MEMBERINGAME"), null);
                }
                else if (reason == 9)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_LACKVIPGOLD"), null);
                }
				else if (reason == 10)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_LACKVIPGOLD"), null);
                }
                else if (reason == 11)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_NO_TIMES"), null);
                }
                else if (reason == 12)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_LIMIT_LEVEL"), null);
                }
                else if (reason == 13)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_PASS"), null);
                }
                else if (reason == 14)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_LIMIT_LEVEL"), null);
                }
                else if (reason == 15)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_SRVIVAL_NO_TIMES"), null);
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox("Select fail", null);
                }
                // Every failure path closes the waiting box and turns input back on, undoing what
                // the leader path below sets.
                GameUIMessageBox.HideWaitingBox();
                PlayerInput.ms_active = true;
            }
            else if (CODE_TEAM_TYPE.TEAM_SELECTSTORY == op1 && Hero.MyHero.IsTeamLeader)
            {
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("WAITING_OTHERS"));
                PublicZoneController.Instance.SetStayAtOutGate();
                PlayerInput.ms_active = false;
            }
        }
		else if (args.Type == MPETypes.LOAD_LADDER_PLAYER)
		{
			if (m_rootUI.activeSelf)
			{
				// Passes false so that refreshing after a ladder reply does not send another
				// ladder request.
				RefreshLevelLadder(false);
			}
		}
    }
#endregion

    public List<UILevelInfo> m_shownMaps = new List<UILevelInfo>();
    //刷新关卡地图显示
    public void RefreshMapMode()
    {
        // In survival mode the list stays empty, so the grid shows only three empty slots.
        List<int> mapIDs = new List<int>();

        if (m_curStatus == UISTATUS.E_STORYMODE)
        {
            mapIDs = GameConfig.Instance.StorymodeDB.MapStoryConfigs;
        }
        else
        {
        }

        m_shownMaps.Clear();
        foreach (int key in mapIDs)
        {
            // Maps that are not available are skipped. For a non-leader, the isLocked check below
            // repeats this call with the same arguments.
            if (false == Hero.MyHero.GetMapAvailable(key, m_curStatus == UISTATUS.E_STORYMODE))
            {
                continue;
            }

			// 新手队伍只显示地图1，正常队伍不显示地图1
			if(IsNewbie)
			{
				if(key != 1)
					continue;
			}
			else
			{
				if(key == 1)
					continue;
			}
            UILevelInfo info = new UILevelInfo();

            info.LevelName = GameConfig.GetMapName(key);
            info.LevelContent = GameConfig.GetMapDescription(key);
            info.sceneID = key;

            if (!Hero.MyHero.IsTeamLeader)
            {
                info.isLocked = !Hero.MyHero.GetMapAvailable (key, m_curStatus == UISTATUS.E_STORYMODE);
            }
            else
            {
                info.isLocked = !Hero.MyHero.GetTeamMapAvailable (key, m_curStatus == UISTATUS.E_STORYMODE);
            }

            // DicMap[key] throws KeyNotFoundException if the map ID has no map config.
            info.MapIcon = GameConfig.Instance.MapDB.DicMap[key].mapIcon;
			info.nIndex = GameConfig.Instance.MapDB.DicMap[key].mapIndex;
            m_shownMaps.Add (info);
        }
		
		// Sorts by nIndex ascending, so entries 3, 1, 2 become 1, 2, 3. List.Sort is not stable,
		// so entries with equal nIndex may come out in any order.
		m_shownMaps.Sort(SortMap);

        // Shows at least three slots and scrolls back to the first one.
        m_grid.RefreshSlots(Mathf.Max(m_shownMaps.Count, 3));
        m_panelGrid.FocusStopAtIndexOfItem(0, true);

        m_lblCSP.text = string.Format(GameConfig.GetString("UI_CSP_SHOW"),
                                      Hero.MyHero.CurCSP, Hero.MyHero.MaxCSP);
    }

	static int SortMap(UILevelInfo a, UILevelInfo b)
	{
		return a.nIndex - b.nIndex;
	}

    public UILevelInfo GetShownLevelByIndex(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_shownMaps.Count)
        {
            return m_shownMaps[nIndex];
        }
        return null;
    }

    /// <summary>
    /// Story shown in the detail panel; StartStory, ViewReward and the ladder check read it.
    /// </summary>
    public int m_tryStartStoryID = 0;
    /// <summary>
    /// Map whose stories the difficulty selection lists.
    /// </summary>
    private int m_tryStartMapID = 0;

    public void TryStartMode(UILevelInfo info)
    {
        m_tryStartStoryID = 0;
        if (m_curStatus == UISTATUS.E_STORYMODE)
        {
            m_tryStartMapID = info.sceneID;
            SetShowMap(false);
        }
        else if (m_curStatus == UISTATUS.E_SURVIVALMODE)
        {
            // In survival mode, starts the first available difficulty 10 story of the map
            // directly; if there is none, nothing happens.
            List<StoryModeBase> lstStories = GameConfig.Instance.StorymodeDB.GetStoryIDsByID(info.sceneID);
            foreach (var v in lstStories)
            {
                if (Hero.MyHero.GetStoryAvailable(v.uid) && 10 == v.difficulty)
                {
                    m_tryStartStoryID = v.uid;
                    break;
                }
            }
            if (0 != m_tryStartStoryID)
            {
                StartGamePlay(m_tryStartStoryID);
            }
        }
    }

    private void DelayResetGrid()
    {
        m_panelGrid.ResetGridCenter();
    }

    /// <summary>
    /// Set by StartGamePlay and read by HandleEnterFight after confirmation; cleared when the
    /// player declines.
    /// </summary>
    private int m_willStartStory = 0; // 待发给服务端的关卡ID

    public void StartGamePlay(int storyID)
    {
        m_willStartStory = storyID;

        StoryModeBase storyConfigBase = GameConfig.Instance.StorymodeDB.FindConfigByID(storyID);
        // Not enough stamina opens the stamina panel and returns before any confirmation.
        if (Hero.MyHero.CurCSP < storyConfigBase.stamina)
        {
            GameUICSP.Instance.SetShow(true);
            GameUICSP.Instance.SetShowText(GameConfig.GetString("UI_CSP_NOTENOUGH"));
            return;
        }
        
        // Difficulty 10 uses the survival prompt and other difficulties the story prompt. In both
        // cases the last DoMessageBox flag depends only on whether the hero has a team with
        // members.
        if (storyConfigBase.difficulty == 10)
        {
            if (Hero.MyHero.GetHeroTeam() != null && Hero.MyHero.GetHeroTeam().GetMemberCount() > 0)
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_START_SURVIVAL"), HandleStartGame, false);
            }
            else
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_START_SURVIVAL"), HandleStartGame, true);
            }
        }
        else
        {
            if (Hero.MyHero.GetHeroTeam() != null && Hero.MyHero.GetHeroTeam().GetMemberCount() > 0)
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_START_STORY"), HandleStartGame, false);
            }
            else
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_START_STORY"), HandleStartGame, true);
            }
        }
    }
    /// <summary>
    /// Callback for the start confirmation. A hero without a team whose durability check or
    /// checkEixtsPhoton check fails gets a second prompt, whose answer goes to HandleEnterFight. It
    /// returns false only when it opens that second prompt.
    /// </summary>
    public bool HandleStartGame(bool bYes)
    {
        if (bYes)
        {
            if (Hero.MyHero.GetHeroTeam() == null)
            {
                bool isZeroDurability = (!Hero.MyHero.checkNotZeroDurability());
                bool isNotHas = (!Hero.MyHero.checkEixtsPhoton());
                if (isZeroDurability || isNotHas)
                {
                    //如果没有队伍并且耐久度为零提示进入选关的消息，这是界面灌的消息，提示玩家去修理
                    //否则就跳过提示直接进入游戏，消息由MainWorld灌入
                    GameUIMessageBox.DoMessageBox(GameConfig.GetString("LEVEL_NOT_START_STORY"), HandleEnterFight, false);
                    return false;
                }
            }
            HandleEnterFight(bYes);
        }
        else
        {
            m_willStartStory = 0;
        }
        return true;
    }

    private bool HandleEnterFight(bool bYes)
    {
        if (bYes)
        {
            // Room info is reset before CurStoryID is set for the new attempt.
            MultiplayManager.Instance.InitRoomInfo();
            Hero.MyHero.CurStoryID = m_willStartStory;
            // Alone, the game requests a room for the story's map. In a team, it asks the server
            // to select the story and waits for the TEAM_OP_EVENT reply in HandleMPEvent.
            if (Hero.MyHero.GetHeroTeam() == null)
            {
                StoryModeBase storyConfigBase = GameConfig.Instance.StorymodeDB.FindConfigByID(m_willStartStory);
                if (storyConfigBase == null)
                {
                    // An unknown story ID requests nothing, but CurStoryID has already been set.
                    return true;
                }
                Game.Instance.RequestEnterRoom(storyConfigBase.gameMap);
                Hero.MyHero.SetLevelReset();
            }
            else
            {
                Game.Instance.RequestTeamSelectStory(m_willStartStory);
                GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
            }
        }
        else
        {
        }
		
		return true;
    }



    // 选择难度界面
    public void SelectLevel(int nIndex)
    {
        m_panelGrid.FocusStopAtIndexOfItem (nIndex, false);
    }

    /// <summary>
    /// Checkbox callback that acts only when checked. If the difficulty is locked for the current
    /// map, it re-checks the box of the previous difficulty instead. For example, from difficulty
    /// 2, choosing a locked difficulty 3 re-checks m_chkDiffs[1].
    /// </summary>
    public void SelectDifficult1(bool bSelect)
    {
        if (bSelect)
        {
            if (Hero.MyHero.GetDifficultAvailable (m_tryStartMapID, 1))
            {
                m_nDifficult = 1;
                RefreshDifficultDetail ();
            }
            else
            {
                // m_nDifficult still holds the previous difficulty here, so m_nDifficult - 1 is
                // that difficulty's checkbox index.
                m_chkDiffs[m_nDifficult - 1].isChecked = true;
            }
        }
    }

    public void SelectDifficult2(bool bSelect)
    {
        if (bSelect)
        {
            if (Hero.MyHero.GetDifficultAvailable (m_tryStartMapID, 2))
            {
                m_nDifficult = 2;
                RefreshDifficultDetail ();
            }
            else
            {
                m_chkDiffs[m_nDifficult - 1].isChecked = true;
            }
        }
    }

    public void SelectDifficult3(bool bSelect)
    {
        if (bSelect)
        {
            if (Hero.MyHero.GetDifficultAvailable (m_tryStartMapID, 3))
            {
                m_nDifficult = 3;
                RefreshDifficultDetail ();
            }
            else
            {
                m_chkDiffs[m_nDifficult - 1].isChecked = true;
            }
        }
    }

    public void SelectDifficult4(bool bSelect)
    {
        if (bSelect)
        {
            if (Hero.MyHero.GetDifficultAvailable (m_tryStartMapID, 4))
            {
                m_nDifficult = 4;
                RefreshDifficultDetail ();
            }
            else
            {
                m_chkDiffs[m_nDifficult - 1].isChecked = true;
            }
        }
    }

    /// <summary>
    /// 1-based difficulty from 1 to 4; minus one it indexes m_chkDiffs.
    /// </summary>
    private int m_nDifficult = 1;
    public void RefreshDifficultDetail()
    {
        for (int i = 0; i < m_chkDiffs.Length; ++i)
        {
        }
        
        // Rebuilds m_shownList with the current map's available stories at the chosen difficulty,
        // in the order the config returns them.
        m_shownList.Clear();
        List<StoryModeBase> lstStories = GameConfig.Instance.StorymodeDB.GetStoryIDsByID (m_tryStartMapID);
        foreach (var v in lstStories)
        {
            if (v.difficulty == m_nDifficult && Hero.MyHero.GetStoryAvailable (v.uid))
            {
                m_shownList.Add (v);
            }
        }

        RefreshLevelDetail();
    }
    public void RefreshLevelDetail()
    {
        // Refreshes every registered level slot, and clicks the slot with key 0 to select the
        // first entry.
        foreach (KeyValuePair<int, UILevelItemSlot> v in UILevelItemSlot.ms_slots)
        {
            v.Value.Refresh();
            if (v.Key == 0)
            {
                v.Value.OnClick ();
            }
        }

        RefreshLevelLadder (false);
    }

    public void RefreshLevelLadder(bool bSendMsg)
    {
        // The ladder label shows only when the slot with key 3 holds the story currently in
        // m_tryStartStoryID; otherwise it is hidden.
        if (!UILevelItemSlot.ms_slots.ContainsKey (3) || UILevelItemSlot.ms_slots [3].m_story == null || UILevelItemSlot.ms_slots [3].m_story.uid != m_tryStartStoryID)
        {
            m_lblLadder.enabled = false;
            return;
        }

        UILevelItemSlot slot = UILevelItemSlot.ms_slots [3];
        if (slot.m_story == null)
        {
            m_lblLadder.enabled = false;
            return;
        }

        int nStoryID = slot.m_story.uid;
        if (Hero.MyHero.StoryLadderData.ContainsKey (nStoryID))
        {
            m_lblLadder.enabled = true;
            Hero.StoryLadderRole role = Hero.MyHero.StoryLadderData [nStoryID];
            // TimeTick is read as TimeSpan ticks (100 ns each). For example, 754,000,000 ticks is
            // 1 min 15 s 400 ms and shows as "01:15.400". Milliseconds are not padded, so 5 ms
            // shows as ".5", and hours are dropped.
            System.TimeSpan span = new System.TimeSpan (role.TimeTick);
            string strTimeTick = string.Empty;
            if (span.Minutes < 10)
                strTimeTick += "0";
			strTimeTick += span.Minutes.ToString ();
			strTimeTick += ":";
            if (span.Seconds < 10)
                strTimeTick += "0";
			strTimeTick += span.Seconds.ToString ();
			strTimeTick += ".";
			strTimeTick += span.Milliseconds.ToString();

            m_lblLadder.text = string.Format (GameConfig.GetString ("UI_STORY_LADDER"), role.RoleName, role.Level, strTimeTick);
        }
        else
        {
            m_lblLadder.enabled = false;
        }

        // The request's reply arrives as LOAD_LADDER_PLAYER, which calls this again with false.
        if (bSendMsg)
        {
            Game.Instance.RequestStoryLadder (nStoryID);
        }
    }
    public void ShowLevelDetail(StoryModeBase item)
    {
        m_tryStartStoryID = item.uid;
        m_storyIcon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(item.storyIcon);
        m_storyIcon.spriteName = item.storyIcon;
        m_storyTitle.text = item.storyTitle;
        m_storyDescription.text = string.Format(GameConfig.GetString("UI_STORY_DESC"), item.storyDescription);
        m_needCsp.text = string.Format(GameConfig.GetString("UI_STORY_NEEDCSP"), item.stamina);
        m_storyLevel.text = string.Format(GameConfig.GetString("UI_STORY_NEEDLEVEL"), item.storyLevel);

        // A team leader can start only stories listed in m_teamStoryList; other players always
        // have the button enabled.
        if (Hero.MyHero.IsTeamLeader)
        {
            if (!Hero.MyHero.m_teamStoryList.Contains(m_tryStartStoryID))
            {
                m_btnStartMap.SetDisable(true);
            }
            else
            {
                m_btnStartMap.SetDisable(false);
            }
        }
        else
        {
            m_btnStartMap.SetDisable(false);
        }

        //刷新排行榜
        RefreshLevelLadder (UILevelItemSlot.ms_slots[3].m_story == item);
    }

    private List<StoryModeBase> m_shownList = new List<StoryModeBase>();
    public StoryModeBase GetStoryByIndex(int nIndex)
    {
        // Returns null for indices at or past the end of m_shownList.
        if (nIndex < m_shownList.Count)
        {
            return m_shownList[nIndex];
        }
        return null;
    }

    public void StartStory()
    {
        StartGamePlay(m_tryStartStoryID);
    }

    /// <summary>
    /// Story config of the pending auto-jump, looked up from m_uiJumpToStoryID.
    /// </summary>
    StoryModeBase m_curSSStory = null;
    StaticTaskData m_curSSTask = null;
	
	/// <summary>
	/// Opens the story panel for the jump story's map and checks its difficulty box, then clicks
	/// that story's slot. Returns false if the config is missing, if difficulty 4 is hidden, or if
	/// the story is not in m_shownList.
	/// </summary>
	public bool ShowAutoFindWayEnter()
	{
		m_curSSStory = GameConfig.Instance.StorymodeDB.FindConfigByID(m_uiJumpToStoryID);
		if (null == m_curSSStory)
        {
            Debug.Log("Task config error , please check");
            return false;
        }
		
        m_tryStartMapID = m_curSSStory.mapID;
        SetShowMap(false);
        if (m_curSSStory.difficulty == 1)
        {
            m_chkDiffs[0].isChecked = true;
            SelectDifficult1(true);
            // SelectDifficultN already refreshes when the difficulty is available. This call
            // rebuilds the list anyway, for whatever m_nDifficult now holds.
            RefreshDifficultDetail();
        }
        else if (m_curSSStory.difficulty == 2)
        {
            m_chkDiffs[1].isChecked = true;
            SelectDifficult2(true);
            RefreshDifficultDetail();
        }
        else if (m_curSSStory.difficulty == 3)
        {
            m_chkDiffs[2].isChecked = true;
            SelectDifficult3(true);
            RefreshDifficultDetail();
        }
        else if (m_curSSStory.difficulty == 4)
        {
            if (!isShowDiff4)
                return false;
            m_chkDiffs[3].isChecked = true;
            SelectDifficult4(true);
            RefreshDifficultDetail();
        }
        else
        {
            Debug.Log("Task config error , please check");
        }

        // Assumes the slot key equals the story's position in m_shownList, as set up by
        // RefreshLevelDetail.
        for (int i = 0; i < m_shownList.Count; ++i)
        {
            if (m_shownList[i].uid == m_curSSStory.uid)
            {
                UILevelItemSlot.ms_slots[i].OnClick();
                return true;
            }
        }
        return false;
    }

    public void ViewReward()
    {
        // Opens the reward panel for the story selected in the detail panel.
        GameUILevelReward.Instance.ShowByStory(m_tryStartStoryID);
    }

}
