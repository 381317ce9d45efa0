/*
 * Handles the four stone-slot toggles in the pickup tip. A click refreshes PickUpTipControl from
 * the equipment held in UIInsetStonePanel, then ticks that slot's check mark and records its
 * 1-based slot number.
 */
using UnityEngine;

public class Btn_Pickupcontrol : MonoBehaviour {
	public enum Btn_type
	{
		stone1,
		stone2,
		stone3,
		stone4
	}
	public Btn_type type;
	void OnClick()
	{
		SetStatus(type);
	}
	private void SetStatus(Btn_type mytype)
	{
		PickUpTipControl.Instance.stoneSet(UIInsetStonePanel.Instance.kItem_equip);
		switch(mytype)
		{
		case Btn_type.stone1:
			PickUpTipControl.Instance.stone1_check.enabled = true;
			// stoneNum is 1-based; Btn_InsetStoneFinalTips subtracts one from it to index
			// m_HoleData.
			PickUpTipControl.Instance.stoneNum = 1;
			break;
		case Btn_type.stone2:
			PickUpTipControl.Instance.stone2_check.enabled = true;
			PickUpTipControl.Instance.stoneNum = 2;
			break;
		case Btn_type.stone3:
			PickUpTipControl.Instance.stone3_check.enabled = true;
			PickUpTipControl.Instance.stoneNum = 3;
			break;
		case Btn_type.stone4:
			PickUpTipControl.Instance.stone4_check.enabled = true;
			PickUpTipControl.Instance.stoneNum = 4;
			break;
		}
	}
}
