/*
 * Routes clicks from the soul panel's buttons to UIBombSoulPanel. The quit button hides the panel,
 * and the others switch it to a matching state, with Upgrade mapping to ADVANCE. BombSoulStatus is
 * public, so other code can trigger the same action without a click.
 */
using UnityEngine;

public class Btn_BombSoul : MonoBehaviour
{
	public enum Btn_Bomb
	{
		QuitPanel,
		KiteSkill,
		RoleSkill,
		InjectSoul,
		BombSoul,
		Enchanting,
		Upgrade
	}
	
	public Btn_Bomb Btn_Type;
	
	private void OnClick()
	{
		BombSoulStatus(Btn_Type);
	}
	public void BombSoulStatus(Btn_Bomb Type)
	{
		switch(Type)
		{
		case Btn_Bomb.QuitPanel:
            // The tutorial advances only when a teaching overlay exists and the help sequence is
            // at step 3; the panel closes either way.
            if(UITeachingMain.instance != null)
            {
                if(HelpFlowConfig.CurrentSequenceNumber == 3)//引导状态
			    {
				    UITeachingMain.instance.ShowHelpSubFlowNext();//引导进行下一步
			    }
            }	

			UIBombSoulPanel.Instance.SetShow(false);
			break;
		case Btn_Bomb.KiteSkill:
			// Same guard, here for step 2, before switching to the kite skill state.
			if(UITeachingMain.instance != null)
		    {
		        if(HelpFlowConfig.CurrentSequenceNumber == 2)//引导状态
			    {
				    UITeachingMain.instance.ShowHelpSubFlowNext();//引导进行下一步
			    }
            }
			
			UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.KITESKILL);
			break;
		case Btn_Bomb.RoleSkill:
		    UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.ROLESKILL);
		    break;
		case Btn_Bomb.InjectSoul:
		    UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.INJECTSOUL);
		    break;
		case Btn_Bomb.BombSoul:
		    UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.BOMBSOUL);
		    break;
		case Btn_Bomb.Enchanting:
		    UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.ENCHANTING);
		    break;
		case Btn_Bomb.Upgrade:
		    UIBombSoulPanel.Instance.SetStatus(UIBombSoulPanel.BombSoul_state.ADVANCE);
			break;
		}
	}

}
