/*
 * Builds the warehouse grid in Start. For each row it adds a templateLine bar told its row index,
 * when one is set. It then adds up to maxColumns template slots numbered consecutively and stops
 * once maxItemCount slots exist. GetItem and curIndexOfBag read the hero's backpack at its current
 * page.
 */
using UnityEngine;

public class UIItemWarehouse : MonoBehaviour {
	public GameObject template;
	public GameObject templateLine;
	public int maxItemCount = 24;
	public int maxRows = 6;
	public int maxColumns = 4;
	public int spacing = 128;
	public int padding = 10;	
	
	public InvGameItem GetItem(int slot)
    {
        return Hero.MyHero.HeroBackpack.GetItemFromBag(curIndexOfBag, slot);
    }
	
	public int curIndexOfBag
    {
        get
        {
            return Hero.MyHero.CurIndexOfBagForBackpack;
        }
    }
	
	//----------------------------------------------------------------------------
	void Start ()
	{		
		if (template != null)
        {	
			int slot = 0;
        	Bounds b = new Bounds();
	        for (int y = 0; y < maxRows; ++y)
	        {
				if(templateLine != null)
				{
					GameObject go = NGUITools.AddChild(gameObject, templateLine);
					Transform t = go.transform;					
					// Positions are cell centres. With padding 10 and spacing 128, row 1's bar
					// sits at (10+64, -10-192) = (74, -202).
					t.localPosition = t.localPosition = new Vector3(padding + (0.5f * spacing),
								-padding - (y + 0.5f) * spacing, 0f);
					
					UIWarehouseUnlockSlot ws = go.GetComponent<UIWarehouseUnlockSlot>();
					if(ws != null)
					{
						ws.indexOfBagLine = y;
					}
				}
				
	            for (int x = 0; x < maxColumns; ++x)
	            {
	                GameObject go = NGUITools.AddChild(gameObject, template);
	                Transform t = go.transform;
	
	                // Slot x=2, y=1 lands at (10+2.5*128, -10-1.5*128) = (330, -202).
	                t.localPosition = new Vector3(padding + (x + 0.5f) * spacing,
	                    -padding - (y + 0.5f) * spacing, 0f);
	                
					UIWarehouseSlot ws = go.GetComponent<UIWarehouseSlot>();
                    if (ws != null)
                    {
                        ws.slot = slot;
						ws.UpdateItem();
                    }
	
	                b.Encapsulate(new Vector3(padding * 2f + (x + 1) * spacing,
	                    -padding * 2f - (y + 1) * spacing, 0f));
					
					// Start returns as soon as maxItemCount slots exist. With the defaults, 6 rows
					// of 4 give exactly 24, so the limit only cuts in when rows times columns
					// exceed it.
					if (++slot >= maxItemCount)
	                    return;
	            }
	        }
	    }
	}
}
