/*
 * Switches the main menu between feature screens. SetCurStatue stores the new E_UISTATUS, calls
 * MustClosePanel to hide every screen it knows, tells the running tutorial about the change, and
 * then opens that status's panels through each panel's static Instance. MustClosePanel reads
 * mCurStatus to decide whether the shared equipment root stays up, so the status must be stored
 * first. Separately, Start seeds Unity's random generator and, when the server allows it, polls
 * once a second to show the GameReview prompt; OnDestroy cancels that timer.
 */
using System;
using Networking;
using UnityEngine;

public class GameUIMainMenu : MonoBehaviour
{
    /// <summary>
    /// Only E_GAMESTART is numbered; the others count up from 0 in declaration order. Inserting a
    /// member in the middle therefore shifts every later value, including a mCurStatus saved in a
    /// scene.
    /// </summary>
    public enum E_UISTATUS
    {
        E_GAMESTART = 0,
        E_STORYMODE,
        E_EQUIPMENT,
        E_ONLINESHOP,
        E_TALENT,
        E_SKILL,
        E_LEVELSELECTOR,
        E_BLACKSMITH,
        E_TASK,
        E_AUCTION,
        E_FRIEND,
        E_PUBLICZONE,
        E_NPCDIALOG,
        E_SETTINGS,
        E_LADDER,
        E_PAUSE,
        E_BIGMAP,
		E_SHOW_GUILD,
        E_TASK_DAILY,
        E_ENHANCE,
        E_JEWEL,
        E_NPCTRACK,
        E_GUILDCOPY,
        E_GUILDWAIT,
        E_GETREWARD,
        E_WAREHOUSE,
	    E_SHOWVIP,
		E_EXCHANGE,
        E_PVPMAIN,
        E_PVPINROOM,
		E_BEAHERO,
        E_SURVIVAL,
        E_GAQIA,
        E_MELEE,
        E_ROLESOUL,
        E_KITE,
        E_BOMBSOUL,
        E_GOODSITEM,
        E_GETFULI,
        E_KAKAO,
        E_ORETOGEM,
        E_YEARPANEL,
        E_DAILYAWARD,
        E_WORLDBOSS,
    }

    private static GameUIMainMenu mInstance;
    /// <summary>
    /// Assigning this field directly skips the closing and opening work that SetCurStatue does.
    /// </summary>
    public E_UISTATUS mCurStatus = E_UISTATUS.E_GAMESTART;

    public InGameDummy m_dummy;
    public GameObject m_panelGameStart;
    public GameObject m_panelEquipment;

