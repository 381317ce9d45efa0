/*
 * Shows one daily task row. Start clears the row and numbers it from nIndexOfTask (index 0 shows
 * "1") unless isReset was cleared first. It then registers the row in the static ms_slots under
 * its index and fills it through Refresh from GameUIDailyTask. Each label and sprite has a normal
 * copy and a selected copy. A click clears the highlight on every registered row, highlights this
 * one and passes its task to GameUIDailyTask.SelectTask.
 */
using UnityEngine;
using System.Collections.Generic;
public class UITaskDailySlot : MonoBehaviour
{
	public int nIndexOfTask = 0;
	public UILabel m_lblNumber;
	public UILabel m_lblContent;
	public UILabel m_lblContentSelected;
	public UILabel m_lblTaskStatus;
	public UILabel m_lblTaskStatusSelected;
	public UISprite m_imgNumber;
	public UISprite m_imgNumberSelected;
	public UISprite m_imgItem;
	public UISprite m_imgItemSelected;

	public RoleTaskData m_task;

	/// <summary>
	/// The registry is keyed by task index and shared by all rows. A later row with the same index
	/// replaces the earlier entry.
	/// </summary>
	public static Dictionary<int,UITaskDailySlot> ms_slots = new Dictionary<int,UITaskDailySlot>();
	
	private bool _isReset = true;
	public bool isReset {
		get {
			return _isReset;
		} set {
			this._isReset = value;
		}
	}

	public static void ClearSelectedStatus()
	{
		foreach(KeyValuePair<int, UITaskDailySlot> slot in ms_slots)
		{
			slot.Value.SetSelected(false);
		}
	}
	
	void Start()
	{
		Clean();
		// isReset only has an effect if it is set before Start runs. When it is false, the number
		// label keeps whatever text it already had.
		if (_isReset == true)
		{
			m_lblNumber.text = (nIndexOfTask + 1).ToString();
		}
		ms_slots[nIndexOfTask] = this;
		Refresh();
	}

	void OnDestroy()
	{
		// This empties the whole registry, so destroying any one row drops the entries of all
		// rows.
		ms_slots.Clear();
	}

	public void Clean()
	{
		m_task = null;
		m_lblContentSelected.text = m_lblContent.text = string.Empty;
		m_lblTaskStatusSelected.text = m_lblTaskStatus.text = string.Empty;
		SetSelected(false);
	}

	public void Refresh()
	{
		m_task = GameUIDailyTask.Instance.GetTaskByIndex(nIndexOfTask);
		if(m_task == null)
		{
			Clean();
			return;
		}
		
		string strContent = m_task.TaskData.strTaskName;
		
		// Status 2 appends progress: phase 2 of 5 gives " 2/5 ". It shows the TASKTOFINISH text
		// once the current phase equals the phase count. Status values other than 1, 2 and 3 leave
		// the status labels as they were.
		if(m_task.nTaskStatus == 2)
		{
			strContent += string.Format(" {0}/{1} ", m_task.nCurrentPhase, m_task.TaskData.nTaskPhase);
			if (m_task.nCurrentPhase == m_task.TaskData.nTaskPhase)
			{
				m_lblTaskStatusSelected.text = m_lblTaskStatus.text = GameConfig.GetString("TASKTOFINISH");
			}
			else
			{
				m_lblTaskStatusSelected.text = m_lblTaskStatus.text = GameConfig.GetString("TASKACCPETED");
			}
		}
		else if(m_task.nTaskStatus == 3)
		{
			m_lblTaskStatusSelected.text = m_lblTaskStatus.text = GameConfig.GetString("TASKFINISHED");
		}
		else if(m_task.nTaskStatus == 1)
		{
			m_lblTaskStatusSelected.text = m_lblTaskStatus.text = string.Empty;
		}

		m_lblContentSelected.text = m_lblContent.text = strContent;
	}

	/// <summary>
	/// Only the selected copies are toggled. The normal labels and sprites are never changed here.
	/// </summary>
	void SetSelected(bool bPress)
	{
		m_lblContentSelected.enabled = bPress;
		m_imgNumberSelected.enabled = bPress;
		m_imgItemSelected.enabled = bPress;
		m_lblTaskStatusSelected.enabled = bPress;
	}

	void OnClick()
	{
		ClearSelectedStatus();
		SetSelected(true);
		
		GameUIDailyTask.Instance.SelectTask(m_task);
	}
}
