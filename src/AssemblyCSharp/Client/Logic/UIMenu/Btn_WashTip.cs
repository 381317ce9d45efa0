/*
 * Drives the two wash dialogs of UIEnhancePanel. Wash fills and opens WashTip and hides
 * WashStoneTip. Again sends forge request 14 for the current item and swaps back to WashStoneTip.
 * Both cancels close both dialogs.
 */
using UnityEngine;

public class Btn_WashTip : MonoBehaviour {
	public enum Btn_Wash_Tip
	{
		wash,
		again,
		cancel1,
		cancel2
	}
	public Btn_Wash_Tip Btn_Washtip;
	void OnClick()
	{
		clickend(Btn_Washtip);
	}
	public void clickend(Btn_Wash_Tip type)
	{
		switch(type)
		{
		case Btn_Wash_Tip.wash:
			WashTip.Instace.refreshTip(UIEnhancePanel.Instance.kItem);
			UIEnhancePanel.Instance.WashTip.SetActive(true);
			UIEnhancePanel.Instance.WashStoneTip.SetActive(false);
			break;
		case Btn_Wash_Tip.again:
			// Only the item's UID is sent; the three trailing arguments are zero here.
			Game.Instance.RequestForge(14, UIEnhancePanel.Instance.kItem.ItemUID, 0, 0, 0);
			UIEnhancePanel.Instance.WashTip.SetActive(false);
			UIEnhancePanel.Instance.WashStoneTip.SetActive(true);
			break;
		case Btn_Wash_Tip.cancel1:
			UIEnhancePanel.Instance.WashTip.SetActive(false);
			UIEnhancePanel.Instance.WashStoneTip.SetActive(false);
			break;
		case Btn_Wash_Tip.cancel2:
			UIEnhancePanel.Instance.WashTip.SetActive(false);
			UIEnhancePanel.Instance.WashStoneTip.SetActive(false);
			break;
		}
	}
}
