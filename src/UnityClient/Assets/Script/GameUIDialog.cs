/*
 * Runs an NPC conversation panel that lists the hero's tasks for the current NPC and lets the
 * player accept, hand in or abandon one. DoDialog records the NPC and switches the main menu
 * state. SetShow(true) then calls Refresh, which builds m_dialogLines from the hero's accepted
 * tasks and the NPC's offered tasks, sorts them, and opens either a single task's detail view or
 * the paged chat list. Each detail view stores m_showingData and calls SetCurPhase to switch
 * panels, and the button handlers check that phase before sending a request through Hero.
 * Multiplayer task events and hero task-info changes run Refresh again, so the panel follows the
 * results that come back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the dialog list. Refresh fills in the task ID, its static definition and a status.
/// roleTaskData is set only for tasks the hero has already accepted.
/// </summary>
public class UIDialogLineData
{
    public int nIndex;
    public int nType;
    public int nUID;
    public int nSortValue;
    public StaticTaskData taskData = null;
    public RoleTaskData roleTaskData = null;
    public TASK_STATUS eStatus = TASK_STATUS.NONE;
}

public class GameUIDialog : MonoBehaviour {
    /// <summary>
    /// Each phase maps to exactly one visible panel in SetCurPhase, except E_EMPTY, which hides all
    /// four.
    /// </summary>
    public enum E_CURPHASE
    {
        E_EMPTY,
        E_STARTCHAT,
        E_ACCEPTTASK,
        E_CHECKTASK,
        E_FINISHTASK,
    }

    // Singleton
    private static GameUIDialog mInstance = null;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
    /// it is destroyed.
    /// </summary>
    public static GameUIDialog Instance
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
    
    /// <summary>
    /// Removes the handlers that Start added, so the manager and hero events stop calling into a
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        Hero.MyHero.onAttrDataChanged -= this.HandleHeroMyHeroonAttrDataChanged;

        mInstance = null;
    }
    /// <summary>
    /// Number of dialog rows per page. GetLineByIndex and DialogLineNext both use it to turn the
    /// page index into list positions.
    /// </summary>
    private const int PAGESIZE = 3;


    //helpFlow ignore command
    List<int> helpTaskLst;

    /// <summary>
    /// SetShow compares its activeSelf, and the event handlers check it so they refresh only while
    /// the dialog is visible.
    /// </summary>
    public GameObject m_rootUI;

    ///////////////////////////////////////////////////////
    //////////////////View Value///////////////////////////
    public UILabel m_curDialogContent;
    public UILabel m_curNpcName;
    public UISprite m_curNpcIcon;

    public GameObject m_startChatPanel;
    public GameObject m_accpetPanel;
    public GameObject m_finishPanel;
    public GameObject m_giveupPanel;

    public GameObject m_levelLimit;
    public UILabel m_txtLevelLimit;

    public UILabel m_taskDetailRewards;

    public UILabel m_lblBagFull;

    /// <summary>
    /// Row widgets for the start-chat list. They are refreshed when that phase is entered and
    /// whenever the page changes.
    /// </summary>
    public UIDialogLine[] m_setDialogLines;
    /// <summary>
    /// SetTaskFinishDetail writes slots 0 and 1, so this needs at least two entries.
    /// </summary>
    public UIShowItemSlot[] m_taskDetailRewardItems;
    public GameObject m_btnGiveup;
    public GameObject m_taskTitle;

    /// <summary>
    /// Button handlers and the task events check this, so a click or reply only acts while the
    /// matching panel is open.
    /// </summary>
    private E_CURPHASE m_curPhase = E_CURPHASE.E_STARTCHAT;

    /// <summary>
    /// Set by DoDialog. Refresh reads its name, icon and random dialog, so it must be set before
    /// the panel is shown.
    /// </summary>
    public static NpcController ms_activedNpc = null;

    ///////////////////////////////////////////////////////

    public void SetShow(bool bShow)
    {
        // Acts only when visibility actually changes, so calling SetShow(true) while already shown
        // does not rebuild the list.
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                // A pending jump-to-task ID becomes Refresh's auto-way story ID and is then
                // cleared, so it applies to one opening only.
                if (Hero.MyHero.UIJumpToTaskID > 0)
                {
                    Refresh(false, Hero.MyHero.UIJumpToTaskID);
                    Hero.MyHero.UIJumpToTaskID = 0;
                }
                else
                {
                    Refresh();
                }
            }
        }
    }

    public void SetCurPhase(E_CURPHASE state)
    {
        m_curPhase = state;
        switch (m_curPhase)
        {
            case E_CURPHASE.E_EMPTY:
                m_startChatPanel.SetActive(false);
                m_accpetPanel.SetActive(false);
                m_finishPanel.SetActive(false);
                m_giveupPanel.SetActive(false);
                break;
            case E_CURPHASE.E_STARTCHAT:
                m_startChatPanel.SetActive(true);
                m_accpetPanel.SetActive(false);
                m_finishPanel.SetActive(false);
                m_giveupPanel.SetActive(false);
                // Only the chat panel shows the row list, so only this phase refreshes the rows.
                foreach (UIDialogLine line in m_setDialogLines)
                {
                    line.Refresh();
                }
                break;
            case E_CURPHASE.E_ACCEPTTASK:
                m_startChatPanel.SetActive(false);
                m_accpetPanel.SetActive(true);
                m_finishPanel.SetActive(false);
                m_giveupPanel.SetActive(false);
                break;
            case E_CURPHASE.E_CHECKTASK:
                m_startChatPanel.SetActive(false);
                m_accpetPanel.SetActive(false);
                m_finishPanel.SetActive(false);
                m_giveupPanel.SetActive(true);
                break;
            case E_CURPHASE.E_FINISHTASK:
                m_startChatPanel.SetActive(false);
                m_accpetPanel.SetActive(false);
                m_finishPanel.SetActive(true);
                m_giveupPanel.SetActive(false);
                break;
            default:
                break;
        }
    }
    
    void Start()
    {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        Hero.MyHero.onAttrDataChanged += this.HandleHeroMyHeroonAttrDataChanged;

        // Hides the root on start. SetShow does nothing here if the root was already inactive.
        SetShow(false);

        // Tasks whose IDs are in this list are handed in by ButtonFinish without a waiting box.
        helpTaskLst = new List<int>();
        helpTaskLst.Add(110211);
        helpTaskLst.Add(110221);
        helpTaskLst.Add(110231);
        helpTaskLst.Add(110241);
    }    

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.TASK_COMPLETE:
                // The effect plays only for a positive UID. The waiting box shown by ButtonAccept
                // or ButtonFinish is hidden in every case.
                if(args.UID > 0)
                    StartCoroutine(LoadCompleteTaskEffect());
                
                GameUIMessageBox.HideWaitingBox();
                // Refreshes only if the finish panel sent the request. Passing true makes an empty
                // result close the dialog instead of showing idle chat.
                if ( m_rootUI.activeSelf == true && m_curPhase == E_CURPHASE.E_FINISHTASK)
                {
                    Refresh(true);                    
                }
                break;
            case MPETypes.TASK_NEW:
                GameUIMessageBox.HideWaitingBox();

                // Same pattern for a newly accepted task: refresh only if the accept panel is
                // open.
                if (m_rootUI.activeSelf == true && m_curPhase == E_CURPHASE.E_ACCEPTTASK)
                {
                    Refresh(true);
                }
                break;
        }        
    }

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Any task-info change while the panel is visible rebuilds the list as a post-change
        // refresh.
        if (type == Hero.E_ATTR_DATA.TASKINFO && m_rootUI.activeSelf == true)
        {
            Refresh(true);
        }
    }

    /// <summary>
    /// Must run before the panel is shown, because Refresh filters tasks by CurDialogNpcID and
    /// reads ms_activedNpc.
    /// </summary>
    public static void DoDialog( NpcController npc )
    {
        ms_activedNpc = npc;
        Hero.MyHero.CurDialogNpcID = npc.m_npcconfig.uid;
        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_NPCDIALOG);
    }

    /// <summary>
    /// nIndex is the row within the current page. For example, page 1, row 2 gives 1*3+2 = 5. Past
    /// the end of the list it returns null, so trailing rows on the last page get nothing.
    /// </summary>
    public UIDialogLineData GetLineByIndex(int nIndex)
    {
        int nDataIndex = m_curPageIndex * PAGESIZE + nIndex;
        if (nDataIndex < m_dialogLines.Count)
        {
            return m_dialogLines[nDataIndex];
        }
        return null;
    }

    /// <summary>
    /// Opens the view that matches the row's status. Any other status does nothing.
    /// </summary>
    public void DoDialogLine(UIDialogLineData data)
    {
        if (data.eStatus == TASK_STATUS.FINISHED)
        {
            SetTaskFinishDetail(data);
        }
        else if (data.eStatus == TASK_STATUS.UNACCEPTED)
        {
            SetAcceptTask(data);
        }
        else if (data.eStatus == TASK_STATUS.UNFINISHED)
        {
            SetTaskGiveup(data);
        }
    }

    /// <summary>
    /// Scores each line as main (10,000,000) plus epic (5,000,000) plus its UID, and returns b
    /// minus a, so higher scores sort first. For example, a main task with UID 100 scores
    /// 10,000,100 and comes before an epic task with UID 200, which scores 5,000,200. Both lines
    /// need a non-null taskData.
    /// </summary>
    static public int SortDialogLine(UIDialogLineData a, UIDialogLineData b)
    {
        int nValueA = 0;
        int nValueB = 0;

        if (a.taskData.bMainTask)
        {
            nValueA += 10000000;
        }

        if (a.taskData.bEpicTask)
        {
            nValueA += 5000000;
        }

        nValueA += a.nUID;

        if (b.taskData.bMainTask)
        {
            nValueB += 10000000;
        }
        if (b.taskData.bEpicTask)
        {
            nValueB += 5000000;
        }
        nValueB += b.nUID;

        return nValueB - nValueA;
    }

    /// <summary>
    /// Reset to 0 by every Refresh.
    /// </summary>
    private int m_curPageIndex = 0;    
    private List<UIDialogLineData> m_dialogLines = new List<UIDialogLineData>();
    /// <summary>
    /// The line whose detail view is open. The accept, give-up and finish actions all use its nUID.
    /// </summary>
    private UIDialogLineData m_showingData = null;

    /// <summary>
    /// Rebuilds the list and picks a view. The order of preference is: the requested
    /// nAutoWayStoryID, the first unaccepted daily task, the first finished main task, a single
    /// unaccepted or finished line, and then the chat list. When called after a task change, it
    /// closes the dialog instead of falling back to idle views.
    /// </summary>
    public void Refresh(bool bCalledAfterTaskChanged = false, int nAutoWayStoryID = 0)
    {
        //do search
        m_dialogLines.Clear();
        m_curPageIndex = 0;
        ///////////////////////////////////////////////////
        //show accepted task
        ///////////////////////////////////////////////////
        Dictionary<int, RoleTaskData>.Enumerator tasklst = Hero.MyHero.m_TaskList.GetEnumerator();
        while (tasklst.MoveNext())
        {
            UIDialogLineData data = new UIDialogLineData();
            data.nUID = tasklst.Current.Key;
            data.roleTaskData = tasklst.Current.Value;
            data.taskData = tasklst.Current.Value.TaskData;
            // An accepted task whose current phase equals its last phase counts as finished and is
            // listed only at its end NPC. Otherwise it is listed as unfinished only at its start
            // NPC.
            if (tasklst.Current.Value.nCurrentPhase == tasklst.Current.Value.TaskData.nTaskPhase)
            {
                data.eStatus = TASK_STATUS.FINISHED;

                if (tasklst.Current.Value.TaskData.nTaskEndNpc == Hero.MyHero.CurDialogNpcID)
                {
                    m_dialogLines.Add(data);
                }
            }
            else if(tasklst.Current.Value.TaskData.nTaskStartNpc == Hero.MyHero.CurDialogNpcID)
            {
                data.eStatus = TASK_STATUS.UNFINISHED;
                m_dialogLines.Add(data);
            }            
        }

        ///////////////////////////////////////////////////
        //show unreceived task
        ///////////////////////////////////////////////////
        List<StaticTaskData> taskLst2 = new List<StaticTaskData>();
        // GetNpcTask fills the list with tasks this NPC offers. Each becomes an UNACCEPTED line
        // whose nUID is the task ID.
        Hero.MyHero.GetNpcTask(Hero.MyHero.CurDialogNpcID, ref taskLst2);
        foreach (StaticTaskData st in taskLst2)
        {
            {
                UIDialogLineData data = new UIDialogLineData();
                data.taskData = st;
                data.nUID = st.nTaskID;
                data.eStatus = TASK_STATUS.UNACCEPTED;
                m_dialogLines.Add(data);
            }
        }

        // Sorting comes before the selection loops below, so "first" in them means highest-ranked.
        m_dialogLines.Sort(SortDialogLine);

        // The NPC name and icon are set before the early returns, so even the empty view shows who
        // is speaking.
        m_curNpcName.text = ms_activedNpc.m_npcconfig.titlename;
        m_curNpcIcon.atlas = GameConfig.Instance.IconSet.m_AtlasData[(int)GameConfig.E_ICONSET_ITEM.E_LARGEICON];
        m_curNpcIcon.spriteName = ms_activedNpc.m_npcconfig.npcicon;
        m_curNpcIcon.MakePixelPerfect();

        //nothing to show, so show random dialog.
        if (m_dialogLines.Count == 0)
        {
            // If a task change leaves nothing to show, the dialog returns to the public zone
            // instead of idle chat.
            if (bCalledAfterTaskChanged)
            {
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                return;
            }

            SetCurPhase(E_CURPHASE.E_EMPTY);
            m_curDialogContent.text = ms_activedNpc.GetRandomDialog();
            m_taskTitle.gameObject.SetActive(false);
            return;
        }
        else
        {
            m_taskTitle.gameObject.SetActive(true);
        }

        // Opens the line whose UID matches the requested ID and stops. If no line matches, the
        // normal choice below runs.
        if (nAutoWayStoryID > 0)
        {
            foreach (UIDialogLineData data in m_dialogLines)
            {
                if (data.nUID == nAutoWayStoryID)
                {
                    if (data.eStatus == TASK_STATUS.FINISHED)
                    {
                        SetTaskFinishDetail(data);
                    }
                    else if (data.eStatus == TASK_STATUS.UNFINISHED)
                    {
                        SetTaskGiveup(data);
                    }
                    else if (data.eStatus == TASK_STATUS.UNACCEPTED)
                    {
                        SetAcceptTask(data);
                    }
                    else
                    {
                        // A status outside the three handled ones opens no view and only hides the
                        // title.
                        m_taskTitle.gameObject.SetActive(false);
                    }

                    return;
                }
            }        
        }

        // An unaccepted daily task takes priority over everything else. A finished main task comes
        // next.
        foreach (UIDialogLineData data in m_dialogLines)
        {
            if (data.eStatus == TASK_STATUS.UNACCEPTED)
            {
                if (data.taskData.bDailyTask)
                {
                    SetAcceptTask(data);
                    return;
                }
            }
        }

        foreach (UIDialogLineData data in m_dialogLines)
        {
            if (data.eStatus == TASK_STATUS.FINISHED)
            {
                if (data.taskData.bMainTask )
                {
                    SetTaskFinishDetail(data);
                    return;
                }            
            }
        }  

        //if single->show detail
        //if single finished is special
        if (m_dialogLines.Count == 1 && m_dialogLines[0].eStatus == TASK_STATUS.UNACCEPTED)
        {
            // A lone offered task opens its accept view directly.
            SetAcceptTask(m_dialogLines[0]);
            return;
        }
        if (m_dialogLines.Count == 1 && m_dialogLines[0].eStatus == TASK_STATUS.FINISHED)
        {
            // A lone finished task opens its hand-in view directly.
            SetTaskFinishDetail(m_dialogLines[0]);
            return;
        }
        
        // After a task change, a list with several lines or one unfinished line closes the dialog.
        if (bCalledAfterTaskChanged)
        {
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
            return;
        }

        // When first opened with a single unfinished task, the dialog shows its progress and
        // give-up view.
        if (m_dialogLines.Count == 1)
        {
            SetTaskGiveup(m_dialogLines[0]);
            return;
        }

        // Several lines: the NPC shows a random line, and the chat phase shows the paged list.
        m_curDialogContent.text = ms_activedNpc.GetRandomDialog();
        m_taskTitle.gameObject.SetActive(false);
        SetCurPhase(E_CURPHASE.E_STARTCHAT);
    }

    /// <summary>
    /// The accept view opens even when the hero's level is too low. Only the notice is shown here;
    /// ButtonAccept refuses the request.
    /// </summary>
    public void SetAcceptTask(UIDialogLineData data)
    {
        SetCurPhase(E_CURPHASE.E_ACCEPTTASK);
        m_showingData = data;

        if (Hero.MyHero.Level < data.taskData.nLimitLevel)
        {        
            m_levelLimit.SetActive(true);
            m_txtLevelLimit.text = string.Format(GameConfig.GetString("DIALOG_LESSTHANTASKLEVEL"), data.taskData.nLimitLevel);
        }
        else
        {
            m_levelLimit.SetActive(false);
        }

        m_curDialogContent.text = data.taskData.strDescribe1;
        m_curDialogContent.text = ParseEscapeCharacters(m_curDialogContent.text);
    }

    /// <summary>
    /// Shows the hand-in text, the experience and gold lines (experience first, each only if
    /// positive), and up to two reward items. It also warns if the bag is too full for the item
    /// rewards.
    /// </summary>
    public void SetTaskFinishDetail(UIDialogLineData data)
    {
        SetCurPhase(E_CURPHASE.E_FINISHTASK);
        m_showingData = data;
        
        m_curDialogContent.text = data.taskData.strDescribe3;
        m_curDialogContent.text = ParseEscapeCharacters(m_curDialogContent.text);

        string strRewards = string.Empty;

        if (data.taskData.nTaskExp > 0)
        {
            strRewards += string.Format(GameConfig.GetString("AWARDEXP"), data.taskData.nTaskExp);
        }
        if (data.taskData.nTaskGold > 0)
        {
            strRewards += string.Format(GameConfig.GetString("AWARDGOLD"), data.taskData.nTaskGold);
        }

        m_taskDetailRewards.text = strRewards;

        if (data.taskData.nTaskReward1 != 0)
        {
            InvGameItem igi = InvGameItem.createNewItem(data.taskData.nTaskReward1, 0);
            // The slot shows the configured amount as the stack count.
            igi.CountOfStack = data.taskData.nTaskReward1_Amount;
            m_taskDetailRewardItems[0].shownItem = igi;
            m_taskDetailRewardItems[0].UpdateItem();
        }
        else
        {
            m_taskDetailRewardItems[0].shownItem = null;
            m_taskDetailRewardItems[0].UpdateItem();
        }

        if (data.taskData.nTaskReward2 != 0)
        {
            InvGameItem igi = InvGameItem.createNewItem(data.taskData.nTaskReward2, 0);
            igi.CountOfStack = data.taskData.nTaskReward2_Amount;
            m_taskDetailRewardItems[1].shownItem = igi;
            m_taskDetailRewardItems[1].UpdateItem();
        }
        else
        {
            m_taskDetailRewardItems[1].shownItem = null;
            m_taskDetailRewardItems[1].UpdateItem();
        }

        // Counts the item rewards the same way ButtonFinish does. For example, two rewards with
        // one empty slot gives 1 < 2, so the warning is shown.
        int nCount = 0;
        if (data.taskData.nTaskReward1 != 0)
        {
            nCount++;
        }
        if (data.taskData.nTaskReward2 != 0)
        {
            nCount++;
        }
        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < nCount)
        {
            m_lblBagFull.enabled = true;
        }
        else
        {
            m_lblBagFull.enabled = false;
        }
    }

    public void SetTaskGiveup(UIDialogLineData data)
    {
        SetCurPhase(E_CURPHASE.E_CHECKTASK);
        m_showingData = data;
       

        m_curDialogContent.text = data.taskData.strDescribe2;
        m_curDialogContent.text = ParseEscapeCharacters(m_curDialogContent.text);

        // Main tasks cannot be abandoned, so their give-up button is hidden.
        if (data.taskData.bMainTask)
        {
            m_btnGiveup.SetActive(false);
        }
        else
        {
            m_btnGiveup.SetActive(true);
        }
    }
    
    public void DialogLineNext()
    {
        // The last page is |count-1| / PAGESIZE. For example, 7 lines give 6/3 = 2, so pages run 0
        // to 2. With 0 lines, |−1|/3 = 0.
        m_curPageIndex = Mathf.Min(m_curPageIndex + 1, Mathf.Abs(m_dialogLines.Count - 1) / PAGESIZE);

        foreach (UIDialogLine line in m_setDialogLines)
        {
            line.Refresh();
        }
    }

    public void DialogLinePrev()
    {
        // Clamped at 0, so pressing previous on the first page does nothing.
        m_curPageIndex = Mathf.Max(m_curPageIndex - 1, 0);

        foreach (UIDialogLine line in m_setDialogLines)
        {
            line.Refresh();
        }
    }

    public void ButtonAccept()
    {
        if (m_curPhase == E_CURPHASE.E_ACCEPTTASK)
        {
            // Checks the level again, because the accept view opens regardless of level.
            if (Hero.MyHero.Level < m_showingData.taskData.nLimitLevel)
            {
                return;
            }

            // During help flow 4, accepting also advances the tutorial.
            if (UITeachingMain.instance != null && HelpFlowConfig.CurrentHelpFlowID == 4)
            {
                UITeachingMain.instance.ShowHelpSubFlowNext();
            }

            // The waiting box stays up until the TASK_NEW event hides it.
            Hero.MyHero.NewTask(m_showingData.nUID);
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        }       
    }

    public void ButtonGiveUp()
    {
        if (m_curPhase == E_CURPHASE.E_CHECKTASK)
        {
            // HandleGiveUp receives the player's answer from the confirmation box.
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("TASK_GIVE_UP"), HandleGiveUp, false);
        }     
    }

    public void ButtonFinish()
    {
        if (m_curPhase == E_CURPHASE.E_FINISHTASK )
        {
            // Applies the same bag-space rule shown in SetTaskFinishDetail and stops the hand-in
            // when the bag is too full.
            int nCount = 0;
            if (m_showingData.taskData.nTaskReward1 != 0)
            {
                nCount++;
            }
            if (m_showingData.taskData.nTaskReward2 != 0)
            {
                nCount++;
            }
            if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < nCount)
            {

                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
                return;
            }

            if (UITeachingMain.instance != null && HelpFlowConfig.CurrentHelpFlowID == 4)
            {
                UITeachingMain.instance.ShowHelpSubFlowNext();
            }

            //helpFlow ignore command
            if (helpTaskLst.Contains(m_showingData.nUID))
            {
                Hero.MyHero.TaskComplete(m_showingData.nUID);
            }
            else
            {
                GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));                
                Hero.MyHero.TaskComplete(m_showingData.nUID);
            }
        }
    }

    /// <summary>
    /// Returns true whatever the answer. On yes, it deletes the task and closes the dialog to the
    /// public zone.
    /// </summary>
    public bool HandleGiveUp(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.DelTask(m_showingData.nUID);            
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
        }

        return true;
    }

    /// <summary>
    /// Replaces every literal [HERONAME] placeholder with the hero's name. Other text is unchanged.
    /// </summary>
    public string ParseEscapeCharacters(string strSrc)
    {
        return strSrc.Replace(@"[HERONAME]", Hero.MyHero.HeroName);
    }

    /// <summary>
    /// Plays the completion effect on demand, without a task event.
    /// </summary>
    public void testEffect()
    {
        StartCoroutine(LoadCompleteTaskEffect());
    }

    /// <summary>
    /// Requests the effect asset, then checks once per fixed update for up to 180 tries, giving up
    /// silently if it never loads. Once loaded, it spawns the effect at the hero's position with no
    /// rotation.
    /// </summary>
    IEnumerator LoadCompleteTaskEffect()
    {
        AssetHolder.Instance.PrepareESAsset((int)AssetHolder.E_ESASSET.ARCEFFECT);
        short nCount = 0;
        while (AssetHolder.Instance.GetESPre((int)AssetHolder.E_ESASSET.ARCEFFECT) == null)
        {
            nCount++;
            if (nCount > 180)  
            {
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
       
        GameObject eft = AssetHolder.Instance.GetESPre((int)AssetHolder.E_ESASSET.ARCEFFECT);
        {
            if (eft != null)
            {
                Instantiate(eft, Hero.MyHero.heroObj.transform.position, Quaternion.identity);
            }
        }
        yield return null;
    }
}
