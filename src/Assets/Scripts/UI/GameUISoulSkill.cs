/*
 * Drives the soul-skill panel. It splits the hero's soul skill list into pages of six for the slot
 * widgets, shows the selected skill's soul progress, and sends add-soul or learn requests to the
 * game. Holding the start button runs a repeating preview that grows a pending soul amount on each
 * tick. Releasing the button, or reaching a limit, sends that amount in one request. Server events
 * and hero soul-point changes feed back into Refresh and SetSkillInfo, and m_selectedInfo is the
 * state that the buttons, the tick and the event handler all read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUISoulSkill : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the panel wakes and after
    /// it is destroyed.
    /// </summary>
    private static GameUISoulSkill mInstance = null;
    public GameObject m_rootUI = null;
    public GameObject m_learnSoulEffect;

    /// <summary>
    /// Replaced as a whole by each Refresh; page lookups index into it.
    /// </summary>
    List<SkillSlotInfo> m_showList = new List<SkillSlotInfo>();

    public UILabel m_txtCurRoleSoul = null;
	public SoulLiquid m_Yeti = null;

    int m_curPageIndex = 0;
    /// <summary>
    /// Skills per page; GetSkillInfoByIndex multiplies by it and NextPage divides by it.
    /// </summary>
    int kPAGESIZE = 6;
    /// <summary>
    /// Tick counter for UpdateSkillEffect; ButtonStart resets it to 1, so the first tick uses the
    /// log of 2.
    /// </summary>
    int nEffectOffset = 1;

    public GameObject m_rightDescription;
    public GameObject m_rightSkillLevelUp;

    public UISprite m_imgSkilIcon;
    public UILabel m_txtSkillName;
    public UILabel m_txtSkillLevel;
    public UILabel m_txtSkillCurEffect;
    public UILabel m_txtSkillNextEffect;
    public UILabel m_txtCurSkillSoul;
    public UILabel m_txtBtnLabel;
    public UISlider m_sliderCurSkillSoul;

    private SkillSlotInfo m_selectedInfo = null;

    /// <summary>
    /// True while the repeating UpdateSkillEffect preview runs. ButtonStop uses it to choose
    /// between sending the pending amount and treating the press as a learn tap.
    /// </summary>
    bool m_startSkillLearn = false;
    /// <summary>
    /// Soul points pending from the current preview and not yet sent. UpdateSkillEffect keeps it
    /// within the skill's remaining room and the hero's soul points.
    /// </summary>
    int nAddValueTotal = 0;

    public static GameUISoulSkill Instance
    {
        get {
            return GameUISoulSkill.mInstance;
        }
    }

    void Awake() {
        GameUISoulSkill.mInstance = this;
    }

    void Start() {
        Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
        MultiplayManager.Instance.onMPEvent += this.OnMPEventHandler;
        m_learnSoulEffect.SetActive(false);
    }

    void OnDestroy()
    {
        GameUISoulSkill.mInstance = null;
        // A new delegate with the same target and method compares equal, so this -= form detaches
        // the handler added in Start.
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
        MultiplayManager.Instance.onMPEvent -= this.OnMPEventHandler;
    }

	
	/// <summary>
	/// Acts only when the visible state actually changes. Opening resets to the first page, clears
	/// slot selection, snaps the soul gauge and shows the description pane instead of the level-up
	/// pane.
	/// </summary>
	public void SetShow(bool bShow)
	{
		if(m_rootUI.activeSelf!=bShow)
		{
			m_rootUI.SetActive(bShow);
            if (bShow)
			{
                m_curPageIndex = 0;
                SoulSkillSlot.CleanSelectedStatus();
                RefreshRoleSoulValue(true);
                this.Refresh();
                m_rightDescription.SetActive(true);
                m_rightSkillLevelUp.SetActive(false);
            }
            else { 

            }
        }
	}

    /// <summary>
    /// Only soul-point changes are handled, and they go through the gauge's SetDestRate path rather
    /// than the snap used on opening.
    /// </summary>
    private void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.SOULPOINT:
                RefreshRoleSoulValue(false);
                break;
        }
    }

    void OnMPEventHandler(MPEventArgs args)
	{
		switch(args.Type)
		{
            // Add-soul confirmed: redraw the selected skill so the slider shows the stored value.
            case MPETypes.ROLE_SKILL_ADDSOUL:
                if (!this.m_rootUI.activeSelf)
                    return;

                SetSkillInfo(m_selectedInfo);

                break;
            // Learn confirmed: reload the list. If the learned id is the selected skill's next
            // level, find that new entry in the fresh list, select it and show the success
            // message.
            case MPETypes.ROLE_SOUL_SKILL_LEARN:
                if (!this.m_rootUI.activeSelf)
                    return;

                this.Refresh();
                if (m_selectedInfo.talentItem.SoulNextLevelID == args.UID)
                {
                    foreach (SkillSlotInfo info in m_showList)
                    {
                        if (info.talentItem.TalentID == m_selectedInfo.talentItem.SoulNextLevelID)
                        {
                            SetSkillInfo(info);
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SOUL_SKILL_LEVELUPOK"), null);
                            break;
                        }
                    }
                }

                break;
		}
	}


    /// <summary>
    /// When IsOnEnable is true the gauge uses SetRateImmediately, as on opening; when false it uses
    /// SetDestRate, as on soul-point events. Example: 250 of 1000 soul gives a rate of 0.25.
    /// </summary>
    public void RefreshRoleSoulValue(bool IsOnEnable)
    {
        m_txtCurRoleSoul.text = Hero.MyHero.SoulPoint.ToString() + "/" + Hero.MyHero.SoulMaxPoint;
        if (m_Yeti != null)
        {
            if (IsOnEnable)
            {
                m_Yeti.SetRateImmediately((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            }
            else
            {
                m_Yeti.SetDestRate((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            } 
        }
    }

    /// <summary>
    /// The loop assumes slot keys run from 0 to Count-1; the ContainsKey check skips any index that
    /// is not present.
    /// </summary>
    public void Refresh()
    {
        m_showList = Hero.MyHero.GetSoulSkillList();
        int nCount = SoulSkillSlot.m_slotSets.Count;
        for (int nIndex = 0; nIndex < nCount; ++nIndex)
        {
            if (SoulSkillSlot.m_slotSets.ContainsKey(nIndex))
                SoulSkillSlot.m_slotSets[nIndex].Refresh();
        }
    }

    /// <summary>
    /// Maps a slot on the current page to a list position: page 1, slot 2 gives 1*6+2 = 8.
    /// Positions past the end of the list return null.
    /// </summary>
    public SkillSlotInfo GetSkillInfoByIndex(int nIndex)
    {
        int id = m_curPageIndex * kPAGESIZE + nIndex;
        if (id < m_showList.Count)
            return m_showList[id];
        else
            return null;
    }

    public void NextPage()
    {
        // The last page is max(count-1,0)/6 in integer division. 13 skills give 12/6 = 2 (pages 0
        // to 2), 12 skills give 11/6 = 1, and an empty list gives 0.
        m_curPageIndex = Mathf.Min(m_curPageIndex + 1, Mathf.Max(m_showList.Count - 1, 0) / kPAGESIZE);
        this.Refresh();
    }

    public void PrevPage()
    {
        m_curPageIndex = Mathf.Max(m_curPageIndex - 1, 0);
        this.Refresh();
    }

    /// <summary>
    /// Null shows the description pane and clears the selection; any other value fills the level-up
    /// pane.
    /// </summary>
    public void SetSkillInfo(SkillSlotInfo info)
    {
        m_selectedInfo = info;
        if (info == null)
        {
            m_rightDescription.SetActive(true);
            m_rightSkillLevelUp.SetActive(false);
            return;
        }
        else
        {
            m_rightDescription.SetActive(false);
            m_rightSkillLevelUp.SetActive(true);
        }
        m_txtSkillName.text = info.titleName;
        m_txtSkillLevel.text = info.talentItem.Level.ToString() + "/" + info.GetSoulSkillMax().ToString();
        m_txtSkillCurEffect.text = info.talentItem.SoulDesc;
        m_txtSkillNextEffect.text = info.GetNextSoulSkillDesc();
        m_imgSkilIcon.atlas = info.iconAtlas;
        m_imgSkilIcon.spriteName = info.iconName;
        
        // An empty next-level description is replaced by the configured none text.
        if (m_txtSkillNextEffect.text == string.Empty)
        {
            m_txtSkillNextEffect.text = GameConfig.GetString("STRING_NONE");
        }
        // With no next level id there is nothing to fill, so the slider is drawn full, the soul
        // text is blank and the button reads the none text.
        if (info.talentItem.SoulNextLevelID == 0)
        {
            m_txtCurSkillSoul.text = string.Empty;
            m_sliderCurSkillSoul.sliderValue = 1f;
            m_txtBtnLabel.text = GameConfig.GetString("STRING_NONE");
            return;
        }
        m_txtCurSkillSoul.text = Hero.MyHero.GetSkillSoulByID(info.talentItem.TalentID) + "/" + info.talentItem.SoulMax;
        // Example: 300 of 600 soul gives 0.5. Only an exactly full value of 1.0 switches the label
        // to the second level-up text.
        m_sliderCurSkillSoul.sliderValue = (float)Hero.MyHero.GetSkillSoulByID(info.talentItem.TalentID) / (float)info.talentItem.SoulMax;
        if (m_sliderCurSkillSoul.sliderValue == 1f)
        {
            m_txtBtnLabel.text = GameConfig.GetString("SOUL_SKILL_LEVELUP2");
        }
        else {
            m_txtBtnLabel.text = GameConfig.GetString("SOUL_SKILL_LEVELUP1");
        }
    }



    /// <summary>
    /// Tap handler. When the skill soul is full it requests learning, and needs at least one book
    /// item if SoulBookID is non-zero. Otherwise it adds a fixed 100 soul when the hero has at
    /// least 100.
    /// </summary>
    public void ButtonStartSkill()
    {
        if (m_selectedInfo == null)
            return;
        if (m_selectedInfo.talentItem.SoulNextLevelID != 0)
        {
            if (m_selectedInfo.talentItem.SoulMax == Hero.MyHero.GetSkillSoulByID(m_selectedInfo.talentItem.TalentID))
            {
                if (m_selectedInfo.talentItem.SoulBookID != 0)
                {
                    if (Hero.MyHero.GetItemCountByBaseItemUID(m_selectedInfo.talentItem.SoulBookID) > 0)
                    { 
					    Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_selectedInfo.talentItem.TalentID);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SOUL_LEARN_NOBOOK"), null);
                        return;
                    }
                }
                else {
                    Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_selectedInfo.talentItem.TalentID);
                }
            }
            else if (Hero.MyHero.SoulPoint >= 100)
            {
                Game.Instance.RequestSkillAddSoul(m_selectedInfo.talentItem.TalentID, 100);
            }
        }

    }

    /// <summary>
    /// Ends the preview started by ButtonStart. If a preview was running, the pending total is sent
    /// only when it is positive and still covered by the hero's soul points. If no preview was
    /// running, the press acts like the learn branch of ButtonStartSkill.
    /// </summary>
    public void ButtonStop()
    {
        m_learnSoulEffect.SetActive(false);
        CancelInvoke("UpdateSkillEffect");
        if (m_startSkillLearn)
        {
            m_startSkillLearn = false;
            if (Hero.MyHero.SoulPoint >= nAddValueTotal && nAddValueTotal > 0)
            {
                Game.Instance.RequestSkillAddSoul(m_selectedInfo.talentItem.TalentID, nAddValueTotal);
            }
        }
        else {
            if (m_selectedInfo.talentItem.SoulMax == Hero.MyHero.GetSkillSoulByID(m_selectedInfo.talentItem.TalentID))
            {
                if (m_selectedInfo.talentItem.SoulBookID != 0)
                {
                    if (Hero.MyHero.GetItemCountByBaseItemUID(m_selectedInfo.talentItem.SoulBookID) > 0)
                    { 
					    Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_selectedInfo.talentItem.TalentID);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SOUL_LEARN_NOBOOK"), null);
                        return;
                    }
                }
                else {
                    Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_selectedInfo.talentItem.TalentID);
                }
            }
        }
    }

    /// <summary>
    /// Any earlier repeating tick is cancelled first. A preview starts only when the skill has a
    /// next level and is not yet full, the hero has some soul, and no preview is running. Ticks
    /// begin after 1.2 s and repeat every 0.1 s.
    /// </summary>
    public void ButtonStart()
    {
        CancelInvoke("UpdateSkillEffect");
        if (m_selectedInfo == null)
            return;
        if (m_selectedInfo.talentItem.SoulNextLevelID != 0 && Hero.MyHero.SoulPoint > 0)
        {
            if (m_selectedInfo.talentItem.SoulMax != Hero.MyHero.GetSkillSoulByID(m_selectedInfo.talentItem.TalentID))
            {
                if (!m_startSkillLearn)
                {
                    m_startSkillLearn = true;
                    nEffectOffset = 1;
                    nAddValueTotal = 0;
                    InvokeRepeating("UpdateSkillEffect", 1.2f, 0.1f);
                    m_learnSoulEffect.SetActive(true);
                    // Clear, then Stop, then Play restarts the particles from empty instead of
                    // continuing an earlier burst.
                    if (m_learnSoulEffect.particleSystem != null)
                    {
                        m_learnSoulEffect.particleSystem.Clear(true);
                        m_learnSoulEffect.particleSystem.Stop(true);
                        m_learnSoulEffect.particleSystem.Play(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each tick adds (int)(ln(nEffectOffset)*100) to the pending total, so steps grow slowly: 69,
    /// 109 and 138 give running totals of 69, 178 and 316. The total is then capped by the skill's
    /// remaining room and by the hero's soul. The labels, slider and gauge show the projected
    /// values, and nothing is sent here.
    /// </summary>
    public void UpdateSkillEffect()
    {
        ++nEffectOffset;
        int curskillvalue = Hero.MyHero.GetSkillSoulByID(m_selectedInfo.talentItem.TalentID);
        nAddValueTotal += (int)(Mathf.Log(nEffectOffset) * 100f);
        if (curskillvalue + nAddValueTotal > m_selectedInfo.talentItem.SoulMax)
            nAddValueTotal = m_selectedInfo.talentItem.SoulMax - curskillvalue;
        if (nAddValueTotal > Hero.MyHero.SoulPoint)
            nAddValueTotal = Hero.MyHero.SoulPoint;
        int curtotalskill = curskillvalue + nAddValueTotal;
        int curtotalsoul = Hero.MyHero.SoulPoint - nAddValueTotal;
         
        m_txtCurSkillSoul.text = curtotalskill.ToString() + "/" + m_selectedInfo.talentItem.SoulMax.ToString();
        m_sliderCurSkillSoul.sliderValue = (float)curtotalskill / m_selectedInfo.talentItem.SoulMax;
        if (m_Yeti != null)
        {
            m_Yeti.SetRateImmediately((float)curtotalsoul / Hero.MyHero.SoulMaxPoint);
        }
        m_txtCurRoleSoul.text = curtotalsoul.ToString() + "/" + Hero.MyHero.SoulMaxPoint;
        // Once the projected soul reaches zero or the skill fills, the preview stops itself and
        // ButtonStop sends the total.
        if (curtotalsoul == 0 || curtotalskill == m_selectedInfo.talentItem.SoulMax)
        {
            ButtonStop();
        }
    }

}
