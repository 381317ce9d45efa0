/*
 * Clicking makes NPCNum the hero's current NPC, starts auto-walking to that NPC, and switches the
 * main menu to public-zone status.
 */
using UnityEngine;
//
//任务对话框npc行走面板上可点击NPC的button
//


public class NPCTRACEBtn : MonoBehaviour
{
	public UILabel label;
	public int NPCNum = 0;
    public UISprite TitleSprite;
    private void OnClick()
    {
		Hero.MyHero.m_CurrentNPCnum = NPCNum;
		Hero.MyHero.AutoWayToNpc(NPCNum);
        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
    }
 }
