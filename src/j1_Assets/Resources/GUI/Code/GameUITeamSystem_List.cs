/*
 * Holds team-listing data and draws one listed team. TeamPlayer is one member slot, and
 * TeamSystemData is a team whose constructor creates four empty slots. TeamSystemManager is a
 * lazily created singleton holding the listed teams and the team now being viewed, m_CurTeamInfo.
 * TeamSystemOne is a list row that copies a TeamSystemData into its labels and four head, level
 * and leader-mark slots, and blanks everything when given null. An empty slot is marked by
 * m_IsHave being false, not by a null entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// One member slot. When m_IsHave is false, the lookups and views treat the slot as empty whatever
/// its other fields hold.
/// </summary>
public class TeamPlayer
{
    public bool m_IsHave;
    public bool m_IsLeader;

    public int m_Id;
    public string m_Name;
    public int m_Lv;
    public int m_Gs;
    public int m_Role;
    public int m_FaceId;//头像
    public int m_Sex;//性别

    public TeamPlayer()
    {
        m_IsHave = false;
        m_IsLeader = false;
        m_Name = string.Empty;
        m_Lv = 0;
        m_Gs = 0;
        m_Role = 0;
        m_Id = 0;
        m_FaceId = 0;
        m_Sex = 0;
    }

    /// <summary>
    /// Copies every field into this existing object, so a slot already held in a list takes new
    /// values without its reference changing.
    /// </summary>
    public void Set(TeamPlayer mPlayer)
    {
        m_IsHave = mPlayer.m_IsHave;
        m_IsLeader = mPlayer.m_IsLeader;
        m_Id = mPlayer.m_Id;
        m_Name = mPlayer.m_Name;
        m_Lv = mPlayer.m_Lv;
        m_Gs = mPlayer.m_Gs;
        m_Role = mPlayer.m_Role;
        m_FaceId = mPlayer.m_FaceId;
        m_Sex = mPlayer.m_Sex;
    }
}
/// <summary>
/// One team listing. The UI code indexes its players 0 to 3 directly and relies on the four slots
/// the constructor adds.
/// </summary>
public class TeamSystemData
{
    public List<TeamPlayer> m_PlayerList;
    public string m_Title;
    public string m_Difficulty;
    public string m_Pass;
    public string m_Sence;
    public int m_RoomId;

    public TeamSystemData()
    {
        m_PlayerList = new List<TeamPlayer>();
        for (int i = 0; i < 4; i++)
        {
            TeamPlayer mPlayer = new TeamPlayer();
            m_PlayerList.Add(mPlayer);
        }
        m_Title = string.Empty;
        m_Difficulty = string.Empty;
        m_Pass = string.Empty;
        m_Sence = string.Empty;
        m_RoomId = 0;
    }

    ~TeamSystemData()
    {
        m_PlayerList.Clear();
        m_PlayerList = null;
    }

    /// <summary>
    /// Returns the first occupied slot whose name matches sName exactly (ordinal, case-sensitive),
    /// or null when no slot matches or the list is null.
    /// </summary>
    public TeamPlayer GetPlayer(string sName)
    {
        if (m_PlayerList != null)
        {            
            for (int i = 0; i < m_PlayerList.Count; i++)
            {
                TeamPlayer player = m_PlayerList[i];
                if (player.m_IsHave && player.m_Name.Equals(sName))
                    return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Scans only the first four slots and returns the name of the first occupied one flagged as
    /// leader, or an empty string when there is none.
    /// </summary>
    public string GetLeaderName()
    {
        for (int i = 0; i < 4; i++)
        {
            TeamPlayer player = m_PlayerList[i];
            if (player.m_IsHave && player.m_IsLeader)
                return player.m_Name;
        }
        return string.Empty;
    }
}
/// <summary>
/// Team store shared by the team UI, created on first access to Instance.
/// </summary>
public class TeamSystemManager
{
    public static TeamSystemManager mInstance;

    public bool isInSystemTeam;

    public List<TeamSystemData> m_TeamList;
    /// <summary>
    /// The team shown in the team panel. GameUITeamSystem_Team.Set writes it, and its Refresh,
    /// IsLeader and Button read it.
    /// </summary>
    public TeamSystemData m_CurTeamInfo;

    public TeamSystemManager()
    {
        m_TeamList = new List<TeamSystemData>();
        m_CurTeamInfo = null;
        isInSystemTeam = false;
    }

    static public TeamSystemManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TeamSystemManager();
            }
            return mInstance;
        }
    }

    ~TeamSystemManager()
    {
        m_TeamList.Clear();
        m_TeamList = null;
    }

    public void Add(TeamSystemData mValue)
    {
        m_TeamList.Add(mValue);
    }

    public void DeleteAll()
    {
        m_TeamList.Clear();
    }

    /// <summary>
    /// Returns null when the index is at or past the end instead of throwing.
    /// </summary>
    public TeamSystemData Get(int mIndex)
    {
        if (m_TeamList != null)
        {
            if (mIndex < m_TeamList.Count)
            {
                return m_TeamList[mIndex];
            }
        }
        return null;
    }

    public int Count()
    {
        if (m_TeamList != null)
            return m_TeamList.Count;
        return 0;
    }
}

/// <summary>
/// Row view for one listed team. Instance points at the row that awoke last and is cleared when any
/// row is destroyed.
/// </summary>
public class TeamSystemOne : MonoBehaviour
{
    private static TeamSystemOne mInstance;
    public static TeamSystemOne Instance
    {
        get { return mInstance; }
    }

    public GameObject m_RootUI;
    public UILabel m_Title;
    public UISprite[] m_Head;
    public UILabel[] m_Lv;
    public UISprite[] m_Leader;
    public UILabel m_RoomId;
    public UILabel m_Difficulty;
    public UILabel m_Sence;
    public UILabel m_LeaderName;
    public UISlicedSprite m_FocusBg;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    #region UI状态设置
    /// <summary>
    /// Fills the row from oData before toggling visibility, so a row being hidden is updated too.
    /// SetActive is called only when the state actually changes.
    /// </summary>
    public void SetShow(bool bValue, TeamSystemData oData)
    {
        Set(oData);
        if (m_RootUI.activeSelf != bValue)
        {
            m_RootUI.SetActive(bValue);
        }
    }
    #endregion


    /// <summary>
    /// Also removes the focus highlight, which Set leaves alone.
    /// </summary>
    void Clean()
    {
        m_Title.text = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            m_Head[i].gameObject.SetActive(false);
            m_Lv[i].text = string.Empty;
            m_Leader[i].gameObject.SetActive(false);
        }
        m_Difficulty.text = string.Empty;
        m_Sence.text = string.Empty;
        m_LeaderName.text = string.Empty;

        SetFocus(false);
    }

    List<StoryModeBase> GetSenceName(int mapId, int difficulty) {
       return GameConfig.Instance.StorymodeDB.GetSceneList(mapId, difficulty);
    }

    /// <summary>
    /// For each of the four slots, an occupied player gets a role icon from m_Role, a level and a
    /// leader mark. An empty or null slot is blanked. Null data falls back to Clean.
    /// </summary>
    void Set(TeamSystemData oData)
    {
        if (oData != null)
        {
            m_Title.text = oData.m_Title;
            m_Difficulty.text = oData.m_Difficulty;
            m_Sence.text = oData.m_Sence;
            m_LeaderName.text = oData.GetLeaderName();
            m_RoomId.text = oData.m_RoomId.ToString();

            TeamPlayer mPlayer = null;
            for (int i = 0; i < 4; i++)
            {
                mPlayer = oData.m_PlayerList[i];
                if (mPlayer != null && mPlayer.m_IsHave)
                {
                    m_Head[i].spriteName = Tools.GetRoleImgNameByStyle(mPlayer.m_Role);
                    m_Head[i].MakePixelPerfect();
                    m_Head[i].gameObject.SetActive(true);
                    m_Lv[i].text = mPlayer.m_Lv.ToString();
                    if (mPlayer.m_IsLeader)
                    {
                        m_Leader[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_Leader[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_Head[i].gameObject.SetActive(false);
                    m_Lv[i].text = string.Empty;
                    m_Leader[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            Clean();
        }
    }
    public void SetFocus(bool bValue)
    {
        m_FocusBg.gameObject.SetActive(bValue);
    }
}
