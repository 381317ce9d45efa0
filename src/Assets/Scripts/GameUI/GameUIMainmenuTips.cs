/*
 * Manages the main-menu tip strip, which shows one tip at a time from a list sorted by configured
 * weight. Check methods run as a batch after the UI pre-load event, or singly from item, level-up
 * and action-message callbacks, and push tips through GetNewTips, which filters duplicates. Any
 * change sets m_NeedRefresh, and Update then calls RefreshTips at most once per frame; RefreshTips
 * also slides the panel in or out. Clicking a tip runs its configured action, opening a menu or
 * pathing to an NPC, and then removes the tip.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CNewTips
{
    public int m_Type;
    public int m_Weight;
    public string m_Param;
};

public class ShowTipsXX : MonoBehaviour
{
    private static ShowTipsXX m_Instance;
    /// <summary>
    /// Sorted ascending by m_Weight after every insert, so index 0 holds the lowest weight.
    /// </summary>
    public List<CNewTips> m_AllTips = new List<CNewTips>();
    public UILabel m_TipShowText;
    public UISprite m_BtnPopUpSprite;
    public GameObject m_TipShowPanel;
    /// <summary>
    /// Deferred-redraw flag: several changes in one frame cost a single RefreshTips call in the
    /// next Update.
    /// </summary>
    private bool m_NeedRefresh;
    /// <summary>
    /// Index of the displayed tip. Inserts and sorts do not move it, so the tip shown at this index
    /// may change after an insert.
    /// </summary>
    private int m_CurIndex;
    /// <summary>
    /// True while the panel sits at m_PosTipsOrigion; false while it is pushed 240 units along x.
    /// </summary>
    private bool m_popup = true;

    #region Property Method

    public static ShowTipsXX Instance
    {
        get { return m_Instance; }
    }

    #endregion
    #region MonoBehaviour methods

    private void Awake()
    {
        m_Instance = this;
    }

    private Vector3 m_PosTipsOrigion
    {
        get;
        set;
    }

    private int m_Index
    {
        get;
        set;
    }

    private void Start()
    {
        m_Index = 0;
        m_PosTipsOrigion = Vector3.zero;
        MultiplayManager.Instance.onMPEvent += HandleMultiplayEvent;
    }

    private void OnDestroy()
    {
        m_Instance = null;
        MultiplayManager.Instance.onMPEvent -= HandleMultiplayEvent;
    }

    private void Update()
    {
        if (m_NeedRefresh)
        {
            m_NeedRefresh = false;
            RefreshTips();
        }
    }

    private void OnEnable()
    {
        // Forces a redraw on every enable, even if nothing changed while the object was inactive
        // and Update was not running.
        m_NeedRefresh = true;
    }

    #endregion
    public void TipTextLeft()
    {
        if (m_CurIndex > 0)
        {
            m_CurIndex--;
            m_NeedRefresh = true;
        }
    }

    public void TipTextRight()
    {
        // With an empty list Count - 1 is -1, so the index never moves.
        if (m_CurIndex < m_AllTips.Count - 1)
        {
            m_CurIndex++;
            m_NeedRefresh = true;
        }
    }

    /// <summary>
    /// Toggles between the two panel positions by retargeting the SpringPosition and enabling it,
    /// which animates toward the new target; the arrow sprite's z rotation flips in step.
    /// </summary>
    public void PopUpTipShow()
    {
        if (m_popup == true)
        {
            m_BtnPopUpSprite.transform.localRotation = new Quaternion(0.0f, 0.0f, -100.0f, 100.0f);

            m_TipShowPanel.GetComponent<SpringPosition>().target =
                new Vector3(m_PosTipsOrigion.x + 240.0f, m_PosTipsOrigion.y, m_PosTipsOrigion.z);

            m_popup = false;
        }
        else
        {
            m_BtnPopUpSprite.transform.localRotation = new Quaternion(0.0f, 0.0f, 100.0f, 100.0f);

            m_TipShowPanel.GetComponent<SpringPosition>().target = m_PosTipsOrigion;

            m_popup = true;
        }
        m_TipShowPanel.GetComponent<SpringPosition>().enabled = true;
    }

    public void GetNewTips(E_TIP_TYPE nType, string nParam)
    {
        TipsData TypeData = GameConfig.Instance.TipsConfigerInstance.GetDataByType((int)nType);
        if (TypeData == null)
            return;

        // Non-action tips are kept one per type: an existing entry blocks a new one, and only
        // ETT_TASK may update its parameter in place. ETT_ACTION_PANAL also falls here, so when
        // CheckActionLists supplies several action names, only the first is kept.
        if (nType != E_TIP_TYPE.ETT_ACTION)
        {
            CNewTips HasTips = HasTipsType(nType);

            if (HasTips != null)
            {
                // String.Compare returns 0 for equal strings. A task tip whose type changes, say
                // from 3 to 5, gets the new parameter and a redraw without being re-sorted.
                if (nType == E_TIP_TYPE.ETT_TASK && string.Compare(HasTips.m_Param, nParam) != 0)
                {
                    HasTips.m_Param = String.Copy(nParam);
                    m_NeedRefresh = true;
                }
                return;
            }
        }
        else
        {
            // ETT_ACTION tips may repeat within the type and are told apart by parameter; an
            // identical type and parameter pair is dropped.
            foreach (CNewTips tips in m_AllTips)
            {
                if (tips.m_Type == (int)nType && string.Compare(tips.m_Param, nParam) == 0)
                    return;
            }
        }

        CNewTips NewTYpe = new CNewTips();
        NewTYpe.m_Type = (int)nType;
        NewTYpe.m_Param = String.Copy(nParam);
        NewTYpe.m_Weight = TypeData.m_Weight;

        m_AllTips.Add(NewTYpe);
        m_AllTips.Sort(SortByTipWeight);
        m_NeedRefresh = true;
    }

    public CNewTips HasTipsType(E_TIP_TYPE nType)
    {
        foreach (CNewTips tips in m_AllTips)
        {
            if (tips.m_Type == (int)nType)
                return tips;
        }
        return null;
    }

    public static int SortByTipWeight(CNewTips a, CNewTips b)
    {
        return a.m_Weight.CompareTo(b.m_Weight);
    }

    public void RefreshTips()
    {
        // With a valid index, show the tip's text and bring the panel to its origin. Otherwise,
        // including an empty list, slide the panel away and clear the label.
        if (m_CurIndex < m_AllTips.Count && m_CurIndex >= 0)
        {
            TipsData TypeData =
                GameConfig.Instance.TipsConfigerInstance.GetDataByType(m_AllTips[m_CurIndex].m_Type);
            // A type missing from config blanks the label but leaves the entry and the panel
            // position as they are.
            if (TypeData == null)
            {
                m_TipShowText.text = string.Empty;
                return;
            }

            // m_StringNum 0 shows the content as is, and 1 puts the tip parameter into its {0}
            // placeholder; any other value leaves the previous text on the label.
            if (TypeData.m_StringNum == 0)
                m_TipShowText.text = TypeData.m_Content;
            else if (TypeData.m_StringNum == 1)
                m_TipShowText.text = string.Format(TypeData.m_Content, m_AllTips[m_CurIndex].m_Param);

            if (m_popup == false)
                PopUpTipShow();
        }
        else
        {
            if (m_popup == true)
                PopUpTipShow();
            m_TipShowText.text = string.Empty;
        }
    }

    public void OnClick()
    {
        // An index past the end, such as 3 after the list shrank to 2, only resets to 0 and runs
        // no action. With an empty list, Count - 1 is -1, so the method just returns.
        if (m_CurIndex > m_AllTips.Count - 1)//在当前大于总数情况下不管
        {
            if (m_AllTips.Count > 0)
            {
                m_CurIndex = 0;
                m_NeedRefresh = true;
            }
            return;
        }

        TipsData TYpeData = GameConfig.Instance.TipsConfigerInstance.GetDataByType(m_AllTips[m_CurIndex].m_Type);
        if (TYpeData == null)
        {
            m_AllTips.RemoveAt(m_CurIndex);
            m_CurIndex = Mathf.Max(0, m_CurIndex - 1);
            m_NeedRefresh = true;
            return;
        }

        // m_ProcessType 1 treats m_ProcessParam as an E_OPENUI_TYPE name, and 2 treats it as an
        // NPC id. Other values run nothing, but the tip is still removed below.
        if (TYpeData.m_ProcessType == 1)
        {
            //打开UI
            OpenUI(TYpeData.m_ProcessParam);
        }
        else if (TYpeData.m_ProcessType == 2)
        {
            //寻路
            MoveToNpc(TYpeData.m_ProcessParam);
        }

        m_AllTips.RemoveAt(m_CurIndex);
        // Steps back after removal so the index stays in range when the last tip was clicked:
        // removing index 2 of 3 leaves index 1, and index 0 stays 0.
        m_CurIndex = Mathf.Max(0, m_CurIndex - 1);
        m_NeedRefresh = true;
    }

    /// <summary>
    /// uiEnum must be an exact E_OPENUI_TYPE member name, because Enum.Parse throws for any other
    /// string. UI_IDENTIFY opens the same E_ENHANCE status as UI_EHANCE, and names without a case
    /// do nothing.
    /// </summary>
    public void OpenUI(string uiEnum)
    {
        object o = Enum.Parse(typeof(E_OPENUI_TYPE), uiEnum);
        if (o == null)
            return;

        E_OPENUI_TYPE ue_uiType = (E_OPENUI_TYPE)(int)o;

        switch (ue_uiType)
        {
            case E_OPENUI_TYPE.UI_TALENT:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TALENT);
                break;
            case E_OPENUI_TYPE.UI_SKILL:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SKILL);
                break;
            case E_OPENUI_TYPE.UI_TASK_CAN:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TASK);
                break;
            case E_OPENUI_TYPE.UI_SOUL:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
                break;
            case E_OPENUI_TYPE.UI_EHANCE:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
                break;
            case E_OPENUI_TYPE.UI_IDENTIFY:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
                break;
            case E_OPENUI_TYPE.UI_EMBED:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
                break;
            case E_OPENUI_TYPE.UI_GUILD_NO:
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SHOW_GUILD);
                break;
            case E_OPENUI_TYPE.UI_ACTIONS:
                UIActivityPanel.instance.SetShowFlag(true, false);
                break;
        }
    }

    public void MoveToNpc(string npcID)
    {
        int needMove = 0;
        if (int.TryParse(npcID, out needMove))
        {
            Hero.MyHero.m_CurrentNPCnum = needMove;
            Hero.MyHero.AutoWayToNpc(needMove);
        }
    }

    #region Multiplay Event Call back

    private void HandleMultiplayEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.UI_PRE_LOAD_FINISH)
        {
            StartCoroutine(DoAllCheck());
        }
    }

    /// <summary>
    /// All checks run synchronously in the coroutine's first step; the single yield only ends it a
    /// frame later.
    /// </summary>
    public IEnumerator DoAllCheck()
    {
        CheckTalent();
        CheckSkill();
        CheckTask();
        CheckAction();
        CheckSoulMax();
        CheckEhance();
        CheckIndentify();
        CheckEmbed();
        CheckGuild();
        CheckExchange();
        CheckTower();
        CheckNian();
        yield return null;
    }

    public void CheckTalent()
    {
        if (!UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_talent))
            return;

        if (Hero.MyHero.RemainTalentPoint > 0)
        {
            GetNewTips(E_TIP_TYPE.ETT_TALENT, string.Empty);
        }
    }

    public void CheckSkill()
    {
        if (!UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_skill))
            return;

        string SkillID = Hero.MyHero.HasCanLearnSkill();
        if (SkillID != null && SkillID != string.Empty)
        {
            GetNewTips(E_TIP_TYPE.ETT_SKILL, SkillID);
        }
    }

    public void CheckTask()
    {
        int TypeInt = Hero.MyHero.HasCanAcceptTask();

        if (TypeInt > 0)
        {
            GetNewTips(E_TIP_TYPE.ETT_TASK, TypeInt.ToString());
        }
    }

    /// <summary>
    /// The first call only sends the wild-state and action-list requests and sets m_RequestActions.
    /// Tips from those results come from later calls here or from OnActionWildMsg and
    /// OnActionListMsg.
    /// </summary>
    public void CheckAction()
    {
        if (!Hero.MyHero.m_RequestActions)
        {
            Hero.MyHero.m_RequestActions = true;
            LotteryScoreMsgHandler.Instance.m_FirstRequire = true;
            LotteryScoreMsgHandler.Instance.RequestWildState();
            LotteryScoreMsgHandler.Instance.RequestActionList();
        }
        else
        {
            CheckActionWild();
            CheckActionLists();
        }
    }

    void CheckActionWild()
    {
        if (LotteryScoreMsgHandler.Instance.m_WildActived)
        {
            GetNewTips(E_TIP_TYPE.ETT_ACTION, GameConfig.GetString("NAME_WILD"));
        }
    }

    void CheckActionLists()
    {
        for (int i = 0; i < LotteryScoreMsgHandler.Instance.AllActions.Count; ++i)
        {
            DayActionActiveData nData = LotteryScoreMsgHandler.Instance.AllActions[i];
            if (null == nData)
                continue;

            GetNewTips(E_TIP_TYPE.ETT_ACTION_PANAL, nData.m_Name);
        }
    }

    public void CheckSoulMax()
    {
        // Fires above 80% of the maximum, truncated to an int: with SoulMaxPoint 100 the threshold
        // is 80, so 81 qualifies and 80 does not.
        if (Hero.MyHero.SoulPoint > 0 && Hero.MyHero.SoulMaxPoint > 0 && Hero.MyHero.SoulPoint > (int)(Hero.MyHero.SoulMaxPoint * 0.8f))
        {
            GetNewTips(E_TIP_TYPE.ETT_SOUL_MAX, string.Empty);
        }
    }

    public void CheckEhance()
    {
        if (!UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_enhance))
            return;

        if (Hero.MyHero.HasCanEnhanceEquip() && Hero.MyHero.Level >= 20)
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_EHANCE, string.Empty);
        }
    }

    public void CheckIndentify()
    {
        if (!UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_identify))
            return;

        if (Hero.MyHero.HasCanIndentifyEquip() && Hero.MyHero.Level >= 20)
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_IDENTIFY, string.Empty);
        }
    }

    public void CheckEmbed()
    {
        if (!UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_insetstone_inset))
            return;

        if (Hero.MyHero.HasCanEmbedEquip())
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_EMBED, string.Empty);
        }
    }

    public void CheckGuild()
    {
        if (Hero.MyHero.MyGuild.GuildID <= 0 && Hero.MyHero.Level >= 20)
        {
            GetNewTips(E_TIP_TYPE.ETT_JOIN_GUILD, string.Empty);
        }
    }

    public void CheckExchange()
    {
        if (Hero.MyHero.HeroBackpack.GetItemAmount(520001) > 0)
        {
            GetNewTips(E_TIP_TYPE.ETT_EXCHANGE, string.Empty);
        }
    }

    public void CheckTower()
    {
        if (Hero.MyHero.SurvivalDailyTimes > 0)
        {
            GetNewTips(E_TIP_TYPE.ETT_TOWER, string.Empty);
        }
    }

    public void CheckNian()
    {
        if (Hero.MyHero.NianDailyTimes > 0)
        {
            GetNewTips(E_TIP_TYPE.ETT_NIAN, string.Empty);
        }
    }

    #endregion

    #region Other call back

    public void OnHeroGetItem(InvGameItem item)
    {
        // Picking up item 520001 only adds the exchange tip and returns before the equipment
        // checks.
        if (item.baseItem.uid == 520001)
        {
            GetNewTips(E_TIP_TYPE.ETT_EXCHANGE, string.Empty);
            return;
        }

        if (item.IsCanEnhance() && Hero.MyHero.Level >= 20)
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_EHANCE, string.Empty);
        }

        if (item.IsCanIdentify() && Hero.MyHero.Level >= 20)
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_IDENTIFY, string.Empty);
        }

        if (item.IsCanEmbed())
        {
            GetNewTips(E_TIP_TYPE.ETT_CAN_EMBED, string.Empty);
        }
    }

    public void OnHeroLevelUp()
    {
        CheckSkill();//副本内的技能有可能会带给经验解锁技能
        CheckTask();//主线的任务有可能会带给经济解锁任务
    }

    /// <summary>
    /// These two entry points each rerun one action check against the cached LotteryScoreMsgHandler
    /// state without sending requests.
    /// </summary>
    public void OnActionWildMsg()
    {
        CheckActionWild();
    }

    public void OnActionListMsg()
    {
        CheckActionLists();
    }

    #endregion
}
