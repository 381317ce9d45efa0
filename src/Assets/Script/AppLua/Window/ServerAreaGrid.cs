/*
 * Keeps a pool of server-area slots made from a template, keyed by name. It grows the pool as
 * needed, shows only the requested number and asks the UIGrid to reposition. Awake must run first,
 * because it creates the dictionary and looks up the grid.
 */
using System.Collections.Generic;
using UnityEngine;
public class ServerAreaGrid : MonoBehaviour
{
	public GameObject m_template;
	
	private Dictionary<string, UIServerAreaSlot> m_slots;
	private UIGrid m_grid;
	
	private void Awake()
	{
		this.m_slots = new Dictionary<string, UIServerAreaSlot>();
		this.m_grid = (base.GetComponent(typeof(UIGrid)) as UIGrid);
	}
	
	public void SetClean()
	{
		foreach (KeyValuePair<string, UIServerAreaSlot> keyValuePair in this.m_slots)
        {
            keyValuePair.Value.Clean();
        }
	}
	
	public void RefreshSlots(int targetCount)
	{
		if (this.m_template != null)
		{
			// Loops over the larger of the requested count and the current child count. Slots past
			// targetCount are hidden, not destroyed.
			int num = Mathf.Max(targetCount, (int)base.transform.childCount);
			string text = string.Empty;
			UIServerAreaSlot uIServerAreaSlot = null;
			for (int i = 0; i < num; i++)
			{
				// Names are the template name plus (index + 1000). Index 0 of a template named
				// "Slot" gives "Slot1000".
				text = this.m_template.name + (i + 1000).ToString();
				if (this.m_slots.ContainsKey(text))
				{
					uIServerAreaSlot = this.m_slots[text];
				}
				else
				{
					GameObject child = NGUITools.AddChild(base.gameObject,this.m_template);
					child.name = text;
					uIServerAreaSlot = (child.GetComponent(typeof(UIServerAreaSlot)) as UIServerAreaSlot);
					uIServerAreaSlot.nIndex = i;
					this.m_slots[text] = uIServerAreaSlot;
				}
				uIServerAreaSlot.gameObject.SetActive((i < targetCount));
				uIServerAreaSlot.Refresh();
			}
		}
		
		// Runs even when there is no template.
		this.m_grid.repositionNow = true;
	}
}
