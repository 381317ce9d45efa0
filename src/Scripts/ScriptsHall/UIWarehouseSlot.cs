/*
 * A warehouse slot that refuses pickup and drop. It shows the item at its index on the hero's
 * current warehouse page and refreshes on onHeroWarehouseChanged only while enabled.
 */
using UnityEngine;

public class UIWarehouseSlot : UIItemSlot {
	
	public int slot = 0;
	
	public override void OnTooltip (bool show)
	{
		// Passes null when the tooltip is hidden, and the item otherwise.
		GameUIEquipProperty.Instance.showitem((show?mItem:null),true,false,GameUIEquipProperty.E_WHERE.E_WAREHOUSE);
	}
	
	public override bool IsCanDrop ()
	{
		return false;
	}
	
	public override int GetSlotType ()
	{
		return (int)ITEM_SLOT_TYPE.WAREHOUSE;
	}
	
	protected override InvGameItem observedItem {
		get {
			return Hero.MyHero.mHeroWarehouse.GetItemFromBag(Hero.MyHero.CurIndexOfBagForWarehouse, slot);
		}
	}
	
	void OnEnable ()
    {
        Hero.MyHero.onHeroWarehouseChanged += UpdateItem;
        UpdateItem();
    }

    void OnDisable()
    {
        Hero.MyHero.onHeroWarehouseChanged -= UpdateItem;
    }
	
	protected override bool DoPickup()
    {
        return false;
    }

    protected override bool DoDropdown()
    {
        return false;
    }
}
