/*
 * Runs a skill-learning panel that loads the hero's skill show list, refreshes every registered
 * UISkillLearnSlot and opens the tooltip of slot 0. GetSkillInfoByIndex maps a slot index into
 * that list, nine entries per page, using m_curPageIndex. Learning goes through TryLearnSkill,
 * then a yes/no message box, then a gold check before Game.Instance.RequestSkill. The LEARN_SKILL
 * and SKILL_LIST_OK events redraw the panel if it is open. Gold labels follow hero attribute
 * changes, and hiding the panel calls CheckSaveShortcutToServer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Cloud;
using Cloud.Message;

public class GameUISkill : MonoBehaviour
{
    public static GameUISkill Instance
    {
        get { return mInstance; }
    }
    #region variables
    private static GameUISkill mInstance;
    public GameObject m_SlotSets;
    public GameObject m_rootUI;
    
    public UILabel m_lblGold;
    public UILabel m_lblGoldVip;

    // right skill description
    public UILabel m_lblSkillName;
    public UILabel m_lblSkillContent;
    public UISprite m_skillIcon;
    public SkillButton m_learnButton;

    // internal variables
        private int kPAGESIZE = 9;
        private int m_curPageIndex;
        private List<SkillSlotInfo> m_showlist; 
        /// <summary>
        /// Holds the skill from TryLearnSkill until the confirmation box answers, and is cleared
        /// after any answer.
        /// </summary>
        private SkillSlotInfo m_tryToLearnSkill;
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        mInstance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Both subscriptions are removed again in OnDestroy.
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;

        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        SetShow(false);
    }


    void OnDestroy()
    {
        mInstance = null;

        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }
    #endregion
    #region event handle
    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.LEARN_SKILL:
                // With any other UID the panel stays as it is.
                if (args.UID == 1) // success
                {
                    if (m_rootUI.activeSelf)
                    {
                        Refresh();
                    }
                }
                else
                {
                }
                break;
            case MPETypes.SKILL_LIST_OK:
                if (m_rootUI.activeSelf)
                {
                    Refresh();
                }
                break;
        }
    }
    /// <summary>
    /// A comparison for List.Sort that orders slots by their GameObject names.
    /// </summary>
    static public int SortByName(UISkillLearnSlot a, UISkillLearnSlot b)
    {
        return string.Compare(a.transform.name, b.transform.name);
    }
    #endregion
    #region display
    public void Refresh()
    {
        m_showlist = Hero.MyHero.GetSkillShowList();
        // Keys 0..Count-1 are walked and checked with ContainsKey, so a missing key is skipped
        // rather than throwing.
        for (int i = 0, nCount = UISkillLearnSlot.m_slotSets.Count; i<nCount; i++)
        {
            if (UISkillLearnSlot.m_slotSets.ContainsKey(i))
            {
                UISkillLearnSlot.m_slotSets[i].Refresh();
            }  
        }
        // After each refresh the tooltip of slot 0 is opened, but only when that slot exists and
        // is not null.
        if(UISkillLearnSlot.m_slotSets.ContainsKey(0) && UISkillLearnSlot.m_slotSets[0] != null)
            UISkillLearnSlot.m_slotSets[0].OnTooltip(true);
    }
    
    #region UI get item methods
    public SkillSlotInfo GetSkillInfoByIndex(int nIndex)
    {
        // Page 2, slot 4 gives 2*9+4 = 22. An index at or past the list count returns null.
        int nTempIndex = m_curPageIndex * kPAGESIZE + nIndex;
        if (nTempIndex < m_showlist.Count)
            return m_showlist[nTempIndex];
        return null;
    }
    #endregion

    #region OnClickEvent
    public void NextPage()
    {
        // The last page is (Count-1)/9, and an empty list gives page 0. With 20 skills the pages
        // run 0..2.
        m_curPageIndex = Mathf.Min(m_curPageIndex + 1, Mathf.Max(m_showlist.Count -1, 0)/kPAGESIZE);
        Refresh();
    }
    public void PrevPage()
    {
        m_curPageIndex = Mathf.Max(m_curPageIndex - 1, 0);
        Refresh();
    }
    public void TryBuy()
    {
        if (UISkillLearnSlot.SelectedItem != null)
        {
            TryLearnSkill(UISkillLearnSlot.SelectedItem);
        }
        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.OnSkillPageLearnSkill();
        }
    }
    #endregion
    public void TryLearnSkill(SkillSlotInfo info)
    {
        bool bIsAbleToLearn = Hero.IsAbleToLearnTalent(info.talentItem.TalentID, Hero.MyHero.LearntTalentList);
        if (bIsAbleToLearn)
        {
            // Special-category talents only get a message here, and nothing is stored for
            // confirmation.
            if (info.talentItem.TalentType == Cloud.ETalentCategory.ETC_Talent_Item_Special)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SKILL_LEARNBYBOOK"), null);
            }
                
            else
            {
                
            // Kept so the message box callback knows which skill the player confirmed.
            m_tryToLearnSkill = info;
            string message = GameConfig.GetString("SKILL_NEWLEARN1");
            message += "\n" + info.titleName;
            GameUIMessageBox.DoMessageBox(message, HandleGameUIMessageBoxInstanceonMsgBoxEvent, false);
            }

        }
        else
        {
            m_tryToLearnSkill = null;
            if (!bIsAbleToLearn)
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("SKILL_NEWLEARN2"), null, false);
            } 
        } 
    }

    private bool HandleGameUIMessageBoxInstanceonMsgBoxEvent(bool bYes)
    {
        if (m_tryToLearnSkill != null && bYes)
        {
            // Gold is checked only after the player says yes. With a cost of 500 and 320 gold, the
            // shortage box gets 180.
            if (Hero.MyHero.Gold < m_tryToLearnSkill.goldCost)
            {
                GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_tryToLearnSkill.goldCost - Hero.MyHero.Gold);
            }
            else
                Game.Instance.RequestSkill(SKILL_OP_CODE.LEARN, m_tryToLearnSkill.talentItem.TalentID);
        }

        m_tryToLearnSkill = null;
        return true;
    }

    public void SetSkillInfo(SkillSlotInfo skillInfo)
    {
        m_lblSkillName.text = skillInfo.titleName;
        // The TIPSKILLDESC format string receives the talent's six description fields as arguments
        // 0 to 5.
        m_lblSkillContent.text = string.Format(GameConfig.GetString("TIPSKILLDESC"),skillInfo.talentItem.Desc1,skillInfo.talentItem.Desc2,skillInfo.talentItem.Desc3,skillInfo.talentItem.Desc4,skillInfo.talentItem.Desc5,skillInfo.talentItem.Desc6);

        m_skillIcon.atlas = skillInfo.iconAtlas;
        m_skillIcon.spriteName = skillInfo.iconName;

        // The learn button is hidden for an already learnt talent. It is disabled when gold is
        // short or the talent cannot be learnt yet.
        m_learnButton.gameObject.SetActive(!Hero.IsTalentLearnt(skillInfo.talentItem.TalentID, Hero.MyHero.LearntTalentList)); // hide if learned

        m_learnButton.SetDisable(
            Hero.MyHero.Gold < skillInfo.goldCost||!Hero.IsAbleToLearnTalent(skillInfo.talentItem.TalentID, Hero.MyHero.LearntTalentList));
    }

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
        {
            m_lblGold.text = Hero.MyHero.Gold.ToString();
            m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
        }
    }
    
    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
                        if (bShow)
                        {
                            // The button stays hidden until SetSkillInfo decides its state for a
                            // chosen skill.
                            m_learnButton.gameObject.SetActive(false);

                //init
                Hero.MyHero.RefreshSkillList();

                Refresh();
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
            }
            else
            {
                // Runs each time the panel closes.
                Hero.MyHero.CheckSaveShortcutToServer();
            }
        }
    }
    #endregion
}
