/*
 * Task-list row that works like the daily task row but reads a GameUITaskList.TaskInfo. Start
 * clears the row, numbers it as index plus one, registers it in ms_slots and refreshes it. A click
 * moves the highlight to this row, selects its task and may advance the help flow.
 */
using UnityEngine;
using System.Collections.Generic;
public class UITaskItemSlot : MonoBehaviour
{
	//要显示的任务编号
	public int nIndexOfTask = 0;
	public UILabel m_lblNumber;
	public UILabel m_lblContent;
	public UILabel m_lblContentSelected;
	public UISprite m_imgNumber;
	public UISprite m_imgNumberSelected;
	public UISprite m_imgItem;
	public UISprite m_imgItemSelected;

	public GameUITaskList.TaskInfo m_task;

	/// <summary>
	/// Registry keyed by task index and shared by all rows. A duplicate index replaces the earlier
	/// row.
	/// </summary>
	public static Dictionary<int,UITaskItemSlot> ms_slots = new Dictionary<int,UITaskItemSlot>();

	public static void ClearSelectedStatus()
	{
		foreach(KeyValuePair<int, UITaskItemSlot> slot in ms_slots)
		{
			slot.Value.SetSelected(false);
		}
	}

	void Start()
	{
		Clean();
		m_lblNumber.text = (nIndexOfTask + 1).ToString();
		ms_slots[nIndexOfTask] = this;
		Refresh();
	}
	
	void OnDestroy()
	{
		// Clears the entries of every row, not just this one.
		ms_slots.Clear();
	}

	public void Clean()
	{
		m_task = null;
		m_lblContent.text = m_lblContentSelected.text = string.Empty;
		SetSelected(false);
	}

	public void Refresh()
	{
		m_task = GameUITaskList.Instance.GetTaskByIndex(nIndexOfTask);
		if(m_task == null)
		{
			Clean();
			return;
		}
		string strContent = m_task.TaskName;
		// Progress such as " 3/10 " is appended for both UNFINISHED and FINISHED status. Nothing
		// is appended for UNACCEPTED tasks or when bIsFinished is set.
		if (!m_task.bIsFinished)
		{
			if (m_task.status == TASK_STATUS.UNFINISHED)
			{
				strContent += string.Format(" {0}/{1} ", m_task.curPhase, m_task.maxCount);
			}
			else if (m_task.status == TASK_STATUS.FINISHED)
			{
				strContent += string.Format(" {0}/{1} ", m_task.curPhase, m_task.maxCount);
			}
			else if (m_task.status == TASK_STATUS.UNACCEPTED)
			{
			}
		}
		m_lblContent.text = m_lblContentSelected.text = strContent;
	}

	void SetSelected(bool bPress)
	{
		m_lblContentSelected.enabled = bPress;
		m_imgNumberSelected.enabled = bPress;
		m_imgItemSelected.enabled = bPress;
	}

	void OnClick()
	{
		ClearSelectedStatus();
		SetSelected(true);

		GameUITaskList.Instance.SelectTask(m_task);
		
		//guide
		if (HelpFlowConfig.CurrentHelpFlowID == 5)
		{
			if (HelpFlowConfig.CurrentSequenceNumber == 4)
			{
				UnLock_Datas.Instance.ShowHelpFlow();
			}
		}
	}
}
