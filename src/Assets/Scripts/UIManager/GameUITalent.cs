/*
 * Drives a talent-learning panel where the player spends points on a local copy of the hero's
 * learnt talents before anything is sent. Reset copies the hero's learnt list and remaining points
 * into m_simulate and m_remainPoint. AddCurSelect appends each pick to both m_simulate and
 * m_newAdded and spends a point. Finish sends only m_newAdded to Game.Instance.RequestLearnTalent.
 * The public query methods all judge against m_simulate, so pending picks already count as
 * prerequisites. Learn events from the multiplayer stream and the forget-talent confirmation both
 * end in Reset, which discards any unsent picks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUITalent : MonoBehaviour {
    public GameObject m_rootUI;
    public GameObject[] m_SlotSets;
    public TalentButton m_addButton;
    public UILabel m_lblRemainPoint;
    public UILabel m_lblTitleName;
    public UILabel m_lblContent;
    public UISprite m_talentIcon;
    public UILabel m_lblGold;
    public UILabel m_lblGoldVip;

	private static GameUITalent mInstance;
    private GameObject m_curSlotSets;
    private List<UITalentSlot> m_talentSlots = new List<UITalentSlot>();

    /// <summary>
    /// Working copy of the learnt talents, rebuilt by Reset; it may also hold talents picked
    /// locally that have not yet been sent through Finish.
    /// </summary>
    public List<TalentBase> m_simulate;
    public int m_remainPoint;

    /// <summary>
    /// Talents picked since the last Reset, in pick order; this is exactly what Finish sends.
    /// </summary>
    private List<TalentBase> m_newAdded = new List<TalentBase>();
    private List<TalentBase> m_tmpSameSlot = new List<TalentBase>();

    public UITalentSlot m_curShowTalent;

    TalentBase m_tmpItem;
    int m_costprice;


    public static GameUITalent Instance {
        get { return mInstance; }
    }

	void Awake()
	{
		mInstance = this; 
	}
    // Use this for initialization
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so the gold labels track the hero for the
        // component's whole life, even while the panel is hidden.
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        // This only deactivates the root if it is currently active, so the panel starts hidden.
        SetShow(false);
    }
    void OnDestroy()
    {
        mInstance = null;

        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
       
    }

    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);

            if (bShow)
            {
                // Points are refreshed on the hero before Reset copies them. The slot list must
                // hold at least one entry, or indexing slot 0 throws.
                Hero.MyHero.RefreshRemainTalentPoint();
                Reset();
                ResetSlots();
                m_talentSlots[0].OnClick();
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
            }
        }
    }

    public void ResetSlots()
    {
        // RoleType is used one-based: role value 1 maps to m_SlotSets[0] and 2 maps to
        // m_SlotSets[1]. The slot list is only rebuilt when the role's set differs from the cached
        // one.
        if (m_curSlotSets != m_SlotSets[(int)Hero.MyHero.RoleType - 1])
        {
            m_curSlotSets = m_SlotSets[((int)Hero.MyHero.RoleType - 1)];
            m_talentSlots.Clear();
            int count = m_curSlotSets.transform.childCount;
            for (int i = 0; i < count; ++i)
            {
                // Children without a UITalentSlot component are skipped, so slot order follows the
                // child order of the set.
                UITalentSlot slot = m_curSlotSets.transform.GetChild(i).GetComponent(typeof(UITalentSlot)) as UITalentSlot;
                if (slot != null)
                {
                    m_talentSlots.Add(slot);
                }
            }
        }
        // Activates the chosen set and hides all the others.
        for (int i = 0; i < m_SlotSets.Length; ++i)
        {
            if (m_SlotSets[i] == m_curSlotSets)
                m_curSlotSets.SetActive(true);
            else
                m_SlotSets[i].SetActive(false);
        }
        Reset();
    }

    public void Reset()
    {
        // Building a new list keeps local picks off the hero's own learnt list.
        m_simulate = new List<TalentBase>(Hero.MyHero.LearntTalentList);
        m_remainPoint = Hero.MyHero.RemainTalentPoint;
        m_newAdded.Clear();

        foreach (var slot in m_talentSlots)
        {
            slot.Refresh();
        }
        m_lblRemainPoint.text = string.Format(GameConfig.GetString("UITALENT_REMAINPOTINT"), m_remainPoint);
    }

    public bool Finish()
    {
        // Keys are 0..n-1 in pick order; for example, two picks give {0: first ID, 1: second ID}.
        Hashtable data = new Hashtable();
        for (int i = 0; i < m_newAdded.Count; ++i)
        {
            data.Add(i, m_newAdded[i].TalentID);
        }
        Game.Instance.RequestLearnTalent(data);
        // Returns true regardless. Local state is left as it is here; the LEARN_TALENT or
        // TALENT_LISK_OK handler rebuilds it while the panel is open.
        return true;
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.LEARN_TALENT:
                // For LEARN_TALENT only a UID of 0 triggers a reload, while TALENT_LISK_OK reloads
                // unconditionally. Both are ignored while the panel is hidden, because SetShow
                // reloads on opening.
                if (args.UID == 0)
                {
                    if (m_rootUI.activeSelf)
                    {
                        Reset();
                    }
                }
                break;
            case MPETypes.TALENT_LISK_OK:
                if (m_rootUI.activeSelf)
                {
                    Reset();
                }
                break;

        }
    }

    public void SelectSlot(UITalentSlot curSlot)
    {
        m_curShowTalent = curSlot;
        foreach (var slot in m_talentSlots)
        {
            slot.SetSelectedState(curSlot == slot);
        }
        // The add button is hidden when the slot has no next level, and shown but disabled when
        // the next level is not learnable.
        m_addButton.gameObject.SetActive(m_curShowTalent.m_nextTalent != null);
        m_addButton.SetDisable(!IsAbleToLearn(m_curShowTalent.m_nextTalent));
    }

    public bool AddCurSelect()
    {
        if (m_curShowTalent.m_nextTalent == null)
        {
            Debug.Log("no next talent");
            return false;
        }

        if (!IsAbleToLearn(m_curShowTalent.m_nextTalent))
            return false;

        // Order matters here. m_simulate must contain the pick before the slots refresh, so that
        // each slot sees the new level and anything it unlocks. The current slot is then clicked
        // again so it is handled with the new state.
        m_simulate.Add(m_curShowTalent.m_nextTalent);
        m_newAdded.Add(m_curShowTalent.m_nextTalent);
        m_remainPoint--;
        m_lblRemainPoint.text = string.Format(GameConfig.GetString("UITALENT_REMAINPOTINT"), m_remainPoint);

        foreach (var slot in m_talentSlots)
        {
            slot.RefreshWhenAddedNew();
        }
        m_curShowTalent.OnClick();

        return true;
    }

    public TalentBase GetTalentByShowIndex(int showIndex, out TalentBase nextTalent, out TalentBase maxTalent)
    {
        // Collects every talent in the database whose TalentSlot equals showIndex into a scratch
        // list that is cleared on each call.
        m_tmpSameSlot.Clear();

        foreach (var talent in GameConfig.Instance.TalentDB.AllTalents)
        {
            if (talent.TalentSlot == showIndex)
                m_tmpSameSlot.Add(talent);
        }

        TalentBase curTalent = null;
        nextTalent = null;
        maxTalent = null;
        // curTalent becomes the highest-level talent of this slot that is present in m_simulate;
        // the break only leaves the inner loop once a match is taken.
        foreach (var talent in m_tmpSameSlot)
        {
            foreach (var simulateTalent in m_simulate)
            {
                if (talent.TalentID == simulateTalent.TalentID)
                {
                    if (curTalent == null || talent.Level > curTalent.Level)
                    {
                        curTalent = talent;
                        break;
                    }
                }
            }
        }

        // With nothing learnt, nextTalent is the lowest level in the slot. Otherwise it is the
        // talent at curTalent.Level + 1, and it stays null when curTalent is the top level.
        // maxTalent is the highest level found. Example: levels 1, 2 and 3 with level 2 learnt
        // give cur 2, next 3 and max 3; with level 3 learnt, next is null.
        foreach (var talent in m_tmpSameSlot)
        {
            if (curTalent == null)
            {
                if (nextTalent != null && talent.Level < nextTalent.Level)
                {
                    nextTalent = talent;
                }
                else if (nextTalent == null)
                {
                    nextTalent = talent;
                }
            }
            else if (curTalent != null && talent.Level == curTalent.Level + 1)
            {
                nextTalent = talent;
            }
            if (maxTalent == null || talent.Level > maxTalent.Level)
            {
                maxTalent = talent;
            }
        }

        return curTalent;
    }

    /// <summary>
    /// Same check as IsMeetConditionToLearn, but inverted; both ignore remaining points and whether
    /// the talent is already learnt.
    /// </summary>
    public bool IsUnknownTalent(TalentBase item)
    {
        if (!Hero.IsAbleToLearnTalent(item.TalentID, m_simulate))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Checks run in this order: null, no points left, already in m_simulate, then prerequisites
    /// against m_simulate.
    /// </summary>
    public bool IsAbleToLearn(TalentBase item)
    {
        if (item == null)
            return false;
        if (m_remainPoint < 1)
            return false;
        if (Hero.IsTalentLearnt(item.TalentID, m_simulate))
            return false;
        if (!Hero.IsAbleToLearnTalent(item.TalentID, m_simulate))
            return false;
        return true;
    }

    public bool IsMeetConditionToLearn(TalentBase item)
    {
        if (!Hero.IsAbleToLearnTalent(item.TalentID, m_simulate))
            return false;
        return true;
    }
    public void SetShowInfo(TalentBase curTalentItem, TalentBase nextTalentItem)
    {
        // There are three layouts: not yet learnt (next only), part-way (current and next) and
        // maxed (current only). m_tmpItem is a field, so if both arguments are null the title and
        // icon reuse the item stored last.
        if (curTalentItem == null && nextTalentItem != null)
        {
            m_tmpItem = nextTalentItem;
            m_lblContent.text = string.Format(GameConfig.GetString("TIPTALENTDESCLV0"), nextTalentItem.Desc1, nextTalentItem.Desc2, nextTalentItem.Desc4);
        }
        else if (curTalentItem != null && nextTalentItem != null)
        {
            m_tmpItem = curTalentItem;
            m_lblContent.text = string.Format(GameConfig.GetString("TIPTALENTDESC"), nextTalentItem.Desc1, curTalentItem.Desc3, curTalentItem.Desc4, curTalentItem.Desc5);
        }
        else if (nextTalentItem == null && curTalentItem != null)
        {
            m_tmpItem = curTalentItem;
            m_lblContent.text = string.Format(GameConfig.GetString("TIPTALENTDESCLVMAX"), curTalentItem.Desc3, curTalentItem.Desc4);
        }

        m_lblTitleName.text = m_tmpItem.TitleName;
        m_talentIcon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_tmpItem.Param2);
		m_talentIcon.spriteName = m_tmpItem.Param2;
    }

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.GOLD:
            case Hero.E_ATTR_DATA.VIPGOLD:
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The forget cost is forgetInitCost[i] + forgetLevCost[i] * hero level. Tier 0 covers levels
    /// up to 50, tier 1 up to 80 and tier 2 up to 99. For example, level 60 costs 500 + 15 * 60 =
    /// 1400, and level 30 costs 200 + 10 * 30 = 500.
    /// </summary>
    int[] forgetInitCost = new int[3] { 200, 500, 1000};
    int[] forgetLevCost = new int[3] { 10, 15, 20 };
    public void ForgetTalent()
    {
        int level = Hero.MyHero.Level;
        int index = 0;
        if (level <= 50)
        {
            index = 0;
        }
        else if (level <= 80)
        {
            index = 1;
        }
        else if (level <= 99)
        {
            index = 2;
        }
        // Stored so that HandleForgetTalent checks the same price when the confirmation returns.
        m_costprice = forgetInitCost[index] + forgetLevCost[index] * level;
        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TALENT_FORGETCONFIRM"), m_costprice), HandleForgetTalent, false);

    }
    public bool HandleForgetTalent(bool bYes)
    {
        if (bYes)
        {
            // The price is compared against VipGold, not Gold. On success the hero's talents and
            // skills are reset and the panel reloads from the hero.
            if (Hero.MyHero.VipGold >= m_costprice)
            {
                Hero.MyHero.ResetTalentAndSkill();
                Reset();
            }
            else
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
            }
        }
        return true;
    }
}
