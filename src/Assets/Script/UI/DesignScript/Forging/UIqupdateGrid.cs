/*
 * Builds the item grid of the quality-upgrade view. It first makes the number of child slots match
 * the item count. It then fills each child in turn from the values of the shared item list with an
 * icon, a colour and a label, and rebuilds the fix panel's list of slot checks. Afterwards it lets
 * the fix panel disable slots and asks the UITable to lay out its children again.
 */
using UnityEngine;
using Games.Item;
public class UIQupdateGrid : MonoBehaviour {

    public GameObject m_template;

    /// <summary>
    /// Subclasses can override this to change how many slots the grid keeps.
    /// </summary>
    protected virtual int ItemAmount()
    {
        return UIFixCalculate.Calcul_Qupdate_ItemAmount();
    }

    public void RefreshGrid()
    {
        int ChildDiff = 0; int ChildNum = 0;
		
        int DataAccount = ItemAmount();
		// Emptied first because the loop below adds one entry for each filled slot.
		UIFixPanel.Instance.UIfixSlotcheck.Clear();
        ChildNum = this.transform.childCount;

        if (DataAccount > ChildNum)
        {
            ChildDiff = DataAccount - ChildNum;
            if (ChildDiff > 0)
            {
                for (int i = 0; i < ChildDiff; i++)
                {
                    NGUITools.AddChild(this.gameObject, m_template);
                }
            }
        }
        else if (ChildNum > DataAccount)
        {
            ChildDiff = ChildNum - DataAccount;
            if (ChildDiff > 0)
            {
                for (int i = 0; i < ChildDiff; i++)
                {
                    // DestroyImmediate removes the child at once, so the next GetChild(0) returns
                    // a different child; a deferred Destroy would hand back the same one on each
                    // pass.
                    DestroyImmediate(this.transform.GetChild(0).gameObject);
                }
            }
        }

		int j=0;
		if (m_template != null && this.transform.childCount > 0)
		{
			UIFixSlot slot = null;
			foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject child = this.transform.GetChild(j).gameObject;
				
				j++;
				slot = child.GetComponent<UIFixSlot>();
				if (slot != null)
				{
					UIFixPanel.Instance.UIfixSlotcheck.Add(slot.UIcheck);
				}
				slot.slot = item.ItemUID;
					
				// Draw the item's icon
				slot.icon.enabled = true;
				slot.icon.atlas=item.baseItem.iconAtlas;
				slot.icon.spriteName = item.baseItem.iconName;
				slot.icon.MakePixelPerfect();
				slot.background.color = item!=null ? item.ItemColor : Color.white;
				if(item!=null)
				{
				slot.background.enabled = true;
				}
				else
				{
				slot.background.enabled = false;
				}
				// An equipped item shows "E", but for a stackable item that label is then replaced
				// by the hero's total count of that base item.
				if (item.IsOnEquip)
				{
					slot.label.text = "E";
				}
				else
				{
					slot.label.text = string.Empty;
				}
					if (item.IsStackable())
					{
					    slot.label.text = Hero.MyHero.GetItemCountByBaseItemUID(item.baseItem.uid).ToString();
					}
			}
			
		}
		UIFixPanel.Instance.DisableUIfixSlot();
        this.GetComponent<UITable>().repositionNow = true;
    }
    public InvGameItem GetItem(int slot)
    {
        // Indexes the dictionary directly, so a key that is not in the list throws
        // KeyNotFoundException.
        return ItemListTemp.Instance.ItemList[slot];
    }
}
