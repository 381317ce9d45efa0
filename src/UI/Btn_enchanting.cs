/*
 * Starts an enchant for the item chosen in the enchanting panel. Nothing happens while no item is
 * chosen, and a soul balance below the cost shows a notice. Otherwise a confirmation box showing
 * the cost appears, and answering yes sends the request.
 */
using UnityEngine;

public class Btn_enchanting : MonoBehaviour
{
	private void OnClick()
	{
		if(UIBombSoul_Enchanting.Instance.m_EnchantItemUID != 0)
		{
			if(Hero.MyHero.SoulPoint >= UIBombSoul_Enchanting.Instance.m_EnchantCost)
			{
				string str = string.Format(GameConfig.GetString("ENCHANTIN_CLICK"),UIBombSoul_Enchanting.Instance.m_EnchantCost);
				GameUIMessageBox.DoMessageBox(str,new GameUIMessageBox.MsgBoxResultHandler(Enchant_Click),false);
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("INJECT_SOULLESS"),null);
			}
		}
	}
	
	private bool Enchant_Click(bool b)
	{	
		if(b)
		{
			UIBombSoul_Enchanting.Instance.RequestEquipEnchant(UIBombSoul_Enchanting.Instance.m_EnchantItemUID);
		}
		
		return true;
	}
}
