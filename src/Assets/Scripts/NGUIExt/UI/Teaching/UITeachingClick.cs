/*
 * On click, hides the teaching dialog if one exists, then sends the hero along an auto path to the
 * NPC fixed for TaskID.
 */
using Engine.Utility;
using UnityEngine;

public class UITeachingClick : MonoBehaviour
{
   public int TaskID=0;

    private void OnClick()
    {
		if(UITeachingMain.instance!=null)
		{
			UITeachingMain.instance.HideDialogShow();
		}

        // Each of the six task IDs maps to one NPC ID. Any other TaskID only hides the dialog.
        if (TaskID == 899991)
        {
            FindNpc(10007);
        }
        else if (TaskID == 899992)
        {
            FindNpc(10020);
        }
        else if (TaskID == 899993)
        {
            FindNpc(10004);
        }
        else if (TaskID == 899994)
        {
            FindNpc(10028);
        }
        else if (TaskID == 899995)
        {
            FindNpc(10027);
        }
        else if (TaskID == 899996)
        {
            FindNpc(10009);
        }
    }

    private void FindNpc(int npcID)
    {
        // Records the target NPC on the hero before starting the path, then returns the menu to
        // the public zone view and tells UITeachingMain about the auto path.
        Hero.MyHero.m_CurrentNPCnum = npcID;
        Hero.MyHero.AutoWayToNpc(npcID);
        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
        UITeachingMain.instance.ClickAutoPath(0);
    }
}
