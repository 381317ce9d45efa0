/*
 * A mail-sending item slot that shows the ItemListTemp entry keyed by its slot number and lets
 * pickup and drop through without checks. A click first calls UIMailPanelControl.DisableUImailSlot
 * and then enables its own check sprite. It then sets the item to send, shows its details on the
 * left panel and resets the item list panel's clip range and position.
 */
using UnityEngine;

public class UIsendmailSlot : UIItemSlot
{
	public UIFixGrid fix;
	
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
		return (int)ITEM_SLOT_TYPE.MAILSEND;
	}
	
	protected override InvGameItem observedItem
	{
		get
		{
			return ItemListTemp.Instance.ItemList[slot];
		}
	}
	
	public override void OnTooltip(bool show)
	{
		return;
	}

	void OnClick()
	{
		UIMailPanelControl.Instance.DisableUImailSlot();
		UIcheck.enabled = true;

		InvGameItem myitem  ;
		// TryGetValue leaves myitem null when slot has no entry, and that null is passed on as the
		// send item and to the details view.
		ItemListTemp.Instance.ItemList.TryGetValue(slot, out myitem);
		UIMailPanelControl.Instance.SendKitem = myitem ;
		sendmailleftshowpanel.Instance.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(myitem, false);
		sendmailleftshowpanel.Instance.LeftShow_HitHole_normal.SetActive(true);
		sendmailleftshowpanel.Instance.Data_NorDetail.SetActive(true);

		Vector4 temp = UIMailPanelControl.Instance.panel_mailitemshow.GetComponent<UIPanel>().clipRange;
		temp.y = -180;
		UIMailPanelControl.Instance.panel_mailitemshow.GetComponent<UIPanel>().clipRange = temp;
		UIMailPanelControl.Instance.panel_mailitemshow.transform.localPosition = new Vector3(0,5,0);

	}
}
