/*
 * Keeps a pool of task slots cloned from m_template under this object, keyed by name. RefreshSlots
 * shows the first targetCount slots, hides the rest and asks the UIGrid to reposition. SetClean
 * calls Clean on every pooled slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;

public class TaskListGrid : MonoBehaviour
{
    public GameObject m_template = null;

    private Dictionary<string, UITaskItemSlot> m_slots;

    private UIGrid m_grid = null;
    
    protected void Awake()
    {
        m_slots = new Dictionary<string, UITaskItemSlot>();
        m_grid = (UIGrid)this.GetComponent(typeof(UIGrid));
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UITaskItemSlot> pair in m_slots)
        {
            ((UITaskItemSlot)pair.Value).Clean();
        }
    }

    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            // Counting up to the child count as well reaches slots beyond targetCount, so they get
            // hidden.
            int count = Mathf.Max(targetCount, this.transform.childCount);
            string key = string.Empty;

            UITaskItemSlot item = null;

            for (int i = 0; i < count; i++)
            {
                // A template named TaskItem with i = 0 gives TaskItem1000. The offset keeps every
                // index up to 8999 at four digits, so name order matches index order.
                key = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(key))
                {
                    item = m_slots[key];
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(this.gameObject, m_template);
                    obj.name = key;
                    item = obj.GetComponent(typeof(UITaskItemSlot)) as UITaskItemSlot;
                    // The task index is set only when a slot is created; reused slots keep the
                    // index they already have.
                    item.nIndexOfTask = i;
                    m_slots[key] = item;
                }
                item.gameObject.SetActive(i < targetCount);
                item.Refresh();
            }
        }

        m_grid.repositionNow = true;
    }
}
