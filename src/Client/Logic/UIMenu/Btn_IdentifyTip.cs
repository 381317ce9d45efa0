/*
 * Handles the identify dialogs of UIEnhancePanel. When IdentifyStoneTip marks the identify as
 * free, the identify button sends forge request 14 with the chosen identify item. Otherwise it
 * checks gold or VIP gold against the computed price, chosen by IdentifyCalculate.iscoins, and
 * sends the request or shows a shortfall box. The other buttons swap or close the two tips, and
 * cancel also clears the enhance slot.
 */
using UnityEngine;

public class Btn_IdentifyTip : MonoBehaviour {
	public enum Btn_Identify_Tip
	{
		identify,
		again,
		cancel1,
		cancel2
	}
	public Btn_Identify_Tip Btn_identifytip;
	void OnClick()
	{
		clickend(Btn_identifytip);
	}
	public void clickend(Btn_Identify_Tip type)
	{
		switch(type)
		{
		case Btn_Identify_Tip.identify:
			int num = 0;
			num = IdentifyCalculate.GetIdentifyPrice(UIEnhancePanel.Instance.kItem);
			if(IdentifyStoneTip.Instace.isfree)
			{
				Game.Instance.RequestForge(14, UIEnhancePanel.Instance.kItem.ItemUID, IdentifyStoneTip.Instace.identifyItem.ItemUID, 0, 0);
				UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(false);
				// Returns early, so the paid checks below are skipped for a free identify.
				return;
			}
			if(IdentifyCalculate.iscoins)
			{
				// Example: a price of 500 with 400 gold shows the not-enough-money box and sends
				// no request, but the stone tip still closes below.
				if(Hero.MyHero.Gold >= num)
				{
					Game.Instance.RequestForge(14, UIEnhancePanel.Instance.kItem.ItemUID, 0, 0, 0);
				}
				else
				{
					GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
				}
			}
			else
			{
				if(Hero.MyHero.VipGold >= num)
				{
					Game.Instance.RequestForge(14, UIEnhancePanel.Instance.kItem.ItemUID, 0, 0, 0);
				}
				else
				{
					GameUIMessageBox.Instance.DoNotEnoughVipGold();
				}
			}
			UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(false);
			break;
		case Btn_Identify_Tip.again:
			IdentifyStoneTip.Instace.setData();
			UIEnhancePanel.Instance.IdentifyTip.SetActive(false);
			UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(true);
			break;
		case Btn_Identify_Tip.cancel1:
			UIEnhancePanel.Instance.IdentifyTip.SetActive(false);
			UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(false);
			UIEnhancePanel.Instance.AddEnhanceItemToHole(null);
			break;
		case Btn_Identify_Tip.cancel2:
			UIEnhancePanel.Instance.IdentifyTip.SetActive(false);
			UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(false);
			UIEnhancePanel.Instance.AddEnhanceItemToHole(null);
			break;
		}
	}
}
