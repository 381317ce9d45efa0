/*
 * Switches the gem workshop (UIInsetStonePanel) between its tabs when a tab button is clicked,
 * using the button's Btn_Type. Before switching, the inset tab advances a teaching sub-flow at
 * step 2. The hole, combine and pickup tabs turn on their matching help button while the teaching
 * stage is the gem stage. quitPanel and diamondUpgrade only switch.
 */
using UnityEngine;

public class Btn_StoneHome : MonoBehaviour {
	public enum Btn_StoneHomeType
	{
		stoneInset,
		hitHole,
		stoneCombine,
		stonePickup,
		quitPanel,
		diamondUpgrade
	}
	public Btn_StoneHomeType Btn_Type;
	void OnClick()
	{		
		stoneHomeStatus(Btn_Type);
	}
	
	public void stoneHomeStatus(Btn_StoneHomeType Type)
	{
		switch(Type)
		{
		case Btn_StoneHomeType.stoneInset:
			// Only the sequence number is checked here, not the flow ID, so any running help flow
			// at step 2 advances.
			if(UITeachingMain.instance != null && HelpFlowConfig.CurrentSequenceNumber ==2)
			{
				UITeachingMain.instance.ShowHelpSubFlowNext();
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stoneInset);
			break;
		case Btn_StoneHomeType.hitHole:			
			if(UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_Gem)
			{
				UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Gem_Aperture,true);
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);
			break;
		case Btn_StoneHomeType.stoneCombine:
			if(UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_Gem)
			{
				UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Gem_Synthetic,true);
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stoneCombine);
			break;
		case Btn_StoneHomeType.stonePickup:
			if(UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_Gem)
			{
				UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Gem_Split,true);
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stonePickup);
			
			break;
		case Btn_StoneHomeType.quitPanel:
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.quitPanel);
			break;
		case Btn_StoneHomeType.diamondUpgrade:
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.diamondUpgrade);
			break;
		// Any other value falls through with no change.
		default:
			break;
		}
	}
}
