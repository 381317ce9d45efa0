/*
 * Shows one player's personal PVP ranking panel and switches its start, cancel and back buttons
 * while matching. S2C_PersonalInfo stores the server's score values in a PVPScoreData created in
 * Start. RefreshPersonal then copies those values, the hero's name and the class icon into the
 * labels. PersonalBtnStart and PersonalBtnCancle mirror each other: each swaps which of start and
 * cancel is visible and locks or unlocks back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPVPPersonal : MonoBehaviour {


    public UILabel m_p_name;
    public UISprite m_p_RoleIcon;

    public UILabel m_p_score;
    public UILabel m_p_sort;
    public UILabel m_p_inprofession;

    public UILabel m_p_history;

    public UILabel m_p_week;    
    public UILabel m_p_winlast;

    public UIButton m_p_btnStart;
    public UIButton m_p_btnCancel;
    public UIButton m_p_btnBack;

    public UILabel m_p_tips;

    /// <summary>
    /// Created in Start. RefreshPersonal and S2C_PersonalInfo both dereference it, so neither may
    /// run before Start.
    /// </summary>
    PVPScoreData m_PersonalScore;

    string TEXT_NEED = string.Empty;

    void Start()
    {
        m_PersonalScore = new PVPScoreData();
    }
	    

    /// <summary>
    /// Reads only stored data, so call it after S2C_PersonalInfo to show new values. Each rank goes
    /// into the same fixed format, and the week label takes wins as {0} and fails as {1}.
    /// </summary>
    public void RefreshPersonal()
    {        
        m_p_score.text = m_PersonalScore.m_Score.ToString();
        m_p_sort.text = string.Format("di{0}wei", m_PersonalScore.m_Sort);
        m_p_inprofession.text = string.Format("di{0}wei", m_PersonalScore.m_InProfession);
        m_p_history.text = string.Format("di{0}wei", m_PersonalScore.m_History);
        m_p_week.text = string.Format("{0}sheng{1}fu",m_PersonalScore.m_WeekWin, m_PersonalScore.m_WeekFail);
        m_p_winlast.text = m_PersonalScore.m_WinLast.ToString();

        m_p_name.text = Hero.MyHero.HeroName;
        RefreshRoleIcon(m_p_RoleIcon, Hero.MyHero.RoleType, Hero.MyHero.Sex);
    }

    /// <summary>
    /// Builds the sprite name from class number and sex. Type 2 with sex 1 gives "mage_girl", and
    /// any sex other than 1 gives the "_boy" suffix. A type outside 1 to 4 leaves only the suffix,
    /// e.g. "_boy".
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

    public void PersonalBtnStart()
    {
        // Start is disabled as well as hidden, so it cannot be triggered again while cancel is
        // showing.
        m_p_btnStart.isEnabled = false;
        m_p_btnStart.gameObject.SetActive(false);

        m_p_btnCancel.gameObject.SetActive(true);
        m_p_btnCancel.isEnabled = true;

        m_p_tips.gameObject.SetActive(true);
        m_p_tips.text = TEXT_NEED;

        m_p_btnBack.isEnabled = false;
    }

    public void PersonalBtnCancle()
    {
        m_p_btnCancel.gameObject.SetActive(false);
        m_p_btnCancel.isEnabled = false;

        m_p_btnStart.isEnabled = true;
        m_p_btnStart.gameObject.SetActive(true);

        m_p_tips.text = string.Empty;
        m_p_tips.gameObject.SetActive(false);

        m_p_btnBack.isEnabled = true;
    }

    public void PersonalBtnBack()
    {
        
    }

    public void ProcessPersonalStart()
    {
        int nNeed = 0;
	
        if (nNeed == 0)
        {   
            m_p_tips.text = TEXT_NEED;
            m_p_btnCancel.isEnabled = false;

            m_p_btnBack.isEnabled = false;
        }
        else
        {
            m_p_btnCancel.gameObject.SetActive(false);
            m_p_btnStart.gameObject.SetActive(true);
            m_p_btnStart.isEnabled = true;
        }

    }

    public void ProcessPersonalFight()
    {
        m_p_tips.text = TEXT_NEED;
        m_p_btnCancel.isEnabled = false;

        m_p_btnBack.isEnabled = false;
    }

    /// <summary>
    /// Copies keys 2 to 8 into the score data without touching the labels; key 3 is the sort rank
    /// and key 4 the in-profession rank. A missing key throws KeyNotFoundException and a value not
    /// boxed as int throws InvalidCastException. Either failure leaves the fields assigned before
    /// it already overwritten.
    /// </summary>
    public void S2C_PersonalInfo(Dictionary<byte, object> netData)
    {
		m_PersonalScore.m_Score = (int)netData[2]; ;
		m_PersonalScore.m_InProfession = (int)netData[4];
		m_PersonalScore.m_Sort = (int)netData[3];
		m_PersonalScore.m_History = (int)netData[5];
		m_PersonalScore.m_WeekWin = (int)netData[6];
		m_PersonalScore.m_WeekFail = (int)netData[7];
		m_PersonalScore.m_WinLast = (int)netData[8];	
    }

    public void S2C_PersonalFight(Dictionary<byte, object> netData)
    {

    }

}
