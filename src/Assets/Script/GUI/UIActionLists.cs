/*
 * Rebuilds a grid of labels each time the page is enabled. Old rows are destroyed, then one row is
 * cloned from the template for each entry in LotteryScoreMsgHandler.AllActions. Each row is named
 * by its id, and the grid is flagged to reposition. The static Instance lets RefreshShow be called
 * from outside as well.
 */
using System.Collections.Generic;
using UnityEngine;

// The actions page of the activity centre: one row a daily action of today
// (LotteryScoreMsgHandler.AllActions, op 143) with its name, hours and description.
public class UIActionLists : MonoBehaviour
{
    private static UIActionLists m_Instance = null;
    public static UIActionLists Instance
    {
        get { return m_Instance; }
    }

    public UIGrid m_Grid;
    public GameObject m_Template;

    private List<GameObject> m_Rows = new List<GameObject>();

    void Awake()
    {
        m_Instance = this;
    }

    void OnEnable()
    {
        RefreshShow();
    }

    void OnDestroy()
    {
        // The static is cleared only when it still points at this instance, so a newer copy is not
        // unset.
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public void RefreshShow()
    {
        if (m_Grid == null || m_Template == null)
        {
            return;
        }

        foreach (GameObject go in m_Rows)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old rows are still
            // under the grid while the new ones are added.
            Destroy(go);
        }
        m_Rows.Clear();

        foreach (DayActionActiveData data in LotteryScoreMsgHandler.Instance.AllActions)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Template);
            go.name = data.m_ID.ToString();
            go.SetActive(true);
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                // Produces the name, then the start and end as HH:mm, such as "Name  20:00-20:30",
                // with the description on the second line.
                label.text = string.Format("{0}  {1:HH:mm}-{2:HH:mm}\n{3}", data.m_Name, data.m_TimeStart, data.m_TimeEnd, data.m_Desc);
            }
            m_Rows.Add(go);
        }
        m_Grid.repositionNow = true;
    }
}
