/*
 * Resizes this table to one copy of m_template per enchanting property of the given item, then
 * lets the enchanting panel disable slots and the table reposition; the rows' contents are not set
 * here.
 */
using UnityEngine;

public class Enchanting_propertyList : MonoBehaviour {

	public GameObject m_template;

	public void RefreshGrid(InvGameItem Kitem) 
	{
		int num = 0;
		// For example, 5 properties and 3 children adds 2 copies, while 2 properties and 3
		// children destroys the first child.
		int itemnum = UIBombSoul_Enchanting.Instance.GetEnchantingProAmount(Kitem);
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
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		
		UIBombSoul_Enchanting.Instance.DisableEnchantingSlot ();
		
		GetComponent<UITable>().repositionNow= true;
	}

}
