/*
 * Grades a finished story stage against the targets in its StoryModeBase config. Refresh runs each
 * time the panel becomes visible. It turns damage, damage taken, time and max combo into 0–100
 * scores, maps each to a letter from D to SSS, and averages the four for the overall grade, which
 * SetScore draws with up to three sprites. ConfrimScore hides the panel and requests a ticket
 * price for that grade.
 */
using StoryConfigManager;
using System;
using UnityEngine;


public class GameUIScore : MonoBehaviour
{
    public GameObject m_uiRoot;

    public UILabel txtDamage;
    public UILabel lblDamageScore;
    public UILabel txtInflicted;
    public UILabel lblInflictedScore;
    public UILabel txtTime;
    public UILabel lblTimeScore;
    public UILabel txtCombo;
    public UILabel lblComboScore;
    public UILabel txtResultRate;  //result rate if sss~d show different
    
    static GameUIScore mInstance = null;

    /// <summary>
    /// These scores outlive Refresh, so GetScoreString and ConfrimScore use the last average;
    /// before any Refresh m_resultScore is 0, which reads as "D".
    /// </summary>
    float m_damageScore = 0;
    float m_inflictedScore = 0;
    float m_timeScore = 0;
    float m_comboScore = 0;

    float m_resultScore = 0.0f;

    public UISprite score1;
    public UISprite score2;
    public UISprite score3;
    readonly string[] rateName = new string[] { "D", "C", "B", "A", "S", "SS", "SSS" };


    public static GameUIScore Instance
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
        txtDamage.text = GameConfig.GetString("TOTALDAMAGE");
        txtInflicted.text = GameConfig.GetString("TOTALINFLICTED");
        txtTime.text = GameConfig.GetString("TOTALTIME");
        txtCombo.text = GameConfig.GetString("TOTALCOMBO");
        txtResultRate.text = GameConfig.GetString("RESULTRATE");

        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (m_uiRoot.activeSelf != bValue)
        {
            m_uiRoot.SetActive(bValue);

            if (bValue)
            {
                this.Refresh();
            }
        }
    }

    private void Refresh()
    {
        int nStoryID = Hero.MyHero.CurStoryID;


        StoryModeBase storyModeBase = GameConfig.Instance.StorymodeDB.FindConfigByID(nStoryID);

        //damage
        if (Hero.MyHero.ResultTotalAmountOfDamage >= storyModeBase.damage)
        {
            m_damageScore = 100;
        }
        else
        {
            // Proportional below the target, e.g. 600 damage against a target of 800 gives 75,
            // which is "S".
            m_damageScore = 100f * Hero.MyHero.ResultTotalAmountOfDamage / storyModeBase.damage;
        }
        lblDamageScore.text = rateName[GetRateByScore(m_damageScore)];

        //inflicted
        if (Hero.MyHero.ResultTotalAmountOfInflicted <= storyModeBase.inflicted)
        {
            m_inflictedScore = 100;
        }
        else if (Hero.MyHero.ResultTotalAmountOfInflicted <= storyModeBase.inflicted*5)
        {
            // Falls linearly from 100 at the target to 0 at five times it, e.g. target 100 and 300
            // taken gives 100 × (1 − 200/400) = 50, which is "B".
            m_inflictedScore = 100 * (1 - ((float)Hero.MyHero.ResultTotalAmountOfInflicted - (float)storyModeBase.inflicted) / (4.0f * storyModeBase.inflicted));
        }
        else
        {
            m_inflictedScore = 0;
        }
        lblInflictedScore.text = rateName[GetRateByScore(m_inflictedScore)];

        //time
        if (Hero.MyHero.ResultTimePassed <= storyModeBase.time)
        {
            m_timeScore = 100;
        }
        else if (Hero.MyHero.ResultTimePassed < storyModeBase.time * 5)
        {
            m_timeScore = 100 * (1 - (Hero.MyHero.ResultTimePassed - storyModeBase.time) / (4.0f * storyModeBase.time));
        }
        else
        {
            m_timeScore = 0;
        }
        lblTimeScore.text = rateName[GetRateByScore(m_timeScore)];


        //combo
        if (Hero.MyHero.ResultMaxCombo >= storyModeBase.combo)
        {
            m_comboScore = 100;
        }
        else
        {
            // e.g. max combo 30 against a target of 40 gives 75, which is "S".
            m_comboScore = 100 * Hero.MyHero.ResultMaxCombo / storyModeBase.combo;
        }
        lblComboScore.text = rateName[GetRateByScore(m_comboScore)];

        // Plain mean of the four capped scores, e.g. 75, 100, 50 and 75 average to 75, which is
        // "S".
        m_resultScore = (m_damageScore + m_inflictedScore + m_timeScore + m_comboScore) / 4;
        SetScore(rateName[(GetRateByScore(m_resultScore))]);
    }

    public String GetScoreString()
    {
        return rateName[(GetRateByScore(m_resultScore))];
    }

    public void ConfrimScore()
	{
        m_uiRoot.SetActive(false);
        // Rate index plus one, so D sends 1 and SSS sends 7.
        int rate = GetRateByScore(m_resultScore) + 1;
        Game.Instance.RequestGetTicketPrice(rate, 0);
        GameUITicket.Instance.OOTest();
	}
    
    public void ConfrimTicket()
    {
        Game.Instance.ConfirmRoomReturn(false);
    }

    static int GetRateByScore(float nScore)
    {
        // Bands: below 30 D, 30–49 C, 50–59 B, 60–69 A, 70–79 S, 80–89 SS, 90 and up SSS; the
        // returned index points into rateName.
        if (nScore < 30)
            return 0;
        else if (nScore < 50)
            return 1;
        else if (nScore < 60)
            return 2;
        else if (nScore < 70)
            return 3;
        else if (nScore < 80)
            return 4;
        else if (nScore < 90)
            return 5;
        else return 6;

    }

    //设置评分值
    void SetScore(string mValue)
    {
        // All three are hidden first so sprites from an earlier grade do not remain. SSS uses all
        // three, SS uses the first two, and S through D use only the middle one with the lowercase
        // letter sprite.
        score1.enabled = false;
        score2.enabled = false;
        score3.enabled = false;

        if (mValue.Equals("SSS"))
        {
            score1.enabled = true;
            score1.spriteName = "s";
            score2.enabled = true;
            score2.spriteName = "s";
            score3.enabled = true;
            score3.spriteName = "s";
        }
        else if (mValue.Equals("SS"))
        {
            score1.enabled = true;
            score1.spriteName = "s";
            score2.enabled = true;
            score2.spriteName = "s";
        }
        else if (mValue.Equals("S"))
        {
            score2.enabled = true;
            score2.spriteName = "s";
        }
        else if (mValue.Equals("A"))
        {
            score2.enabled = true;
            score2.spriteName = "a";
        }
        else if (mValue.Equals("B"))
        {
            score2.enabled = true;
            score2.spriteName = "b";
        }
        else if (mValue.Equals("C"))
        {
            score2.enabled = true;
            score2.spriteName = "c";
        }
        else if (mValue.Equals("D"))
        {
            score2.enabled = true;
            score2.spriteName = "d";
        }

        // Resizes each sprite to its current image's native pixel size.
        score1.MakePixelPerfect();
        score2.MakePixelPerfect();
        score3.MakePixelPerfect();
    }
}
