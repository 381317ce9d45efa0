/*
 * Keeps the gift tasks' per-task state and the activity time windows sent by the server, and sends
 * the gift requests. ProcessOperationResponse reads the sub operation from key 0 and updates
 * m_Infos or m_Times. It then refreshes the matching GiftItem rows when UIGoftPanel exists. Every
 * request goes through Send, which puts the sub operation under key 0 and any task id under key 1.
 * GetExistByType answers only from m_Times, so it is false until an open list has arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Network handler of the gift (active) tasks, op 137 (E_OP_TYPE.OP_ACTIVE_TASK).
// Key 0 holds the sub operation (E_ACTIVE_TASK_TYPE).
//   DATA (1):      key 1 = { taskId : { 0 phase, 1 received (byte 1), 2 complete (byte 1) } }
//   UPDATE (2):    key 1 = taskId, key 2 = phase, key 3 = complete (byte 1)
//   RECEIVE (3), RE_RECEIVE (6): key 1 = taskId; return code 0 = taken
//   OPEN_LIST (7): key 1 = { gift type : { 0 start, 1 end } } (times as text; no end = forever)
public class UIGiftNetMsg
{
    /// <summary>
    /// Created when the type is initialized and never replaced; ClearData empties its maps instead.
    /// </summary>
    public static readonly UIGiftNetMsg Instance = new UIGiftNetMsg();

    /// <summary>
    /// Keyed by task id. UPDATE and RECEIVE also create entries for tasks that DATA never listed.
    /// </summary>
    private Dictionary<int, GiftInfo> m_Infos = new Dictionary<int, GiftInfo>();
    /// <summary>
    /// Keyed by gift type; each open list replaces its contents.
    /// </summary>
    private Dictionary<int, GiftTime> m_Times = new Dictionary<int, GiftTime>();

    public void ClearData()
    {
        m_Infos.Clear();
        m_Times.Clear();
    }

    public GiftInfo findDataById(int taskId)
    {
        GiftInfo info;
        m_Infos.TryGetValue(taskId, out info);
        return info;
    }

    public GiftTime findTimeById(int activeId)
    {
        GiftTime time;
        m_Times.TryGetValue(activeId, out time);
        return time;
    }

    // Whether the server opened the gift activity of this type and it is running now.
    public bool GetExistByType(int type)
    {
        GiftTime time = findTimeById(type);
        if (time == null)
        {
            return false;
        }
        if (time.isForever)
        {
            return true;
        }
        DateTime now = DateTime.Now;
        // Both ends are inclusive: with a window of 10:00 to 12:00, exactly 12:00 still counts as
        // running.
        return now >= time.startTime && now <= time.endTime;
    }

    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // Responses without a sub operation are ignored.
        if (!operationResponse.Parameters.ContainsKey((byte)0))
        {
            return;
        }

        // Unboxing needs the value to be exactly a byte; any other boxed numeric type throws
        // InvalidCastException.
        byte type = (byte)operationResponse.Parameters[(byte)0];
        switch (type)
        {
            case (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_DATA:
                if (operationResponse.Parameters.ContainsKey((byte)1))
                {
                    // Entries are merged: tasks missing from this list keep their earlier state,
                    // because m_Infos is not cleared.
                    Hashtable tasks = (Hashtable)operationResponse.Parameters[(byte)1];
                    foreach (DictionaryEntry entry in tasks)
                    {
                        Hashtable row = (Hashtable)entry.Value;
                        GiftInfo info = new GiftInfo();
                        info.id = (int)entry.Key;
                        info.phase = (int)row[(byte)0];
                        // Only the byte value 1 gives true; 0 or any other value gives false.
                        info.isReceive = (byte)row[(byte)1] == 1;
                        info.isComplete = (byte)row[(byte)2] == 1;
                        m_Infos[info.id] = info;
                    }
                }
                // Rows are refreshed even when the message carried no task list.
                RefreshItems();
                break;

            case (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_UPDATE:
                {
                    int taskId = (int)operationResponse.Parameters[(byte)1];
                    GiftInfo info = findDataById(taskId);
                    if (info == null)
                    {
                        info = new GiftInfo();
                        info.id = taskId;
                        m_Infos[taskId] = info;
                    }
                    info.phase = (int)operationResponse.Parameters[(byte)2];
                    // When key 3 is absent, isComplete keeps the value it already had.
                    if (operationResponse.Parameters.ContainsKey((byte)3))
                    {
                        info.isComplete = (byte)operationResponse.Parameters[(byte)3] == 1;
                    }
                    RefreshItem(taskId);
                }
                break;

            case (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE:
            case (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RE_RECEIVE:
                // A non-zero return code changes no state and refreshes nothing.
                if (operationResponse.ReturnCode == 0)
                {
                    int taskId = (int)operationResponse.Parameters[(byte)1];
                    GiftInfo info = findDataById(taskId);
                    if (info == null)
                    {
                        info = new GiftInfo();
                        info.id = taskId;
                        m_Infos[taskId] = info;
                    }
                    // A taken reward counts as both received and complete, and the row shows this
                    // through ShowReceive rather than NetRefresh.
                    info.isReceive = true;
                    info.isComplete = true;
                    if (UIGoftPanel.instance != null)
                    {
                        GiftItem item;
                        if (UIGoftPanel.instance.giftItems.TryGetValue(taskId, out item) && item != null)
                        {
                            item.ShowReceive();
                        }
                    }
                }
                break;

            case (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST:
                if (operationResponse.Parameters.ContainsKey((byte)1))
                {
                    // The old windows are cleared only when a new list is present; an open list
                    // without key 1 keeps them.
                    m_Times.Clear();
                    Hashtable times = (Hashtable)operationResponse.Parameters[(byte)1];
                    foreach (DictionaryEntry entry in times)
                    {
                        Hashtable row = (Hashtable)entry.Value;
                        GiftTime time = new GiftTime();
                        time.activeId = (int)entry.Key;
                        // With no end time the gift never expires and endTime is not set.
                        // startTime is set only when key 0 is present.
                        time.isForever = !row.ContainsKey((byte)1);
                        if (row.ContainsKey((byte)0))
                        {
                            // DateTime.Parse reads the text with the current culture's format
                            // rules.
                            time.startTime = DateTime.Parse((string)row[(byte)0]);
                        }
                        if (!time.isForever)
                        {
                            time.endTime = DateTime.Parse((string)row[(byte)1]);
                        }
                        m_Times[time.activeId] = time;
                    }
                    if (UIGoftPanel.instance != null)
                    {
                        // The panel root becomes visible here, after the list arrives;
                        // UIGoftPanel.SetShow(true) only requests the list.
                        UIGoftPanel.instance.rootObject.SetActive(true);
                    }
                }
                break;

            default:
                break;
        }
    }

    private void RefreshItems()
    {
        if (UIGoftPanel.instance == null)
        {
            return;
        }
        // Every non-null row reloads its data.
        foreach (GiftItem item in UIGoftPanel.instance.giftItems.Values)
        {
            if (item != null)
            {
                item.NetRefresh();
            }
        }
    }

    private void RefreshItem(int taskId)
    {
        if (UIGoftPanel.instance == null)
        {
            return;
        }
        GiftItem item;
        // A task with no row on the panel is skipped.
        if (UIGoftPanel.instance.giftItems.TryGetValue(taskId, out item) && item != null)
        {
            item.NetRefresh();
        }
    }

    public void RequestOpenList()
    {
        // Passing null leaves key 1 out of the request.
        Send(E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST, null);
    }

    public void RequestReceive(int taskId)
    {
        Send(E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE, taskId);
    }

    // Takes a completed task's reward once more (paid with VIP gold, ButtonGiftEvent.takeGem).
    public void RequestRereceive(int taskId)
    {
        Send(E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RE_RECEIVE, taskId);
    }

    public void RequestFacebookAdd()
    {
        Send(E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_FACEBOOK_ADD, null);
    }

    public void RequestFacebookShare()
    {
        Send(E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_FACEBOOK_SHARE, null);
    }

    /// <summary>
    /// taskId is an object so that null can mean no key 1. For example, RequestReceive(7) sends {0:
    /// (byte)RECEIVE, 1: 7}.
    /// </summary>
    private void Send(E_ACTIVE_TASK_TYPE type, object taskId)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add((byte)0, (byte)type);
        if (taskId != null)
        {
            parameters.Add((byte)1, taskId);
        }
        Game.Instance.SendToServer((byte)E_OP_TYPE.OP_ACTIVE_TASK, parameters, true);
    }
}
