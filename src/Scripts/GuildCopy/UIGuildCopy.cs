/*
 * Runs the guild copy room browser. The main panel lists rooms held in m_Rooms, and the create
 * panel steps through guild map configs by index. UIGuildRoomGrid reads m_Rooms and
 * m_GuildCopy_check through the static Instance, and each UIGuildRoomSlot writes m_SelectRoomId
 * when clicked. Join and create first check the selection, the map config and the hero's level,
 * then send a request through GameRoomsMsgHandle. Public ClearRoomInfo, AddRoomInfo and
 * RefreshGrid let other code refill the list and redraw it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGuildCopy : MonoBehaviour 
{
    public GameObject m_RootPanal;
    public GameObject m_MainPanal;
    public GameObject m_CreatePanal;
    public GameObject m_HelpPanal;

    public UIGuildRoomGrid m_RoomGrid;

    public UILabel m_CopyName;
    public UILabel m_CopyHard;
    public UILabel m_CopyExplain;
    public UILabel m_CopyLevel;

    public GuildRoomBtn m_SelectL;
    public GuildRoomBtn m_SelectR;

    /// <summary>
    /// Sprite names for m_CheckIcon. RefreshCreatePanalShow uses the first when the hero meets the
    /// map's minimum level and the second when it does not.
    /// </summary>
    private const string m_CheckIcon0 = "ladder-warrior-icon";
    private const string m_CheckIcon1 = "lock_mini";
    public UISlicedSprite m_CheckIcon;

    /// <summary>
    /// Rooms shown in the main list. RefreshGrid builds one slot per entry in this order, and
    /// GetRoomInfoById searches here.
    /// </summary>
    public List<GuildRoomShowInfo> m_Rooms = new List<GuildRoomShowInfo>();

    /// <summary>
    /// Check sprites of the current room slots. UIGuildRoomGrid rebuilds this list on every redraw,
    /// and DisableUIguildcopySlot uses it to clear every highlight.
    /// </summary>
    public List<UISprite> m_GuildCopy_check = new List<UISprite>();
    /// <summary>
    /// Index into the guild map config for the create panel. It starts at 0, and the arrow handlers
    /// keep it within 0..count-1.
    /// </summary>
    private int m_CopyIdx;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points to this object, so
    /// destroying an older copy does not wipe a newer one.
    /// </summary>
    public static UIGuildCopy mInstance = null;
    public static UIGuildCopy Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// -1 means no room is chosen. OnBtnJoin rejects any negative value.
    /// </summary>
    public int m_SelectRoomId { get; set; }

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
        // The window starts hidden. SetShow(true) is what opens it and fills the main panel.
        m_RootPanal.SetActive(false);
        this.Initialize();
    }

    private void Initialize()
    {
        m_MainPanal.SetActive(false);
        m_CreatePanal.SetActive(false);
    }

    /// <summary>
    /// Does nothing when the root is already in the requested state, so showing an open window does
    /// not reset the selection or request the list again. Hiding only deactivates the root; the
    /// sub-panels are reset on the next show.
    /// </summary>
    public void SetShow(bool bShow)
    {
        if (m_RootPanal.activeSelf != bShow)
        {
            m_RootPanal.SetActive(bShow);
            if (bShow)
            {
                m_MainPanal.SetActive(true);
                m_CreatePanal.SetActive(false);
                m_HelpPanal.SetActive(false);
                InitMainPanal();
            }
        }
    }

    public void InitMainPanal()
    {
        // The selection is cleared and the grid is redrawn empty before the list is requested, so
        // rooms from an earlier visit cannot be seen or joined while the new list is pending.
        m_SelectRoomId = -1;
        m_Rooms.Clear();
        m_RoomGrid.RefreshGrid();
        GameRoomsMsgHandle.Instance.RequestRoomsList();
    }

    public void ClearRoomInfo()
    {
        m_Rooms.Clear();
    }

    public void AddRoomInfo(GuildRoomShowInfo grsi)
    {
        m_Rooms.Add(grsi);
    }

    public void RefreshGrid()
    {
        m_RoomGrid.RefreshGrid();
    }


    public void InitCreatePanal()
    {
        m_CopyIdx = 0;
        RefreshCreatePanalShow();
    }

    public void DisableUIguildcopySlot()
    {
        foreach (UISprite sprite in m_GuildCopy_check)
        {
            sprite.enabled = false;
        }
    }

    /// <summary>
    /// Arrow buttons are disabled at the ends. With 3 maps, index 0 disables left and index 2
    /// disables right; with 1 map both are disabled.
    /// </summary>
    public void RefreshCreatePanalShow()
    {
        if (m_CopyIdx <= 0)
        {
            m_SelectL.SetDisable(true);
        }
        else
        {
            m_SelectL.SetDisable(false);
        }

        if (m_CopyIdx >= GameConfig.Instance.GuildMapConfigInstance.GetDataCount() - 1)
        {
            m_SelectR.SetDisable(true);
        }
        else
        {
            m_SelectR.SetDisable(false);
        }

        GuildMapSet gms = GameConfig.Instance.GuildMapConfigInstance.GetSetByIndex(m_CopyIdx);
        // When no set exists at the index, the labels keep whatever they showed before.
        if (gms != null)
        {
            m_CopyName.text = gms.m_Name;
            // The difficulty text comes from a key built from m_Hard; for example m_Hard 2 looks
            // up "DIFFNAME2".
            m_CopyHard.text = GameConfig.GetString(string.Format("DIFFNAME{0}", gms.m_Hard));
            m_CopyExplain.text = gms.m_Desc;
            // Meeting the level exactly passes: hero level 30 against m_MinLevel 30 shows green
            // and the first icon.
            if (Hero.MyHero.Level >= gms.m_MinLevel)
            {
                m_CopyLevel.color = Color.green;
                m_CheckIcon.spriteName = m_CheckIcon0;
            }
            else
            {
                m_CopyLevel.color = Color.red;
                m_CheckIcon.spriteName = m_CheckIcon1;
            }
            m_CopyLevel.text = gms.m_MinLevel.ToString();
        }

    }

    /// <summary>
    /// Only the root is hidden. The main, create and help panels keep their state until
    /// SetShow(true) resets them.
    /// </summary>
    public void OnBtnClose()
    {
        m_RootPanal.SetActive(false);
    }

    public void OnBtnHelp()
    {
        m_HelpPanal.SetActive(true);

    }

    public void OnBtnCloseHelp()
    {
        m_HelpPanal.SetActive(false);
    }

    public void OnBtnCreate()
    {
        m_CreatePanal.SetActive(true);
        m_MainPanal.SetActive(false);
        InitCreatePanal();
    }

    /// <summary>
    /// Checks run in order: a room is selected, it is still in m_Rooms, its map id has a config,
    /// and the hero's level is high enough. Each failure shows its own message and returns without
    /// sending anything.
    /// </summary>
    public void OnBtnJoin()
    {
        if (m_SelectRoomId < 0)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_SELECTROOM"), null);
            return;
        }
        GuildRoomShowInfo rsi = GetRoomInfoById(m_SelectRoomId);
        if (rsi == null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_WRONGROOM"), null);
            return;
        }
        GuildMapSet gms = GameConfig.Instance.GuildMapConfigInstance.GetSetByMapID(rsi.m_MapId);
        if (gms == null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_WRONGDATA"), null);
            return;
        }
        if (gms.m_MinLevel > Hero.MyHero.Level)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_LEVELLSEE"), null);
            return;
        }
        GameRoomsMsgHandle.Instance.RequestJoinGuildRoom(m_SelectRoomId);
    }

    /// <summary>
    /// Guard matches the disabled left arrow, so the index never goes below 0.
    /// </summary>
    public void OnBtnCopyL()
    {
        if (m_CopyIdx <= 0)
        {
            return;
        }
        m_CopyIdx--;
        RefreshCreatePanalShow();
    }

    public void OnBtnCopyR()
    {
        // Guard matches the disabled right arrow, so the index never passes the last config entry.
        if (m_CopyIdx >= GameConfig.Instance.GuildMapConfigInstance.GetDataCount() - 1)
        {
            return;
        }
        m_CopyIdx++;
        RefreshCreatePanalShow();
    }

    /// <summary>
    /// The level is checked again here because the create panel only colours a too-low level and
    /// still lets the button be pressed. The request sends the set's m_GameMapId, not the panel
    /// index.
    /// </summary>
    public void OnBtnDoCreate()
    {
        GuildMapSet gms = GameConfig.Instance.GuildMapConfigInstance.GetSetByIndex(m_CopyIdx);
        if (gms != null)
        {
            if (gms.m_MinLevel > Hero.MyHero.Level)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_LEVELLSEE"), null);
                return;
            }
            GameRoomsMsgHandle.Instance.RequestCreateGuildRoom(gms.m_GameMapId);
        }
        else
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_WRONGDATA"), null);
        }
    }

    /// <summary>
    /// Going back does not request the list again; the main panel shows the rooms it already had.
    /// </summary>
    public void OnBtnBackFromCreate()
    {
        m_CreatePanal.SetActive(false);
        m_MainPanal.SetActive(true);
    }

    /// <summary>
    /// Linear search that returns the first room with a matching m_ID, or null when none matches.
    /// </summary>
    public GuildRoomShowInfo GetRoomInfoById(int roomid)
    {
        foreach (GuildRoomShowInfo rsi in m_Rooms)
        {
            if (rsi.m_ID == roomid){return rsi;}
        }
        return null;
    }
}
