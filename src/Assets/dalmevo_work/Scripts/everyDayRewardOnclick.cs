/*
 * Handles a reward dialog button. Ok sends the reward command only if VipGold covers
 * ReplacementMoney, and otherwise switches the box to dialog type 5; Cancel and AllClose hide the
 * dialog.
 */
using UnityEngine;

public class everyDayRewardOnclick : MonoBehaviour 
{
	public enum DialogType
	{
		Ok = 0,
		Cancel,
		AllClose,
	}
	public DialogType type;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnClick () 
	{
		
		switch(type)
		{
			case DialogType.Ok:	
				if(Hero.MyHero.VipGold < EveryDayRewardData.instance.ReplacementMoney)
				{
					EveryDayRewardBox.instance.setDialogType(5,null);
				}
				else
				{
					EveryDayRewardData.instance.SendCmdReward(-1);
				}
				break;
			case DialogType.Cancel:
				EveryDayRewardBox.instance.dialog.SetActive(false);
				break;
			case DialogType.AllClose:
				EveryDayRewardBox.instance.dialog.SetActive(false);
				break;
		}
	}
}
