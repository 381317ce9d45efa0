/*
 * Rebuilds the material grid so it has one child per counted item. Copies of m_template are added,
 * or extra children destroyed, to match that count. Then each child's UIEnhanceSlot is filled from
 * ItemListTemp's items in the order they are enumerated, and its check widget is registered with
 * UIEnhancePanel. It finishes by calling DisableUIfixSlot and asking UITable to reposition.
 */
using UnityEngine;
public class UIEnhanceGrid : MonoBehaviour {
	
	public GameObject m_template;
	
	public void RefreshGrid()
	{
		// number of Material item template to instance
		int number = 0;
		int realcount = EnhanceCalculate.Instance.Calcul_R_ItemAmount();
		// clear all data of item for UImaterial
		UIEnhancePanel.Instance.UIenhanceSlotcheck.Clear();
		
		// Example: realcount 5 with 3 children adds 2 copies; realcount 5 with 7 children destroys
		// the first 4 children.
		int provides = transform.childCount;
		if(realcount > provides){
			number = realcount - provides;
			//instance
			if (number > 0)
			{
				for (int i =0; i < number; i++)
				{
					NGUITools.AddChild(gameObject, m_template);
				}
			}
		}
		else if(provides > realcount){
			number = provides - realcount;
			//destroy
			if (number > 0)
			{
				for (int i =0; i < number; i++)
				{
					// DestroyImmediate lowers childCount at once, so GetChild(0) returns a new
					// child on each pass, and the fill loop below sees the final count.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		
		// refresh item data for UIslot
		int index = 0;
		
		if(m_template != null && transform.childCount > 0)
		{
			UIEnhanceSlot tag = null;
			
			// The child index moves forward with each item, so the nth item goes into the nth
			// child.
			foreach(InvGameItem kItem in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject ob = transform.GetChild(index).gameObject;
				index = index + 1;
				
				tag = ob.GetComponent<UIEnhanceSlot>();
				if (tag != null)
				{
					UIEnhancePanel.Instance.UIenhanceSlotcheck.Add(tag.UIcheck);
				}
				
				tag.slot = kItem.ItemUID; // 存储物品的UID码；
				tag.icon.enabled = true;
				tag.icon.atlas = kItem.baseItem.iconAtlas;
				tag.icon.spriteName = kItem.baseItem.iconName;
				tag.icon.MakePixelPerfect();
				tag.background.color = kItem != null ? kItem.ItemColor : Color.white;
				
				if(kItem != null)
				{
					tag.background.enabled = true;
				}
				else
				{
					tag.background.enabled = false;
				}
				
				// Equipped items are marked with an "E".
				if(kItem.IsOnEquip == true)
				{
					tag.label.text = "E";
				}
				else
				{
					tag.label.text = string.Empty;
				}
			}
		}
		
		UIEnhancePanel.Instance.DisableUIfixSlot();
		
		GetComponent<UITable>().repositionNow = true;
	}
	
	public InvGameItem GetItem(int slot)
	{
		return ItemListTemp.Instance.ItemList[slot];
	}
	
}
