/*
 * A clickable item slot for the enchanting panel: pickup and drop always report success, and its
 * slot type is 20. A click looks up the item for its slot number, turns on its check mark and
 * hands the item to the panel.
 */
using UnityEngine;

public class EnchantingItemSlot : UIItemSlot
{
	private InvGameItem item_temp;
	public int slot;
	public UISprite UIcheck;
	public UISprite UIIsBing;
	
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
        return 20;
    }
	
    protected override InvGameItem observedItem { get { return null; } }
	
	public override void OnTooltip(bool show)
    {}
	
	private void OnClick()
	{
		UIBombSoul_Enchanting.Instance.DisableEnchantingSlot();
		ItemListTemp.Instance.ItemList.TryGetValue(slot,out item_temp);
		UIcheck.enabled = true;
		UIBombSoul_Enchanting.Instance.SetDate(item_temp);
	}
}
