/*
 * Holds the static task table and a per-character view of a task's progress.
 * TaskManager.LoadFromCSV fills the static m_AllTaskList, which NextTask, GetTaskData,
 * GetFutureTask and GetTaskDataByNpc all read, so loading must come first. RoleTaskData pairs one
 * shared StaticTaskData row with the character's status and phase. For collection tasks it derives
 * the phase from the hero's backpack.
 */
using System.Collections.Generic;
using CSVHelper;

public class StaticTaskData
{
    public int nTaskID;

    public int nTaskType;
    
    public int nTaskParam;

	public int nTaskParam2;

    public int nTaskPhase; 

    public int nTaskReward1, nTaskReward1_Amount;
	public int nTaskReward2, nTaskReward2_Amount;
	public int nTaskReward3, nTaskReward3_Amount;

	public int nTaskGold;
	public int nTaskExp;

	public int nTaskStartNpc;
	public int nTaskEndNpc;

	public int nTaskSort; 
	public string strRequestText;

	public string strDescribe1;
	public string strDescribe2; 
	public string strDescribe3;

    public string strTaskName;

    public bool bMainTask;
    public int nLimitLevel;

    public int nTaskPreTaskID; 

    public bool bDailyTask;
    public bool bEpicTask;

    public int nTaskQualiy;
    public int nQuickFinishPrice;
    public int nTaskAutoWayNpc;

    public int nUIJumpStoryID;

    public int nTaskParam3;
    public int nTaskParam4;

    /// <summary>
    /// Builds a fresh list on each read by scanning the whole static table for tasks whose pre-task
    /// is this task; dictionary order, not task order, decides the order of the list.
    /// </summary>
    public List<int> NextTask
    {
        get
        {
            List<int> nextTask = new List<int>();
            foreach (KeyValuePair<int, StaticTaskData> t in TaskManager.m_AllTaskList)
            {
                if (t.Value.nTaskPreTaskID == this.nTaskID)
                {
                    nextTask.Add(t.Key);
                }
            }
            return nextTask;
        }
    }
}

public class RoleTaskData
{
    private int m_nCurrentPhase;
    private int m_nTaskStatus = (int)STaskStatus.UNCOMPLETED;
    public StaticTaskData TaskData;

    /// <summary>
    /// For collection task types the getter recomputes and stores the phase on every read. A
    /// completed task reports the full nTaskPhase; otherwise it reports the backpack count of item
    /// nTaskParam, capped at nTaskPhase. E.g. with phase 10, holding 14 gives 10 and holding 3
    /// gives 3. Other types return the last value set. TaskData must be set, and Hero.MyHero must
    /// exist for unfinished collection tasks.
    /// </summary>
    public int nCurrentPhase
    {
        get
        {
            if(this.TaskData.nTaskType == (int)TaskType.AssignmentCollection
                || this.TaskData.nTaskType == (int)TaskType.ForgeCollection)
            {
                if (this.m_nTaskStatus == (int)STaskStatus.COMPLETED)
                {
                    this.m_nCurrentPhase = this.TaskData.nTaskPhase;
                }
                else
                {
                    this.m_nCurrentPhase = Hero.MyHero.HeroBackpack.GetItemAmount(TaskData.nTaskParam);
					this.m_nCurrentPhase = System.Math.Min(this.m_nCurrentPhase, TaskData.nTaskPhase);
                }
            }
            return m_nCurrentPhase;
        }
        
        set
        {
            this.m_nCurrentPhase = value;
        }
    }

    public int nTaskStatus
    {
        get
        {
            return m_nTaskStatus;
        }

        set
        {
            this.m_nTaskStatus = value;
        }
    }
}


public class TaskManager : CsvLoader
{
    public static Dictionary<int, StaticTaskData> m_AllTaskList = new Dictionary<int, StaticTaskData>();

    public static List<int> m_FirstTask = new List<int>();

