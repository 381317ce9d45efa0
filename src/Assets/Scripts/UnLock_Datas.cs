using System.Collections.Generic;
using UnityEngine;

// Feature unlocks and the beginner guide's progress.
// A feature of UnLockConfig (panelID = UIUnLockBtn.UnLockID) is open once the unlock level reaches its
// unlockLV; the unlock level is the highest unlockLV among the rows whose task the hero has completed.
// A feature that has no row is never locked. The guide's current flow and step live in HelpFlowConfig;
// the server keeps them as flowID * 100 + step (role attribute ROLE_BEGINNER_STEP).
public class UnLock_Datas
{
    private static UnLock_Datas mInstance = null;

    public static UnLock_Datas Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UnLock_Datas();
            }
            return mInstance;
        }
    }

    // called whenever the unlock level changes (UIUnLockBtn shows or hides its button)
    public event System.Action onUnlockDataChanged;

    private static int m_UnLockLV = 0;

    /// <summary>
    /// Sets the unlock level and refreshes the buttons.
    /// </summary>
    public static void SetUnLockLV(int nLevel)
    {
        m_UnLockLV = nLevel;
        Instance.BoardcastChanged();
    }

    /// <summary>
    /// Shows or hides a button by its unlock id, then lays out its grid again.
    /// </summary>
    public static void RefreshPanel(GameObject go, UIGrid grid, int nUnlockID)
    {
        go.SetActive(Instance.IsFuncUnlock((UIUnLockBtn.UnLockID)nUnlockID));
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public bool IsFuncUnlock(UIUnLockBtn.UnLockID unlockID)
    {
        bool bHasRow = false;
        foreach (UnlockData data in UnLockConfig.m_UnlockDataList.Values)
        {
            if (data.m_unlockPanelID != (int)unlockID)
            {
                continue;
            }
            if (data.m_unlockLV <= m_UnLockLV)
            {
                return true;
            }
            bHasRow = true;
        }
        return !bHasRow;
    }

    /// <summary>
    /// Works the unlock level out from the hero's completed tasks.
    /// </summary>
    public void TaskUnlockUI()
    {
        if (Hero.MyHero != null)
        {
            foreach (UnlockData data in UnLockConfig.m_UnlockDataList.Values)
            {
                if (data.m_unlockLV > m_UnLockLV && Hero.MyHero.IsCompleteTask(data.m_taskID))
                {
                    m_UnLockLV = data.m_unlockLV;
                }
            }
        }
        BoardcastChanged();
    }

    /// <summary>
    /// A task was completed: shows the features that it opens.
    /// </summary>
    public void Notification(int nTaskID)
    {
        if (UITeachingMain.instance == null)
        {
            return;
        }
        foreach (UnlockData data in UnLockConfig.m_UnlockDataList.Values)
        {
            if (data.m_taskID == nTaskID)
            {
                UITeachingMain.instance.ShowUnlockIcon(data.m_unlockPanelID);
                if (UITeachingMain.instance.m_IconShow_name != null)
                {
                    UITeachingMain.instance.m_IconShow_name.text = data.m_unlockString;
                }
            }
        }
    }

    /// <summary>
    /// Forgets the unlocks (the hero's data is cleared).
    /// </summary>
    public void ClearAllUnlocks()
    {
        m_UnLockLV = 0;
    }

    /// <summary>
    /// Makes a guide flow and step current.
    /// </summary>
    public void SetNowMissionRate(int nFlowID, int nSequenceNumber)
    {
        HelpFlowConfig.CurrentHelpFlowID = nFlowID;
        HelpFlowConfig.CurrentSequenceNumber = nSequenceNumber;
    }

    /// <summary>
    /// Saves the guide's flow and step on the server.
    /// </summary>
    public void Request_SaveSequence(int nFlowID, int nSequenceNumber)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add((byte)ROLE_INFO.ROLE_BEGINNER_STEP, nFlowID * 100 + nSequenceNumber);
        Game.Instance.SendToServer((byte)E_OP_TYPE.BEGINNER_STEP, packet, true);
    }

    /// <summary>
    /// The step the guide pointed at was done: shows the next one.
    /// </summary>
    public void ShowHelpFlow()
    {
        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpSubFlowNext();
        }
    }

    /// <summary>
    /// The hero enters the tutorial map: the guide starts its first flow.
    /// </summary>
    public void Begining()
    {
        SetNowMissionRate(EnumHelpID.EnumFlowID_1_NewRoleUseSkillBtn, 0);
        ShowHelpFlow();
    }

    private void BoardcastChanged()
    {
        if (onUnlockDataChanged != null)
        {
            onUnlockDataChanged();
        }
    }
}
