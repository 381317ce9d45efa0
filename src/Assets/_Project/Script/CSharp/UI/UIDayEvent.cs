/*
 * Builds a grid of daily-event slots from a template. RefreshSlots reuses the slot cached under a
 * name built from the index, or clones a new one, then shows only the first targetCount slots and
 * refreshes each. SetClean blanks every cached slot. A slot's Clean empties its title, and its
 * Refresh does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDayEventGrid : MonoBehaviour
{
    public GameObject m_template;

    private Dictionary<string, UIDayEventSlot> m_slots;

    private UIGrid m_grid;


    void Awake()
    {
        m_slots = new Dictionary<string, UIDayEventSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;

    }

    //界面初始化和关闭后刷新将所有显示先清空
    public void SetClean()
    {
        foreach (KeyValuePair<string, UIDayEventSlot> item in m_slots)
        {
            item.Value.Clean();
        }
    }
    public void RefreshSlots(int targetCount)
    {


        if (m_template != null)
        {
            // With targetCount 3 and 5 children, indices 0 to 4 are visited, and indices 3 and 4
            // are deactivated.
            int size = Mathf.Max(targetCount, transform.childCount);
            string sTempName = string.Empty;
            UIDayEventSlot tempSlot = null;
            for (int i = 0; i < size; i++)
            {

                // Adding 1000 to the index gives names such as the template name followed by 1000,
                // 1001 and so on, and that name is the dictionary key.
                sTempName = m_template.name + (i + 1000).ToString();

                if (m_slots.ContainsKey(sTempName))
                {
                    tempSlot = m_slots[sTempName];
                }
                else
                {
                    //克隆一个模板
                    GameObject go = NGUITools.AddChild(gameObject, m_template);
                    go.name = sTempName;

                    //取得脚本
                    tempSlot = go.GetComponent(typeof(UIDayEventSlot)) as UIDayEventSlot;

                    tempSlot.nIndex = i;

                    m_slots[sTempName] = tempSlot;
                }

                tempSlot.gameObject.SetActive(i < targetCount);
                tempSlot.Refresh();
            }
        }

        // The grid repositions on its next update, which picks up the changed set of active slots.
        m_grid.repositionNow = true;
    }
}

/// <summary>
/// 每日一事一格
/// </summary>
public class UIDayEventSlot : MonoBehaviour
{
    public int nIndex;

    public UILabel m_lblTitle;
    public UIButtonEvent m_btn;

    void Start()
    {
        Clean();
        Refresh();
    }

    public void Clean()
    {
        m_lblTitle.text = string.Empty;
    }

    public void Refresh()
    {
      
    }
}
