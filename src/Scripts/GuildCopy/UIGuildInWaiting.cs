/*
 * Runs the guild copy waiting room. Each refresh copies MultiplayManager.MembersInRoom into
 * m_Players, then UIGuildWaitPlayerGrid builds slots and collects their check sprites into
 * m_teamPlayer. Clicking a slot stores m_SelectRoleId. Start and kick are leader-only and go
 * through confirmation boxes whose callbacks send to the server. Back asks the player to confirm
 * leaving, and the exit path chosen depends on whether PublicZoneController exists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Display snapshot of one room member, rebuilt on every RefreshPlayerInRoom. For the player's own
/// hero, the grid shows the live GS instead of m_GS.
/// </summary>
public class PlayerInRoomShowInfo
{
    public int m_RoleID;
    public string m_Name;
    public int m_GS;
    public int m_Character;
    public int m_Level;
}

public class UIGuildInWaiting : MonoBehaviour 
{
    public GameObject m_RootPanal;

    public UIGuildWaitPlayerGrid m_PlayerGrid;

    /// <summary>
    /// Check sprites of the current player slots, in the same order as m_Players. The grid refills
    /// this list on every redraw.
    /// </summary>
    public List<UISprite> m_teamPlayer = new List<UISprite>();

    public List<PlayerInRoomShowInfo> m_Players = new List<PlayerInRoomShowInfo>();

    public GameObject m_HelpPanal;

    public static UIGuildInWaiting mInstance = null;
    public static UIGuildInWaiting Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// 0 means nobody is selected. OnBtnKick acts only on values above 0.
    /// </summary>
    public int m_SelectRoleId { get; set; }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        m_RootPanal.SetActive(false);
    }

    /// <summary>
    /// Unlike UIGuildCopy.SetShow, every show re-runs InitMain even when the window is already
    /// visible, which clears the selection and rebuilds the member list.
    /// </summary>
    public void SetShow(bool bShow)
    {
        if (bShow)
        {
            m_RootPanal.SetActive(true);
            InitMain();
        }
        else
        {
            m_RootPanal.SetActive(false);
        }
    }

    public void InitMain()
    {
        m_SelectRoleId = 0;
        m_HelpPanal.SetActive(false);
        RefreshPlayerInRoom();
    }

    /// <summary>
    /// Closing switches the HUD back to its main status instead of deactivating m_RootPanal here.
    /// </summary>
    public void OnBtnClose()
    {
        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
    }

    public void OnBtnHelp()
    {
        m_HelpPanal.SetActive(true);
    }

    public void OnBtnCloseHelp()
    {
        m_HelpPanal.SetActive(false);
    }

    /// <summary>
    /// Only the member whose IsLeader is 1 can start. The server message is sent only from
    /// ConfirmStart after the player answers yes.
    /// </summary>
    public void OnBtnStart()
    {
        Player myp = MultiplayManager.Instance.GetPlayerByID(Hero.MyHero.myRoleData.RoleID);
        if (myp.IsLeader != 1)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGBOX_LEADERONLY"), null);
            return;
        }
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGBOX_MEMBERLESS"), ConfirmStart, false);
    }

    public void disablecheck()
    {
        foreach (UISprite sprite in m_teamPlayer)
        {
            sprite.enabled = false;
        }
    }

    /// <summary>
    /// A kick needs three things in order: the caller is the leader, a member is selected, and that
    /// member is not the caller.
    /// </summary>
    public void OnBtnKick()
    {

        Player myp = MultiplayManager.Instance.GetPlayerByID(Hero.MyHero.myRoleData.RoleID);
        if (myp.IsLeader != 1)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGBOX_LEADERONLY"), null);
            return;
        }

        if (m_SelectRoleId > 0)
        {
            if (m_SelectRoleId == Hero.MyHero.myRoleData.RoleID)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGBOX_SELECTROLE"), null);
                return;
            }
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSG_CONFIRMKICK"), ConfirmKick, false);
        }
        else
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGBOX_SELECTROLE"), null);
        }
    }

    /// <summary>
    /// Inside a public zone, leaving goes back to the role list. Otherwise it goes through
    /// ConfirmQuit, which fades out and leaves the game room.
    /// </summary>
    public void OnBtnBack()
    {
        if (PublicZoneController.Instance != null)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("QUIT_CONFIRM"), HandleGameUIMessageBoxInstanceonMsgBoxEvent, false);
        }
        else
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("UI_CONFIRM_LEAVE_GAME"), ConfirmQuit, false);
        }
    }

    /// <summary>
    /// On yes, the hero's data is copied to the login data, the in-room flag is cleared, the
    /// "Ayala" scene is loaded and the game returns to the role list. It returns true for either
    /// answer.
    /// </summary>
    private bool HandleGameUIMessageBoxInstanceonMsgBoxEvent(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.RefreshInfoToLoginData();
            MultiplayManager.Instance.IsInRoom = false;
            GameSceneManager.LoadScene("Ayala", true);
            Game.Instance.ReturnToRoleList();
        }
        return true;
    }

    /// <summary>
    /// Only hides every check sprite, like disablecheck. It does not rebuild the list.
    /// </summary>
    public void refreshPlayer()
    {

        foreach (UISprite sprite in m_teamPlayer)
        {
            sprite.enabled = false;
        }
    }

    public bool ConfirmQuit(bool bYes)
    {
        if (!bYes)
            return true;

        // Restores normal time before the fade, so nothing time-driven stays frozen if the game
        // was slowed or paused.
        Time.timeScale = 1;
        // Fade
        Camera cam = Camera.main;
        if (cam)
        {
            CameraController cc = cam.GetComponent<CameraController>();
            if (cc)
            {
                cc.SetFade(true, this.gameObject, "CameraFadeInOk");
            }
        }

        // hack to be compatible with mobile input
        GameObject joystick = GameObject.Find("Joystick(Clone)");
        if (joystick != null)
            joystick.SetActive(false);
        GameObject touchpad = GameObject.Find("Touchpad(Clone)");
        if (touchpad != null)
            touchpad.SetActive(false);

        // The level is marked finished, and monsters and player input are stopped before the room
        // is left.
        Hero.MyHero.m_curLevelFinish = true;

        MonsterAI.DisableAllMonsters();
        PlayerInput.ms_active = false;

        // leave game
        MultiplayManager.Instance.LeaveGameRoom();
        return true;
    }

    /// <summary>
    /// Rebuilds from scratch in MembersInRoom order. The grid redraw afterwards reads m_Players, so
    /// it has to come after the loop.
    /// </summary>
    public void RefreshPlayerInRoom()
    {
        m_Players.Clear();
        foreach (Player p in MultiplayManager.Instance.MembersInRoom)
        {
            PlayerInRoomShowInfo pisi = new PlayerInRoomShowInfo();
            pisi.m_Name = p.PlayerName;
            pisi.m_RoleID = p.PlayerID;
            pisi.m_Character = p.RoleType;
            pisi.m_GS = p.EquipGS;
            pisi.m_Level = p.myRoleData.Level;
            m_Players.Add(pisi);
        }

        m_PlayerGrid.RefreshGrid();
    }

    /// <summary>
    /// Nothing is sent on no. On yes, the message carries the selected role id under key 2; either
    /// answer returns true.
    /// </summary>
    public bool ConfirmKick(bool bYes)
    {
        if (!bYes)
            return true;

        // 发送踢人
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(244, (byte)20);
        parameters.Add(2, m_SelectRoleId);
        Game.Instance.SendToServer(177, parameters, true);
        return true;
    }

    /// <summary>
    /// Sends a start message with no member data, and only when the leader answers yes.
    /// </summary>
    public bool ConfirmStart(bool bYes)
    {
        if (!bYes)
            return true;

        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(244, (byte)21);
        Game.Instance.SendToServer(177, parameters, true);
        return true;
    }
}
