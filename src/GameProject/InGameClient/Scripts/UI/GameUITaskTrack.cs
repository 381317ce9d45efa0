/*
 * Builds a list of tracked tasks from the hero's current tasks and future task IDs, sorts it by
 * task category, and shows one entry at a time in a title label and a content label.
 * ProcessCurTask rebuilds the list and Refresh draws the entry at m_curShowingIndex, so task
 * changes call them in that order, while NextTrack and PrevTrack move the index and redraw.
 * GotoNextPosition starts auto-pathing to the NPC picked by the shown entry, and OnFinishFind
 * clicks that NPC if the hero stops within 8 units of it. Event handlers are attached in Start and
 * removed in OnDestroy, and InitDelay is polled after a scene preload until the hero controller
 * exists.
 */
using UnityEngine;


public class GameUITaskTrack : MonoBehaviour
{

    /// <summary>
    /// The numeric values set the order used by SortShowData: main (0), then minor, daily and epic.
    /// </summary>
    public enum ShowTaskType
    {
        MAINTASK = 0,
        MINORTASK,
        DAILTYTASK,
        EPICTASK,
    }

    /// <summary>
    /// One tracker row. Future entries (isFutureTask true) are main tasks not yet taken and have no
    /// roleTask, so the methods below check isFutureTask before reading roleTask.
    /// </summary>
    public class ShowData
    {

        public StaticTaskData stask;

        public int autoWayNPC;
    
        public ShowTaskType type;

        public bool isFutureTask;

        public RoleTaskData roleTask;

        public ShowData()
        {
        }

        /// <summary>
        /// Maps the category to a localized header; MINORTASK and any other value fall through to
        /// the minor header.
        /// </summary>
        public string GetShowTitle()
        {
            string strReturn = System.String.Empty;

            if (type == ShowTaskType.MAINTASK)
            {
                strReturn = GameConfig.GetString("TASKTRACKMAIN");
            }
            else if (type == ShowTaskType.DAILTYTASK)
            {
                strReturn = GameConfig.GetString("TASKTRACKDAILY");
            }
            else if (type == ShowTaskType.EPICTASK)
            {
                strReturn = GameConfig.GetString("TASKTRACKEPIC");
            }
            else
            {
                strReturn = GameConfig.GetString("TASKTRACKMINOR");
            }

            return strReturn;
        }

        /// <summary>
        /// A future task gets the TASK_FIND_NPC text filled with the start NPC's title name.
        /// Otherwise progress is appended: request text "Kill wolves" at phase 2 of 5 gives "Kill
        /// wolves 2/5".
        /// </summary>
        public string GetShowContent()
        {
            string strReturn = System.String.Empty;

            if (isFutureTask)
            {
                strReturn = System.String.Format(GameConfig.GetString("TASK_FIND_NPC"), GameConfig.Instance.NpcDB.FindNpcByID(stask.nTaskStartNpc).titlename);
            }
            else
            {
                strReturn = stask.strRequestText;
                strReturn += System.String.Format(" {0}/{1}", roleTask.nCurrentPhase, stask.nTaskPhase);
            }

            return strReturn;
        }

