/*
 * Fills the dispart grid with one slot per item in ItemListTemp. RefreshGrid first matches the
 * child count to the amount from UIFixCalculate, adding template clones or destroying the first
 * children. It then pairs items with children in order, writing each item's uid, icon, color and
 * equip mark. It rebuilds UIFixPanel's list of slot checkboxes, then lets the panel disable slots
 * and the table reposition.
 */
using UnityEngine;

//背从界面
public class UIDispartGrid : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid()
    {
        int nOffset = 0;

        int nItemCount = UIFixCalculate.Calcul_Dispart_ItemAmount();

        // The checkbox list is cleared here and refilled below in grid order, so that it matches
        // the current children.
        UIFixPanel.Instance.UIfixSlotcheck.Clear();

        int nChildCount = transform.childCount;

        //如果需要的格子数大于已经存在的格子
        if (nItemCount > nChildCount)
        {
            nOffset = nItemCount - nChildCount;

            if (nOffset > 0)
            {
                for (int i = 0; i < nOffset; i++)
                {
                    NGUITools.AddChild(gameObject, m_template);
                }

            }


        }
        else if(nChildCount > nItemCount)
        {

            nOffset = nChildCount - nItemCount;
            if ( nOffset > 0 )
            {
                for ( int i = 0 ; i < nOffset ; i++ )
                {
                    // DestroyImmediate removes the child at once, so index 0 is a different child
                    // on each pass and childCount is exact afterwards.
                    GameObject.DestroyImmediate( transform.GetChild( 0 ).gameObject );
                }
            }
        }

        int nRecord = 0;
        if (m_template != null && transform.childCount > 0)
        {
            UIFixSlot tempSlot = null;
            //获取转换之前的有效格子，改变它们的icon
            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
            {
                //为了要改变相应的数据，获取该格子的数据
                GameObject destroyAbleGameObject = transform.GetChild( nRecord ).gameObject;
                nRecord++;
                
                // Items pair with children by position, so the nth item in the list fills the nth
                // child.
                tempSlot = destroyAbleGameObject.GetComponent<UIFixSlot>();
                if (tempSlot != null)
                {
                    UIFixPanel.Instance.UIfixSlotcheck.Add( tempSlot.UIcheck );
                }
                tempSlot.slot = item.ItemUID;
                tempSlot.icon.enabled = true;
                tempSlot.icon.atlas = item.baseItem.iconAtlas;
                tempSlot.icon.spriteName = item.baseItem.iconName;
                tempSlot.icon.MakePixelPerfect();
                tempSlot.background.color = (item != null ? item.ItemColor : Color.white);

                if (item != null)
                {
                    tempSlot.background.enabled = true;
                }
                else
                {
                    tempSlot.background.enabled = false;
                }

                if (item.IsOnEquip)
                {
                    tempSlot.label.text = "E";
                }
                else
                {
                    tempSlot.label.text = string.Empty;
                }
            }
        }
        UIFixPanel.Instance.DisableUIfixSlot();
        GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// slot is the value stored in UIFixSlot.slot, which is the item's ItemUID, and it is used as
    /// the key into the item list.
    /// </summary>
    public InvGameItem GetItem(int slot)
    {
        return ItemListTemp.Instance.ItemList[slot] ;
    }
}
