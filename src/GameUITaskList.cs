/*
 * Builds and shows the hero's task log with three tabs: in progress, finished and available to
 * accept. RefreshList sorts every task from TaskManager.m_AllTaskList into three lists. SelectSort
 * then points m_showlist at the current tab's list and sizes the grid, which reads entries back
 * through GetTaskByIndex. SelectTask fills the detail text and, only on map type 2, decides which
 * action buttons appear. The auto-way and give-up handlers act on the task stored by SelectTask.
 * Gold labels and the list refresh from hero attribute events only while the panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUITaskList : MonoBehaviour {

	/// <summary>
	/// Display record for one row; rows built for the finished tab leave status unset.
	/// </summary>
	public class TaskInfo
	{
		public int TaskID;
		public string TaskName;
		public int curPhase;
		public int maxCount;
		public TASK_STATUS status;

        public bool bIsFinished;//日常任务是否完成
	}
	public enum TAB_STATUS
	{ 
		UNACCPET = 0,
		UNFINISH,
		FINISHED
	}

	private static GameUITaskList mInstance;

    public GameObject m_uiRoot;
    public TaskListGrid m_grid;
    public UILabel m_lblGold;
    public UILabel m_lblGoldVip;
    public UILabel m_contentTitle;
    public UILabel m_contentDetial;
    public GameObject m_btnTask;
    public GameObject m_btnAutoWay;

    /// <summary>
    /// Refers to one of the three lists below rather than a copy, so RefreshList refills it in
    /// place.
    /// </summary>
    public List<TaskInfo> m_showlist;
	private TaskInfo m_selectedTask;
	private TAB_STATUS m_curIsShowCompleted = TAB_STATUS.UNFINISH;

	public List<TaskInfo> m_completedList = new List<TaskInfo>();
	public List<TaskInfo> m_uncompletedList = new List<TaskInfo>();
	public List<TaskInfo> m_unacceptedList = new List<TaskInfo>();

	public static GameUITaskList Instance {
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this; 
	}
	
	void Start()
	{
		SetShow(false);
	}
	
	void OnDestroy()
	{
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
		mInstance = null;
	}

    public void SetShow(bool bValue)	
	{
        if (m_uiRoot.activeSelf != bValue)
        {
            m_uiRoot.SetActive(bValue);
            if (bValue)
            {
                // Subscribed on show and removed on hide; OnDestroy also removes it, which covers
                // destruction while the panel is open.
                Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();

                // SelectSort picks the list before RefreshList fills it; RefreshList then calls
                // SelectSort again so the grid matches the new counts.
                SelectSort(m_curIsShowCompleted);
                RefreshList();
            }
            else
            {
                Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
            }

        }
	
	}
    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (!m_uiRoot.activeSelf)
            return;

        switch (type)
        {
            case Hero.E_ATTR_DATA.GOLD:
            case Hero.E_ATTR_DATA.VIPGOLD:
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
                break;
            case Hero.E_ATTR_DATA.TASKINFO:
                RefreshList();
                break;
        }
    }

	public void SelectSort(TAB_STATUS status)
	{
		m_curIsShowCompleted = status;
		if(status == TAB_STATUS.FINISHED)
		{
			m_showlist = m_completedList;
		}
		else if(status == TAB_STATUS.UNACCPET )
		{
			m_showlist = m_unacceptedList;
		}
		else
		{
			m_showlist = m_uncompletedList;
		}
        m_btnTask.SetActive(false);
        m_btnAutoWay.SetActive(false);
        // At least 10 grid slots are drawn; GetTaskByIndex returns null for any index past the
        // list length.
        m_grid.RefreshSlots(Math.Max(10, GetTaskCount()));
        ClearContent();
	}

	public void OnTabUnaccept(bool bValue)
	{
		if(bValue)
		{
			SelectSort(TAB_STATUS.UNACCPET);
		}
	}

	public void OnTabUnfinish(bool bValue)
	{
		if(bValue)
		{
			SelectSort(TAB_STATUS.UNFINISH);
		}
	}

	public void OnTabFinished(bool bValue)
	{
		if(bValue)
		{
			SelectSort(TAB_STATUS.FINISHED);
		}
	}
	
	public TaskInfo GetTaskByIndex(int nIndex)
	{
		if (nIndex < m_showlist.Count)
			return m_showlist[nIndex];
		return null;
	}

    public int GetTaskCount() 
	{ 
		return m_showlist.Count; 
	}

	public void RefreshList()
	{
		m_completedList.Clear();
		m_uncompletedList.Clear();
		m_unacceptedList.Clear();

		foreach (var pair in TaskManager.m_AllTaskList)
		{
			// A task in m_CompleteTask goes to the finished tab unless it is daily, in which case
			// it appears on no tab at all.
			if (Hero.MyHero.m_CompleteTask.Contains(pair.Value.nTaskID))
			{
                if (pair.Value.bDailyTask)//日常任务
                {
                    continue;
                }

				TaskInfo info = new TaskInfo();
				info.TaskID = pair.Value.nTaskID;
				info.TaskName = pair.Value.strTaskName;
                info.curPhase = info.maxCount = pair.Value.nTaskPhase;
                info.bIsFinished = true;
				m_completedList.Add(info);
			}
			else if (Hero.MyHero.m_TaskList.ContainsKey(pair.Value.nTaskID))
			{

                // Daily tasks with nTaskStatus 1 are left out; status 3 moves them to the finished
                // tab, with the phase shown as full.
                if (pair.Value.bDailyTask && Hero.MyHero.m_TaskList[pair.Value.nTaskID].nTaskStatus == 1)//日常任务完成任务
                {
                    continue;
                }

				TaskInfo info = new TaskInfo();
				info.TaskID = pair.Value.nTaskID;
				info.TaskName = pair.Value.strTaskName;
				info.curPhase = Hero.MyHero.m_TaskList[pair.Value.nTaskID].nCurrentPhase;
				info.maxCount = pair.Value.nTaskPhase;
				// Reaching the last phase marks the task FINISHED, which SortTask uses to put it
				// ahead of tasks still in progress.
				if(info.curPhase == info.maxCount)
				{
					info.status = TASK_STATUS.FINISHED;
				}
				else
				{
					info.status = TASK_STATUS.UNFINISHED;
				}

                //日常任务
                if (pair.Value.bDailyTask && Hero.MyHero.m_TaskList[pair.Value.nTaskID].nTaskStatus == 3)//日常任务已完成
                {
                    info.curPhase = info.maxCount;
                    info.bIsFinished = true;
                    m_completedList.Add(info);

                    continue;
                }


				m_uncompletedList.Add(info);
			}
			else if(!pair.Value.bDailyTask && Hero.MyHero.m_FutureTask.Contains(pair.Value.nTaskID) && Hero.MyHero.Level >= pair.Value.nLimitLevel)
			{
				TaskInfo info = new TaskInfo();
				info.TaskID = pair.Value.nTaskID;
				info.TaskName = pair.Value.strTaskName;
				info.status = TASK_STATUS.UNACCEPTED;
				info.curPhase = 0;
				info.maxCount = pair.Value.nTaskPhase;
				m_unacceptedList.Add(info);
			}
		}
		
		// Only the in-progress list is sorted; the other two keep the enumeration order of
		// m_AllTaskList.
		m_uncompletedList.Sort(SortTask);
		SelectSort(m_curIsShowCompleted);
	}

	public void ClearContent(bool bNeedClearStatus = true)
    {
		m_contentTitle.text = GameConfig.GetString("TASKTITLE");
        m_contentDetial.text = GameConfig.GetString("TASKCONTENT");
        if (bNeedClearStatus)
        {
            UITaskItemSlot.ClearSelectedStatus();
        }
        // Outside map type 2 the action buttons are hidden; SelectTask only changes them on that
        // map type.
        if (Hero.MyHero.CurrentMapInfo.MapType != 2)
        {
            m_btnTask.SetActive(false);
            m_btnAutoWay.SetActive(false);
        }
    }

    /// <summary>
    /// Sorts in descending order of score: FINISHED adds 10,000,000 and UNFINISHED adds 5,000,000
    /// to the task ID. For example, finished task 12 scores 10000012 and unfinished task 30 scores
    /// 5000030. The comparison gives 5000030 - 10000012 &lt; 0, so task 12 comes first. Among tasks
    /// of equal status, higher IDs come first.
    /// </summary>
    static int SortTask(TaskInfo a, TaskInfo b)
    {


		int s1 = 0;
		int s2 = 0;
		if(a.status == TASK_STATUS.FINISHED) { s1 = 10000000; }
		else if(a.status == TASK_STATUS.UNFINISHED) {s1 = 5000000; }
		s1 += a.TaskID;
		if(b.status == TASK_STATUS.FINISHED) { s2 = 10000000; }
		else if(b.status == TASK_STATUS.UNFINISHED) {s2 = 5000000; }
		s2 += b.TaskID;

        return s2 - s1;
    }

    public void SelectTask(TaskInfo taskInfo)
    {
        m_selectedTask = taskInfo;
        if (taskInfo == null)
        {
            // Passing false resets the detail text but keeps the row selection markers.
            ClearContent(false);
            return;
        }

        StaticTaskData data = TaskManager.m_AllTaskList[taskInfo.TaskID];
		m_contentTitle.text = data.strTaskName;
        string textDetial = string.Empty;
        // The detail text fills TASKDETIAL with the start NPC's title, the request text and the
        // phase counter. A reward block is appended only if some reward value is positive, with
        // one line per reward.
        textDetial = string.Format(GameConfig.GetString("TASKDETIAL"), GameConfig.Instance.NpcDB.FindNpcByID(data.nTaskStartNpc).titlename, data.strRequestText, taskInfo.curPhase, taskInfo.maxCount);
		if (data.nTaskExp > 0 || data.nTaskGold > 0 || data.nTaskReward1 > 0 || data.nTaskReward2 > 0)
        {
            string textAward = string.Empty;
			if (data.nTaskExp > 0)
            {
                textAward += string.Format(GameConfig.GetString("AWARDEXP"), data.nTaskExp) + "\n";
            }
			if (data.nTaskGold > 0)
            {
                textAward += string.Format(GameConfig.GetString("AWARDGOLD"), data.nTaskGold) + "\n";
            }
			if (data.nTaskReward1 > 0)
            {
				textAward += string.Format(GameConfig.GetString("AWARDITEM"), GameConfig.Instance.ItemDatabase.FindItemByID(data.nTaskReward1).name + " x " + data.nTaskReward1_Amount) + "\n";
            }
			if (data.nTaskReward2 > 0)
            {
				textAward += string.Format(GameConfig.GetString("AWARDITEM"), GameConfig.Instance.ItemDatabase.FindItemByID(data.nTaskReward2).name + " x " + data.nTaskReward2_Amount) + "\n";
            }
            textDetial += string.Format(GameConfig.GetString("TASKAWARDS"), textAward);
        }

        if (Hero.MyHero.CurrentMapInfo.MapType == 2)
        {
            if (m_curIsShowCompleted == TAB_STATUS.UNACCPET)
            {
                m_btnTask.SetActive(false);
                m_btnAutoWay.SetActive(true);
            }
            else if (m_curIsShowCompleted == TAB_STATUS.UNFINISH)
            {
				// On the in-progress tab, main tasks never show m_btnTask and other tasks do;
				// auto-way is shown for both.
				if (data.bMainTask)
                {
                    m_btnTask.SetActive(false);
                }
                else
                {
                    m_btnTask.SetActive(true);
                }
                m_btnAutoWay.SetActive(true);
            }
            else
            {
                m_btnTask.SetActive(false);
                m_btnAutoWay.SetActive(false);
            }
        }

        m_contentDetial.text = textDetial;
    }

    public void DoButtonAutoWay()
    {
        if (m_selectedTask == null)
            return;

        if (m_curIsShowCompleted == TAB_STATUS.UNACCPET )
        {
            StaticTaskData data = TaskManager.m_AllTaskList[m_selectedTask.TaskID];
			Hero.MyHero.AutoWayToNpc(data.nTaskStartNpc);
            Hero.MyHero.UIJumpToStoryID = data.nUIJumpStoryID;
        }
        else if (m_curIsShowCompleted == TAB_STATUS.UNFINISH)
        {
            StaticTaskData data = TaskManager.m_AllTaskList[m_selectedTask.TaskID];
            Hero.MyHero.UIJumpToStoryID = data.nUIJumpStoryID;

            // A task whose phases are all done routes to its end NPC, and otherwise to
            // nTaskAutoWayNpc. Tasks on the finished tab get no route.
            if (m_selectedTask.maxCount == m_selectedTask.curPhase)
            {
                Hero.MyHero.AutoWayToNpc(data.nTaskEndNpc);
            }
            else
            {
                Hero.MyHero.AutoWayToNpc(data.nTaskAutoWayNpc);
            }
        }
    }

    public void DoButtonGiveUp()
    {
       if (m_selectedTask == null)
            return;

       // SendDelTask reads m_selectedTask when the answer arrives, not when the box opens.
       GameUIMessageBox.DoMessageBox(GameConfig.GetString("TASK_GIVE_UP"), SendDelTask, false);
    }

    public bool SendDelTask(bool bYes)
    {
        if (bYes)
        {
            // Returns true whatever the answer; a no answer changes nothing.
            Hero.MyHero.DelTask(m_selectedTask.TaskID);
        }
        return true;
    }
}
