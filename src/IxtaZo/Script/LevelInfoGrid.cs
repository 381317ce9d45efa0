/*
 * Keeps a pool of level slots cloned from a template under a UIGrid, shows the first targetCount
 * of them and asks the grid to lay them out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfoGrid : MonoBehaviour
{
	private Dictionary<string, UIMapLevelSlot> m_slots;
	private UIGrid m_grid;
	
	// Use this for initialization
	void Awake ()
	{
        m_slots = new Dictionary<string, UIMapLevelSlot>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void RefreshSlots(int targetCount)
    {
		if (m_template != null)
		{
			// Looping over at least the current child count means that slots beyond targetCount
			// are hidden rather than left visible.
			int nCount = Mathf.Max(targetCount, this.transform.childCount);
			string sname = string.Empty;
			UIMapLevelSlot kTmp  = null;
			for (int i = 0; i < nCount; i++) 
			{
				// Names made of the template name plus 1000, 1001 and so on act as dictionary
				// keys, so each index is created once and then reused.
				sname = m_template.name + (i + 1000).ToString();
				if (m_slots.ContainsKey(sname))
				{
					kTmp = m_slots[sname];
				}else
				{
					GameObject child = NGUITools.AddChild(this.gameObject,m_template);
					child.name = sname;
					kTmp = child.GetComponent(typeof(UIMapLevelSlot)) as UIMapLevelSlot;
					kTmp.nIndex = i;
					m_slots[sname] = kTmp;
				}
				kTmp.gameObject.SetActive(i < targetCount);
				kTmp.Refresh();
			}
		}
		
		m_grid.repositionNow = true;
    }
    public GameObject m_template;
}
