/*
 * Static helpers for equipment washing. GetItemAmount refills ItemListTemp's dictionary from every
 * non-null backpack slot and equipment entry and returns how many it added. GetWashyPrice computes
 * a wash price and records in iscoins which quality branch was taken.
 */
using System;

public static class WashCalculate
{
    public static bool iscoins
	{
		get;
		set;
	}

    public static int GetItemAmount()
    {
        int amout = 0;

		// Dictionary.Add throws on a UID already present. Clearing first lets repeated calls start
		// fresh, but an item in both sources would still throw.
		ItemListTemp.Instance.ClearData();

        for (int i = 0, amount = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < amount; ++i)
        {
            InvGameItem backpackItem = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
            if (backpackItem != null)
            {
                ItemListTemp.Instance.ItemList.Add(backpackItem.ItemUID, backpackItem);
                amout++;
            }
        }
        
        for (int i = 0, amount = Hero.MyHero.myRoleData.Equipments.Length; i < amount; ++i)
        {
            InvGameItem equip = Hero.MyHero.myRoleData.Equipments[i];
            if (equip != null)
            {
                ItemListTemp.Instance.ItemList.Add(equip.ItemUID, equip);
                amout++;
            }
        }
        return amout;
    }

    public static int GetWashyPrice(InvGameItem item)
    {
        int price = 0;
        // Identify state 0 uses the higher bases and rates, 1 the lower, and any other value
        // returns 0 with iscoins unchanged. Quality 2 takes the large branch and sets iscoins.
        // Example: state 0, quality 2, level 10, both factors 1 gives 5000+80*10 = 5800.
        if (item.IsIdentify == 0)
        {
            if (item.ItemQuality == 2)
            {
				iscoins = true;
				price = (Int32)(5000 + 80 * item.ItemLevel * InsetStoneCalCulate.Calcul_R_part(item) * InsetStoneCalCulate.Calcul_R_quality(item));
            }
            else
            {
				iscoins = false;
               price = (Int32)(50 + 0.5f * item.ItemLevel * InsetStoneCalCulate.Calcul_R_part(item) * InsetStoneCalCulate.Calcul_R_quality(item));
            }
        }
        else if (item.IsIdentify == 1)
        {
            if (item.ItemQuality == 2)
            {
				iscoins = true;
				price = (Int32)(2000 + 30 * item.ItemLevel * InsetStoneCalCulate.Calcul_R_part(item) * InsetStoneCalCulate.Calcul_R_quality(item));
            }
            else
            {
				iscoins = false;
                price = (Int32)(20 + 0.2f * item.ItemLevel * InsetStoneCalCulate.Calcul_R_part(item) * InsetStoneCalCulate.Calcul_R_quality(item));
            }
        }
        return price;
    }
}
