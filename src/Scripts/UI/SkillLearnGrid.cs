/*
 * Maintains a grid of skill-learn slots cloned from a template, caching them by generated name so
 * that later refreshes reuse them. Slots beyond the requested count are deactivated instead of
 * destroyed, and the grid is asked to reposition after each refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillLearnGrid : MonoBehaviour
{
    public GameObject m_template;

    // slot cache.
    private Dictionary<string, UISkillLearnSlot> m_slots;

    private UIGrid m_grid;

    private void Awake()
    {
        m_slots = new Dictionary<string, UISkillLearnSlot>();
        m_grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }

    // set all slot clean.
    public void SetClean()
    {
        // This only deselects each cached slot; it neither hides nor refreshes them.
        foreach (KeyValuePair<string, UISkillLearnSlot> pair in m_slots)
        {
            pair.Value.SetSelected(false);
        }
    }

	// refresh slots according to target count of show slots.
    public void RefreshSlots(int targetCount)
    {
		if(m_template != null)
		{
            int childCount = Mathf.Max(targetCount, transform.childCount);
            string slotName = string.Empty;
            UISkillLearnSlot slot = null;
            for (int i = 0; i < childCount; ++i)
            {
                slotName = m_template.name + (i + 1000).ToString();
                if (m_slots.ContainsKey(slotName))
                {
                    slot = m_slots[slotName];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(gameObject, m_template);
                    go.name = slotName;
                    slot = go.GetComponent(typeof(UISkillLearnSlot)) as UISkillLearnSlot;
                    // The slot number is fixed at creation from the loop index, so slot i always
                    // keeps the number i.
                    slot.slot = i;
                    m_slots[slotName] = slot;
                }
                slot.gameObject.SetActive(i < targetCount);

                slot.UpdateItem();
            }
		}

        // Repositioning is requested even when no template is set.
        m_grid.repositionNow = true;
    }
}
