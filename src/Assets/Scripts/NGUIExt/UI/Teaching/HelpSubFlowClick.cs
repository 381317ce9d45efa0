/*
 * Handles a click on a guide button. btnID selects which main menu screen to open or which action
 * to perform, and then the guide moves to its next step through UITeachingMain. IDs without a case
 * do nothing.
 */
using UnityEngine;

public class HelpSubFlowClick : MonoBehaviour
{
	public int btnID=0;
	
	private void OnClick()
	{
		// IDs 3 and 35 both open the enhance screen.
		switch (btnID)
		{
			case 1:
				// 武器强化
				GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BEAHERO);
				UITeachingMain.instance.ShowHelpSubFlowNext();
				break;
			case 2:
				// 打造
				GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BLACKSMITH);
				UITeachingMain.instance.ShowHelpSubFlowNext();
				break;
			case 3:
				// 宝石强化
				GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
				UITeachingMain.instance.ShowHelpSubFlowNext();
				break;
            case 34:
                // 洗魂
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
            case 35:
                // 强化
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
			case 4:
                // 镶嵌
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
			case 9:
				// 如果是走路则不移动的强制移动
                if (HelpButtonClickStatus.Is_Teaching_Move == false)
                {
                    UITeachingMain.instance.ShowHelpSubFlowNext();
                    HelpButtonClickStatus.Is_Teaching_Move = true;//判断是否是第一次移动，或者移动过了
                }
                break;
			case 10:
                // Passes the click on to PlayerInput as a mouse press before advancing.
                PlayerInput.Instance.MouseDown();
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
            case 11:
                // Issues the skill command with the fixed ID 13 through the hero controller, then
                // advances.
                Hero.MyHero.heroController.CmdSkillsById(13);
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
            // IDs 14 to 17 only advance the guide.
            case 14:
                UITeachingMain.instance.ShowHelpSubFlowNext();
                break;
            case 15:
                UITeachingMain.instance.ShowHelpSubFlowNext(); 
                break;
            case 16:
                UITeachingMain.instance.ShowHelpSubFlowNext(); 
                break;
			case 17:
                UITeachingMain.instance.ShowHelpSubFlowNext(); 
                break;
            default:
                break;
		}
	}
}
