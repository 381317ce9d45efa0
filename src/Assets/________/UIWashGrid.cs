/*
 * Keeps a grid of UIEnhanceSlot children in step with the items WashCalculate.GetItemAmount
 * gathers into ItemListTemp's dictionary from the backpack and equipment. It first makes the child
 * count equal to the item count, then binds each child in order to the next item, and finally asks
 * the UITable to reposition.
 */
using UnityEngine;

public class UIWashGrid : MonoBehaviour {
	public GameObject m_template;

	public void RefreshGrid()
	{
		// 动态删除和增加
		int num = 0;
		int rowsPum = WashCalculate.GetItemAmount();//显示的格子数
		UIEnhancePanel.Instance.UIenhanceSlotcheck.Clear();
		
		int rows = transform.childCount;
		
		if (rowsPum > rows)
		{
			num = rowsPum - rows;
			
			if (num > 0) 
			{
				for(int i=0;i<num;i++)
				{
					NGUITools.AddChild(gameObject, m_template);
				}
			}
		}
		else if (rows > rowsPum)
		{
			num = rows-rowsPum;
			if (num>0)
			{
				for(int i=0;i<num;i++)
				{
					// DestroyImmediate detaches the child at once, so the next GetChild(0) reaches
					// a different child and childCount is already correct for the binding loop
					// below.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		
		// 更新显示
		int index = 0;
		if (m_template != null && transform.childCount > 0)
		{
			UIEnhanceSlot slot = null;
			foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject go = transform.GetChild(index).gameObject;
				index ++;
				slot = go.GetComponent<UIEnhanceSlot>();
				slot.slot = item.ItemUID;
				slot.icon.enabled = true;
				slot.icon.atlas = item.baseItem.iconAtlas;
				slot.icon.spriteName = item.baseItem.iconName;
				slot.icon.MakePixelPerfect();
				slot.background.color = item != null ? item.ItemColor : Color.white;
				if (item != null) {
					slot.background.enabled = true;
				} else {
					slot.background.enabled = false;
				}
				if (item.IsOnEquip)
				{
					slot.label.text = "E";
				}
				else{
					slot.label.text =string.Empty;
				}
			}
		}
		GetComponent<UITable>().repositionNow = true;
	}
	public InvGameItem GetItem(int slot){
		return ItemListTemp.Instance.ItemList[slot];
	}
	}
