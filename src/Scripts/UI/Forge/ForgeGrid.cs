/*
 * Keeps a pool of forge storage slots under a UIGrid, created from a template on demand and reused
 * on later refreshes. Slots are keyed by generated name, and SetClean clears the selection on
 * every pooled slot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Storage Grid
/// </summary>
public class ForgeGrid : MonoBehaviour
{
    public GameObject m_template = null;

    private Dictionary<string, UIForgeStorageSlot> m_slots;
    private UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, UIForgeStorageSlot>();
        m_grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void SetClean()
    {
        foreach (var item in m_slots)
        {
            item.Value.SetSelected(false);
        }
    }

    /// <summary>
    /// Loops to the larger of targetCount and the current child count, so surplus slots are
    /// deactivated rather than destroyed. With template 'Slot' and targetCount 2 after 4 earlier
    /// slots, 'Slot1000' and 'Slot1001' stay active while 'Slot1002' and 'Slot1003' are hidden.
    /// Every visited slot is updated, hidden ones included.
    /// </summary>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            int count = Mathf.Max(targetCount, transform.childCount);
            string childName = string.Empty;
            UIForgeStorageSlot slot;

            for (int i = 0; i < count; ++i)
            {
                childName = m_template.name + (i + 1000).ToString();

                if (m_slots.ContainsKey(childName))
                {
                    slot = m_slots[childName];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(gameObject, m_template);
                    go.name = childName;
                    slot = go.GetComponent(typeof(UIForgeStorageSlot)) as UIForgeStorageSlot;
                    slot.slot = i;
                    m_slots[childName] = slot;
                }

                slot.gameObject.SetActive(i < targetCount);
                slot.UpdateItem();
            }
        }

        // Re-sort the grid
        m_grid.repositionNow = true;
    }
}
