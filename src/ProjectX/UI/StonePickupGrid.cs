/*
 * Makes this object's child count match InsetStoneCalCulate.GetStonePickupAmount, cloning
 * m_template to add children or destroying them from the front. It then fills one InsetStoneSlot
 * per ItemListTemp item in enumeration order and registers each slot's check widget with
 * UIInsetStonePanel. Finally it calls DisableUIInsetstoneSlot and asks the UITable to re-lay out.
 */
using UnityEngine;

public class StonePickupGrid : MonoBehaviour
{	
	public GameObject m_template;
	
	public void RefreshGrid()
	{
		int v_changeNum = 0;
		int v_needPickupUpNum = InsetStoneCalCulate.GetStonePickupAmount();
		
		// Cleared before the rebuild so the list holds only this refresh's checks, in child order.
		UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Clear();
		
		//update
		int v_originalChildCount = transform.childCount;
		if(v_needPickupUpNum > v_originalChildCount)
		{
			v_changeNum = v_needPickupUpNum - v_originalChildCount;
			if(v_changeNum > 0)
			{
				for(int i = 0; i < v_changeNum; ++i)
				{
					 NGUITools.AddChild(gameObject, m_template);
				}
			}	
		}
		//update
		else if(v_originalChildCount > v_needPickupUpNum)
		{
			v_changeNum = v_originalChildCount - v_needPickupUpNum;
			if(v_changeNum > 0)
			{
				for(int j = 0; j < v_changeNum; ++j)
				{
					// DestroyImmediate removes the child at once, so GetChild(0) reaches the next
					// child on each pass. For example, 5 children with 2 needed destroys the first
					// child three times.
					Object.DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}	
		}
		
		int index = 0;
		if(m_template != null && transform.childCount > 0)
		{
			InsetStoneSlot slot = null;
			// Children are paired with items by position, which relies on the list holding no more
			// items than there are children.
			foreach (InvGameItem unit in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject obj = transform.GetChild(index).gameObject;
				++index;
				//index
				slot = obj.GetComponent<InsetStoneSlot>();
				//add check
				if(slot != null)
				{
					UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Add(slot.UIcheck);
				}
				
				slot.slot = unit.ItemUID;
				slot.icon.enabled = true;
				slot.icon.atlas = unit.baseItem.iconAtlas;
				slot.icon.spriteName = unit.baseItem.iconName;
				slot.icon.MakePixelPerfect();
				
				slot.background.color = unit != null ? unit.ItemColor : Color.white;
				if(unit != null)
				{
					slot.background.enabled = true;
				}
				else
				{
					slot.background.enabled = false;	
				}
				
				// "E" marks equipped items. For stackable items the label is overwritten below
				// with a count.
				if(unit.IsOnEquip)
				{
					slot.label.text = "E";
				}
				else
				{
					slot.label.text = string.Empty;
				}
				
				if(slot.UIIsBing != null)
				{
					if(unit.BindFlag == 1)
						slot.UIIsBing.enabled = true;
					else
						slot.UIIsBing.enabled = false;
				}
				
				// The count comes from GetBingItemCountByBaseItemUID, which is passed true for
				// bound items.
				if(unit.IsStackable())
				{
					if(unit.BindFlag == 1)
						slot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(unit.baseItem.uid , true).ToString();
					else
						slot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(unit.baseItem.uid).ToString();
				}
			}
			
		}
		
		//all off
		UIInsetStonePanel.Instance.DisableUIInsetstoneSlot();
		
		// Makes the table re-lay out the children after they were added or removed.
		GetComponent<UITable>().repositionNow = true;
	}
}
