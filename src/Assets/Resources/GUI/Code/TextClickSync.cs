/*
 * Dispatches a clicked chat link on its first character: 'g' opens the role menu for any name but
 * the hero's own, and 'i' parses the next five characters as an id and asks the chat box to show
 * that equipment.
 */
using UnityEngine;
using Protocol;

public class TextClickSync
{
	public static void SyncText(string sinfo,string stext)
	{
		if(sinfo == null)
			return ;
		
		if(sinfo.Length <= 0)
			return ;
		
		switch(sinfo[0])
		{
		case 'g':
		
			if(!string.Equals(stext,Hero.MyHero.HeroName))
			{
				GameUIRoleMenu.Instance.ShowRoleMenu(stext);
			}

			break;
		case 'i':
		
			string ssid = sinfo.Substring(1,5);
		
			int nid = 0;
		
			int.TryParse(ssid,out nid);
		
			if(GameUIHUDChatBox.Instance)
			{
				GameUIHUDChatBox.Instance.SendCheckEquipment(nid);
			}
		
			break;
		}
	}

}
