/*
 * Keeps one child slot, cloned from m_template, per entry in ItemListTemp and fills each slot from
 * its item. RefreshGrid asks InsetStoneCalCulate for the needed count and adds or removes children
 * to match. It then binds the i-th child to the i-th item, registering each slot's check widget
 * with UIInsetStonePanel. Finally it lets the panel disable slots and asks the UITable to
 * relayout.
 */
using UnityEngine;

public class HitHoleGrid : MonoBehaviour 
{
	public		GameObject			m_template;
	
	public void RefreshGrid()
	{
		int addCount = 0;
		int needCount = InsetStoneCalCulate.GetHitHoleAmount();
		// The check list is emptied first so that it holds only the slots bound in this pass.
		UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Clear();
		int oldChildCount = transform.childCount;
		if (needCount > oldChildCount)
		{
			addCount = needCount - oldChildCount;
			if (addCount > 0)
			{
				for(int i = 0; i < addCount; ++i)
				{
					NGUITools.AddChild(this.gameObject, m_template);
				}
			}
		}
		else if (oldChildCount > needCount)
		{
			addCount = oldChildCount - needCount;
			if (addCount > 0)
			{
				for(int i = 0; i < addCount; ++i)
				{
					// DestroyImmediate removes the child at once, so childCount drops and
					// GetChild(0) returns the next child on each iteration; e.g. 7 children with 4
					// needed removes the first 3.
					Object.DestroyImmediate(transform.GetChild(0).gameObject);
				}
				
			}	
		}
		int index = 0;
		if (m_template != null && transform.childCount > 0)
		{
			InsetStoneSlot item = null;
			// Assumes the item list has no more entries than there are children, since
			// GetChild(index) is not range-checked.
			foreach (InvGameItem current in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject go = transform.GetChild(index).gameObject;
				index ++;	
				item = go.GetComponent<InsetStoneSlot>();	//为每一个物品栏下面添加一个对应的物品栏
				if (item != null) {
					UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Add(item.UIcheck);
				}
				item.slot = current.ItemUID;	
				item.icon.enabled = true;
				item.icon.atlas = current.baseItem.iconAtlas;
				item.icon.spriteName = current.baseItem.iconName;
				item.icon.MakePixelPerfect();	
				item.background.color = (current != null) ? current.ItemColor : Color.white;
				if (current != null) {
					item.background.enabled = true;
				}
				else
				{
					item.background.enabled = false;
				}
				if(current.IsOnEquip)
					item.label.text = "E";
				else
					item.label.text = string.Empty;
				if (item.UIIsBing != null){
					if (current.BindFlag == 1) {				
						item.UIIsBing.enabled = true;
					} else {
						item.UIIsBing.enabled = false;
					}
				}
				// For stackable items, the "E" or empty label is replaced by the hero's count of
				// that base item, split by bind state.
				if (current.IsStackable()) 
				{
					if(current.BindFlag == 1)
						item.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(current.baseItem.uid, true).ToString();
					else
						item.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(current.baseItem.uid, false).ToString();
				}
			}
		}
		UIInsetStonePanel.Instance.DisableUIInsetstoneSlot ();
		this.GetComponent<UITable>().repositionNow = true;	
	}
}
