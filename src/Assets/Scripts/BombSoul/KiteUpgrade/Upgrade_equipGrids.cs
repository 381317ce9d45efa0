/*
 * Makes this object's child count equal GetAdvanceAmount, which also refills ItemListTemp. It then
 * dresses one child per listed item in list order with its icon, quality color, equipped mark,
 * bind marker and stack count, and collects each check sprite into the advance view's list before
 * clearing them all.
 */
using UnityEngine;

public class Upgrade_equipGrids : MonoBehaviour {
	public GameObject m_template;
	public void RefreshGrid()
	{
		int num = 0;
		int  count  = UIBombSoul_Advance.Instance.GetAdvanceAmount();
        // The check list is rebuilt from the children filled below.
        UIBombSoul_Advance.Instance.UIAdvanceSlotcheck.Clear();
		int childCount      = transform.childCount;
		
		if (count > childCount)
		{
			num = count - childCount;
			if (num > 0)
			{
				for (int j = 0; j < num; j++)
				{
					NGUITools.AddChild(gameObject, m_template);
				}
			}
		}
		else if (childCount > count)
		{
			num  = childCount - count;
			if (num > 0)
			{	
				for (int j = 0; j < num; j++)
				{
					// DestroyImmediate shrinks childCount at once, so each pass removes a
					// different first child.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		int  temp_num = 0;
		if (m_template != null && transform.childCount > 0)
		{
			UpgradeItemSlot uiSlot = null;
			foreach(InvGameItem item in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject go = transform.GetChild(temp_num).gameObject;
				temp_num ++;
								
				uiSlot = go.GetComponent<UpgradeItemSlot>();
				if (uiSlot != null)
				{
                    UIBombSoul_Advance.Instance.UIAdvanceSlotcheck.Add(uiSlot.UIcheck);
				}
				// Storing the ItemUID lets UpgradeItemSlot.OnClick find this item in ItemListTemp
				// again.
				uiSlot.slot = item.ItemUID;
				uiSlot.icon.atlas = item.baseItem.iconAtlas;
				uiSlot.icon.spriteName = item.baseItem.iconName;
				uiSlot.icon.MakePixelPerfect();
				uiSlot.background.color = (item != null) ? item.ItemColor : Color.white;
				if (item != null)
				{
					uiSlot.background.enabled = true;
				}
				else
				{
					uiSlot.background.enabled = false;
				}
				if (item.IsOnEquip)
				{
					// "E" marks an equipped item, but for stackable items the count below replaces
					// it.
					uiSlot.label.text = "E";
				}
				else
				{
					uiSlot.label.text = string.Empty;
				}
				if (uiSlot.UIIsBing != null) {
					if (item.BindFlag == 1) {
					uiSlot.UIIsBing.enabled = true;
					}else{
						uiSlot.UIIsBing.enabled = false;
					}
				}
				if(item.IsStackable())
				{ 
					if (item.BindFlag == 1)
					{
					// A stack shows the hero's count for that base uid, bound or unbound to match
					// this item's BindFlag.
					uiSlot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid,true).ToString();
                    }
                    else
                    {
                        uiSlot.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid,false).ToString();
                    }
                }
			}
		}
		// All checks are turned off, so the grid starts with nothing selected.
		UIBombSoul_Advance.Instance.DisableUpgradeSlot();
		GetComponent<UITable>().repositionNow = true;
	}
}
