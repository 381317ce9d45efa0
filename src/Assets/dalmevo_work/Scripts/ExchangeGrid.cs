/*
 * Creates and reuses ExchangeItemSlot clones of m_template under a UIGrid, one per shop index, and
 * keeps them in m_slots by name. RefreshSlots shows the first targetCount slots and hides the
 * rest. It also hands each slot the current ItemSets and refreshes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeGrid : MonoBehaviour 
{
    public GameObject m_template;
    public UIGrid m_grid;

    private Dictionary<string, ExchangeItemSlot> m_slots = new Dictionary<string, ExchangeItemSlot>();
    
    public UIItemSetBase ItemSets
    {
        get;set;
    }
    void OnEnable()
    {
        if (m_grid == null)
        {
            m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
        }
    }
    public void SetClean()
    {
        foreach (KeyValuePair<string, ExchangeItemSlot> kvp in m_slots)
        {
            kvp.Value.Clean();
        }
    }
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            // Slots are never destroyed, so a smaller count only hides the extra children; keys
            // follow the index, so index 0 gets the template name plus "1000".
            int curCount = Mathf.Max(targetCount, transform.childCount);//最大数量
            string key = string.Empty;
            ExchangeItemSlot slot = null;
            for (int i = 0; i < curCount; i++)
            {
                key = m_template.name + (i + 1000).ToString();

                if (m_slots.ContainsKey(key))
                {
                    slot = m_slots[key];
                    // Reused slots are given ItemSets again, since it may have been set after they
                    // were created.
                    slot.ItemSets = this.ItemSets;
                }
                else
                {
                    GameObject go = NGUITools.AddChild(this.gameObject, m_template);
                    go.name = key;
                    slot = go.GetComponent(typeof(ExchangeItemSlot)) as ExchangeItemSlot;
                    slot.nIndexOfShop = i;
                    slot.ItemSets = ItemSets;
                    m_slots[key] = slot;
                }
                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }
        m_grid.repositionNow = true;
    }
}
