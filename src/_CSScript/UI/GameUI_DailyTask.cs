/*
 * Drives the daily task panel: it collects the hero's daily tasks, sorts them, fills a grid and
 * shows the selected task's details with buttons that match its status. Opening the panel rebuilds
 * the list, and so do a task-info attribute change or a daily-task load event while it is visible.
 * A daily-NPC visit switches the main menu to the daily task status. Button handlers check
 * backpack space or VipGold, then confirm through message boxes whose callbacks send completion,
 * abandon, quick-finish or paid refresh requests for the task held in m_selectedTask.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameUIDailyTask : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and not reset on destroy.
    /// </summary>
    static GameUIDailyTask mInstance;

    public GameObject m_uiRoot;

    public TaskDailyGrid m_grid;

    public UILabel m_contentTitle;
    public UILabel m_contentDetial;


    public UIButtonEvent m_btnTask;
    public UIButtonEvent m_btnQuickFinish;
    public UIButtonEvent m_btnRefresh;
    public UIButtonEvent m_btnAccept;


    public UILabel m_btnTaskLabel;





    /// <summary>
    /// Daily tasks in sorted order; indices passed to GetTaskByIndex refer to this order.
    /// </summary>
    public List<RoleTaskData> m_showList = new List<RoleTaskData>();

    public static GameUIDailyTask Instance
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

    void Start()
    {
        // Hides the panel at start; if the root is already inactive, the guard in SetShow makes
        // this do nothing.
        SetShow(false);
        // Both subscriptions are removed in OnDestroy so these sources stop calling into a
        // destroyed panel.
        MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
            
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
    }

    public void SetShow(bool bValue)
    {
        // Returns early when the state does not change, so showing an already visible panel does
        // not rebuild the list.
        if (m_uiRoot.activeSelf == bValue)
            return;


        m_uiRoot.SetActive(bValue);

        if (bValue)
        {
            RefreshList();
        }
        else
        { 
 
        }

   
    }
      
    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Only task-info changes matter, and only while the panel is visible; a hidden panel is
        // rebuilt the next time SetShow(true) is called.
        if (type == Hero.E_ATTR_DATA.TASKINFO)
        {
            if (m_uiRoot.activeSelf)
            {
                RefreshList();
            }
        }
    }

    void HandleMultiplayManagerInstanceonMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.VISIT_TASK_DAILY_NPC)
        {
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TASK_DAILY);
         
        }
        else  if (args.Type == MPETypes.LOAD_TASK_DAILY)
        {
            if (m_uiRoot.activeSelf)
            {
                RefreshList();
            }
        }

    }

    public RoleTaskData GetTaskByIndex(int nIndex)
    {
        // Indices past the list give null, such as the padding slots that exist when fewer than 10
        // tasks are listed.
        if (nIndex < m_showList.Count)
            return m_showList[nIndex];

        return null;
    }

    /// <summary>
    /// Comparison for List.Sort that orders tasks by ascending quality. Finished tasks are forced
    /// to 100, so they sort after the rest as long as qualities stay below 100. Example: quality 3
    /// against a finished task gives 3 - 100 = -97, so the quality-3 task comes first.
    /// </summary>
    static public int SortDailyTask(RoleTaskData a, RoleTaskData b)
    {
        int iResultA = 0;
        int iResultB = 0;
      
        iResultA = a.TaskData.nTaskQualiy;
        iResultB = b.TaskData.nTaskQualiy;

        if (a.nTaskStatus == (int)TASK_STATUS.FINISHED)
            iResultA = 100;
        if (b.nTaskStatus == (int)TASK_STATUS.FINISHED)
            iResultB = 100;

        return (iResultA - iResultB);
    }

    public void RefreshList()
    {


        m_showList.Clear();

        // Becomes true when any daily task is still unaccepted; otherwise the refresh button is
        // disabled.
        bool bShowAccpet = false;

        foreach (KeyValuePair<int, RoleTaskData> pair in Hero.MyHero.m_TaskList)
        {
            if (pair.Value.TaskData.bDailyTask)
            {
                m_showList.Add(pair.Value);
                if (pair.Value.nTaskStatus == (int)TASK_STATUS.UNACCEPTED)
                    bShowAccpet = true;
            }
        }


        m_btnRefresh.SetDisable(!bShowAccpet);

        m_showList.Sort(SortDailyTask);

        // Asks for at least 10 slots; for example, 4 tasks still give 10 slots, and the last 6 map
        // to null in GetTaskByIndex.
        m_grid.RefreshSlots(Mathf.Max(m_showList.Count,10));

        // Restores the generic detail text and clears slot selection, since sorting may have moved
        // tasks to different slots.
        ClearContent();

    }

    /// <summary>
    /// Shows the generic daily-task title and description and hides all three action buttons, but
    /// leaves m_selectedTask unchanged. Pass false to keep the slot selection, as SelectTask does
    /// for a null task.
    /// </summary>
    public void ClearContent(bool bNeedClearStatus = true)
    {
        m_contentTitle.text = GameConfig.GetString("TASK_DAILY_TITLE");
        m_contentDetial.text = GameConfig.GetString("TASK_DAILY_DESCRIPTION"); ;


        if (bNeedClearStatus)
            UITaskDailySlot.ClearSelectedStatus();
        
        m_btnAccept.gameObject.SetActive(false);
        m_btnTask.gameObject.SetActive(false);
        m_btnQuickFinish.gameObject.SetActive(false);
    }

    /// <summary>
    /// Task whose details are shown. DoButton, DoAccept and the confirmation callbacks act on
    /// whatever it holds at the moment they run.
    /// </summary>
    RoleTaskData m_selectedTask;
    public void SelectTask(RoleTaskData taskInfo)
    {
        m_selectedTask = taskInfo;


        if (taskInfo == null)
        {
            ClearContent(false);
            return;
        }

        StaticTaskData taskData = taskInfo.TaskData;
        m_contentTitle.text = taskData.strTaskName;


        string strFull = string.Empty;

        // Format arguments in order: start NPC title, request text, current phase, required phase
        // count.
        strFull = string.Format(GameConfig.GetString("TASKDETIAL"),
            GameConfig.Instance.NpcDB.FindNpcByID(taskData.nTaskStartNpc).titlename,
            taskData.strRequestText,
            taskInfo.nCurrentPhase,
            taskData.nTaskPhase);


        // The reward block is appended only when experience, gold or either item reward is
        // positive; each positive reward adds one line.
        if (taskData.nTaskExp > 0 || taskData.nTaskGold > 0 || taskData.nTaskReward1 > 0
            || taskData.nTaskReward2 > 0)
        {
            string strTemp = string.Empty;
            //城镇任务要经验在奖励里面
            if (taskData.nTaskExp > 0)
            {
                strTemp += string.Format(GameConfig.GetString("AWARDEXP"), taskData.nTaskExp) + "\n";
            }

            if (taskData.nTaskGold > 0)
                strTemp += string.Format(GameConfig.GetString("AWARDGOLD"), taskData.nTaskGold) + "\n";

            if (taskData.nTaskReward1 > 0)
            {
                // The item name, " x " and the amount are joined into a single format argument.
                strTemp += string.Format(GameConfig.GetString("AWARDITEM"), GameConfig.Instance.ItemDatabase.FindItemByID(taskData.nTaskReward1).name + " x " + taskData.nTaskReward1_Amount) + "\n";
            }
            if (taskData.nTaskReward2 > 0)
            {
                strTemp += string.Format(GameConfig.GetString("AWARDITEM"), GameConfig.Instance.ItemDatabase.FindItemByID(taskData.nTaskReward2).name + " x " + taskData.nTaskReward2_Amount) + "\n";
            }   

            strFull += string.Format(GameConfig.GetString("TASKAWARDS"), strTemp);
        }

        

        // Buttons follow the status: finished shows none, unaccepted shows Accept, and unfinished
        // shows the task button and quick finish. Any other status leaves the buttons as they
        // were.
        if (taskInfo.nTaskStatus == (int)TASK_STATUS.FINISHED)
        {
            m_btnAccept.gameObject.SetActive(false);
            m_btnTask.gameObject.SetActive(false);
            m_btnQuickFinish.gameObject.SetActive(false);
        }
        else if (taskInfo.nTaskStatus == (int)TASK_STATUS.UNACCEPTED)
        {
            m_btnAccept.gameObject.SetActive(true);
            m_btnTask.gameObject.SetActive(false);
            m_btnQuickFinish.gameObject.SetActive(false);
        }
        else if (taskInfo.nTaskStatus == (int)TASK_STATUS.UNFINISHED)
        {
            m_btnAccept.gameObject.SetActive(false);
            m_btnTask.gameObject.SetActive(true);
            m_btnQuickFinish.gameObject.SetActive(true);

            // Once the current phase reaches the required count, the task button finishes the
            // task; before that it offers to abandon it.
            if (taskInfo.nCurrentPhase >= taskInfo.TaskData.nTaskPhase)
                m_btnTaskLabel.text = GameConfig.GetString("TASKBTNFINISH");
            else
                m_btnTaskLabel.text = GameConfig.GetString("TASKBTNABORT");
        }

        m_contentDetial.text = strFull;
    }

    public void DoButton()
    {
        if (m_selectedTask  == null)
            return;

        if (m_selectedTask.nTaskStatus == (int)TASK_STATUS.FINISHED)
        {

        }
        else if (m_selectedTask.nTaskStatus == (int)TASK_STATUS.UNFINISHED)
        {
            // Uses the same phase rule as the label in SelectTask: a reached phase count claims
            // the reward, otherwise the player is asked to confirm giving up.
            if (m_selectedTask.nCurrentPhase >= m_selectedTask.TaskData.nTaskPhase)
            {
                // Each nonzero item reward needs one free backpack slot, so 0 to 2 are needed. For
                // example, two item rewards with one empty slot show the backpack-full box and
                // stop here.
                int nNeedRewardBackpack = 0;
                if (m_selectedTask.TaskData.nTaskReward1 != 0)
                    nNeedRewardBackpack += 1;
                if (m_selectedTask.TaskData.nTaskReward2 != 0)
                    nNeedRewardBackpack += 1;

                if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < nNeedRewardBackpack)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);  
                    return;
                }

                Hero.MyHero.TaskComplete(m_selectedTask.TaskData.nTaskID);
            }
            else
            {
                // SendDelTask runs after the player answers and deletes the task only on yes.
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("TASK_GIVE_UP"), SendDelTask);
            }
        }

    }



    public void DoAccept()
    {
        if (m_selectedTask == null)
            return;

    	// Only unaccepted tasks are passed to NewTaskDaily; other statuses do nothing.
    	if (m_selectedTask.nTaskStatus == (int)TASK_STATUS.UNACCEPTED)
        {
            if (Hero.MyHero.NewTaskDaily(m_selectedTask.TaskData.nTaskID))
            {
            }
        }
    }

    /// <summary>
    /// Message-box callback that reads m_selectedTask when the answer arrives, not when the box was
    /// opened.
    /// </summary>
    public bool SendDelTask(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.DelTask(m_selectedTask.TaskData.nTaskID);
        }
        
        return true;
    }

    /// <summary>
    /// Runs the same backpack check as DoButton, then asks for confirmation with the task's
    /// quick-finish price in the text. The request itself is sent only from SendQuickFinish on yes.
    /// </summary>
    public void DoQuickFinish()
    {
        int nNeedRewardBackpack = 0;
        if (m_selectedTask.TaskData.nTaskReward1 != 0)
            nNeedRewardBackpack += 1;
        if (m_selectedTask.TaskData.nTaskReward2 != 0)
            nNeedRewardBackpack += 1;

        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < nNeedRewardBackpack)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
            return;
        }


        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TASK_DAILY_QUICK_FINISH"), m_selectedTask.TaskData.nQuickFinishPrice),  SendQuickFinish);

    }

    public void DoRefreshPay()
    {
        // The paid refresh needs at least 30 VipGold, the same 30 shown in the confirmation text;
        // with less, the not-enough box appears and nothing is sent.
        if (Hero.MyHero.VipGold >= 30)
        {
            GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TASK_DAILY_PAY"), 30), SendPay);
        }
        else
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
        }
    }
    public bool SendPay(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestTask(TASK_OP_CODE.TASK_DAILY_REFRESH_PAY, 0);
        }
        
        return true;
    }

    public bool SendQuickFinish(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestTask(TASK_OP_CODE.TASK_DAILY_QUICK_FINISH, m_selectedTask.TaskData.nTaskID);
        }

        return true;
    }
}
