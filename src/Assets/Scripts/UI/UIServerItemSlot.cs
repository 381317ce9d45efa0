/*
 * Keeps a grid of server entry slots cloned from a template. Cached slots are reused by name, and
 * new ones are created only when the requested count exceeds the number made so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerItemGrid : MonoBehaviour
{
    public GameObject m_template;
    private Dictionary<string, UIServerItemSlot> m_slots;
    private UIGrid m_grid;

    private void Awake()
    {
        m_slots = new Dictionary<string, UIServerItemSlot>();
        m_grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (KeyValuePair<string, UIServerItemSlot> pair in m_slots)
        {
            pair.Value.Clean();
        }
    }

    /// <summary>
    /// Walks the larger of targetCount and the current child count, so surplus slots are hidden
    /// rather than destroyed. Every visited slot is refreshed, whether hidden or not.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            int childCount = Mathf.Max(targetCount, transform.childCount);
            string slotName = string.Empty;
            UIServerItemSlot slot = null;
            for (int i = 0; i < childCount; ++i)
            {
                // A slot's name is the template name plus i+1000, e.g. "Item1000" for i = 0.
                slotName = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(slotName))
                {
                    slot = m_slots[slotName];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(gameObject, m_template);
                    go.name = slotName;
                    slot = go.GetComponent(typeof(UIServerItemSlot)) as UIServerItemSlot;
                    slot.nIndex = i;
                    m_slots[slotName] = slot;
                }
                slot.gameObject.SetActive(i < targetCount);

                slot.Refresh();
            }
        }
        m_grid.repositionNow = true;
    }
}