    public override string GetCsvFileName()
    {
        return "TaskConfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_AllTaskList.Clear();
        foreach (CsvRow row in rows)
        {
            int id = 0;
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
            else
			{
				if (!int.TryParse (values [0], out id))
					continue;
				if (m_AllTaskList.ContainsKey (id))
					continue;
				
				// Each row is guarded on its own, so a row with too few cells is logged and
				// skipped while the rest still load.
				try
				{
					StaticTaskData Task = new StaticTaskData ();
					Task.nTaskID = id;
					
					int.TryParse (values [1], out Task.nTaskPreTaskID);
					int.TryParse (values [2], out Task.nTaskType);
                    // Column 5 is the phase count and columns 3 and 4 are the two task parameters,
                    // so cells are not read in column order.
                    int.TryParse(values[5], out Task.nTaskPhase);
					int.TryParse (values [3], out Task.nTaskParam);
					int.TryParse (values [4], out Task.nTaskParam2);
					
					int.TryParse (values [6], out Task.nTaskReward1);
					int.TryParse (values [7], out Task.nTaskReward1_Amount);
					int.TryParse (values [8], out Task.nTaskReward2);
					int.TryParse (values [9], out Task.nTaskReward2_Amount);
					int.TryParse (values [10], out Task.nTaskReward3);
					int.TryParse (values [11], out Task.nTaskReward3_Amount);
					
					int.TryParse (values [12], out Task.nTaskGold);
					int.TryParse (values [13], out Task.nTaskExp);
					
					int.TryParse (values [14], out Task.nTaskStartNpc);
					int.TryParse (values [15], out Task.nTaskEndNpc);
					
					int.TryParse (values [16], out Task.nTaskSort);
					Task.strRequestText = values[17];
					Task.strDescribe1 = values [18].Replace ("\\n", "\n");
					Task.strDescribe2 = values [19].Replace ("\\n", "\n");
					Task.strDescribe3 = values [20].Replace ("\\n", "\n");
					Task.strTaskName = values [21];
					// Column 22 is a kind flag: "1" marks a main task, "2" an epic one, and
					// anything else neither.
					Task.bMainTask = values [22] == "1";
                    Task.bEpicTask = values[22] == "2";
					int.TryParse (values [23], out Task.nLimitLevel);
					// Quality comes from column 25 and the daily flag from column 24; column 28 is
					// not read.
					int.TryParse (values [25], out Task.nTaskQualiy);
                    Task.bDailyTask = values[24] == "1";
					
					int.TryParse (values [26], out Task.nQuickFinishPrice);
                    int.TryParse(values[27], out Task.nTaskAutoWayNpc);

                    int.TryParse(values[29], out Task.nUIJumpStoryID);

                    int.TryParse(values[30], out Task.nTaskParam3);
                    int.TryParse(values[31], out Task.nTaskParam4);								
					
					m_AllTaskList.Add (id, Task);		
				}
				catch(System.Exception ex)
				{
					UnityEngine.Debug.Log("TaskConfig.csv err:" + ex.Message);
				}
			}				
        }
		rows.Clear ();
		rows = null;
    }

    /// <summary>
    /// Always returns a new RoleTaskData. An unknown ID yields a placeholder whose nTaskID is -1
    /// instead of null. A found task shares the table's StaticTaskData object, so changes to it
    /// reach every holder.
    /// </summary>
    public static RoleTaskData GetTaskData(int nTaskID)
    {
        RoleTaskData rtData = new RoleTaskData();
        StaticTaskData std = new StaticTaskData();
        if (m_AllTaskList.TryGetValue(nTaskID, out std))
        {
            rtData.TaskData = std;
            rtData.nCurrentPhase = 0;
        }
        else
        {
            rtData.TaskData = new StaticTaskData();
            rtData.TaskData.nTaskID = -1;
        }

        return rtData;
    }

    /// <summary>
    /// Appends follow-up task IDs to the caller's list without clearing it first; this matches what
    /// NextTask computes.
    /// </summary>
    public static void GetFutureTask(int nTaskID,ref List<int> NextTaskList)
    {
        foreach (KeyValuePair<int, StaticTaskData> t in m_AllTaskList)
        {
            if (t.Value.nTaskPreTaskID == nTaskID)
            {
                NextTaskList.Add(t.Key);
            }
        }
        return;
    }

    /// <summary>
    /// True only when the task exists and starts at the given NPC. The lookup overwrites std either
    /// way: it holds the task even on an NPC mismatch, and null when the ID is unknown.
    /// </summary>
    public static bool GetTaskDataByNpc(int nTaskID,int nNpcID,ref StaticTaskData std)
    {
        if(m_AllTaskList.TryGetValue(nTaskID,out std))
        {
            if(std.nTaskStartNpc == nNpcID)
            {
                return true;
            }
        }
        return false;
    }

}
