/*
 * Routes clicks to the UIOreToGemPanel singleton by the button's Btn_OTGType: select ore, charge,
 * or hide the panel.
 */
using UnityEngine;

public class Btn_OreToGemPanel : MonoBehaviour {
	public enum Btn_OreToGem
	{
		OTG_Start,
		OTG_OreInIcon,
		OTG_ToGem,
		OTG_Quit
	}
	public Btn_OreToGem Btn_OTGType; 
	
	void OnClick()
	{
		Btn_Control(Btn_OTGType);
	}
	
	public  void Btn_Control(Btn_OreToGem type)
	{
		// OTG_Start has no case, so such a button does nothing.
		switch(type)
		{
		case Btn_OreToGem.OTG_OreInIcon:
			UIOreToGemPanel.Instance.OnSelect();
			break;
		case Btn_OreToGem.OTG_ToGem:	
			UIOreToGemPanel.Instance.OnCharge();
			break;
		case Btn_OreToGem.OTG_Quit:
			UIOreToGemPanel.Instance.SetShow(false);
			break;
		}
	}
}