        /// <summary>
        /// Picks the NPC to walk to: the start NPC for a future task, the end NPC once the current
        /// phase equals the phase count (for example 5 of 5), and the task's auto-way NPC in every
        /// other case.
        /// </summary>
        public int GetAutoWayNPC()
        {
            if (isFutureTask)
            {
                return stask.nTaskStartNpc;
            }
            else if (roleTask.nCurrentPhase == stask.nTaskPhase)
            {
                return stask.nTaskEndNpc;
            }

            return stask.nTaskAutoWayNpc;
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no tracker exists.
    /// </summary>
    private static GameUITaskTrack mInstance = null;
    public static GameUITaskTrack Instance
    {
        get { return mInstance; }
    }

    public GameObject m_uiRoot;
    public UILabel m_lblContent;
    public UILabel m_lblTitle;

    private NpcController m_targetNpc;
    private int m_nTargetNpc;

    public System.Collections.Generic.List<ShowData> m_showingList = new System.Collections.Generic.List<ShowData>();
    /// <summary>
    /// Static, so it outlives this component; it is reset to 0 on TASKINFO changes and pulled back
    /// into range by Refresh.
    /// </summary>
    public static int m_curShowingIndex = 0;

    private ShowTaskType curTaskType;

    /// <summary>
    /// Entry last drawn by Refresh; GotoNextPosition does nothing while it is null.
    /// </summary>
    private ShowData m_curShowData;
    
    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;        
        // onFinishFind is only attached in InitDelay once a controller exists, so it is detached
        // only when a controller is present.
        if (Hero.MyHero.heroController != null)
        {
            Hero.MyHero.heroController.onFinishFind -= OnFinishFind;
        }
        Hero.MyHero.onHeroItemChanged -= HandleItemChanged;
        mInstance = null;
        // Stops the InitDelay polling that SCENE_PRE_LOAD_FINISH starts.
        CancelInvoke("InitDelay");
    }

    void Start()
    {
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        Hero.MyHero.onHeroItemChanged += HandleItemChanged;

        this.ProcessCurTask();
        this.Refresh();
    }

    /// <summary>
    /// Calling with true on an empty list first activates the root, then Refresh calls
    /// SetShow(false), so the panel ends up hidden.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (m_uiRoot.activeSelf != bValue)
        {
            m_uiRoot.SetActive(bValue);
        }

        if (bValue)
        {
            this.Refresh();
        }
    }

    /// <summary>
    /// Runs every 0.1 s after a scene preload; once the hero controller exists it attaches
    /// OnFinishFind, runs the auto-way check and cancels its own repetition.
    /// </summary>
    public void InitDelay()
    {
        if (Hero.MyHero.heroController != null)
        {
            Hero.MyHero.heroController.onFinishFind += OnFinishFind;
            Hero.MyHero.AutoWayCheck();
            CancelInvoke("InitDelay");
        }
    }

