/*
 * Confirm and cancel buttons of the hole-punch and stone-pickup tips in the gem workshop. Hole
 * confirm sends forge request 18 for the stored equipment, with item IDs chosen by the tip's two
 * check boxes. Either hole button closes the tip and returns to the hitHole tab. Pickup confirm
 * looks at the hole chosen through PickUpTipControl.stoneNum and asks for price confirmation
 * before UIInsetStonePanel.Pickupstonecomfirm runs.
 */
using UnityEngine;

public class Btn_InsetStoneFinalTips : MonoBehaviour {
	public enum TipType
	{
		HitHoleComfirm,
		HitHoleCancel,
		PickupComfirm,
		PickupCancel
	}
	public TipType Btn_type;
	void OnClick()
	{
		SetStatus(Btn_type);
	}
	public void SetStatus(TipType type)
	{
		switch(type)
		{
		case TipType.HitHoleComfirm:		
			int num1 = 0;
			int num2 = 0;
			if(HitHoleTipShow.Instance.CheckUseIcon1)
			{
				num1 = 440001;
			}
			else
			{
				num1 = 0;
			}
			if(HitHoleTipShow.Instance.CheckUseIcon2)
			{
				num2 = 480003;
			}
			else
			{
				num2 = 0;
			}
			// When the second check box is ticked, the request goes out without the gold or
			// VIP-gold check.
			if(HitHoleTipShow.Instance.CheckUseIcon2)
			{
				Game.Instance.RequestForge(18, UIInsetStonePanel.Instance.kItem_equip.ItemUID, num1, num2, 0);
			}
			else
			{
				// iscoins only picks which shortfall box appears; both branches test the same
				// enoughtprice flag.
				if(HitHoleTipShow.Instance.iscoins)
				{
					if(HitHoleTipShow.Instance.enoughtprice)
					{
						Game.Instance.RequestForge(18, UIInsetStonePanel.Instance.kItem_equip.ItemUID, num1, num2, 0);
					}
					else
					{
						GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
					}
				}
				else
				{
					if(HitHoleTipShow.Instance.enoughtprice) 
					{
						Game.Instance.RequestForge(18, UIInsetStonePanel.Instance.kItem_equip.ItemUID, num1, num2, 0);
					}
					else
					{
						GameUIMessageBox.Instance.DoNotEnoughVipGold();
					}
				}
			}
			UIInsetStonePanel.Instance.HitHoleTip.SetActive(false);
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);
			break;
		case TipType.HitHoleCancel:
			UIInsetStonePanel.Instance.HitHoleTip.SetActive(false);
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);
			break;
		case TipType.PickupComfirm:
			// stoneNum is 1-based, so subtracting one indexes m_HoleData. Only a hole value above
			// 1 leads to the price prompt; otherwise a nothing-to-pick box appears.
			if(UIInsetStonePanel.Instance.kItem_equip.m_HoleData[PickUpTipControl.Instance.stoneNum-1]>1)
			{
	 			int price;
				// The bool return chooses the gold or diamond wording; the price is formatted into
				// either string.
				if(InsetStoneCalCulate.GetPickUpPrice(UIInsetStonePanel.Instance.kItem_equip, out price))
				{
					string hehe = string.Format(GameConfig.GetString("LBL_PICKUPSTONEMONEY"), price);
					GameUIMessageBox.DoMessageBox(hehe, UIInsetStonePanel.Instance.Pickupstonecomfirm,false);
				}
				else
				{
					string hehe = string.Format(GameConfig.GetString("LBL_PICKUPSTONEDIAMOND"), price);
					GameUIMessageBox.DoMessageBox(hehe, UIInsetStonePanel.Instance.Pickupstonecomfirm,false);
				}
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_NOSTONETOPICKUP"), null);
			}
			break;
		case TipType.PickupCancel:
			UIInsetStonePanel.Instance.PickupTip.SetActive(false);
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stonePickup);
			break;
		}
	}
}
