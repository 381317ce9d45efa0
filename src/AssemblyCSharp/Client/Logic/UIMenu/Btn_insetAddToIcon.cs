/*
 * Places the item picked from an item grid into a target slot of the gem workshop or the mail
 * panel. Picks come from UIInsetStonePanel.kItme_temp. Equipment goes to the first hole and a
 * non-equipment item to the second, and the panel's kItem_equip and kItem_isnotequip fields are
 * updated so later buttons read the same pair. Once a slot holds what its action needs, the
 * matching Btn_InsetStoneTip action button is re-enabled. The mail cases use
 * UIMailPanelControl.SendKitem instead and hide the grid.
 */
using UnityEngine;

public class Btn_insetAddToIcon : MonoBehaviour
{
	public enum AddBtnType
	{
		InsetStone,
		HitHole, 
		StonePickup, 
		IconSend,
		Close,
		DiamondUpgrade,
	}
	public AddBtnType type;
	void OnClick()
	{
		SetStatus(type);
	}
	public void SetStatus(AddBtnType mytype)
	{
		// The local copies are updated alongside the panel fields below, so the enable check sees
		// the item just placed.
		InvGameItem kItme = UIInsetStonePanel.Instance.kItme_temp;
		InvGameItem kItem_equip = UIInsetStonePanel.Instance.kItem_equip;
		InvGameItem kItem_isnotequip = UIInsetStonePanel.Instance.kItem_isnotequip;
        switch (mytype)
		{
		case AddBtnType.InsetStone:
			if(kItme != null)
			{
				if(kItme.IsEquip())
				{
                        UIInsetStoneLeftShowPanel.Instance.AddItemToHole1(kItme);
                        UIInsetStonePanel.Instance.kItem_equip = kItme;
                        kItem_equip = kItme;
				}
				else
				{
                        UIInsetStoneLeftShowPanel.Instance.AddItemToHole2(kItme);
                        UIInsetStonePanel.Instance.kItem_isnotequip = kItme;
                        kItem_isnotequip = kItme;
				}
			}
			// Example: with a sword already in slot one and a gem just picked, both halves hold
			// and the inset button is enabled. With only the sword, it stays disabled.
			if(kItem_equip != null && kItem_equip.IsEquip() && kItem_isnotequip != null && !kItem_isnotequip.IsEquip())
			{
				UIInsetStonePanel.Instance.Btn_InsetStone.GetComponent<Btn_InsetStoneTip>().SetDisable(false);
			}
			break;
		case AddBtnType.HitHole:
			// Hole punching and pickup act on the equipment already stored, not on the latest
			// pick.
			if(kItem_equip != null)
			{
                    UIHitHoleLeftShowPanel.Instance.AddItemToHole(kItem_equip);
                    UIInsetStonePanel.Instance.Btn_Hithole.GetComponent<Btn_InsetStoneTip>().SetDisable(false);
			}
			break;
		case AddBtnType.StonePickup:
			if(kItem_equip != null)
			{
                    UIPickUpLeftShowPanel.Instance.AddItemToHole(kItem_equip);
                    UIInsetStonePanel.Instance.Btn_stonePickup.GetComponent<Btn_InsetStoneTip>().SetDisable(false);
			}
			break;
		case AddBtnType.IconSend:
			if(UIMailPanelControl.Instance.SendKitem != null)
			{
                    UIMailPanelControl.Instance.AddItemToHole(UIMailPanelControl.Instance.SendKitem);
                    UIMailPanelControl.Instance.itemgrids.SetActive(false);
			}
			break;
		case AddBtnType.Close:
			UIMailPanelControl.Instance.itemgrids.SetActive(false);
			break;
		case AddBtnType.DiamondUpgrade:
			
			if(kItme != null)
			{
				if(kItme.IsEquip())
				{
                        UIDiamondUpgradeLeftShowPanel.Instance.AddItemToHole1(kItme);
                        UIInsetStonePanel.Instance.kItem_equip = kItme;
                        kItem_equip = kItme;
				}
				else
				{
                        UIDiamondUpgradeLeftShowPanel.Instance.AddItemToHole2(kItme);
                        UIInsetStonePanel.Instance.kItem_isnotequip = kItme;
                        kItem_isnotequip = kItme;
				}
			}
			if(kItem_equip != null && kItem_equip.IsEquip() && kItem_isnotequip != null && !kItem_isnotequip.IsEquip())
			{
				UIInsetStonePanel.Instance.Btn_DiamondUpgrade.GetComponent<Btn_InsetStoneTip>().SetDisable(false);
			}
			break;
		}
	}
}
