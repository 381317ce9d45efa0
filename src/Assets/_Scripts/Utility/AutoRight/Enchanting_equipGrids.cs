/*
 * Keeps the number of slot objects under this grid equal to the enchanting item count, then fills
 * each slot from the item list. RefreshGrid adds copies of m_template or destroys children from
 * the front until the counts match. It then writes each item's icon, colour, equip mark, bind
 * marker and stack count into the child at the same position and registers each slot's check
 * widget with the enchanting panel. It finishes by letting the panel disable slots and asking the
 * UITable to lay out again.
 */
using UnityEngine;

public class Enchanting_equipGrids : MonoBehaviour {

	public GameObject m_template;

	public void RefreshGrid() {

		//Calculate up or down
		int num = 0;
		int itemnum = UIBombSoul_Enchanting.Instance.GetEnchantingAmount();
		// The shared check list is emptied first, so after the loop it holds one entry per filled
		// slot, in child order.
		UIBombSoul_Enchanting.Instance.UIEnchantingSlotcheck.Clear ();
		int childnum = transform.childCount;
		if (itemnum > childnum)
		{
			num = itemnum - childnum;
			if (num > 0)
			{
				for (int i = 0; i < num; i ++)
				{
					NGUITools.AddChild( this.gameObject, m_template );
				}
			}
		}
		else if (childnum > itemnum)
		{
			num = childnum - itemnum;
			if (num > 0)
			{
				for (int i = 0; i < num; i ++)
				{
					// DestroyImmediate removes the child at once, so GetChild(0) is a different
					// child on each pass; a deferred Destroy would leave childCount and the
					// indexes unchanged this frame.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		int child_idx = 0;
		if (m_template != null)
		{
			EnchantingItemSlot slot_st = null;

			foreach( var item in ItemListTemp.Instance.ItemList.Values )
			{
				// Items are matched to children by position: the n-th value of ItemList fills the
				// n-th child.
				GameObject itemobj = transform.GetChild(child_idx).gameObject;
				child_idx++;
				slot_st = itemobj.GetComponent<EnchantingItemSlot>();
				if (slot_st != null)
				{
					UIBombSoul_Enchanting.Instance.UIEnchantingSlotcheck.Add(slot_st.UIcheck);
				}
				slot_st.slot = item.ItemUID;
				slot_st.icon.atlas = item.baseItem.iconAtlas;
				slot_st.icon.spriteName = item.baseItem.iconName;
				slot_st.icon.MakePixelPerfect();
				slot_st.background.color = (item != null) ? item.ItemColor : Color.white;
				if (item != null)
				{
					slot_st.background.enabled = true;
				}
				else
				{
					slot_st.background.enabled = false;
				}
				// Equipped items show "E"; for stackable items the count written below replaces
				// it.
				if (item.IsOnEquip)
				{
					slot_st.label.text = "E";
				}
				else
				{
					slot_st.label.text = string.Empty;
				}
				if (slot_st.UIIsBing != null)
				{
					if (item.BindFlag == (int)EBindFlag.EBINDFLAG_YES)
					{
						slot_st.UIIsBing.enabled = true;
					}
					else
					{
						slot_st.UIIsBing.enabled = false;
					}
				}
				if (item.IsStackable())
				{
					if (item.BindFlag == (int)EBindFlag.EBINDFLAG_YES)
					{
						slot_st.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, true).ToString();
					}
					else
					{
						slot_st.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(item.baseItem.uid, false).ToString();
					}
				}
			}
		}

		UIBombSoul_Enchanting.Instance.DisableEnchantingSlot ();

		// After children were added or removed, repositionNow makes the UITable place them again.
		GetComponent<UITable>().repositionNow= true;
		
	}

}
