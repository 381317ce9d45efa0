/*
 * Shows the end-of-match PVP result screen through a single scene instance. SetResult splits the
 * server's player table into winners and losers. SetShow(true) resets the timers and calls
 * Refresh, which fills the win and lose slot arrays and picks the victory or defeat banner. Update
 * runs two countdowns: an automatic return to the room after m_AutoReturnTimeDist seconds, and a
 * play-again countdown started by AgainResultDoubleGroup. The replay, wait and double-group
 * outcomes each stop the automatic return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One player's row as read from the result table in SetResult. Face, type and sex arrive as bytes
/// and are widened to int.
/// </summary>
public class ResultPlayerInfo
{
    public int m_RoleId;
    public string m_Name;
    public int m_Level;
    public int m_FaceID;
    public int m_OldScore;
    public int m_ScoreChange;
    public int m_Type;
    public int m_Sex;
}

public class GameUIPVPResult : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes and
    /// after it is destroyed. Callers such as the result buttons check for null.
    /// </summary>
    private static GameUIPVPResult mInstance;
    public GameObject m_Root;
    public UISprite m_spWinLose;
    public PVPResultPlayerItem[] m_Wins;
    public PVPResultPlayerItem[] m_Loses;

    public GameObject m_BtnReturn;
    public UILabel m_lbl_BtnReturn;
    public GameObject m_BtnAgain;
    public UILabel m_lbl_AgainTxt;        

    List<ResultPlayerInfo> m_WinPlayers = new List<ResultPlayerInfo>();
    List<ResultPlayerInfo> m_LosePlayers = new List<ResultPlayerInfo>();
    int m_pvpType;
    int m_WinSide;
    int m_MVP_id;

    bool m_AutoReturn = true;
    float m_BeginShowTime;
    /// <summary>
    /// Seconds from showing the screen until the automatic return.
    /// </summary>
    int m_AutoReturnTimeDist = 20;
    float m_AutoReturnTime;
    string m_txtBtnReturn;

    bool m_WillPlayAgain;
    float m_PlayAgainTime;
    

    public static GameUIPVPResult Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Start()
    {
        m_Root.SetActive(false);
        m_txtBtnReturn = GameConfig.GetString("UIRETURN");
    }

    void Awake()
    {
        mInstance = this;
    }

	
	/// <summary>
	/// A zero m_AutoReturnTime means no deadline, so nothing fires until InitShow sets one. Shown
	/// seconds are truncated: opened at 5.0 with a 20 second delay, the deadline is 25.0, and at
	/// 12.3 the label reads 12. When the deadline passes, the flag and time are cleared before
	/// AutoReturn runs, so it fires only once.
	/// </summary>
	void Update () {

        if (m_AutoReturn)
        {
            if (m_AutoReturnTime != 0 && Time.time >= m_AutoReturnTime)
            {
                m_AutoReturn = false;
                m_AutoReturnTime = 0;
                AutoReturn();
                return;
            }
            int nSecond = (int)(m_AutoReturnTime - Time.time);
            if (nSecond < 0) nSecond = 0;
            m_lbl_BtnReturn.text = string.Format("{0}({1})", m_txtBtnReturn, nSecond.ToString()); 
        }

        if (m_WillPlayAgain)
        {
            int nSecond = (int)(m_PlayAgainTime - Time.time);
            if (nSecond < 0) nSecond = 0;

            m_lbl_AgainTxt.text = string.Format(GameConfig.GetString("LBL_PLAYWILLSTART"), nSecond.ToString());
        }
	}
	
    void OnDestroy()
    {
        mInstance = null;
    }

    /// <summary>
    /// Runs each time the screen opens. It restarts the automatic return from now and restores the
    /// buttons that the replay states may have hidden.
    /// </summary>
    void InitShow()
    {
        m_BtnReturn.SetActive(true);
        m_BeginShowTime = Time.time;
        m_AutoReturnTime = m_BeginShowTime + m_AutoReturnTimeDist;
        m_AutoReturn = true;

        m_BtnAgain.SetActive(true);
        m_lbl_AgainTxt.gameObject.SetActive(false);
        m_WillPlayAgain = false;
    }

    /// <summary>
    /// Refresh reads what SetResult stored, so SetResult must come before SetShow(true).
    /// </summary>
    public void SetShow(bool bShow)
    {
        if (bShow)
        {
            m_Root.SetActive(true);
            InitShow();
            Refresh();
        }
        else
        {
            m_Root.SetActive(false);
        }
    }

    /// <summary>
    /// Both lists are cleared first, so each call replaces the previous result. A player wins when
    /// winner side 0 meets group 2, or when a nonzero side meets any other group. For example, side
    /// 0 with group 2 is a win and side 1 with group 2 is a loss. A missing key or a wrongly typed
    /// value throws.
    /// </summary>
    public void SetResult(int nType, int nWinSide, int nMvp, Hashtable plList)
    {
        m_pvpType = nType;
        m_WinSide = nWinSide;
        m_MVP_id = nMvp;

        m_WinPlayers.Clear();
        m_LosePlayers.Clear();

        foreach (object oneObj in plList.Values)
        {
            Hashtable playerHash = (Hashtable)oneObj;
            ResultPlayerInfo onePlayer = new ResultPlayerInfo();
            byte group = (byte)playerHash[(byte)10];
            onePlayer.m_RoleId = (int)playerHash[(byte)15];
            onePlayer.m_Name = (string)playerHash[(byte)24];
            onePlayer.m_Level = (int)playerHash[(byte)25];
            onePlayer.m_FaceID = (byte)playerHash[(byte)26];
            onePlayer.m_Type = (byte)playerHash[(byte)27];
            onePlayer.m_Sex = (byte)playerHash[(byte)28];
            onePlayer.m_OldScore = (int)playerHash[(byte)29];
            onePlayer.m_ScoreChange = (int)playerHash[(byte)30];

            bool bwin = (m_WinSide == 0) == (group == 2);

            if (bwin)
            {
                m_WinPlayers.Add(onePlayer);
            }
            else
            {
                m_LosePlayers.Add(onePlayer);
            }

        }
        
    }



    public void Refresh()
    {
        // The banner uses the hero's own group: victory when the side is 0 and the hero is in
        // EPG_GROUPA, or when the side is nonzero and the hero is not.
        if ((m_WinSide == 0) == (Hero.MyHero.m_MyGroup == eHealthGroup.EPG_GROUPA))
        {
            m_spWinLose.spriteName = "PVP_victory";
        }
        else
        {
            m_spWinLose.spriteName = "PVP_lose";
        }
        bool bDoubleGroup = m_pvpType != 0;
        // Slots beyond the player count get null with MVP id 0, which clears rows left from an
        // earlier result. Players beyond the slot count are not shown.
        for (int i = 0; i < m_Wins.Length; ++i)
        {
            if (i < m_WinPlayers.Count)
            {
                m_Wins[i].Refesh(m_WinPlayers[i], m_MVP_id, bDoubleGroup);
            }
            else
            {
                m_Wins[i].Refesh(null, 0, bDoubleGroup);
            }
        }

        for (int i = 0; i < m_Loses.Length; ++i)
        {
            if (i < m_LosePlayers.Count)
            {
                m_Loses[i].Refesh(m_LosePlayers[i], m_MVP_id, bDoubleGroup);
            }
            else
            {
                m_Loses[i].Refesh(null, 0, bDoubleGroup);
            }
        }

    }


    public void OnBtnPlayAgain()
    {
        // Stops the countdown so the screen does not leave while the replay request is pending.
        m_AutoReturn = false;
        PVPMsgHandler.Instance.RequestFreeRaceEndAgain();
    }

    bool AutoReturn()
    {
        Game.Instance.ConfirmRoomReturn(true);
        return true;
    }

    public void PlayAgainOK()
    {
        m_AutoReturn = false;
        m_BtnAgain.SetActive(false);
        m_lbl_AgainTxt.gameObject.SetActive(true);
        m_lbl_AgainTxt.text = GameConfig.GetString("LBL_WAITOTHERS");
    }

    /// <summary>
    /// Hides both buttons and stops the automatic return. It then switches to a countdown of nleft
    /// seconds that Update keeps showing.
    /// </summary>
    public void AgainResultDoubleGroup(int nleft)
    {
        m_AutoReturn = false;
        m_BtnReturn.SetActive(false);
        m_BtnAgain.SetActive(false);
        m_lbl_AgainTxt.gameObject.SetActive(true);
        m_lbl_AgainTxt.text = string.Format(GameConfig.GetString("LBL_PLAYWILLSTART"), nleft.ToString());
        m_PlayAgainTime = Time.time + nleft;
        m_WillPlayAgain = true;
    }

    public void AgainResultOneGroup()
    {
        // AutoReturn is the OK handler, so confirming the box returns to the room.
        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TXT_ONEGROUP_RETURN"), new GameUIMessageBox.OkBoxResultHandler(AutoReturn));
    }
}
