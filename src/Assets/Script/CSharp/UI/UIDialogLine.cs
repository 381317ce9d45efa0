/*
 * Displays one entry of the dialog's task list, picked by nIndex from GameUIDialog. Refresh looks
 * up the line, colors the label by whether its task is a main task, and appends a localized status
 * suffix; an empty slot shows blank text. Clicking a filled line hands it back to
 * GameUIDialog.DoDialogLine.
 */
using UnityEngine;

public class UIDialogLine : MonoBehaviour
{
    public int nIndex;
    private UIDialogLineData m_item = null;
    public UILabel m_showText;

	// Use this for initialization
	void Start () 
    {
        Refresh();
	}

    public void Refresh()
    {
        m_item = GameUIDialog.Instance.GetLineByIndex( nIndex );

        if( m_item == null )
        {
            m_showText.text = string.Empty;
        }
        else
        {
            int nUID = m_item.nUID;
            // The line's nUID keys the global task table, which supplies both the main-task flag
            // and the displayed name.
            if( TaskManager.m_AllTaskList[nUID].bMainTask )
            {
                m_showText.color = Color.yellow;
            }
            else
            {
                m_showText.color = Color.white;
            }
            m_showText.text = TaskManager.m_AllTaskList[nUID].strTaskName;

            if( m_item.eStatus == TASK_STATUS.FINISHED )
            {
                m_showText.text += "(" + GameConfig.GetString("TASKTOFINISH") + ")";
            }
            else if( m_item.eStatus == TASK_STATUS.UNACCEPTED )
            {
                m_showText.text += "(" + GameConfig.GetString("TASKTABUNACCEPT") + ")";
            }
            else if( m_item.eStatus == TASK_STATUS.UNFINISHED )
            {
                m_showText.text += "(" + GameConfig.GetString("TASKTABUNFINISHED") + ")";
            }
        }
    }

    public void OnClick()
    {
        if (m_item != null)
        {
            GameUIDialog.Instance.DoDialogLine(m_item);
        }
    }
}
