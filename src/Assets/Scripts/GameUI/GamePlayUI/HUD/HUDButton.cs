/*
 * Dispatches a HUD button click on the inspector-chosen btnType. Depending on the type, it
 * switches the HUD or main-menu state, toggles the equipment, task and friend panels, or checks
 * VIP rights before opening the shop or warehouse. Other types start the share and page actions.
 * Leave and quit go through confirmation boxes: their callbacks ConfirmQuit and CloseApplication
 * do the teardown, and ConfirmQuit finishes via the camera fade callback CameraFadeInOk.
 */
using UnityEngine;
/// <summary>
/// HUDButton的事件，用于快捷按键，统一集合
/// </summary>
public class HUDButton : MonoBehaviour {

    public HUDButtonType btnType;

    public void OnClick()
    {
        switch (btnType)
        {
            case HUDButtonType.SHOWMAINHUD:
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                break;
            case HUDButtonType.SHOWEQUIPMENT:
                if (UITeachingMain.instance != null)
                {
                    // Advances the tutorial only on step 1 of two specific help flows, so that
                    // clicking here counts as the expected tutorial action.
                    if ( (HelpFlowConfig.CurrentHelpFlowID == 2 && HelpFlowConfig.CurrentSequenceNumber == 1) || (HelpFlowConfig.CurrentHelpFlowID == 3 && HelpFlowConfig.CurrentSequenceNumber == 1))
                    {
                        UITeachingMain.instance.ShowHelpSubFlowNext();
                    }
                }
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_GOODSITEM);

                if (RadarMap.Instance != null)
                {
                    RadarMap.Instance.HideAllMap();
                }
                GameUIEquipment.Instance.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWGOODSITEM);
                if ((bool)GameUIChooseIcon.instance)
                {
                    GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.BackPack);
                }
                break;
            case HUDButtonType.SHOWBIGMAP:
                if (RadarMap.Instance != null)
                {
                    // The big-map state is entered only when a radar map exists to show it.
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_BIGMAP);
                    RadarMap.Instance.ShowBigMap();
                }
                break;
            case HUDButtonType.SHOWTALENT:
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_TALENT);
                break;
            case HUDButtonType.SHOWSKILL:
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SKILL);
                break;
            case HUDButtonType.SHOWHUDFUNCTION:
                break;
            case HUDButtonType.HIDEHUDFUNCTION:
                break;
            case HUDButtonType.BACKTOMAINMENU:
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_CONFIRM_LEAVE_GAME"), ConfirmQuit, false);
                break;
            case HUDButtonType.QUITAPPLICATION:
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_CONFIRM_CLOSE_APPLICATION"), CloseApplication, false);
                break;
            case HUDButtonType.HUDSHOWEQUIPMENT:
                // These three cases leave exactly one of the equipment, task list and friend
                // panels visible.
                GameUIEquipment.Instance.SetShow(true, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                GameUITaskList.Instance.SetShow(false);
                GameUIFriend.Instance.SetShow(false);
                break;
            case HUDButtonType.HUDSHOWTASKLIST:
                GameUITaskList.Instance.SetShow(true);
                GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                GameUIFriend.Instance.SetShow(false);
                break;
            case HUDButtonType.HUDSHOWFRIENDLIST:
                GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                GameUITaskList.Instance.SetShow(false);
                GameUIFriend.Instance.SetShow(true);

                break;
            case HUDButtonType.HUDFUNCTIONCLOSE:
                GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
                GameUITaskList.Instance.SetShow(false);
                GameUIFriend.Instance.SetShow(false);
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                break;
            case HUDButtonType.SHOWHUDPAUSE:
                // On this one map the pause menu is refused with a red notice, and the method
                // returns without changing state.
                if (Hero.MyHero.SceneMapId == 401)
                {
                    GameUITextLog.Instance.PushTextShow(GameConfig.GetString("UI_NOFUNCTION"),GameUITextLog.SYSTEM_RED,2f);
                    return;
                }
                // When a public-zone controller exists, pause goes through the main menu's state
                // machine instead of the HUD's.
                if (PublicZoneController.Instance != null)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PAUSE);
                }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_PAUSE);
                }
                break;
            case HUDButtonType.SHOWHUDFRIENDNOTI:
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_EQUIPMENT);

                if (RadarMap.Instance != null)
                {
                    RadarMap.Instance.HideAllMap();
                }
                GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMESTART);
                GameUITaskList.Instance.SetShow(false);
                GameUIFriend.Instance.SetShow(true);
                break;
            case HUDButtonType.SHOWSHOP:
                int addr;
                // Only the boolean result of the VIP power check is used. The out value is
                // discarded.
                if (GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BODYSHOP, out addr))
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_ONLINESHOP);
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("WARN_BODYSHOP"), null);
                }
                break;
            case HUDButtonType.SHOWWAREHOUSE:
                int bddr;
                if (GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BODYSHOP, out bddr))
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_WAREHOUSE);
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("WARN_BODYSHOP"), null);
                }
                break;
            case HUDButtonType.SHOWSHARE:
                int id_Share = 100002;
                GiftInfo info = UIGiftNetMsg.Instance.findDataById(id_Share);
                Debug.Log("share" + info);
                // The share request is sent only when the gift record is missing or its phase is
                // not 1. The screenshot below is taken either way.
                if (info == null || info.phase != 1)
                {
                    Debug.Log("share");
                    UIGiftNetMsg.Instance.RequestFacebookShare();
                }
                AppServerController.Instance.GameScreenShot();
                break;
            case HUDButtonType.SHOWFBFAN:
                int id_Add = 100001;
                GiftInfo infoAdd = UIGiftNetMsg.Instance.findDataById(id_Add);
                Debug.Log("fan_" + infoAdd);
                // Same rule as the share case for the add request. The web page opens regardless.
                if (infoAdd == null || infoAdd.phase != 1)
                {
                    Debug.Log("fan");
                    UIGiftNetMsg.Instance.RequestFacebookAdd();
                }
                Application.OpenURL("https://www.facebook.com/SyreLor");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Message-box callback that always returns true. On confirmation it restores normal time, then
    /// starts a camera fade that calls CameraFadeInOk on this object by name. It hides the touch
    /// controls found by their clone names, stops the level, monsters and input, and leaves the
    /// multiplayer room.
    /// </summary>
    public bool ConfirmQuit(bool bYes)
    {
        if (!bYes)
        {
            return true;
        }

        Time.timeScale = 1f;

        Camera cam = Camera.main;
        if ((bool)cam)
        {
            CameraController camControler = cam.GetComponent<CameraController>();
            if ((bool)camControler)
            {
                camControler.SetFade(true, gameObject, "CameraFadeInOk");
            }
        }

        GameObject gJoystick = GameObject.Find("Joystick(Clone)");
        if(gJoystick != null)
        {
            gJoystick.SetActive(false);
        }

        GameObject gTouchpad = GameObject.Find("Touchpad(Clone)");
        if (gTouchpad != null)
        {
            gTouchpad.SetActive(false);
        }

        Hero.MyHero.m_curLevelFinish = true;
        MonsterAI.DisableAllMonsters();
        PlayerInput.ms_active = false;
        MultiplayManager.Instance.LeaveGameRoom();
        return true;
    }

    /// <summary>
    /// Fade-complete callback named in ConfirmQuit. The room return is confirmed only after the
    /// fade finishes.
    /// </summary>
    public void CameraFadeInOk()
    {

        Game.Instance.ConfirmRoomReturn(true);
    }

    /// <summary>
    /// Disconnects before exiting, and only on confirmation. It returns true either way.
    /// </summary>
    public bool CloseApplication(bool bYes)
    {
        if (bYes == true)
        {
            Game.Instance.Disconnect();
            Game.Instance.GameAppExit();
        }
        return true;
    }

    void OnEnable()
    {
        if (btnType == HUDButtonType.SHOWSHARE || btnType == HUDButtonType.SHOWFBFAN)
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unity serializes the inspector's btnType as the integer value, so inserting or reordering
    /// members shifts the meaning of buttons already set up.
    /// </summary>
    public enum HUDButtonType : int
    {
        SHOWMAINHUD,                //显示英雄资料

        SHOWEQUIPMENT,              //显示装备
        SHOWCHARACTERINFO,          //显示角色资料
        SHOWCHARACTERDUMMY,         //显示角色模型
        SHOWBIGMAP,                 //显示大地图按钮
        SHOWTALENT,                 //显示天赋
        GAMEOVERCONTINUE,           //复活继续
        GAMEOVERLEAVE,              //离开游戏
        SHOWSKILL,                  //显示技能
        SHOWHUDFUNCTION,            //显示功能按钮
        HIDEHUDFUNCTION,            //隐藏功能按钮
        BACKTOMAINMENU,             //点击退出
        QUITAPPLICATION,            //关闭整个程序
        HUDSHOWEQUIPMENT,           //显示装备界面
        HUDSHOWTASKLIST,            //显示任务列表
        HUDSHOWFRIENDLIST,
        HUDFUNCTIONCLOSE,           //关闭信息界面
        SHOWHUDPAUSE,               //显示主菜单
        SHOWHUDFRIENDNOTI,          //显示好友界面
        SHOWSHOP,                   //显示在线商城
        SHOWWAREHOUSE,              //显示仓库
        SHOWBUFFLIST,             //显示buff状态按钮
        SHOWSHARE,
        SHOWFBFAN
    }
}
