/*
 * Runs the in-game tutorial overlay. A single instance, published through instance, receives UI
 * events from other screens. Each handler compares HelpFlowConfig's current flow ID and sequence
 * number with the step it completes; on a match it calls ShowHelpSubFlowNext, which fetches the
 * next step and either shows its hint or ends the tutorial through StopHelp. Per-hero progress is
 * kept in UITeachingData. Awake loads the need-teaching flag and 19 stage flags from PlayerPrefs
 * under keys built from the hero name. OnDestroy writes them back and clears the flags so that the
 * next Awake reloads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITeachingMain : MonoBehaviour
{
    public GameObject m_IconShow_gameobject;//解锁功能按钮
    public UILabel m_IconShow_name;//解锁功能按钮名字
    public UISprite m_IconShow_icon;//解锁功能按钮Icon

    public GameObject m_CharacterMask;//角色遮罩


    /// <summary>
    /// Full-screen object shown only for steps whose FlowUIID is in showHitAllLst; it is hidden for
    /// every other step and by StopHelp.
    /// </summary>
    public Transform hitAll;
    /// <summary>
    /// Arrow objects indexed by a step's EnumArrowType in Show_ViewArrow_Old; Hide_ViewArrow
    /// deactivates every non-null entry.
    /// </summary>
    public Transform[] viewArrow;
    public GameObject TeachingNode;
    public GameObject ArrowShow;
    public GameObject[] Collide;//0-BattleStartBtn;1-CharacterAttackBall；2-ExpertStartBtn；3-ExpertEndBtn
    public GameObject DialogShow;
    public UILabel DialogLabel;
    public GameObject CollideFull;

    /// <summary>
    /// Every non-null anchor is re-enabled each time a step with a ShowPos is shown.
    /// </summary>
    public UIAnchor[] uIAnchorList;

    //任务编号列表enum(公会，拍卖行，每日任务，勋章，仓库，天梯)
    private Dictionary<int, string> TaskTextDict = new Dictionary<int, string>();

    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one; it is not cleared on
    /// destroy.
    /// </summary>
    private static UITeachingMain mInstance;

    public static UITeachingMain instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Task ID held for later handling: FindNpcCurStatue passes it to CurShowTaskID when the public
    /// zone status arrives, and each matched branch there resets it to 0.
    /// </summary>
    public int m_Current_taskID
    {
        get;
        set;
    }

    //当前流程
	public TeachingType curTeachingType = TeachingType.Teaching_All;
	/// <summary>
	/// Counts pickup events on map 401; only the first one shows the pickup dialog.
	/// </summary>
	private int Teaching_PickGoods_Count;

    /// <summary>
    /// Both keys are appended to the hero name, so progress is saved per hero; with no hero set,
    /// the bare key is used.
    /// </summary>
    private string NeedTeachingKey = "SAV_NEEDTEACHING_KEY";
    private string TeachingSaveKey = "SAV_Teaching_KEY_1";

    /// <summary>
    /// FlowUIID values for which a shown step also turns on hitAll.
    /// </summary>
    private List<int> showHitAllLst = new List<int>();
    /// <summary>
    /// Arrow types whose label receives the tip text in Show_ViewArrow_Old.
    /// </summary>
    private List<int> showArrowTextLst = new List<int>();

    private void Awake()
    {
        mInstance = this;
        // Stage flags load only when none are in memory; OnDestroy sets them back to null, so each
        // new instance reloads what the last one saved.
        if (UITeachingData.instance.TeachingStageFlag == null)
        {
            // 19 slots, the fixed count that AnalysisString and AddString both loop over.
            UITeachingData.instance.TeachingStageFlag = new bool[19];

            string myHeroName = string.Empty;
            if (Hero.MyHero != null)
            {
                myHeroName = Hero.MyHero.HeroName;
            }

            myHeroName += TeachingSaveKey;
            string findString = PlayerPrefs.GetString(myHeroName, string.Empty);
            AnalysisString(findString);
        }
        // Only a false flag is refreshed from PlayerPrefs, so a true value already in memory is
        // kept; any stored non-zero int reads as true.
        if (!UITeachingData.instance.IsNeedTeaching)
        {
            string myHeroName = string.Empty;
            if (Hero.MyHero != null)
            {
                myHeroName = Hero.MyHero.HeroName;
            }

            myHeroName += NeedTeachingKey;

            int findInt = PlayerPrefs.GetInt(myHeroName, 0);
            UITeachingData.instance.IsNeedTeaching = findInt == 0 ? false : true;
        }
    }

    // Use this for initialization
    void Start()
    {
        Hide_ViewArrow();

        Hide_HitAll();

        // Initialises HelpFlowConfig before the handlers start advancing flows.
        HelpFlowConfig.InitData();

        // The Contains guards keep the lists free of duplicates if Start runs again; insertion
        // order does not matter, because the lists are only queried with Contains.
        if (!showHitAllLst.Contains(1))
        {
            showHitAllLst.Add(1);
        }

        if (!showHitAllLst.Contains(2))
        {
            showHitAllLst.Add(2);
        }

        if (!showHitAllLst.Contains(3))
        {
            showHitAllLst.Add(3);
        }

        if (!showHitAllLst.Contains(34))
        {
            showHitAllLst.Add(34);
        }

        if (!showHitAllLst.Contains(4))
        {
            showHitAllLst.Add(4);
        }

        if (!showHitAllLst.Contains(9))
        {
            showHitAllLst.Add(9);
        }

        if (!showHitAllLst.Contains(10))
        {
            showHitAllLst.Add(10);
        }

        if (!showHitAllLst.Contains(11))
        {
            showHitAllLst.Add(11);
        }






        if (!showArrowTextLst.Contains(2))
        {
            showArrowTextLst.Add(2);
        }

        if (!showArrowTextLst.Contains(3))
        {
            showArrowTextLst.Add(3);
        }

        if (!showArrowTextLst.Contains(4))
        {
            showArrowTextLst.Add(4);
        }



        // Maps task IDs to text keys; GetTaskText resolves the key through GameConfig.GetString.
        if (!TaskTextDict.ContainsKey(899991))
        {
            TaskTextDict.Add(899991, "TEACHING_DIALOG_Guild");
        }

        if (!TaskTextDict.ContainsKey(899992))
        {
            TaskTextDict.Add(899992, "TEACHING_DIALOG_Auction");
        }

        if (!TaskTextDict.ContainsKey(899993))
        {
            TaskTextDict.Add(899993, "TEACHING_DIALOG_Daily");
        }

        if (!TaskTextDict.ContainsKey(899994))
        {
            TaskTextDict.Add(899994, "TEACHING_DIALOG_Medal");
        }

        if (!TaskTextDict.ContainsKey(899995))
        {
            TaskTextDict.Add(899995, "TEACHING_DIALOG_Storage");
        }

        if (!TaskTextDict.ContainsKey(899996))
        {
            TaskTextDict.Add(899996, "TEACHING_DIALOG_Ladder");
        }
    }


    /// <summary>
    /// 点击一个按钮后
    /// </summary>
    /// <param name="buttonID"></param>
    public void ShowHelpSubFlowNextByBtnID(int buttonID)
    {
        // Button 24 advances only at sequence 3 of flow 4 or flow 8; && binds tighter than ||, so
        // each flow and sequence pair is checked as a unit.
        if (buttonID == 24)
        {
            if (HelpFlowConfig.CurrentHelpFlowID == 4 && HelpFlowConfig.CurrentSequenceNumber == 3 || HelpFlowConfig.CurrentHelpFlowID == 8 && HelpFlowConfig.CurrentSequenceNumber == 3)
            {
                ShowHelpSubFlowNext();
            }
        }
    }


	/// <summary>
	/// 停止教学指引
	/// </summary>
	public void StopHelp()
	{
		Hide_HitAll();
		Hide_ViewArrow();
        UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MissionComplete, 0);
	}

    /// <summary>
    /// 显示教学指引
    /// </summary>
    public void ShowHelpSubFlowNext()
    {
        // A flow ID of 0 or below means no flow is active, so nothing is fetched.
        if (HelpFlowConfig.CurrentHelpFlowID <= 0)
        {
            return;
        }

        // A null result from HelpFlowConfig ends the tutorial through StopHelp; otherwise the
        // returned step is shown.
        HelpFlowInfo info = HelpFlowConfig.GetNextSubFlowVector3();
        if (info == null)
        {
            StopHelp();
        }
        else
        {
            Show_ViewArrow(info);
        }
    }

    private void Hide_HitAll()
    {
        if (hitAll != null)
        {
            hitAll.gameObject.SetActive(false);
        }
    }

    private void Show_HitAll()
    {
        if (hitAll != null)
        {
            hitAll.gameObject.SetActive(true);
        }
    }

    private void Hide_ViewArrow()
    {
        if (viewArrow != null && viewArrow.Length > 0)
        {
            for (int i = 0; i < viewArrow.Length; i++)
            {
                Transform tran = viewArrow[i];
                if (tran != null)
                {
                    tran.gameObject.SetActive(false);
                }
            }
        }

        // Every hide of the arrows also calls HelpFlowConfig.ClearCollider, so the two always
        // happen together.
        HelpFlowConfig.ClearCollider();
    }

    private void Hide_CollideFull()
    {
        if (CollideFull != null)
        {
            CollideFull.SetActive(false);
        }
    }

    private void Show_CollideFull()
    {
        if (CollideFull != null)
        {
            CollideFull.SetActive(true);
        }
    }


    /// <summary>
    /// Only checks that the array is non-empty; enumArrowType must lie between 0 and
    /// viewArrow.Length - 1.
    /// </summary>
    private Transform GetShowTipArrow(int enumArrowType)
    {
        if (viewArrow.Length > 0)
        {
            return viewArrow[enumArrowType];
        }
        return null;
    }


    /// <summary>
    /// When the step has no ShowPos nothing changes, including hitAll and the anchors. The hint
    /// text is looked up by TipMessageID and passed along with KiteDatas.m_KiteLV.
    /// </summary>
    private void Show_ViewArrow(HelpFlowInfo info)
    {
        Transform showPos = info.ShowPos;

        if (showPos != null)
        {
            HelpfulHintText text = showPos.GetComponent<HelpfulHintText>();
            if (text != null)
            {
                string message = GameConfig.GetString(info.TipMessageID);
                text.SetValue(message, KiteDatas.m_KiteLV);
            }

            if (showHitAllLst.Contains(info.FlowUIID))
            {
                Show_HitAll();
            }
            else
            {
                Hide_HitAll();
            }

            if (uIAnchorList.Length > 0)
            {
                for (int i = 0; i < uIAnchorList.Length; i++)
                {
                    UIAnchor anchor = uIAnchorList[i];
                    if (anchor != null)
                    {
                        anchor.enabled = true;
                    }
                }
            }
        }
    }

    private void Show_ViewArrow_Old(HelpFlowInfo info)
    {
        Transform showPos = info.ShowPos;
        Transform tip_UI = GetShowTipArrow(info.EnumArrowType);

        if (tip_UI != null)
        {
            tip_UI.gameObject.SetActive(true);

            HelpArrowOffset offset = tip_UI.GetComponent<HelpArrowOffset>();
            // Default offset under the target, used when the arrow has no HelpArrowOffset
            // component.
            float x = -308f;
            float y = -244f;
            if (offset != null)
            {
                x = offset.X;
                y = offset.Y;
            }

            // Reparenting makes the offset local to the target, so the arrow sits at that offset
            // from it.
            tip_UI.parent = showPos;
            tip_UI.localPosition = new Vector3(x, y, 0f);

            // Only arrow types 2, 3 and 4 get text; other arrows keep whatever their label already
            // shows.
            if (showArrowTextLst.Contains(info.EnumArrowType))
            {
                UILabel text = tip_UI.GetComponentInChildren<UILabel>();
                if (text != null)
                {
                    text.text = GameConfig.GetString(info.TipMessageID);
                }
            }

            if (showHitAllLst.Contains(info.FlowUIID))
            {
                Show_HitAll();
            }
            else
            {
                Hide_HitAll();
            }

            if (uIAnchorList.Length > 0)
            {
                for (int i = 0; i < uIAnchorList.Length; i++)
                {
                    UIAnchor anchor = uIAnchorList[i];
                    if (anchor != null)
                    {
                        anchor.enabled = true;
                    }
                }
            }
        }
    }

    public void StartFlow5_UseGoods()
    {
    }

    /// <summary>
    /// Starting a strengthen advances from sequence 3 of flow 11, while adding material advances
    /// from sequence 2, so the material step comes first.
    /// </summary>
    public void ShowHelpStrengthenStart()
    {
        if (HelpFlowConfig.CurrentHelpFlowID == 11 && HelpFlowConfig.CurrentSequenceNumber == 3)
        {
            ShowHelpSubFlowNext();
        }
    }

    public void ShowHelpSubFlowBeAHero()
    {


    }

    public void On_BtnFixAll_Click()
    {
        StopHelp();
    }

    public void On_Btn_Blacksmith_Click()
    {
    }

    public void ShowHelpStrengthenAddMaterial()
    {
        if (HelpFlowConfig.CurrentHelpFlowID == 11 && HelpFlowConfig.CurrentSequenceNumber == 2)
        {
            ShowHelpSubFlowNext();
        }
    }

    public void ShowHelpStrengthenLoad()
    {
    }

    public void ShowHelpStrengthBuyMaterial()
    {
    }

    public void ShowHelpStrengthenDone()
    {
    }



    /// <summary>
    /// Resetting firstIntoGame to true lets the next StartFlowID4 on map 101 run the first-entry
    /// check again.
    /// </summary>
    public static void ClearStatus()
    {
        UITeachingData.instance.FindNpcFlag = false;
        UITeachingData.instance.firstIntoGame = true;
    }

    /// <summary>
    /// An unknown task ID does not return early; it passes string.Empty to GameConfig.GetString.
    /// </summary>
    public string GetTaskText(int taskID)
    {
        string result = string.Empty;
        if (TaskTextDict.ContainsKey(taskID))
        {
            result = TaskTextDict[taskID];
        }
        result = GameConfig.GetString(result);
        return result;

    }

    //当前点击的任务ID
    public void CurShowTaskID(int taskID)
    {
        // Task 222222 is handled in any menu state, and every other listed ID also needs the main
        // menu to be in the public zone. An ID that matches nothing leaves m_Current_taskID
        // unchanged, so FindNpcCurStatue can hand it over again later.
        if (taskID == 222222)
        {
            UnLock_Datas.Instance.SetNowMissionRate(3, 0);
            ShowHelpSubFlowNext();
            // Clearing the stored ID stops a later public-zone status change from replaying this
            // step.
            m_Current_taskID = 0;

            GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);

        }
        else if (taskID == 110120 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_2, 0);
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110121 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_3, 0);
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }

        else if (taskID == 110131 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_4, 0);
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110141 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_5, 0);
            // From task 110141 onward, each branch marks the chat box as popped up and opens it
            // before showing the next step.
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110211 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_6, 0);
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110221 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_7, 0);
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110231 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_8, 0);
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110241 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_9, 0);
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }
        else if (taskID == 110321 && (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE))
        {
            UnLock_Datas.Instance.SetNowMissionRate((int)NowMisstion.MISSION_HELP_10, 0);
            GameUIHUDChatBox.Instance.b_popup = true;
            GameUIHUDChatBox.Instance.popup();
            ShowHelpSubFlowNext();
            m_Current_taskID = 0;
        }

    }

    //设置状态

    public void FindNpcCurStatue(GameUIMainMenu.E_UISTATUS curStatus)
    {
        // Every status change clears FindNpcFlag and hides CollideFull before checking whether the
        // new status completes the current step.
        UITeachingData.instance.FindNpcFlag = false;
        CollideFull.SetActive(false);
        switch (curStatus)
        {
            case GameUIMainMenu.E_UISTATUS.E_TALENT:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 7 && HelpFlowConfig.CurrentSequenceNumber == 2)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_NPCDIALOG:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 4 && HelpFlowConfig.CurrentSequenceNumber == 1)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_EQUIPMENT:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 5 && HelpFlowConfig.CurrentSequenceNumber == 1)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            // Opening the goods item screen completes any of five steps: flows 2, 5, 6 and 7 at
            // sequence 1, or flow 8 at sequence 4. Flow 5 at sequence 1 also matches E_EQUIPMENT,
            // so whichever screen opens first advances it.
            case GameUIMainMenu.E_UISTATUS.E_GOODSITEM:
                {                                      if (HelpFlowConfig.CurrentHelpFlowID == 2 && HelpFlowConfig.CurrentSequenceNumber == 1 || HelpFlowConfig.CurrentHelpFlowID == 6 && HelpFlowConfig.CurrentSequenceNumber == 1 || (HelpFlowConfig.CurrentHelpFlowID == 7 && HelpFlowConfig.CurrentSequenceNumber == 1 || (HelpFlowConfig.CurrentHelpFlowID == 8 && HelpFlowConfig.CurrentSequenceNumber == 4 || (HelpFlowConfig.CurrentHelpFlowID == 5 && HelpFlowConfig.CurrentSequenceNumber == 1))))
                    {
                        ShowHelpSubFlowNext();
                    }

      
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_SKILL:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 6 && HelpFlowConfig.CurrentSequenceNumber == 2)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_ROLESOUL:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 8 && HelpFlowConfig.CurrentSequenceNumber == 5)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_KITE:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 8 && HelpFlowConfig.CurrentSequenceNumber == 6)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_TASK:
                {
                    if (HelpFlowConfig.CurrentHelpFlowID == 5 && HelpFlowConfig.CurrentSequenceNumber == 2)
                    {
                        ShowHelpSubFlowNext();
                    }
                    break;
                }
            case GameUIMainMenu.E_UISTATUS.E_PUBLICZONE:
                {
                                                
                        // Hands the stored task ID to CurShowTaskID; with the default of 0, none
                        // of its branches match.
                        instance.CurShowTaskID(instance.m_Current_taskID);
                   
                    break;
                }
        }
    }

	public void HideDialogShow()
	{
		if(DialogShow!=null)
		{
			DialogShow.SetActive(false);
		}

	}

	public void CameraFadeInOk()
	{
		Game.Instance.ConfirmRoomReturn(true);
	}

	public void StartFlowID4()
	{
		// Hero.MyHero must be set. On map 101 the first-entry check runs once per firstIntoGame
		// reset, and any later call stops the help. Map 401 hands over to UnLock_Datas.Begining,
		// and other maps do nothing.
		if(Hero.MyHero.GameMapId == 101)
		{
			if(GameUIZone.Instance!=null && UITeachingData.instance.firstIntoGame == true )
			{
				UITeachingData.instance.firstIntoGame = false;
				CheckFristIntoGameTeaching();
			}
			else
			{
				StopHelp();
			}
        }
        else if (Hero.MyHero.GameMapId == 401)
        {
            UnLock_Datas.Instance.Begining();
        }
	}

	//展示对话和在相关方位放置提示
	public void Show_DialogShow(int taskID)
	{
		if(DialogShow!=null)
		{
			DialogShow.SetActive(true);
			UITeachingClick m_UITeachingClick = DialogShow.GetComponentInChildren<UITeachingClick>();
			if(m_UITeachingClick!=null)
			{
				m_UITeachingClick.TaskID = taskID;
			}
		}
	}

	/// <summary>
	/// 设置教学流程
	/// </summary>
	/// <param name="type">Type.</param>
	public void setTeachingType(TeachingType type)
	{
		// Only map 401 reacts; on any other map, or with no hero, the call is ignored.
		if(Hero.MyHero != null && Hero.MyHero.GameMapId == 401)
		{
			switch(type)
			{
				case TeachingType.Teaching_PickGoods:
				{
					// The counter rises on every pickup, so only the first pickup shows the
					// dialog; the second makes it 2 and skips it.
					Teaching_PickGoods_Count ++;
					if(Teaching_PickGoods_Count<=1)
					{
						Show_DialogShow(0);
						DialogLabel.text = GameConfig.GetString("TEACHING_PICKUP");
					}
					break;
				}
				case TeachingType.Teaching_PlayerItemInfo:
					// While the backpack cannot open, the character mask is shown and the flow
					// does not advance.
					if(!UITeachingData.instance.isCanOpenBackPack)
					{
						m_CharacterMask.SetActive(true);
						return;
					}
					m_CharacterMask.SetActive(false);
					UnLock_Datas.Instance.SetNowMissionRate(2,0);
    
                    	ShowHelpSubFlowNext();
					break;
			}
		}
	}

	public void ClickAutoPath(int buttonID)
	{
        // buttonID is not used. The step advances only when task 110101 is complete, 110111 is
        // not, and flow 4 is at sequence 0; CollideFull is hidden in every case.
        if (Hero.MyHero.IsCompleteTask(110101))
        {
            if (!Hero.MyHero.IsCompleteTask(110111) && Hero.MyHero.IsCompleteTask(110101))
                if (HelpFlowConfig.CurrentHelpFlowID == 4 && HelpFlowConfig.CurrentSequenceNumber == 0)
                {
                    ShowHelpSubFlowNext();
                }
        }

        Hide_CollideFull();
	}

	public void CloseHelp()
	{

	}

	//离开队伍
	public void LeaveTeam()
	{
		// Only a hero who has a team sends the leave request.
		if(Hero.MyHero.GetHeroTeam() != null)
			Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
	}

	//解析字符串
	void AnalysisString(string signString)
	{
		// Reads exactly 19 comma-separated values: missing or unparsable entries become false, and
		// any non-zero number becomes true. For example, "1,0,x" sets slot 0 true and slots 1 to
		// 18 false; values past the 19th are ignored.
		string[] decomposeStr = signString.Split(',');
		string writeString = string.Empty;

		for (int i = 0; i < 19; i++)
		{
			if (i < decomposeStr.Length)
			{
				int result = 0;
				int.TryParse(decomposeStr[i], out result);
				writeString += result + ",";
				if (result == 0)
				{
					UITeachingData.instance.TeachingStageFlag[i] = false;
				}
				else
				{
					UITeachingData.instance.TeachingStageFlag[i] = true;
				}

			}
			else
			{
				UITeachingData.instance.TeachingStageFlag[i] = false;
			}
		}
	}

	//拼接字符串
	void AddString(out string signString)
	{
		signString = string.Empty;
        // Writes all 19 flags as 1 or 0 separated by commas, for example "1,0,0,...", which is the
        // form AnalysisString reads back. TeachingStageFlag must hold at least 19 entries.
        for (int i = 0; i < 19; i++)
		{
			if (i != 0)
			{
				signString += ",";
			}

			if (UITeachingData.instance.TeachingStageFlag[i] == true)
			{
				signString += "1";
			}
			else
			{
				signString += "0";
			}
		}
	}

	void OnDestroy()
	{


		string myHeroName = string.Empty;
		if (Hero.MyHero != null)
		{
			myHeroName = Hero.MyHero.HeroName;
		}

		myHeroName += this.NeedTeachingKey;

		// The need-teaching flag is saved as 1 or 0, the same encoding Awake reads back.
		int setInt = UITeachingData.instance.IsNeedTeaching ? 1 : 0;
		PlayerPrefs.SetInt(myHeroName, setInt);

		if (UITeachingData.instance.TeachingStageFlag != null)
		{
			string signString = string.Empty;
			AddString(out signString);
			
			string myHeroName2 = string.Empty;
			if (Hero.MyHero != null)
			{
				myHeroName2 = Hero.MyHero.HeroName;
			}
			
			myHeroName2 += TeachingSaveKey;
			
			PlayerPrefs.SetString(myHeroName2, signString);
		}

		PlayerPrefs.Save();
		// Clearing the flags makes the next Awake reload them from PlayerPrefs under the current
		// hero's name.
		UITeachingData.instance.TeachingStageFlag = null;
		CancelInvoke("FirstTeachingStage");

    }

	//检查第一次进入游戏指引
	void CheckFristIntoGameTeaching()
	{
		// Runs only while teaching is needed, task 110111 is not complete and the flow is at
		// sequence 0. It then switches the main menu to the public zone, sets mission rate 4 and
		// shows the next step.
		if(UITeachingData.instance.IsNeedTeaching == true)
		{
			if(!Hero.MyHero.IsCompleteTask(110111))
			{
                if (HelpFlowConfig.CurrentSequenceNumber == 0)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                    UnLock_Datas.Instance.SetNowMissionRate(4, 0);
                    ShowHelpSubFlowNext();
                }
            }

		}
	}

    /// <summary>
    /// 点击开启方法
    /// </summary>
    /// <param name="unlock_num"></param>
    public void ShowUnlockIcon(int unlock_num)
    {
        // Only the icon object and sprite are set here; m_IconShow_name is left unchanged.
        m_IconShow_gameobject.SetActive(true);
        m_IconShow_icon.spriteName = GetSpriteIconName(unlock_num);
        m_IconShow_icon.MakePixelPerfect();
    }

    /// <summary>
    /// 点击开启图片名字
    /// </summary>
    /// <param name="unlock_num"></param>
    /// <returns></returns>
    string GetSpriteIconName(int unlock_num)
    {
        // The table holds 48 names indexed by unlock number, and several are repeated, so
        // different unlocks can share an icon. A number of 48 or more gives an empty name, and
        // unlock_num must not be negative.
        string spriteName = string.Empty;

        string[] spriteNameArray = 
        {
            "none", "PersonalAttribute", "hud_backpack", "hud_tasklist", "email",
            "vip", "activity", "pub_fuc", "hud_skill", "onlinebox",
            "hud_talent", "onlinebox", "activity", "onlinebox", "Bombsoulicon",
            "hud_soul", "hud_sprite", "hud_friend", "hud_Social", "enhanceicon",
            "enhanceicon", "WAREHOUSE", "enhanceicon", "enhanceicon", "enhanceicon",
            "enhanceicon", "enhanceicon", "enhanceicon", "enhanceicon", "Bombsoulicon",
            "auction_icon", "insetstone", "Guild", "Guild", "achievement",
            "esortHot", "team", "team", "team", "Bombsoulicon",
            "Bombsoulicon", "Bombsoulicon", "Bombsoulicon", "insetstone", "insetstone",
            "insetstone", "insetstone", "insetstone"
        };

        if (spriteNameArray.Length > unlock_num)
        {
            spriteName = spriteNameArray[unlock_num];
        }

        return spriteName;
    }

    /// <summary>
    /// 选择技能教学次数
    /// </summary>
    /// <param name="nslot"></param>
    public void OnSkillPageSelectSkill(int nslot)
    {
        // Selecting a skill advances only for slot 1 at sequence 3 of flow 6; learning the skill
        // then advances from sequence 4.
        if (HelpFlowConfig.CurrentHelpFlowID == 6 && HelpFlowConfig.CurrentSequenceNumber == 3 && nslot == 1)
        {
            ShowHelpSubFlowNext();

        }
    }

    /// <summary>
    /// 学习技能教学次数
    /// </summary>
    public void OnSkillPageLearnSkill()
    {
        if (HelpFlowConfig.CurrentHelpFlowID == 6 && HelpFlowConfig.CurrentSequenceNumber == 4)
        {
            ShowHelpSubFlowNext();

        }
    }

}
