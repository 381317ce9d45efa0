/*
 * Runs the team PVP panel, which shows the player's own ranking plus four member rows and drives a
 * start handshake that waits for teammates to agree. S2C_TeamInfo fills one PVPTeamScoreData with
 * the player's scores and three teammate id/score pairs. RefreshTeam then writes the labels and
 * enables start only for a team of four or more. TeamBtnStart opens a reply window, and
 * TeamberReply closes it after three distinct agreements or on the first refusal.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameUIPVPTeam : MonoBehaviour {

    public UILabel m_t_score;
    public UILabel m_t_sort;
    public UILabel m_t_inprofession;

    public UILabel m_t_history;

    public UILabel m_t_week;
    public UILabel m_t_winlast;

    public UILabel[] m_t_mbname;
    public UILabel[] m_t_mbscore;
    public UILabel[] m_t_mblevel;
    public UISprite[] m_t_mbRoleIcon;

    public UIButton m_t_btnStart;
    public UIButton m_t_btnCancel;
    public UIButton m_t_btnBack;
    public UILabel m_t_tips;


    /// <summary>
    /// Created in Start. Every refresh and S2C_TeamInfo read it, so none of them may run before
    /// Start.
    /// </summary>
    PVPTeamScoreData m_TeamScore;
    /// <summary>
    /// While this is true, m_TeamReplys holds the ids of teammates who agreed. Both are reset
    /// together whenever the wait ends.
    /// </summary>
    bool m_bWaitReply;
    List<int> m_TeamReplys = new List<int>();

    string TEXT_NEED = string.Empty;

    void Start()
    {
        m_TeamScore = new PVPTeamScoreData();
    }

    /// <summary>
    /// Labels come from stored data only, so call S2C_TeamInfo first for fresh values. Start is
    /// always shown and cancel hidden here, which also resets a pending start on screen. Start is
    /// enabled only when the hero has a team of at least 4 members.
    /// </summary>
    public void RefreshTeam()
    {
        m_t_score.text = m_TeamScore.m_MyScore.m_Score.ToString();
        m_t_sort.text = string.Format("di{0}wei", m_TeamScore.m_MyScore.m_Sort);
        m_t_inprofession.text = string.Format("di{0}wei", m_TeamScore.m_MyScore.m_InProfession);
        m_t_history.text = string.Format("di{0}wei", m_TeamScore.m_MyScore.m_History);
        m_t_week.text = string.Format("{0}sheng{1}fu", m_TeamScore.m_MyScore.m_WeekWin, m_TeamScore.m_MyScore.m_WeekFail);
        m_t_winlast.text = m_TeamScore.m_MyScore.m_WinLast.ToString();

        RefreshTeamMember();

        Team myTeam = Hero.MyHero.GetHeroTeam();

        m_t_btnStart.gameObject.SetActive(true);
        m_t_btnCancel.gameObject.SetActive(false);
        if (myTeam != null && myTeam.GetMemberCount() >= 4)
        {
            m_t_btnStart.isEnabled = true;
        }
        else
        {
            m_t_btnStart.isEnabled = false;
        }
    }

    /// <summary>
    /// Fills exactly four rows, so each member array needs at least four elements. With no team, or
    /// for an empty slot, a row is blanked. The hero's own row is found by name and uses the hero's
    /// score, level, class and sex. Other rows look up the score by member uid and always pass sex
    /// 0, which gives a "_boy" icon.
    /// </summary>
    void RefreshTeamMember()
    {
        Team myTeam = Hero.MyHero.GetHeroTeam();
        int nIndex = 0;
        if (myTeam == null)
        {
            for (nIndex = 0; nIndex < 4; ++nIndex)
            {
                if (nIndex == 0)
                {
                    m_t_mbname[nIndex].text = string.Empty;
                    m_t_mbscore[nIndex].text = string.Empty;
                    m_t_mblevel[nIndex].text = string.Empty;
                    m_t_mbRoleIcon[nIndex].spriteName = string.Empty;
                }
                else
                {
                    m_t_mbname[nIndex].text = string.Empty;
                    m_t_mbscore[nIndex].text = string.Empty;
                    m_t_mblevel[nIndex].text = string.Empty;
                    m_t_mbRoleIcon[nIndex].spriteName = string.Empty;
                }
            }
        }
        else
        {
            for (nIndex = 0; nIndex < 4; ++nIndex)
            {
                TeamMember member = myTeam.GetMemberByIndex(nIndex);
                if (member != null)
                {
                    m_t_mbname[nIndex].text = member.memberName;
                    if (string.Equals(member.memberName, Hero.MyHero.HeroName))
                    {
                        m_t_mbscore[nIndex].text = m_TeamScore.m_MyScore.m_Score.ToString();
                        m_t_mblevel[nIndex].text = Hero.MyHero.Level.ToString();
                        RefreshRoleIcon(m_t_mbRoleIcon[nIndex], Hero.MyHero.RoleType, Hero.MyHero.Sex);
                    }
                    else
                    {
                        m_t_mbscore[nIndex].text = GetTmbScore(member.uid).ToString();
                        m_t_mblevel[nIndex].text = member.level.ToString();
                        RefreshRoleIcon(m_t_mbRoleIcon[nIndex], member.roleType, 0);
                    }
                }
                else
                {
                    m_t_mbname[nIndex].text = string.Empty;
                    m_t_mbscore[nIndex].text = string.Empty;
                    m_t_mblevel[nIndex].text = string.Empty;
                    m_t_mbRoleIcon[nIndex].spriteName = string.Empty;
                }
            }
        }
    }
    /// <summary>
    /// Checks the id against the three teammate slots in order and returns the score of the first
    /// match. An id found in none of them yields 0.
    /// </summary>
    public int GetTmbScore(int tmid)
    {
        if (m_TeamScore.m_t0Id == tmid)
        {
            return m_TeamScore.m_t0Score;
        }
        else if (m_TeamScore.m_t1Id == tmid)
        {
            return m_TeamScore.m_t1Score;
        }
        else if (m_TeamScore.m_t2Id == tmid)
        {
            return m_TeamScore.m_t2Score;
        }
        return 0;
    }

    public void TeamBtnCancle()
    {
        m_t_btnCancel.isEnabled = false;
        m_t_btnCancel.gameObject.SetActive(false);
        m_t_btnStart.gameObject.SetActive(true);
        m_t_btnStart.isEnabled = true;

        m_t_tips.text = string.Empty;
        m_t_tips.gameObject.SetActive(false);

        m_t_btnBack.isEnabled = true;
    }

    public void TeamBtnBack()
    {

    }

    /// <summary>
    /// These guards repeat RefreshTeam's rule: with no team or fewer than 4 members, start is only
    /// disabled and no wait begins. Otherwise the reply list is cleared, so agreements from an
    /// earlier attempt cannot count.
    /// </summary>
    public void TeamBtnStart()
    {
        Team myTeam = Hero.MyHero.GetHeroTeam();
        if (myTeam == null)
        {
            m_t_btnStart.isEnabled = false;
            return;
        }

        if (myTeam.GetMemberCount() < 4)
        {
            m_t_btnStart.isEnabled = false;
            return;
        }

        m_bWaitReply = true;
        m_TeamReplys.Clear();

        m_t_btnStart.isEnabled = false;
        m_t_btnStart.gameObject.SetActive(false);
        m_t_btnCancel.gameObject.SetActive(true);
        m_t_btnCancel.isEnabled = true;
    }

    /// <summary>
    /// Replies outside a wait are ignored. Agreements count once per distinct id, so ids 5, 5, 7, 9
    /// give counts 1, 1, 2, 3, and the third distinct id ends the wait. Any refusal ends the wait
    /// at once and shows a message box. Ending the wait does not change the buttons.
    /// </summary>
    public void TeamberReply(int nid, bool bAgree)
    {
        if (!m_bWaitReply)
            return;

        if (bAgree)
        {
            if (m_TeamReplys.IndexOf(nid) < 0)
            {
                m_TeamReplys.Add(nid);
            }
            if (m_TeamReplys.Count >= 3)
            {
                m_bWaitReply = false;
                m_TeamReplys.Clear();
            }
        }
        else
        {
            m_bWaitReply = false;
            m_TeamReplys.Clear();

            GameUIMessageBox.DoMessageOKBox(string.Empty, null); 
        }
    }

    /// <summary>
    /// Same mapping as the personal panel: type 1 to 4 picks the class, sex 1 adds "_girl" and any
    /// other sex adds "_boy".
    /// </summary>
    void RefreshRoleIcon(UISprite picon, int ntype, int nsex)
    {        
        string sname = string.Empty;
        switch (ntype)
        {
            case 1:
                sname = "warrior"; break;
            case 2:
                sname = "mage"; break;
            case 3:
                sname = "ranger"; break;
            case 4:
                sname = "monk"; break;
            default:
                break;
        }
        if (nsex == 1)
        {
            sname += "_girl";
        }
        else
        {
            sname += "_boy";
        }
        picon.spriteName = sname;
    }

    public void ProcessTeamStart()
    {
        int nNeed = 0;
	
        if (nNeed == 0)
        {   
            m_t_tips.text = TEXT_NEED;
            m_t_btnCancel.isEnabled = false;
            m_t_btnBack.isEnabled = false;
        }
        else
        {
            m_t_btnCancel.gameObject.SetActive(false);
            m_t_btnStart.gameObject.SetActive(true);
            m_t_btnStart.isEnabled = true;
        }

    }

    public void ProcessTeamFight()
    {
        m_t_tips.text = TEXT_NEED;
        m_t_btnCancel.isEnabled = false;
        m_t_btnBack.isEnabled = false;
    }

    public void ProcessTeamAsk()
    {
        // ConfirmTeamAsk is passed as the box's result handler.
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("QUIT_CONFIRM"), new GameUIMessageBox.MsgBoxResultHandler(ConfirmTeamAsk), false);
    }

    /// <summary>
    /// Returns true for either answer.
    /// </summary>
    public bool ConfirmTeamAsk(bool bYes)
    {
        Team myTeam = Hero.MyHero.GetHeroTeam();

        if (myTeam != null)
        {
        }

        return true;
    }

    /// <summary>
    /// Treats the incoming ask as a refusal from id 0, which ends any pending wait and shows the
    /// message box.
    /// </summary>
    public void ProcessTeamReplyAsk()
    {
        TeamberReply(0, false);        
    }

    /// <summary>
    /// Keys 2 to 8 fill the player's own scores, and keys 9 to 14 fill three teammate id/score
    /// pairs. A missing key or a non-int value throws partway through. The average uses integer
    /// division over four scores: 100, 200, 300 and 401 sum to 1001, giving 250.
    /// </summary>
    public void S2C_TeamInfo(Dictionary<byte, object> netData)
    {
		m_TeamScore.m_MyScore.m_Score = (int)netData[2]; ;
		m_TeamScore.m_MyScore.m_InProfession = (int)netData[4];
		m_TeamScore.m_MyScore.m_Sort = (int)netData[3];
		m_TeamScore.m_MyScore.m_History = (int)netData[5];
		m_TeamScore.m_MyScore.m_WeekWin = (int)netData[6];
		m_TeamScore.m_MyScore.m_WeekFail = (int)netData[7];
		m_TeamScore.m_MyScore.m_WinLast = (int)netData[8];

		m_TeamScore.m_t0Id =  (int)netData[9];
		m_TeamScore.m_t0Score = (int)netData[10];
		m_TeamScore.m_t1Id =  (int)netData[11];
		m_TeamScore.m_t1Score = (int)netData[12];
		m_TeamScore.m_t2Id =  (int)netData[13];
		m_TeamScore.m_t2Score = (int)netData[14];

        m_TeamScore.m_tAvargeScore = (m_TeamScore.m_t0Score + m_TeamScore.m_t1Score + m_TeamScore.m_t2Score + m_TeamScore.m_MyScore.m_Score) / 4;

    }

    public void S2C_TeamFight(Dictionary<byte, object> netData)
    {

    }

    public void S2C_TeamReplyAsk(Dictionary<byte, object> netData, int rtCode)
    {

    }

}