    /// <summary>
    /// Redraws only while the panel is visible.
    /// </summary>
    void HandleItemChanged()
    {
        if (m_uiRoot.activeSelf)
        {
            this.Refresh();
        }
    }

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.TASKINFO)
        {
            // The list is rebuilt in a new order, so tracking restarts from the first entry.
            m_curShowingIndex = 0;
            this.ProcessCurTask();
            this.Refresh();
        }
    }

    //Sort According to taskType
    public static int SortShowData(ShowData adata, ShowData bdata)
    {
        // Ascending by enum value; List.Sort is not stable, so entries of the same category may
        // come out in any order.
        return (int)adata.type - (int)bdata.type;
    }

    public void NextTrack()
    {
        // Wraps past the end: with 3 entries, index 2 becomes 0. With an empty list the index
        // becomes 0 and Refresh hides the panel.
        if (++m_curShowingIndex >= m_showingList.Count)
        {
            m_curShowingIndex = 0;
        }

        this.Refresh();
    }

    public void PrevTrack()
    {
        // Wraps below zero to the last entry; an empty list keeps the index at 0.
        if (--m_curShowingIndex < 0)
        {
            if (m_showingList.Count > 0)
            {
                m_curShowingIndex = m_showingList.Count - 1;
            }
            else
            {
                m_curShowingIndex = 0;
            }
        }

        this.Refresh();
    }

    public void ProcessCurTask()
    {
        // Rebuilt from scratch every time, so entries never pile up across calls.
        m_showingList.Clear();
        foreach (System.Collections.Generic.KeyValuePair<int, RoleTaskData> pair in Hero.MyHero.m_TaskList)
        {
            // Main tasks are always listed, whatever their status.
            if (pair.Value.TaskData.bMainTask)
            {
                ShowData data = new ShowData();
                data.isFutureTask = false;
                data.roleTask = pair.Value;
                data.stask = pair.Value.TaskData;
                data.type = ShowTaskType.MAINTASK;
                m_showingList.Add(data);
            }
            else if (pair.Value.TaskData.bDailyTask)
            {
                // Daily tasks are listed only while nTaskStatus is 2.
                if(pair.Value.nTaskStatus == 2)
                {
                    ShowData data = new ShowData();
                    data.isFutureTask = false;
                    data.roleTask = pair.Value;
                    data.stask = pair.Value.TaskData;
                    data.type = ShowTaskType.DAILTYTASK;
                    m_showingList.Add(data);
                }
            }
            else
            {
                // Anything neither main nor daily is filed as epic or minor by bEpicTask.
                ShowData data = new ShowData();
                data.isFutureTask = false;
                data.roleTask = pair.Value;

                //Must be minor or epic
                if (pair.Value.TaskData.bEpicTask)
                {
                    data.type = ShowTaskType.EPICTASK;
                }
                else
                {
                    data.type = ShowTaskType.MINORTASK;
                }

                data.stask = pair.Value.TaskData;
                m_showingList.Add(data);
            }
        }
        // Future task IDs are looked up in the global task table by ID, and only main ones are
        // listed; their roleTask stays null.
        foreach (int nTaskID in Hero.MyHero.m_FutureTask)
        {
            if (TaskManager.m_AllTaskList[nTaskID].bMainTask)
            {
                ShowData data = new ShowData();
                data.isFutureTask = true;
                data.stask = TaskManager.m_AllTaskList[nTaskID];
                data.type = ShowTaskType.MAINTASK;
                m_showingList.Add(data);
            }
        }
        m_showingList.Sort(SortShowData);

    }

    public void Refresh()
    {
        // An empty list hides the panel, and m_curShowData keeps whatever entry was last drawn.
        if (m_showingList.Count == 0)
        {
            this.SetShow(false);
            return;
        }

        // Handles a list that shrank: index 3 with 2 entries goes back to 0.
        if (m_curShowingIndex >= m_showingList.Count)
        {
            m_curShowingIndex = 0;
        }

        m_curShowData = m_showingList[m_curShowingIndex];

        m_lblTitle.text = m_curShowData.GetShowTitle();
        m_lblContent.text = m_curShowData.GetShowContent();
    }

    /// <summary>
    /// Besides starting the walk, it stores the shown task's story and task IDs on the hero.
    /// </summary>
    public void GotoNextPosition()
    {
        if (m_curShowData == null)
        {
            return;
        }

        Hero.MyHero.AutoWayToNpc(m_curShowData.GetAutoWayNPC());

        Hero.MyHero.UIJumpToStoryID = m_curShowData.stask.nUIJumpStoryID;
        Hero.MyHero.UIJumpToTaskID = m_curShowData.stask.nTaskID;
    }

    public void OnFinishFind()
    {
        // Looks up the NPC the hero's current auto-way targets, not necessarily the tracker's
        // shown entry.
        m_targetNpc = PublicZoneController.Instance.FindNpcByID(Hero.MyHero.GetAutoWayNpcID());

        if (m_targetNpc != null)
        {
            // The NPC is clicked only if the hero stopped less than 8 units away.
            if (Vector3.Distance(Hero.MyHero.heroController.transform.position, m_targetNpc.transform.position) < 8f)
            {
                m_targetNpc.OnClick();
            }

            // Auto-way info is cleared whenever the NPC was found, whether it was clicked or not.
            Hero.MyHero.CleanAutoWayInfo();
        }
    }

    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            // Task data arrived: the list is rebuilt, and the panel is shown only if its parent
            // object is active.
            case MPETypes.LOAD_ROLE_TASK:
                {
                    this.ProcessCurTask();
                    if (m_uiRoot.transform.parent.gameObject.activeSelf)
                    {
                        this.SetShow(true);
                    }
                    this.Refresh();
                }
                break;
            case MPETypes.SCENE_PRE_LOAD_FINISH:
                // Starts InitDelay at once and repeats it every 0.1 s until InitDelay cancels it.
                InvokeRepeating("InitDelay", 0, 0.1f);
                break;
            default: break;
        }
    }
}
