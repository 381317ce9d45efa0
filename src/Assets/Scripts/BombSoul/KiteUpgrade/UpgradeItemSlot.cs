/*
 * An item slot for the advance grid whose pickup and drop always succeed, with no observed item
 * and no tooltip. Clicking it clears every check in the advance view, marks this slot and shows
 * the ItemListTemp entry keyed by slot.
 */
using UnityEngine;
public class UpgradeItemSlot : UIItemSlot
{
	private InvGameItem item_temp;
	public int         slot;
    public UISprite    UIcheck;
	public UISprite    UIIsBing;
	protected override bool DoPickup ()
	{
		return true;
	}
	protected override bool DoDropdown ()
	{
		return true;
	}
	public override bool IsCanDrop ()
	{
		return true;
	}
	public override int GetSlotType ()
	{
		return (int)ItemSlotType.TYPE_TO_ADVANCE;
	}
	protected override InvGameItem observedItem {
		get {
			return null;
		}
	}
	public override void OnTooltip (bool show)
	{

	}
	void OnClick()
	{
        UIBombSoul_Advance.Instance.DisableUpgradeSlot();
		// slot holds an ItemUID set by Upgrade_equipGrids. If the key is missing, item_temp
		// becomes null and SetData changes nothing.
		ItemListTemp.Instance.ItemList.TryGetValue(slot,out item_temp);
		UIcheck.enabled = true;
		UIBombSoul_Advance.Instance.SetData(item_temp);
	}
}
