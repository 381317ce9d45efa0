/*
 * Resizes this table's children to Calcul_Sendthings_ItemAmount by adding template copies or
 * deleting the first children. It then fills each child's UIsendmailSlot from ItemListTemp's items
 * in order and registers each check in UImailSlotcheck. Finally it lets the panel disable slots
 * and asks the table to lay out again.
 */
using UnityEngine;

public class uisendmailgrids : MonoBehaviour
{
	public GameObject m_template;

	public void RefreshGrid()
	{
		int AddNum = 0;
		int ItemAmount = UIMailPanelControl.Instance.Calcul_Sendthings_ItemAmount();
		UIMailPanelControl.Instance.UImailSlotcheck.Clear();
		int transformChildCount = this.transform.childCount;
		if (ItemAmount > transformChildCount)
		{
			AddNum = ItemAmount - transformChildCount;
			for (int i = 0; i < AddNum; i++)
			{
				NGUITools.AddChild(this.gameObject, m_template);
			}
		}
		else if (transformChildCount > ItemAmount)
		{
			AddNum = transformChildCount - ItemAmount;
			for (int i = 0; i < AddNum; i++)
			{
				// DestroyImmediate updates childCount and GetChild(0) at once. For example, 5
				// children and 3 items remove the current first child twice.
				DestroyImmediate(this.transform.GetChild(0).gameObject);
			}
		}

		int k = 0;
		if (m_template != null && this.transform.childCount > 0)
		{
			foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject gobj = this.transform.GetChild(k).gameObject;
				k++;
				UIsendmailSlot slottemp = gobj.GetComponent<UIsendmailSlot>();
				if (slottemp == null)
				{
					continue;
				}
				UIMailPanelControl.Instance.UImailSlotcheck.Add(slottemp.UIcheck);
				slottemp.slot = item.ItemUID;
				slottemp.icon.enabled = true;
				slottemp.icon.atlas = item.baseItem.iconAtlas;
				slottemp.icon.spriteName = item.baseItem.iconName;
				slottemp.icon.MakePixelPerfect();
				slottemp.background.color = item.ItemColor;
				slottemp.background.enabled = true;
				// A count is shown only for stackable items holding more than one.
				if (item.IsStackable() && item.CountOfStack > 1)
				{
					slottemp.label.text = item.CountOfStack.ToString();
				}
				else
				{
					slottemp.label.text = string.Empty;
				}
			}
		}
		UIMailPanelControl.Instance.DisableUImailSlot();
		this.GetComponent<UITable>().repositionNow = true;
	}
}
