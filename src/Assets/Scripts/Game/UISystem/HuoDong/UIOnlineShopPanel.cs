/*
 * Keeps a grid of shop item slots cloned from a template, reusing slots by their generated name
 * and hiding extra slots instead of destroying them.
 */
using UnityEngine;

public class OnlineShopGrid : MonoBehaviour
{
	public GameObject m_template;
	
	private System.Collections.Generic.Dictionary<string,UIShopItemSlot> m_slots;
	private UIGrid m_grid;

	void Awake()
	{
		m_slots = new System.Collections.Generic.Dictionary<string, UIShopItemSlot>();
		m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
	}
	
	public void SetClean()
	{
		foreach(var pair in m_slots)
		{
			pair.Value.Clean();
		}
	}
	
	/// <summary>
	/// Loops over the larger of the target count and the current child count, so slots left over
	/// from a longer earlier list are visited and hidden. Names are the template name plus i +
	/// 1000, so index 0 gets the suffix 1000, and each new slot keeps its index in nIndexOfShop.
	/// Awake must have run first so that m_slots exists.
	/// </summary>
	public void RefreshSlots(int targetCount)
	{
		if(this.m_template != null)
		{
			int maxTotalCount = Mathf.Max(targetCount, this.transform.childCount);
			string childKeyName	= string.Empty;
			UIShopItemSlot slot = null;
			for(int i = 0; i < maxTotalCount; i++)
			{
				childKeyName = (this.m_template.name + (i + 1000).ToString ());
				if(m_slots.ContainsKey(childKeyName))
				{	
					slot = m_slots[childKeyName];
				}
				else 
				{
					GameObject child = NGUITools.AddChild(gameObject, m_template);
					child.name	= childKeyName;

					slot = child.GetComponent(typeof(UIShopItemSlot)) as UIShopItemSlot;
					slot.nIndexOfShop = i;
					m_slots[childKeyName] = slot;
				}
				slot.gameObject.SetActive (i < targetCount);
				slot.Refresh();
			}
		}
		
		m_grid.repositionNow = true;
	}
}
