/*
 * Item slot for the ore-to-gem panel that accepts every pickup and drop and shows no observed item
 * or tooltip. On click it passes the item stored under its slot index to the panel.
 */
using UnityEngine;

public class OreToGemSlot : UIItemSlot {

	private InvGameItem item_temp;
	public int slot;
	public UISprite UIcheck;

    protected override bool DoPickup()
    {
        return true;
    }

    protected override bool DoDropdown()
    {
        return true;
    }

    public override bool IsCanDrop()
    {
        return true;
    }

    public override int GetSlotType()
    {
        return (int)E_SLOT_TYPE.EST_ORE_TO_GEM;
    }

    protected override InvGameItem observedItem
    {
		get
		{
			return null;
		}
    }

    public override void OnTooltip(bool show)
    {
	}
	void OnClick()
	{
		InvGameItem itemEquip;
		// If the index is missing, TryGetValue leaves itemEquip null and the panel receives null.
		ItemListTemp.Instance.ItemList.TryGetValue(slot,out itemEquip);

		
		UIOreToGemPanel.Instance.OnSlotClick(this,itemEquip);
	}

	public void EnableCheck(bool bCheck)
	{
		this.UIcheck.enabled = bCheck;
	}
}
