/*
 * Keeps a pool of auction item rows under an NGUI grid. RefreshSlots clones the template as
 * needed, shows only the first targetCount rows, refreshes each row and then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionGrid : MonoBehaviour
{
    public GameObject m_template;

    private Dictionary<string, UIAuctionItem> m_slots;            // Table of current slots in the drag list
    private UIGrid m_grid=null;

    void Awake()
    {
        m_slots = new Dictionary<string, UIAuctionItem>();
        m_grid = this.GetComponent(typeof(UIGrid)) as UIGrid;
    }

    public void RefreshSlots(int targetCount)
    {
        if(m_template != null)
        {
            string name = string.Empty;
            // The loop covers at least every existing child, so rows left over from a larger
            // earlier count are hidden; with 5 children and targetCount 3, rows 0 to 2 are shown
            // and rows 3 and 4 are hidden.
            int count=Mathf.Max(targetCount, this.transform.childCount);
            UIAuctionItem item = null;
            for (int i = 0;i<count; ++i)
            {
                // The pool key is the template name plus i+1000, so row 0 is the template name
                // followed by "1000".
                name = m_template.name + (i+1000).ToString();
                if(m_slots.ContainsKey(name))
                {
                    item = m_slots[name];
                }
                else
                {
                    GameObject newObj=NGUITools.AddChild(this.gameObject, m_template);
                    newObj.name = name;

                    item = newObj.GetComponent(typeof(UIAuctionItem)) as UIAuctionItem;
                    item.nIndex = i;
                    m_slots[name] = item;
                }
                // Hidden rows are refreshed as well.
                item.gameObject.SetActive(i < targetCount);
                item.Refresh();


            }
        }
        //Sort and Reposition grid
        m_grid.Reposition(false);


    }
}
