/*
 * Maps clicks on forge-panel buttons to UIFixPanel states. Each instance passes its Btn_FixType to
 * Btn_Control, which picks the matching UIFix_Status and, for fix and dispart, advances the help
 * flow first.
 */
using UnityEngine;

public class Btn_Fixpanel : MonoBehaviour {
	public enum Btn_fix
	{
		fix,
		dispart,
		combine,
		Qupdate,
		Lupdate,
		Quit
	}
	public Btn_fix Btn_FixType;
	void OnClick()
	{
		Btn_Control(Btn_FixType);
	}
	public void Btn_Control(Btn_fix type)
	{
		// Cleared before every mode switch, so a new mode never inherits the item picked in the
		// previous one.
		UIFixPanel.Instance.kItem = null;
		switch(type)
		{
		case Btn_fix.fix:
			if(HelpFlowConfig.CurrentHelpFlowID ==9 && HelpFlowConfig.CurrentSequenceNumber == 2)
			{
				UnLock_Datas.Instance.ShowHelpFlow();
			}
				UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.fix);
			break;
		case Btn_fix.dispart:
			if(HelpFlowConfig.CurrentHelpFlowID ==10 && HelpFlowConfig.CurrentSequenceNumber == 2)
			{
				UnLock_Datas.Instance.ShowHelpFlow();
			}
			UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.dispart);
			break;
		case Btn_fix.combine:
			UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.combine);
			break;
		case Btn_fix.Qupdate:
			UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.Qupdate);
			break;
		case Btn_fix.Lupdate:
			UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.Lupdate);
			break;
		case Btn_fix.Quit:
			UIFixPanel.Instance.SetStatus(UIFixPanel.UIFix_Status.Quit);
			// Guarded because the teaching UI may not exist.
			if(UITeachingMain.instance != null)
			{
				UITeachingMain.instance.StopHelp();
			}
			break;
		}
	}
}
