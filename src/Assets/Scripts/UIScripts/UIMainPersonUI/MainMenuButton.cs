/*
 * Turns a click into one of many game UI actions: mType, set per button, picks which case of the
 * switch in OnClick runs. Most cases switch GameUIMainMenu or GameUIHUD to a status, open a
 * dialog, or call a method on a singleton panel. Awake saves the sprite and label colours so that
 * SetDisable can grey the button out and later restore it, and the same flag makes OnClick ignore
 * clicks. Many actions choose their target by whether a PublicZoneController instance exists,
 * using the main menu when it does and the HUD when it does not. Dialog answers come back through
 * ConfirmQuit, HandleQuitApp or the role-list handler, and BackPublicZone shuts the level down
 * before leaving the multiplayer room.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
    /// <summary>
    /// Each value is one action that OnClick runs. Values without a case in OnClick's switch match
    /// nothing, so a click on such a button does nothing.
    /// </summary>
    public  enum E_MPBUTTON_TYPE
    {
        SHOWGAMESTART,//显示开始游戏界面
        SHOWEQUIPMENT,//显示装备界面
        SHOWBLACKSMITH,//显示铁匠界面
        SHOWTALENT,//显示天赋界面
        SHOWSKILL,//显示技能界面
        SHOWONLINESHOP,//显示商店界面
        GOTOSINGLEPLAYER,//进入单人游戏
        GOTOMULTIPLAYER,//进入多人游戏
        BACKTOCHARACTER,//返回角色界面
        SHOWTASK,//显示任务界面
        SHOWAUCTION,//显示拍卖行界面
        SHOWFRIEND,//显示好友界面
        SHOWZONE,//显示社区界面
        RETURNPUBLICZONE,//返回公共场景
        LEVELSELECTORMAPCHOOSE,//地图选择
        LEVELSELECTORSTORYSTART,//剧情开始        
        SHOWSETTINGS,//显示设置界面
        SHOWLADDER,//显示天梯界面
        DIALOGRETURN,
        DIALOGLINENEXT,        
        DIALOGLINEPREV,
        DIALOGTASKBUTTON,
        DONEXTTASK,
        RECOVERCSP,
        CLOSECSP,
        ROLEMENUCLOSE,
        ROLEMENUFRIEND,
        ROLEMENUTEAM,
        USEITEMYES,
        USEITEMNO,
        SETTINGCONFIRM,
        SETTINGDEFAULT,
        TEAMBUTTONACCEPT,
        TEAMBUTTONDECLINE,
        SHOWHELP,
        SETTINGLOW,
        SETTINGHIGH,
        SHOWJEWEL,
        SHOWACHIEVEMENT,
        SHOWFUNCTIONPANEL,
        SHOWCSPPANEL,
        SHOWBIGMAP,
        SHOW_GUILD,
        SHOWNOTIFICATION,
        SILENT_BGM,
        SILENT_SOUND,
        QUIT_APPLICATION,
        NO_FUNCTON,
        SHOWREWARDBOX,
        GETREWARDGOODS,
        CLOSEREWARD,
        EMAILPANEL,
        CLOSEGOODSWORD,
        ROLEMENULOOK,
        OPENACTIVITY,
        CLOSEACTIVITY,
        SHOWGOODSITEM,
        LADDER_NEXTPAGE,
        LADDER_PREVPAGE,
        SHOW_PlAYERVIP,
        SHOWAWARD,
        SHOWEXCHANGE,
        SHOWTEAM,
        SERVICE91,
        SHOWBEAHERO,
        SURVIVAL_START,
        SURVIVAL_NEXT,
        SURVIVAL_PREV,
        SURVIVAL_AWARD,
        SURVIVAL_GETREWARD,
        SURVIVAL_VIEW_REWARD,
        SURVIVAL_VIEW_REWARD_CLOSE,
        SURVIVAL_SKILL,
        SURVIVAL_SKILL_CLOSE,
        SURVIVAL_QUIT,
        SURVIVAL_CONFIRM_QUIT,
        SURVIVAL_VIP_PAY_YES,
        SURVIVAL_VIP_PAY_NO,
        SHOWGAQIA,
        LEVEL_VIEW_REWARD,
        LEVEL_VIEW_CLOSE,
        MAINUI_POPUP,
        SHOW_ROLE_SOUL,
        SOUL_PAY_REMAIN,
        SOUL_PAY_MAXUP,
        SOUL_PAY_CLOSE,
        SOUL_PAY_OK,
        SOUL_CLEANCD_OK,
        SOUL_CLEANCD_CLOSE,
        SHOW_KITE,
        SOUL_FREESOUL,
        SOUL_BOMB,
        SOUL_SKILLLIST_NEXT,
        SOUL_SKILLLIST_PREV,
        SOUL_SKILL_SOUL_LEARN,
        SOUL_BAOHUN_LEARN,
        GETFULI,
		E_ENHANCE,
		SHOW_KAKAO,
		SHOW_PVP,
        CLOSEGOFT,
        OPENGIFTACTIVITY,       //打开活动界面
    }

    /// <summary>
    /// Chosen per button in the inspector, but OnEnable can rewrite it, so the value at click time
    /// decides the action, not the one set in the scene.
    /// </summary>
    public E_MPBUTTON_TYPE mType = E_MPBUTTON_TYPE.SHOWGAMESTART;
    
    /// <summary>
    /// Changed only by SetDisable and reset in Awake. While it is true, OnClick returns at once, so
    /// a greyed-out button ignores clicks.
    /// </summary>
    bool m_bDisable  = false;
    /// <summary>
    /// Captured once in Awake from the sprite and the label; these are the colours that
    /// SetDisable(false) puts back. If a reference is unset, its colour is never read.
    /// </summary>
    Color m_oldColor; 
    Color m_oldTextColor;    
    /// <summary>
    /// Mid grey at full alpha. It replaces the colours of both the sprite and the label rather than
    /// tinting them.
    /// </summary>
    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);

    //标签和功能相关    
    public UISprite m_background;
    public UILabel m_lblText;
    /// <summary>
    /// Only the RECOVERCSP action reads this, passing it to GameUICSP.RecoverCSP.
    /// </summary>
    public int nParam = 0;    //按钮附带的参数1

    /// <summary>
    /// The colours are saved here, before any later SetDisable call, so a restore brings back the
    /// scene colours. The null checks let a button work with only a sprite, only a label, or
    /// neither.
    /// </summary>
    void Awake()
    {
        if (m_background)
        {
            m_oldColor = m_background.color;
        }

        if (m_lblText)
        {
            m_oldTextColor = m_lblText.color;
        }

        m_bDisable = false;
    }

	void Start ()
    {
        // Logs the object name at start-up for soul cooldown confirm buttons only; other types do
        // nothing here.
        if (mType == E_MPBUTTON_TYPE.SOUL_CLEANCD_OK)
        {
            print("onStart " + gameObject.name);
        }
    }

    void OnEnable()
    {
        // Rewrites the field for good, so after the first enable an OPENACTIVITY button runs the
        // OPENGIFTACTIVITY case and opens the gift panel instead of the activity panel.
        if (mType == E_MPBUTTON_TYPE.OPENACTIVITY)
        {
            mType = E_MPBUTTON_TYPE.OPENGIFTACTIVITY; 
        }

        if (mType == E_MPBUTTON_TYPE.SHOW_PlAYERVIP)
        {
            string name = "VIP";
            // Sets the text on every enable, on the first UILabel that GetComponentInChildren
            // finds on this object or its children.
            this.GetComponentInChildren<UILabel>().text = name;
        }
    }
    
    /// <summary>
    /// Greys out or restores both graphics and sets the flag that OnClick checks. The saved colours
    /// are never overwritten here, so repeated calls with true still restore correctly later.
    /// </summary>
    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            m_background.color = bValue ? disableColor : m_oldColor;
        }

        if (m_lblText)
        {
            m_lblText.color = bValue ? disableColor : m_oldTextColor;
        }

        m_bDisable = bValue;
    }


    /// <summary>
    /// Dispatches on mType. For example, a SHOWTALENT button clicked in the public zone sets the
    /// main menu to E_TALENT; in a level, where PublicZoneController.Instance is null, the same
    /// click sets the HUD to E_TALENT.
    /// </summary>
    public void OnClick()
    {
        // The disabled check comes first, so a greyed-out button opens no dialog and changes no
        // status.
        if (m_bDisable)
        {
            return;
        }

        switch ( mType )
        {
            case E_MPBUTTON_TYPE.E_ENHANCE:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
                break;
            case E_MPBUTTON_TYPE.GETFULI:
                 // Shows the GameUIGetFuli panel only when its instance exists; otherwise the
                 // click does nothing.
                 if (GameUIGetFuli.Instance != null)
                 {
                     GameUIGetFuli.Instance.SetShow(true);
                 }
                break;

            case E_MPBUTTON_TYPE.SHOWBEAHERO:
			    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BEAHERO);
                break;
		    case E_MPBUTTON_TYPE.SHOWGAMESTART:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
                break;
            case E_MPBUTTON_TYPE.SHOWEQUIPMENT:
                // In the public zone the equipment status is set only when GameUIEquipment already
                // exists, so without it the click does nothing. Outside the zone the HUD takes the
                // click with no such check.
                if (PublicZoneController.Instance != null)
	            {
                    if (GameUIEquipment.Instance)
                    {
                        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_EQUIPMENT);
                    }
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_EQUIPMENT);
                }

                break;
            case E_MPBUTTON_TYPE.SHOWGOODSITEM:
                // Follows the same rule as SHOWEQUIPMENT: in the zone, the goods screen also
                // depends on GameUIEquipment existing.
                if (PublicZoneController.Instance != null)
	            {
                    if (GameUIEquipment.Instance)
                    {
                        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GOODSITEM);
                    }
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_GOODSITEM);
                }

                break;


		    case E_MPBUTTON_TYPE.SHOWBLACKSMITH:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BLACKSMITH);
                break;
			case E_MPBUTTON_TYPE.SHOWTALENT:
                if (PublicZoneController.Instance != null)
	            {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TALENT);
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_TALENT);
                }
                break;
            case E_MPBUTTON_TYPE.SHOWSKILL:
                // Skills open only in the public zone. Elsewhere a message box shows the
                // SKILL_LIMIT_ZONE text and the method returns.
                if (PublicZoneController.Instance == null)
	            {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SKILL_LIMIT_ZONE"), null);
                    return;
		        }
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SKILL);
                break;
            case E_MPBUTTON_TYPE.SHOWONLINESHOP:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ONLINESHOP);
                break;
            case E_MPBUTTON_TYPE.SHOWTASK:
                if (PublicZoneController.Instance != null)
	            {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TASK);
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_TASK);
                }
                break;
            case E_MPBUTTON_TYPE.BACKTOCHARACTER:

                // Ignores the click while AssetHolder reports that loading has not finished, so no
                // leave dialog opens mid-load.
                if (!AssetHolder.IsLoadFinish())
                    return;

                // In the public zone the answer goes to the role-list handler below. In a level it
                // goes to ConfirmQuit, which leaves the level instead.
                if (PublicZoneController.Instance != null)
                {
                    GameUIMessageBox.DoMessageBox(GameConfig.GetString("QUIT_CONFIRM"), HandleGameUIMessageBoxInstanceonMsgBoxEvent, false);
                }
                else
                {
                    GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_CONFIRM_LEAVE_GAME"), ConfirmQuit, false);
                }
                
                break;

            case E_MPBUTTON_TYPE.SHOWAUCTION:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_AUCTION);
                break;
            case E_MPBUTTON_TYPE.SHOWFRIEND:
                if (PublicZoneController.Instance != null)
	            {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_FRIEND);
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_FRIEND);
                }
                break;
            case E_MPBUTTON_TYPE.SHOWZONE:
                if (PublicZoneController.Instance != null)
	            {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                }
                break;
            case E_MPBUTTON_TYPE.RETURNPUBLICZONE:                
                // Sets the menu status first and then puts the zone controller into E_LEAVEGATE;
                // this relies on PublicZoneController.Instance existing.
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                PublicZoneController.Instance.SetCurStatus(PublicZoneController.E_STATUS.E_LEAVEGATE);
                break;

            case E_MPBUTTON_TYPE.LEVELSELECTORMAPCHOOSE:
                GameUILevelSelector.Instance.SetShowMap(true, false);
                break;
            case E_MPBUTTON_TYPE.LEVELSELECTORSTORYSTART:
                GameUILevelSelector.Instance.StartStory();
                break;

            case E_MPBUTTON_TYPE.SHOWSETTINGS:
                if (PublicZoneController.Instance != null)
	            {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SETTINGS);
		        }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SETTING);
                }
                break;

            case E_MPBUTTON_TYPE.SHOWLADDER:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_LADDER);
                break;

            // DIALOGRETURN and DIALOGTASKBUTTON have empty cases, so clicks on them change
            // nothing.
            case E_MPBUTTON_TYPE.DIALOGRETURN:
                break;
            case E_MPBUTTON_TYPE.DIALOGLINENEXT:
                GameUIDialog.Instance.DialogLineNext();
                break;
            case E_MPBUTTON_TYPE.DIALOGLINEPREV:
                GameUIDialog.Instance.DialogLinePrev();
                break;
            case E_MPBUTTON_TYPE.DIALOGTASKBUTTON:
                break;

            case E_MPBUTTON_TYPE.DONEXTTASK:
                // Clears the hero's current NPC number before asking the task tracker for the next
                // position. When the teaching UI exists, it is also given the auto-path click with
                // argument 0.
                Hero.MyHero.m_CurrentNPCnum = 0;
                GameUITaskTrack.Instance.GotoNextPosition();
                if(UITeachingMain.instance)
                {
                    UITeachingMain.instance.ClickAutoPath(0);
                }
                break;
            case E_MPBUTTON_TYPE.RECOVERCSP:
                GameUICSP.Instance.RecoverCSP(nParam);
                break;
            case E_MPBUTTON_TYPE.CLOSECSP:
                GameUICSP.Instance.SetShow(false);
                break;
            case E_MPBUTTON_TYPE.ROLEMENUCLOSE:
                GameUIRoleMenu.Instance.SetShow(false);
                break;
            case E_MPBUTTON_TYPE.ROLEMENUFRIEND:
                GameUIRoleMenu.Instance.ButtonAddFriend();
                break;

            case E_MPBUTTON_TYPE.ROLEMENULOOK:
                // Passes whether the ladder's root object is active, and passes false when the
                // ladder or its root does not exist.
                if (GameUILadder.Instance != null && GameUILadder.Instance.root != null)
                    GameUIRoleMenu.Instance.ButtonLook(GameUILadder.Instance.root.activeSelf);
                else
                    GameUIRoleMenu.Instance.ButtonLook(false);
                break;

            case E_MPBUTTON_TYPE.ROLEMENUTEAM:
                // Team invites work only in the public zone. Elsewhere SetDisable(false)
                // re-enables the button and restores its saved colours, and nothing else happens.
                if (PublicZoneController.Instance == null)
                {
                    SetDisable(false);
                    return;
                }

                GameUIRoleMenu.Instance.ButtonTeamInvite();
                break;
            case E_MPBUTTON_TYPE.USEITEMYES:
                GameUIEquipment.Instance.DoUseItem();
                break;
            case E_MPBUTTON_TYPE.USEITEMNO:
                GameUIEquipment.Instance.SetShowUseItem(false);
                break;
            case E_MPBUTTON_TYPE.SETTINGCONFIRM:
                // Applies the settings first, then returns the view to the public zone screen or,
                // in a level, to the main HUD.
                GameUISettings.Instance.Confirm();
                if (PublicZoneController.Instance != null)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                }
                break;
            case E_MPBUTTON_TYPE.SETTINGDEFAULT:
                GameUISettings.Instance.Default();
                break;
            case E_MPBUTTON_TYPE.TEAMBUTTONACCEPT:
                GameUITeamGame.Instance.ButtonAccept();
                break;
            case E_MPBUTTON_TYPE.TEAMBUTTONDECLINE:
                GameUITeamGame.Instance.ButtonDecline();
                break;
            case E_MPBUTTON_TYPE.SHOWHELP:
                 GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("Hlep_Info"), null);
                break;
            case E_MPBUTTON_TYPE.SHOWJEWEL:
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
                }
                break;
            case E_MPBUTTON_TYPE.SHOWACHIEVEMENT:
                {
                    // Achievements show the same UI_NOFUNCTION message as the NO_FUNCTON action.
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                }
                break;

            case E_MPBUTTON_TYPE.SHOWFUNCTIONPANEL:
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_NPCTRACK);
                }
                break;
            case E_MPBUTTON_TYPE.SHOWCSPPANEL:
                {
                    // Opens the CSP panel, fills its description text from the UI_CSP_DESCRIPTION
                    // key, then clears the power teaching hint.
                    GameUICSP.Instance.SetShow(true);
                    GameUICSP.Instance.SetShowText(GameConfig.GetString("UI_CSP_DESCRIPTION"));

                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Power, false);
                }
                break;

            case E_MPBUTTON_TYPE.SHOWBIGMAP:
                  GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BIGMAP);
                  break;

            case E_MPBUTTON_TYPE.SHOW_GUILD:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SHOW_GUILD);
                break;

            case E_MPBUTTON_TYPE.SHOWNOTIFICATION:
                // Switches to the equipment status, then hides the equipment, task list, skill,
                // talent and role soul panels and shows the friend panel, so the friend list is
                // what stays visible. The guild UI is closed only when its instance exists.
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_EQUIPMENT);
                //设置好友列表对应
                GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMESTART);
                GameUITaskList.Instance.SetShow(false);
                GameUIFriend.Instance.SetShow(true);
                GameUISkill.Instance.SetShow(false);
                GameUITalent.Instance.SetShow(false);
                GameUIRoleSoul.Instance.SetShow(false);
                if (GuildMain.Instance)
                {
                    GuildMain.Instance.CloseGuildUI();
                }
                break;

            case E_MPBUTTON_TYPE.SILENT_BGM:
                GameUISettings.Instance.SilentGBM();
                break;

            case E_MPBUTTON_TYPE.SILENT_SOUND:
                GameUISettings.Instance.SilentSOUND();
                break;

            case E_MPBUTTON_TYPE.QUIT_APPLICATION:
                // The dialog's answer is handled by HandleQuitApp.
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_CONFIRM_CLOSE_APPLICATION"), HandleQuitApp, false);
                break;

            case E_MPBUTTON_TYPE.NO_FUNCTON:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                break;

            case E_MPBUTTON_TYPE.CLOSEREWARD:
                // CLOSEREWARD and CLOSEGOODSWORD do the same thing: both hide the reward box.
                UIRewardBox.instance.SetRewardBoxActive(false);
                break;

            case E_MPBUTTON_TYPE.GETREWARDGOODS:
                UIRewardBox.instance.GetRewardGoods();
                break;

            // SHOWREWARDBOX, like SHOWEXCHANGE, has an empty case, so the click does nothing.
            case E_MPBUTTON_TYPE.SHOWREWARDBOX:
                
                break;
            
            case E_MPBUTTON_TYPE.EMAILPANEL:
                UIMailPanelControl.Instance.Show(UIMailPanelControl.PanelType.receivemail);

                // Stops the scale tween on the zone screen's freshMail object once the inbox is
                // open, then clears the mail teaching hint.
                GameUIZone.Instance.freshMail.GetComponent<TweenScale>().enabled = false;
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Mail, false);
                break;

            case E_MPBUTTON_TYPE.CLOSEGOODSWORD:
                UIRewardBox.instance.SetRewardBoxActive(false);
                break;
            case E_MPBUTTON_TYPE.OPENACTIVITY:
                UIActivityPanel.instance.SetShowFlag(true,false);
                break;
            case E_MPBUTTON_TYPE.CLOSEACTIVITY:
                UIActivityPanel.instance.SetShowFlag(false, false);
                break;
            case E_MPBUTTON_TYPE.CLOSEGOFT:
                UIGoftPanel.instance.SetShow(false);
                break;
            case E_MPBUTTON_TYPE.LADDER_NEXTPAGE:
                GameUILadder.Instance.NextPage();
                break;
            case E_MPBUTTON_TYPE.LADDER_PREVPAGE:
                GameUILadder.Instance.PrevPage();
                break;
            case E_MPBUTTON_TYPE.SHOW_PlAYERVIP:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SHOWVIP);
                break;
            case E_MPBUTTON_TYPE.SHOWAWARD:
                GameUIAward.Instance.SetShow(true);
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Compass, false);
                break; 
                       
            case E_MPBUTTON_TYPE.SHOWEXCHANGE:
                break;

            case E_MPBUTTON_TYPE.SHOWTEAM:
                GameUITeamSystem.Instance.SetShow(true);
                break;

            case E_MPBUTTON_TYPE.SERVICE91:
                AppServerController.Instance.Feedback();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_START:
                GameUISurvival.Instance.DoStart();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_NEXT:
                GameUISurvival.Instance.Next();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_PREV:
                GameUISurvival.Instance.Prev();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_AWARD:
                GameUISurvivalAward.Instance.DoFinish();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_GETREWARD:
                GameUISurvivalGetReward.Instance.DoFinish();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_VIEW_REWARD:
                GameUISurvival.Instance.ViewReward();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_VIEW_REWARD_CLOSE:
                GameUISurvivalViewReward.Instance.SetShow(false);
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_SKILL:
                GameUISurvivalSkill.Instance.SetShow(true);
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_SKILL_CLOSE:
                GameUISurvivalSkill.Instance.SetShow(false);
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_QUIT:
                // Leaves the survival level at once by passing true to ConfirmQuit, skipping the
                // dialog that SURVIVAL_CONFIRM_QUIT shows first.
                ConfirmQuit( true );
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_CONFIRM_QUIT:
                {
                    GameUIMessageBox.DoMessageBox(GameConfig.GetString("SURVIVAL_CONFIRM_QUIT"), ConfirmQuit, false);
                }
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_VIP_PAY_YES:
                GameUISurvival.Instance.VipPayYes();
                break;

            case E_MPBUTTON_TYPE.SURVIVAL_VIP_PAY_NO:
                GameUISurvival.Instance.VipPayNo();
                break;

            case E_MPBUTTON_TYPE.SHOWGAQIA:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAQIA);
                break;

            case E_MPBUTTON_TYPE.LEVEL_VIEW_REWARD:
                GameUILevelSelector.Instance.ViewReward();
                break;
            case E_MPBUTTON_TYPE.LEVEL_VIEW_CLOSE:
                GameUILevelReward.Instance.SetShow( false );
                break;

            case E_MPBUTTON_TYPE.MAINUI_POPUP:
                GameUIHUDChatBox.Instance.popup();
                break;

            case E_MPBUTTON_TYPE.SHOW_ROLE_SOUL:
                if (PublicZoneController.Instance != null)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ROLESOUL);
                }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_ROLESOUL);
                }
                break;

            case E_MPBUTTON_TYPE.SOUL_PAY_MAXUP:
                GameUIRoleSoul.Instance.DoButtonMaxUp();
                break;

            case E_MPBUTTON_TYPE.SOUL_PAY_REMAIN:
                GameUIRoleSoul.Instance.DoButtonRemain();
                break;

            case E_MPBUTTON_TYPE.SOUL_PAY_CLOSE:
                GameUIRoleSoul.Instance.DoWindowClose();
                break;

            case E_MPBUTTON_TYPE.SOUL_PAY_OK:
                GameUIRoleSoul.Instance.DoWindowPay();
                break;

            case E_MPBUTTON_TYPE.SOUL_CLEANCD_CLOSE:
                GameUIRoleSoulCD.Instance.SetShow(false);
                break;

            case E_MPBUTTON_TYPE.SOUL_CLEANCD_OK:
                GameUIRoleSoulCD.Instance.ConfirmPay();
                break;

            case E_MPBUTTON_TYPE.SHOW_KITE:
                if (PublicZoneController.Instance != null)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_KITE);
                }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_KITE);
                }
                break;

            case E_MPBUTTON_TYPE.SOUL_FREESOUL:
                GameUIRoleSoul.Instance.DoButtonFreeSoul();
                break;

            case E_MPBUTTON_TYPE.SOUL_BOMB:
                // Like SHOWSKILL, the bomb soul screen is limited to the public zone and shows the
                // same SKILL_LIMIT_ZONE message elsewhere.
                if (PublicZoneController.Instance == null)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SKILL_LIMIT_ZONE"), null);
                    return;
                }
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
                break;

            case E_MPBUTTON_TYPE.SOUL_SKILLLIST_NEXT:
                GameUISoulSkill.Instance.NextPage();
                break;

            case E_MPBUTTON_TYPE.SOUL_SKILLLIST_PREV:
                GameUISoulSkill.Instance.PrevPage();
                break;

            case E_MPBUTTON_TYPE.SOUL_SKILL_SOUL_LEARN:
                GameUISoulSkill.Instance.ButtonStartSkill();
                break;

            case E_MPBUTTON_TYPE.SOUL_BAOHUN_LEARN:
                GameUIBaohunSkill.Instance.ButtonStartSkill();
                break;
			case E_MPBUTTON_TYPE.SHOW_KAKAO:
				GameUIKakao.Instance.SetShow(true);
                break;
            case E_MPBUTTON_TYPE.SHOW_PVP:
				// The hero must have the PvP room open; otherwise the UI_NOFUNCTION message is
				// shown and nothing else runs. The menu status is then set only when
				// GameUIMainMenu exists.
				if (!Hero.MyHero.IsOpen(TW_VER_OPEN.PVP_ROOM))
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
					return;
				}

				if (GameUIMainMenu.Instance != null)
				{
					GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PVPMAIN);
				}

                break;

            case E_MPBUTTON_TYPE.OPENGIFTACTIVITY:
                // Buttons set to OPENACTIVITY also reach this case after OnEnable remaps them. The
                // gift panel opens only when its instance exists.
                if (UIGoftPanel.instance != null)
                {
                    UIGoftPanel.instance.SetShow(true); 
                }
                break;
        }
    }

    /// <summary>
    /// Handles the return-to-character dialog in the public zone and returns true whether the
    /// answer is yes or no. On yes it resets the role panel data, copies the hero's info back into
    /// the login data and clears the room flag, then loads the Ayala scene and returns to the role
    /// list, in that order.
    /// </summary>
    bool HandleGameUIMessageBoxInstanceonMsgBoxEvent(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.InitializeRolePanelData();

            //YYY:退回时候充值角色信息
            Hero.MyHero.RefreshInfoToLoginData();

            // Clears the multiplayer room flag so the manager no longer counts the player as being
            // in a room after leaving the zone.
            MultiplayManager.Instance.IsInRoom = false;

            GameSceneManager.LoadScene("Ayala", true);
            Game.Instance.ReturnToRoleList();

            return true;
        }
        return true;
    }

    /// <summary>
    /// Static so that it can run without a button. The given object is handed to the camera fade
    /// together with the method name CameraFadeInOk; ConfirmQuit passes this button's own object.
    /// </summary>
    public static void BackPublicZone(GameObject gameObject)
    {
        // Resets the time scale to 1 so that a paused or slowed level does not carry its time
        // scale out of the level.
        Time.timeScale = 1.0f;

        //相机淡出 加入这段代码是为了解决镜头未淡入的时候点击退出副本按钮立马退出,捕捉不到DialogFadeChanged消息的问题
        Camera cam = Camera.main;
        if (cam)
        {
            CameraController theController = cam.GetComponent<CameraController>();
            if (theController)
            {
                // The name passed here matches CameraFadeInOk below, which confirms the room
                // return. With no main camera or no CameraController, no fade is requested.
                theController.SetFade(true, gameObject, "CameraFadeInOk");
            }
        }

        //关闭摇杆和触屏
        GameObject ojoy = GameObject.Find("Joystick(Clone)");
        if (ojoy != null)
        {
            ojoy.SetActive(false);
        }
        GameObject ojover = GameObject.Find("Touchpad(Clone)");
        if (ojover != null)
        {
            ojover.SetActive(false);
        }

        // Marks the level finished and disables every monster before input is blocked and the room
        // is left.
        Hero.MyHero.m_curLevelFinish = true;
        MonsterAI.DisableAllMonsters();

        //标记暂时禁止任何的操作输入
        PlayerInput.ms_active = false;

        // Leaving the game room is the last step, after the level state and the input have been
        // shut down.
        MultiplayManager.Instance.LeaveGameRoom();
    }  

    /// <summary>
    /// Serves both as a dialog callback and as a direct call for leaving a level. A no answer
    /// leaves everything as it is, and true is returned in both cases.
    /// </summary>
    bool ConfirmQuit( bool bYes )
    {
        if (!bYes)
        {
            return true;
        }

        BackPublicZone(this.gameObject);

        return true;
    }
	
    /// <summary>
    /// Confirms the room return with true. BackPublicZone refers to this method by name when it
    /// starts the camera fade.
    /// </summary>
    public void CameraFadeInOk()
    {
        Game.Instance.ConfirmRoomReturn(true);
    }

    /// <summary>
    /// Callback for the quit dialog. On yes it resets the game with the argument "0" and then logs
    /// out; on no nothing happens. It returns true either way.
    /// </summary>
    public bool HandleQuitApp( bool bYes )
    {
        if (bYes)
        {
            //在退出程序的时候先重置登录场景
            AppServerController.Instance.YYYResetGame("0");
            AppServerController.Instance.LoginOut();
        }
        return true;
    }
}
