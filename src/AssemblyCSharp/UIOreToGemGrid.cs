/*
 * Builds the grid of ore items for the ore-to-gem screen. RefreshGrid sizes the child list to the
 * amount UIFixCalculate reports. It then writes each entry of ItemListTemp.Instance.ItemList into
 * the next child's OreToGemSlot and stores the item UID as that slot's key. GetItem later maps
 * that key back to the item.
 */
using UnityEngine;

public class UIOreToGemGrid : MonoBehaviour
{
	public GameObject m_template;
	
	public void RefreshGrid()
	{
		int nNum = UIFixCalculate.Calcul_Ore_ItemAmount();
		// Counted before any children are added, so only children that already existed are reused
		// or hidden.
		int nChild = transform.childCount;
		
		for (int i = 0; i < nNum; i++)
        {
			if (i < nChild)
            {
				transform.GetChild(i).gameObject.SetActive(true);
			}
            else
			{
				GameObject go = NGUITools.AddChild(gameObject, m_template);
				// Names run 1000, 1001 and so on by index; for example, i = 3 gives "1003".
				go.name = ((1000+i)).ToString();
			}
		}

		if (nChild > nNum)
		{
			for (int i = nNum; i < nChild; i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		int nIndex = 0;
		
        if (m_template != null && transform.childCount > 0)
        {
            OreToGemSlot awardslot = null;

            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
            {
                // Items fill the children in order, so ItemList must hold no more values than the
                // grid has children.
                GameObject go = transform.GetChild(nIndex).gameObject;
                nIndex++;
                awardslot = go.GetComponent<OreToGemSlot>();
                awardslot.slot = item.ItemUID;

                awardslot.icon.enabled = true;
                awardslot.icon.atlas = item.baseItem.iconAtlas;
                awardslot.icon.spriteName = item.baseItem.iconName;
                awardslot.icon.MakePixelPerfect();

                awardslot.background.color = item != null ? item.ItemColor : Color.white;

                if (item != null)
                {
                    awardslot.background.enabled = true;
                    
					int nAmount = Hero.MyHero.GetItemCountByBaseItemUID(item.baseItem.uid);
					// The count label stays blank when only one of the item is owned.
					if (nAmount > 1)
                    {
                        awardslot.label.text = nAmount.ToString();
                    }
                    else
                    {
                        awardslot.label.text = string.Empty;
                    }
                }
                else
                {
                    awardslot.background.enabled = false;
                    awardslot.label.text = string.Empty;
                }
                awardslot.EnableCheck(false);
            }
        }
        // Asks the UITable to lay out the changed children again.
        GetComponent<UITable>().repositionNow = true;
	}
	
	public InvGameItem GetItem(int slot)
    {
		return (InvGameItem)ItemListTemp.Instance.ItemList[slot];
	}
}