    public static GameUIMainMenu Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Awake already set this. Start assigns it again before seeding the generator and starting
        // the review timer.
        mInstance = this;
        // The explicit cast keeps only the low 32 bits of the tick count, which still gives a
        // different seed on each run.
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        ShowGameReview();
    }

    void OnEnable()
    {
    }

    private void OnDestroy()
    {
        // Stops the repeating review check before the singleton is cleared.
        Cancel();
        mInstance = null;
    }

    /// <summary>
    /// Each switch closes everything and then opens one screen, so opening a status never depends
    /// on which screen was showing before. For example, going from E_SHOWVIP to E_ONLINESHOP hides
    /// the VIP panel inside MustClosePanel and then shows only the shop.
    /// </summary>
    public void SetCurStatue(E_UISTATUS curStatus)
    {
        mCurStatus = curStatus;

        //管理状态转换
        MustClosePanel();


        //如果教学关卡 切换状态 新手教学处理
        if (UITeachingMain.instance != null)
        {
            // The tutorial hears of the new status after the old screens close but before the new
            // ones open, and only when a tutorial instance exists.
            UITeachingMain.instance.FindNpcCurStatue(curStatus);
        }
        

        switch (mCurStatus)
        {
            case E_UISTATUS.E_GETFULI:
                GameUIGetFuli.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_BEAHERO:
                if (!UIBeAHero.Instance.UIRoot.activeSelf)
                {
                    UIBeAHero.Instance.UIRoot.SetActive(true);
                }
                break;

            case E_UISTATUS.E_EXCHANGE:
                GameUIExchange.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_SHOWVIP:
                UIVIPPanel.Instance.SetShow(true);
                break;

            // Needs nothing beyond the closing already done, so the start state is the menu with
            // all feature panels hidden.
            case E_UISTATUS.E_GAMESTART:
                break;

            case E_UISTATUS.E_GETREWARD:
                if (!GameGetRewardPanel.Instance.m_rootUI.activeSelf)
                {
                    GameGetRewardPanel.Instance.m_rootUI.SetActive(true);
                }
                break;

            case E_UISTATUS.E_EQUIPMENT:
                // MustClosePanel left the equipment root untouched for this status, and
                // SetRootShow(true) raises it in case it was not showing yet.
                GameUIEquipment.Instance.SetRootShow(true);
                // Opens the character view on the attribute page and marks the Character icon.
                // E_GOODSITEM below runs the same sequence with the goods page and the BackPack
                // icon.
                GameUIEquipment.Instance.SetShow(true, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Character);
                }
                GameUIEquipment.Instance.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWATTRIBUTE);
                break;

            case E_UISTATUS.E_GOODSITEM:
                GameUIEquipment.Instance.SetRootShow(true);
                GameUIEquipment.Instance.SetShow(true, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                GameUIEquipment.Instance.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWGOODSITEM);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.BackPack);
                }
                break;

            // Talent, skill, task, friend, role-soul and kite screens also sit inside the shared
            // equipment root. That is why MustClosePanel spares the root for them and each of
            // these cases raises it and selects its own icon.
            case E_UISTATUS.E_TALENT:
                GameUIEquipment.Instance.SetRootShow(true);
                GameUITalent.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Talent);
                }
                break;
            
            case E_UISTATUS.E_SKILL:
                GameUIEquipment.Instance.SetRootShow(true);
                GameUISkill.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Skill);
                }
                break;

            case E_UISTATUS.E_ONLINESHOP:
                GameUIShop.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_BLACKSMITH:
                UIFixPanel.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_LEVELSELECTOR:
                // The zone view is hidden while the level selector is up; E_PUBLICZONE is the case
                // that shows it again.
                GameUIZone.Instance.SetShow(false);
                GameUILevelSelector.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_TASK:
                GameUIEquipment.Instance.SetRootShow(true);
                GameUITaskList.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Task);
                }
                break;

            case E_UISTATUS.E_AUCTION:
                GameUIAuction.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_FRIEND:
                GameUIEquipment.Instance.SetRootShow(true);
                GameUIFriend.Instance.SetShow(true);
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Friend);
                }

                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Friend, false);
                break;

            // Returning to the public zone restores the zone view and task tracker, shrinks the
            // chat box and refreshes the team member list.
            case E_UISTATUS.E_PUBLICZONE:
                GameUIZone.Instance.SetShow(true);
                GameUITaskTrack.Instance.SetShow(true);
                GameUIHUDChatBox.Instance.SetMin(true);
                GameUITeamMembers.Instance.RefreshMembers();
                break;

            case E_UISTATUS.E_NPCDIALOG:
                GameUIDialog.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_SETTINGS:
                GameUISettings.Instance.SetShow(true);
                break;
            
            case E_UISTATUS.E_LADDER:
                GameUILadder.Instance.SetShow(true);
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Result, false);
                break;

            case E_UISTATUS.E_PAUSE:
                GameUIPause.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_BIGMAP:
                // As with the level selector, the zone view is hidden while the big map is
                // showing.
                GameUIZone.Instance.SetShow(false);
                GameUIMapRadar.Instance.SetBigMapShow(true);
                break;

            case E_UISTATUS.E_SHOW_GUILD:
                GuildlMsgHandler.Instance.ShowGuild();
                break;

            case E_UISTATUS.E_TASK_DAILY:
                GameUIDailyTask.Instance.SetShow(true);

                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_EveryDayTask, false);
                break;
            case E_UISTATUS.E_ENHANCE:
                UIEnhancePanel.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_JEWEL:
                UIInsetStonePanel.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_NPCTRACK:
                NPCTRACK.Instance.NPCTrackPanel.SetActive(true);
                NPCTRACK.Instance.SetState(1);
                break;

            case E_UISTATUS.E_GUILDCOPY:
                UIGuildCopy.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_WAREHOUSE:
                GameUIWarehouse.Instance.SetShow(true);
                break;

            case E_UISTATUS.E_PVPMAIN:
                GameUIPVPMain.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_PVPINROOM:
                GameUIPVPInRoom.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_SURVIVAL:
                GameUISurvival.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_GAQIA:
                GameUIGaQia.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_MELEE:
                GameUIMelee.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_ROLESOUL:
                GameUIRoleSoul.Instance.SetShow(true);
                // Here the root is raised only when m_characterRootUI is not already active;
                // MustClosePanel leaves it untouched for this status.
                if (!GameUIEquipment.Instance.m_characterRootUI.activeSelf)
                {
                    GameUIEquipment.Instance.SetRootShow(true);
                }
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Soul);
                }
                break;
            case E_UISTATUS.E_KITE:
                GameUIKite.Instance.SetShow(true);
                if (!GameUIEquipment.Instance.m_characterRootUI.activeSelf)
                {
                    GameUIEquipment.Instance.SetRootShow(true);
                }
                if (GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Sprite);
                }
                break;
            case E_UISTATUS.E_BOMBSOUL:
                UIBombSoulPanel.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_KAKAO:
                GameUIKakao.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_ORETOGEM:
                UIOreToGemPanel.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_YEARPANEL:
                UIYearAction.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_DAILYAWARD:
                GameUIAward.Instance.SetShow(true);
                break;
            case E_UISTATUS.E_WORLDBOSS:
                UIWorldBoss.Instance.SetShow(true);
                break;
            // E_STORYMODE and E_GUILDWAIT have no case and land here, so choosing either only
            // closes the other screens.
            default:

                break;
        }
    }

    /// <summary>
    /// Hides every feature screen, whatever the status. Calls without a null check need those
    /// singletons to exist at this point, while the checked ones may be absent.
    /// </summary>
    void MustClosePanel()
    {
        UIRewardBox.instance.SetRewardBoxActive(false);
        UIActivityPanel.instance.SetShowFlag(false, false);
        SettingChat.setSettingChatActive(false);
        GameUIAward.Instance.SetShow(false);
        UIMailPanelControl.Instance.UIRootMailpanel.SetActive(false);
        UIHelpButton.m_Instance.m_ExplainPanel.SetActive(false);
        UIVIPPanel.Instance.SetShow(false);
        UIJPVIPPanel.Instance.SetShow(false);
        GuildMain.Instance.CloseGuildUI();
        GameUIShop.Instance.SetShow(false);
        GameUISkill.Instance.SetShow(false);
        GameUIPause.Instance.SetShow(false);
        GameUILadder.Instance.SetShow(false);
        GameUITalent.Instance.SetShow(false);
        GameUIDialog.Instance.SetShow(false);
        GameUIFriend.Instance.SetShow(false);
        GameUIAuction.Instance.SetShow(false);
        GameUISettings.Instance.SetShow(false);
        UIEnhancePanel.Instance.SetShow(false);
        GameUIDailyTask.Instance.SetShow(false);
        UIBombSoulPanel.Instance.SetShow(false);
        UIInsetStonePanel.Instance.SetShow(false);
        // Reads the status SetCurStatue has just stored. For the eight statuses whose screens live
        // inside the equipment root, the root is left as it is so it is not hidden only to be
        // raised again a moment later; every other status hides it. For example, E_TALENT skips
        // this call while E_ONLINESHOP hides the root.
        if (mCurStatus != E_UISTATUS.E_EQUIPMENT && mCurStatus != E_UISTATUS.E_GOODSITEM && mCurStatus != E_UISTATUS.E_TALENT &&
            mCurStatus != E_UISTATUS.E_SKILL && mCurStatus != E_UISTATUS.E_TASK && mCurStatus != E_UISTATUS.E_KITE && mCurStatus != E_UISTATUS.E_FRIEND
            && mCurStatus != E_UISTATUS.E_ROLESOUL)
        {
            GameUIEquipment.Instance.SetRootShow(false);
        }
        GameUILevelSelector.Instance.SetShow(false);
        GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
        GameUIMapRadar.Instance.SetBigMapShow(false);
        NPCTRACK.Instance.NPCTrackPanel.SetActive(false);
        GameGetRewardPanel.Instance.m_rootUI.SetActive(false);
        GameUITaskList.Instance.SetShow(false);
        // The equipment view itself is hidden even for statuses that keep its root; E_EQUIPMENT
        // and E_GOODSITEM reopen it afterwards.
        GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMESTART);
        GameUIWarehouse.Instance.SetShow(false);
        UIGuildCopy.Instance.SetShow(false);
        GameUIExchange.Instance.SetShow(false);
        GameUICSP.Instance.SetShow(false);
        GameUITeamSystem.Instance.SetShow(false);
        GameUIPVPMain.Instance.SetShow(false);
        if (GameUIPVPInRoom.Instance != null)
        {
            GameUIPVPInRoom.Instance.SetShow(false);
        }
        UIBeAHero.Instance.UIRoot.SetActive(false);
        if ( GameUIGetFuli.Instance != null)
        {
            GameUIGetFuli.Instance.SetShow(false);
        }
        GameUISurvival.Instance.SetShow(false);
        GameUISurvivalGetReward.Instance.SetShow(false);
        if ( GameUIGaQia.Instance != null)
        {
            GameUIGaQia.Instance.SetShow(false);
        }
        if ( GameUIMelee.Instance != null)
        {
            GameUIMelee.Instance.SetShow(false);
        }
        if (GameUIRoleSoul.Instance != null)
        {
            GameUIRoleSoul.Instance.SetShow(false);
        }
        if (GameUIKite.Instance != null)
        {
            GameUIKite.Instance.SetShow(false);
        }
        if ( GameUIKakao.Instance != null)
        {
            GameUIKakao.Instance.SetShow(false);
        }
        if ( UIYearAction.Instance != null)
        {
            UIYearAction.Instance.SetShow(false);
        }
        if (UIWorldBoss.Instance != null)
        {
            UIWorldBoss.Instance.SetShow(false);
        }
    }

    /// <summary>
    /// Starts the timer only when GameReview is not in review mode and the server has enabled the
    /// prompt. A lastDateTime still at DateTime.MinValue is set to now, so the first prompt waits a
    /// full interval instead of firing on the first tick.
    /// </summary>
    public void ShowGameReview()
    {
        if (!GameReview.instance.isReview && GameReview.instance.isOpenFromServer)
        {
            if (GameReview.instance.lastDateTime == DateTime.MinValue)
            {
                GameReview.instance.lastDateTime = System.DateTime.Now;
            }
            // Calls UpdateWaitShowGameReview by name straight away and then once per second until
            // Cancel runs.
            InvokeRepeating("UpdateWaitShowGameReview", 0f, 1f);
        }
        else
        {
            Debug.Log("has closed!");
        }
    }

    void UpdateWaitShowGameReview()
    {
        // TimeSpan.Minutes is the minutes component, 0 to 59, of the elapsed time. For example, 30
        // minutes 5 seconds after lastDateTime gives 30, so the message shows and lastDateTime
        // restarts from now.
        if ((System.DateTime.Now - GameReview.instance.lastDateTime).Minutes >= 30)
        {
            GameReview.instance.ShowMsg();
            GameReview.instance.lastDateTime = System.DateTime.Now;
        }
    }

    public void Cancel()
    {
        // Cancels only invokes of this method name on this component; other scheduled invokes keep
        // running.
        CancelInvoke("UpdateWaitShowGameReview");
    }
}
