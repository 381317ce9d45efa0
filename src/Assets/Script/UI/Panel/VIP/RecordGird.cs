/*
 * Keeps a pool of auction record items made from a template, keyed by name, and refreshes each
 * one. It then lays out the UIGrid at once.
 */
using System.Collections.Generic;
using UnityEngine;
public class RecordGird : MonoBehaviour {
	public GameObject m_template;
	
	private Dictionary<string, UIAuctionRecordItem> m_slots;
	private UIGrid m_grid;
	private void Awake()
	{
		this.m_slots = new Dictionary<string, UIAuctionRecordItem>();
		this.m_grid = (base.GetComponent(typeof(UIGrid)) as UIGrid);
	}
	public void RefreshSlots(int targetCount)
	{
		if (this.m_template != null)
		{
			// Slots past targetCount stay active and are refreshed too. Nothing here hides them.
			int num = Mathf.Max(targetCount, (int)base.transform.childCount);
			string text = string.Empty;
			UIAuctionRecordItem uIAuctionRecordItem = null;
			for (int i = 0; i < num; i++)
			{
				// Index 0 of a template named "Row" gives the key "Row1000".
				text = this.m_template.name + (i + 1000).ToString();
				if (this.m_slots.ContainsKey(text))
				{
					uIAuctionRecordItem = this.m_slots[text];
				}
				else
				{
					GameObject child = NGUITools.AddChild(base.gameObject,this.m_template);
					child.name = text;
					uIAuctionRecordItem = (child.GetComponent(typeof(UIAuctionRecordItem)) as UIAuctionRecordItem);
					uIAuctionRecordItem.nIndex = i;
					this.m_slots[text] = uIAuctionRecordItem;
				}
				uIAuctionRecordItem.Refresh();
			}
		}
		// Looks up the grid again if it is still missing before the layout runs.
		if (this.m_grid == null)
		{
			this.m_grid = (base.GetComponent(typeof(UIGrid)) as UIGrid);
		}
		if (this.m_grid != null)
		{
			this.m_grid.Reposition(false);
		}
	}
}
