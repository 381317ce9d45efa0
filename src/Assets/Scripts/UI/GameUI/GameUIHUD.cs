/*
 * Keeps the in-game HUD in one screen state at a time and opens or closes the matching panels. The
 * component registers itself as the static instance in Start and then enters the main HUD state.
 * SetCurStatue is the single way to change state: it records the new state, calls HideStatus to
 * close every panel it manages, and then opens only the panels for that state. HideStatus reads
 * the stored state, so the state must be assigned before it runs. DoDeathPanel sends a hero death
 * either to the survival controller or to the death state.
 */
using UnityEngine;


public class GameUIHUD : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start and cleared in OnDisable and OnDestroy, so callers see null before Start
    /// has run and after the HUD is disabled or destroyed.
    /// </summary>
    static private GameUIHUD mInstance = null;
    public enum E_UISTATUS
    {
        E_MAINHUD,
        E_EQUIPMENT,
        E_DEATH,
        E_SCORE,
        E_BIGMAP,
        E_TALENT,
        E_SKILL,
        E_AWARDITEM,
        E_ONLINESHOP,
        E_SURVIVCALSCORE,
		E_PAUSE,
		E_SETTING,
        E_GUILDWAIT,
        E_PVPINROOM,
        E_PVPRESULT,
        E_WAREHOUSE,
        E_SURVIVALGAMEOVER,
        E_SURVIVALWIN,
        E_KITE,
        E_TASK,
        E_FRIEND,
        E_ROLESOUL,
        E_GOODSITEM,      
    }

    /// <summary>
    /// Starts as -1, which matches no enum member, so the first SetCurStatue(E_MAINHUD) from Start
    /// is not skipped by the equality check.
    /// </summary>
    private E_UISTATUS m_Curstatus = (E_UISTATUS)(-1);

    public static GameUIHUD Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// These objects are only ever activated in this class, never deactivated. The array and every
    /// element must be non-null, because foreach over a null array throws.
    /// </summary>
    public GameObject[] mHUDMainPanel ;

    //技能面板
    public GameObject[] m_SkillBtns;
    public GameObject[] m_QuickDrug;

    /// <summary>
    /// The first switch to the main HUD runs the full hide-then-show path, so every managed panel
    /// starts closed except those the main HUD opens.
    /// </summary>
    void Start()
    {
        mInstance = this;
        SetCurStatue(E_UISTATUS.E_MAINHUD);
    }
    /// <summary>
    /// Other scripts test Instance for null, so clearing it here stops them from reaching a
    /// disabled HUD.
    /// </summary>
    void OnDisable()
    {
        mInstance = null;
    }
    void OnDestroy()
    {
        mInstance = null;        
    }

    //必须带参
    public void SetCurStatue( E_UISTATUS curStatus)
    {
        // Asking for the current state again does nothing. For example, calling
        // SetCurStatue(E_DEATH) twice opens the death panel only once.
        if (m_Curstatus == curStatus)
            return;

        // This must come before HideStatus, which reads m_Curstatus to decide whether to keep the
        // equipment root. Going from E_MAINHUD to E_TALENT keeps the root; going to E_DEATH hides
        // it.
        m_Curstatus = curStatus;
        HideStatus();
        // Each case only opens panels, because HideStatus has already closed them all. Every enum
        // member has a case, so default is reached only by cast values outside the enum.
        switch (curStatus)
        {
            case E_UISTATUS.E_SETTING:
                {
				foreach (GameObject hud in mHUDMainPanel)
                {
					hud.SetActive(true);
                }
                    GameUISettings.Instance.SetShow(true);
                }
                break;
            case E_UISTATUS.E_PAUSE:
                {
                    foreach (GameObject hud in mHUDMainPanel)
                    {
                        hud.SetActive(true);
                    }
                    GameUIPause.Instance.SetShow(true);
                }
                break;
            case E_UISTATUS.E_MAINHUD:
                {
                    //新手引导返回时显示的
                    if (HelpFlowConfig.CurrentHelpFlowID == 3 && HelpFlowConfig.CurrentSequenceNumber == 3)
                    {
                        // When the help flow ID and the sequence number both equal 3, returning to
                        // the main HUD moves the tutorial to its next sub-flow before the panels
                        // reappear.
                        UITeachingMain.instance.ShowHelpSubFlowNext();
                    }
                    foreach (GameObject hud in mHUDMainPanel)
                    {
                        hud.SetActive(true);
                    }
                    // RadarMap is null-checked here, but the chat box and team members that follow
                    // are assumed to exist.
                    if (RadarMap.Instance != null)
                           RadarMap.Instance.ShowMiniMap();

                    GameUIHUDChatBox.Instance.SetShow(true);
                    GameUITeamMembers.Instance.SetShow(true);
                    if (HelpFlowConfig.CurrentHelpFlowID == 3)
                    {
                        // This runs whenever the help flow ID is 3, whatever the sequence number,
                        // and passes the fixed task ID 222222.
                        UITeachingMain.instance.CurShowTaskID(222222);
                    }
                }
                break;
            case E_UISTATUS.E_EQUIPMENT:
                //新手引导返回时显示的
                if (HelpFlowConfig.CurrentHelpFlowID == 3 && HelpFlowConfig.CurrentSequenceNumber == 2)
                {
                    // This is the equipment counterpart of the main HUD check: it runs when flow 3
                    // is at sequence number 2.
                    UITeachingMain.instance.ShowHelpSubFlowNext();
                }
                // The root is hidden for most states in HideStatus, so it is shown again here
                // before the equipment window opens at the gameplay location.
                GameUIEquipment.Instance.SetRootShow(true);
                    GameUIEquipment.Instance.SetShow(true,GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                    if (GameUIChooseIcon.instance)
                        {
                            GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Character);
                        }
                    GameUIEquipment.Instance.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWATTRIBUTE);
                break;
            case E_UISTATUS.E_GOODSITEM:
                GameUIEquipment.Instance.SetRootShow(true);
                 GameUIEquipment.Instance.SetShow(true, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                 if (GameUIChooseIcon.instance)
                        {
                            GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.BackPack);
                        }
                 // Goods-item mode opens the same equipment window as E_EQUIPMENT. It differs only
                 // in the chooser tab (BackPack instead of Character) and the SetShowWhat mode.
                 GameUIEquipment.Instance.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWGOODSITEM);
                break;
            case E_UISTATUS.E_DEATH:
                GameUIDeath.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_SCORE:
                // Before the score panel opens, the message box's No handler runs first and its Ok
                // handler second.
                GameUIMessageBox.Instance.DoBtnNo();
                GameUIMessageBox.Instance.DoBtnOk();
                GameUIScore.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_BIGMAP:
                GameUIMapRadar.Instance.SetBigMapShow(true);
                break;
            case E_UISTATUS.E_SKILL:
                // Nothing opens for the skill state. HideStatus closes the skill panel and keeps
                // the equipment root, so only the main panels and that root stay visible.
                break;
            case E_UISTATUS.E_AWARDITEM:
               GameUIItemAward.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_SURVIVCALSCORE:
                break;
			case E_UISTATUS.E_ONLINESHOP:
				// The shop, warehouse and survival win/lose panels are null-checked, so this state
				// silently shows nothing if the panel is absent. The other cases call their
				// Instance directly.
				if(GameUIShop.Instance != null)
					GameUIShop.Instance.SetShow(true);
				break;
            case E_UISTATUS.E_GUILDWAIT:
                UIGuildInWaiting.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_PVPINROOM:
                GameUIPVPInRoom.Instance.SetShow(true);
                break;
             case E_UISTATUS.E_PVPRESULT:
                GameUIPVPResult.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_WAREHOUSE:
             if(GameUIWarehouse.Instance != null)
                    GameUIWarehouse.Instance.SetShow(true);
                   break;
             case E_UISTATUS.E_SURVIVALGAMEOVER:
             if(GameUISurvivalLose.Instance != null)
                  GameUISurvivalLose.Instance.SetShow(true);
                  break;
               case E_UISTATUS.E_SURVIVALWIN:
               if(GameUISurvivalWin.Instance != null)
                  GameUISurvivalWin.Instance.SetShow(true);
                  break;

            case E_UISTATUS.E_TASK:
                GameUITaskList.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Task);
                }
                break;
            case E_UISTATUS.E_FRIEND:
                // Opening the friend list also sets the chooser tab and turns off the friend
                // teaching help button.
                GameUIFriend.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Friend);
                }
                //新手引导图标隐藏
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Friend, false);
                break;
            case E_UISTATUS.E_ROLESOUL:
                GameUIRoleSoul.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Soul);
                }
                break;
            case E_UISTATUS.E_TALENT:
                GameUITalent.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Talent);
                }
                break;
            case E_UISTATUS.E_KITE:                   
                    GameUIKite.Instance.SetShow(true);
                    if (GameUIChooseIcon.instance)
                    {
                        GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Sprite);
                    }
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 死亡界面显示
    /// </summary>
    public void DoDeathPanel()
    {
        // The method returns at once unless the hero reports that a death panel should show on the
        // current map.
        if (!Hero.MyHero.IsShowPDeathPanalGameMap())
        {
            return;
        }
         
        // When a survival controller exists, it handles the death itself and this HUD's state is
        // left unchanged.
        if (SurvivalController.Instance != null)
        {
            SurvivalController.Instance.DoDie();
        }
        else
        {
            SetCurStatue(E_UISTATUS.E_DEATH);
        }        
        
    }
    /// <summary>
    ///  清楚隐藏所有面板状态
    /// </summary>
    private void HideStatus()
    {
		// The main panels are activated, not hidden, so every state keeps them visible. Only the
		// panels below are closed.
		foreach (GameObject hud in mHUDMainPanel)
        {
			hud.SetActive(true);
        }

        // Shop, radar, warehouse, kite, guild and the survival win/lose panels are null-checked.
        // Every other panel here must exist or the call throws.
        if (GameUIShop.Instance != null)
            GameUIShop.Instance.SetShow(false);
        if (RadarMap.Instance != null)
            RadarMap.Instance.HideAllMap();

        if (GameUIWarehouse.Instance != null)
            GameUIWarehouse.Instance.SetShow(false);

        if (GameUIKite.Instance != null)
        {
            GameUIKite.Instance.SetShow(false);
        }

        if (GuildMain.Instance)
        {
            GuildMain.Instance.CloseGuildUI();
        }

        GameUIRoleSoul.Instance.SetShow(false);
        GameUIPause.Instance.SetShow(false);
        GameUISettings.Instance.SetShow(false);
        GameUIDeath.Instance.SetShow(false);
        GameUIScore.Instance.SetShow(false);
        GameUIMapRadar.Instance.SetBigMapShow(false);
        GameUIItemAward.Instance.SetShow(false);
        GameUIFriend.Instance.SetShow(false);
        GameUISkill.Instance.SetShow(false);
        GameUITalent.Instance.SetShow(false);
        GameUITaskList.Instance.SetShow(false);
        GameUIHUDChatBox.Instance.SetShow(false);
        // The equipment root stays visible only for these eight states. Because m_Curstatus
        // already holds the new state, switching between any two of them never toggles the root
        // off.
        if (m_Curstatus != E_UISTATUS.E_EQUIPMENT
            && m_Curstatus != E_UISTATUS.E_GOODSITEM
            && m_Curstatus != E_UISTATUS.E_TALENT
            && m_Curstatus != E_UISTATUS.E_KITE
            && m_Curstatus != E_UISTATUS.E_SKILL
            && m_Curstatus != E_UISTATUS.E_TASK
            && m_Curstatus != E_UISTATUS.E_FRIEND
            && m_Curstatus != E_UISTATUS.E_ROLESOUL)
        {
            GameUIEquipment.Instance.SetRootShow(false);
        }

        GameUITeamMembers.Instance.SetShow(false);
        // A null item with location E_NONE is passed so that no item is shown in the property
        // view.
        GameUIEquipProperty.Instance.showitem(null,true,false, GameUIEquipProperty.E_WHERE.E_NONE);
        GameUIMessageBox.Instance.DoInputBox(false);
        GameUILook.Instance.SetShow(false, MPETypes.ROLE_LOOK);
        UIGuildInWaiting.Instance.SetShow(false);
        GameUIPVPInRoom.Instance.SetShow(false);
        GameUIPVPResult.Instance.SetShow(false);
        // The equipment window is closed on every switch, even when the root stays visible. Only
        // E_EQUIPMENT and E_GOODSITEM reopen it in the switch.
        GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);

        // The survival skill panel is hidden on every switch, and no state in this class opens it.
        GameUISurvivalSkill.Instance.SetShow(false); 
        if (GameUISurvivalWin.Instance != null)
            GameUISurvivalWin.Instance.SetShow(false);
        if (GameUISurvivalLose.Instance != null)
            GameUISurvivalLose.Instance.SetShow(false);
        

    }


}
