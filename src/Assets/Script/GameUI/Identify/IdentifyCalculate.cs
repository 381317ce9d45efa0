/*
 * Helpers for the identify screen: one gathers every backpack and equipped item that has hidden
 * properties into ItemListTemp, and the other prices identifying an item. GetIdentifyPrice also
 * sets the static iscoins flag, which callers read after calling it.
 */
using UnityEngine;

public static class IdentifyCalculate
{



	public static bool iscoins
	{
		get;
		set;
	}
	public static int GetItemAmount ()
	{
		int validCount = 0;
		// Clears ItemListTemp first, then adds backpack entries before equipped ones, so the
		// return value counts only this call's additions.
		ItemListTemp.Instance.ClearData();
		for (int i = 0, imax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < imax; i++) 
		{
			InvGameItem mItem = Hero.MyHero.HeroBackpack.GetItemByIndex (i);
			if (mItem != null && mItem.HideEquipProperty != null&& mItem.HideEquipProperty.Count > 0) 
			{
				ItemListTemp.Instance.ItemList.Add (mItem.ItemUID, mItem);
				validCount += 1;
			}
		}

		for (int i = 0, imax = Hero.MyHero.myRoleData.Equipments.Length; i < imax; ++i) {
			InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
			if (item != null && item.HideEquipProperty !=null && item.HideEquipProperty.Count >0) 
			{
				ItemListTemp.Instance.ItemList.Add (item.ItemUID, item);
				validCount++;
			}
		}
		return validCount;
	}
	
	public static int GetIdentifyPrice(InvGameItem item)
	{	
		int price = 0;
		// Items with IsIdentify of 0 use the higher base and multiplier. Quality 2 sets iscoins
		// and every other quality clears it; e.g. with both modulus entries at 1 and internal
		// level 10, the price is 5000 + 80*10 = 5800.
		if( item.IsIdentify == 0)
		{
			if (item.ItemQuality == 2 ) 
			{
				iscoins = true;
				price = (int)(5000 + 80 * item.ItemInternalLevel * (Tools.COST_EPART_MODULUS[(int)item.baseItem.slot]) 
				              * Tools.COST_QUALITY_MODULUS[item.ItemQuality]);
			}
			else
			{
				iscoins = false;
				price = (int)(50 + 0.5 * item.ItemInternalLevel * (Tools.COST_EPART_MODULUS[(int)item.baseItem.slot]) 
				              * Tools.COST_QUALITY_MODULUS[item.ItemQuality]);
			}
		}
		else
		{
			
			if (item.ItemQuality == 2 ) 
			{
				iscoins = true;
				price = (int)(2000 + 30 * item.ItemInternalLevel * (Tools.COST_EPART_MODULUS[(int)item.baseItem.slot]) 
				              * Tools.COST_QUALITY_MODULUS[item.ItemQuality]);
			}
			else
			{
				iscoins = false;
				price = (int)(20 + 0.2 * item.ItemInternalLevel * (Tools.COST_EPART_MODULUS[(int)item.baseItem.slot]) 
				              * Tools.COST_QUALITY_MODULUS[item.ItemQuality]);
			}
		}		
		int discount = 0;
		if (GameConfig.Instance.VipConfiger.GetVipPow (Hero.MyHero.VipLevel, EVipPowType.EVPT_IDENTIFY, out discount))
		{
			// The VIP discount is a percent; e.g. 5800 with a discount of 20 gives 5800*80/100 =
			// 4640, and integer division drops any fraction.
			price = price * (100 - discount) / 100;
		}
		return price;
	}
	
	
}
