/*
 * Computes the blacksmith window's prices, required chip counts and button enable checks, and
 * builds the item lists its grids display. Each Calcul_ method clears the shared
 * ItemListTemp.Instance.ItemList, refills it from the hero's backpack (and, for repairs, worn
 * equipment) with its own filter, and returns the count. Grid code reads that same list
 * afterwards, so the matching Calcul_ call must run before a grid binds items. The Check methods
 * compare backpack chip counts and the hero's Gold or VipGold against the price and chip-count
 * methods below. Lookups are keyed by ItemQuality, limitlevel, slot or base uid, and values
 * outside the handled ones fall back to 0 or an empty string.
 */
using UnityEngine;

/// <summary>
/// 装备修理的计算类
/// </summary>
public static class UIFixCalculate
{
    // 部位修理系数
    private static readonly float[] slotRepairFactor = { 0, 2, 1, 1.5f, 1, 1.2f, 1, 0, 0, 1, 1 };    
    
    // 品质修理系数
    private static readonly float[] qualityRepairFactor = { 1, 2, 4, 6, 8, 10 };

    /// <summary>
    /// Enables combining only when the backpack holds at least the quality-based chip count for
    /// this item's base uid. For type 102, Gold must also cover the equipment combine price; for
    /// types 114 and 115, VipGold must cover the wing price. Other types need only the chips.
    /// </summary>
    public static bool CheckCombineBtn(InvGameItem item)
    {
        if (null == item)
            return false;
        int chipNum = Hero.MyHero.HeroBackpack.GetItemAmount(item.baseItem.uid);
        int needNum = UIFixCalculate.GetNeedChipNum(item);
        if (chipNum < needNum)
            return false;
        if (item.GetItemType() == 102)
        {
            if (Hero.MyHero.myRoleData.Gold < UIFixCalculate.GetEquipChipCombinePrice(item))
            {
                return false;
            }
        }
        else if (item.GetItemType() == 114 || item.GetItemType() == 115)
        {
            if (Hero.MyHero.VipGold < UIFixCalculate.GetWingChipCombinePrice(item))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Needs both the configured QualityUpNum chips and enough Gold for GetChipQupdatePrice. An
    /// item missing from the chip config needs 0 chips, so only gold decides.
    /// </summary>
    public static bool CheckQupdateBtn(InvGameItem item)
    {
        bool res = false;
        if (null == item)
            return res;
        int chipNum = Hero.MyHero.HeroBackpack.GetItemAmount(item.baseItem.uid);
        int needNum = UIFixCalculate.GetNeedChipNumQ(item);
        if (Hero.MyHero.myRoleData.Gold >= UIFixCalculate.GetChipQupdatePrice(item) && chipNum >= needNum)
        {
            res = true;
        }
        else
        {
            res = false;
        }
        return res;
    }
    /// <summary>
    /// Same rule as CheckQupdateBtn, but uses LevelUpNum and the level-update price.
    /// </summary>
    public static bool CheckLupdateBtn(InvGameItem item)
    {
        bool res = false;
        if (null == item)
            return res;
        int chipNum = Hero.MyHero.HeroBackpack.GetItemAmount(item.baseItem.uid);
        int needNum = UIFixCalculate.GetNeedChipNumL(item);
        if (Hero.MyHero.myRoleData.Gold >= UIFixCalculate.GetChipLupdatePrice(item) && chipNum >= needNum)
        {
            res = true;
        }
        else
        {
            res = false;
        }
        return res;
    }
    /// <summary>
    /// Allows a single repair only for a damaged item with a nonzero displayed maximum and enough
    /// Gold. The displayed durability values decide eligibility, while GetFixOnePrice prices from
    /// CurDurability and the base durabilityValue.
    /// </summary>
    public static bool CheckOneFix(InvGameItem item)
    {
        bool res = false;
        if (null == item)
            return res;
        if (item.ShowDurability != item.ShowMaxDurability && item.ShowMaxDurability != 0 && Hero.MyHero.myRoleData.Gold >= UIFixCalculate.GetFixOnePrice(item))
        {
            res = true;
        }
        else
        {
            res = false;
        }
        return res;
    }

    /// <summary>
    /// Sums single-repair prices over worn equipment only, skipping empty slots, undamaged items
    /// and items whose displayed maximum is 0. Damaged backpack items shown in the repair list are
    /// not part of this total.
    /// </summary>
    public static int GetFixAllPrice()
    {
        int price = 0;
        for (int j = 0, jmax = Hero.MyHero.myRoleData.Equipments.Length; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null && item.ShowDurability != item.ShowMaxDurability && item.ShowMaxDurability != 0)
            {
                price += GetFixOnePrice(item);
            }
        }
        return price;
    }
    public static int GetFixOnePrice(InvGameItem item)
    {
        if (null == item)
            return 0;
        //30*内部等级*品质系数*部位系数*（1-耐久比例）
        float price = 30 * item.ItemInternalLevel * qualityRepairFactor[item.ItemQuality] * slotRepairFactor[(int)item.baseItem.slot];
        // Scales by the missing durability fraction: at 50 of 100 the 2400 above becomes 1200, and
        // a fully repaired item gives 0.
        price *= (1-(float)item.CurDurability / (float)item.baseItem.durabilityValue);

        int pow;
        float n_VipModulus = 0f;  //Vip 增加保养费用百分比
        // When the VIP config grants a fix-price power, pow is a percentage added on top: pow 10
        // on 1200 adds 120.
        if (GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_FIXPRICE, out pow))
        {
            n_VipModulus = price * pow / 100;
        }
        //保养消耗降低千分比
        float n_Skill = Hero.WaterRule(price, Hero.MyHero.GetGuildSkillValue((int)GUILDSKILL.GUILDSKILL_REDUCE_SMITHING_PRICE)) - price;
        // The sum is truncated toward zero; anything at or below 0 is raised to 1, so a repair
        // never costs nothing.
        int n_PriceValue = (int)(price + n_VipModulus - n_Skill);
        if (n_PriceValue <= 0)
        {
            n_PriceValue = 1;
        }
        return n_PriceValue;
    }

    /// <summary>
    /// Repair list: scans every backpack slot up to MaxCountOfBackpack, then every equipment slot,
    /// keeping items with a nonzero base durability that are below it. Equipped and backpack items
    /// share one list keyed by ItemUID, and the grid tells them apart by IsOnEquip.
    /// </summary>
    public static int Calcul_Fix_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
            if (item.baseItem.durabilityValue == 0)
                continue;
            if (item.CurDurability == item.baseItem.durabilityValue)
                continue;
            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
        }

        for (int j = 0, jmax = Hero.MyHero.myRoleData.Equipments.Length; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (null == item)
                continue;
            if (item.baseItem.durabilityValue == 0)
                continue;
            if (item.CurDurability == item.baseItem.durabilityValue)
                continue;
            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
        }
        return ItemListTemp.Instance.ItemList.Count;
    }

    /// <summary>
    /// Decompose list: keeps backpack items whose type is below 14 and whose slot is neither wing
    /// nor fashion, one entry per item instance with no deduplication.
    /// </summary>
    public static int Calcul_Dispart_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
			if ((item.GetItemType() >= 14) || (item.baseItem.slot == EQUIP_PART.EPART_WING) || (item.baseItem.slot == EQUIP_PART.EPART_FASHION))
                continue;
            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
        }
        return ItemListTemp.Instance.ItemList.Count;
    }

    /// <summary>
    /// Combine list: stackable backpack items of type 102, 114 or 115, one entry per base uid,
    /// because AddItemToTempList drops further stacks of the same base item.
    /// </summary>
    public static int Calcul_Combine_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
            if (item.IsStackable() == false)
                continue;
            if (item.GetItemType() == 102 || item.GetItemType() == 114 || item.GetItemType() == 115)
            {
                AddItemToTempList(item);
            }
        }
        return ItemListTemp.Instance.ItemList.Count;
    }

    /// <summary>
    /// Scans the list linearly for an entry with the same base uid. The flag is set when one is
    /// found, and the item is added only when none was. The first stack met in backpack order is
    /// kept, so its ItemUID becomes the key.
    /// </summary>
    private static void AddItemToTempList(InvGameItem kItem)
    {
        if (ItemListTemp.Instance.ItemList.Count > 0)
        {
            bool notInData = false;
            foreach (InvGameItem Item in ItemListTemp.Instance.ItemList.Values)
            {
                if (Item.baseItem.uid == kItem.baseItem.uid)
                {
                    notInData = true;
                    break;
                }
            }
            if (notInData == false)
            {
                ItemListTemp.Instance.ItemList.Add(kItem.ItemUID, kItem);
            }
        }
        else
        {
            ItemListTemp.Instance.ItemList.Add(kItem.ItemUID, kItem);
        }
    }

    /// <summary>
    /// Ore list: backpack items of type 103, one entry per base uid.
    /// </summary>
    public static int Calcul_Ore_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
            if (item.GetItemType() != 103)
                continue;
            AddItemToTempList(item);            
        }
        return ItemListTemp.Instance.ItemList.Count;
    }

    /// <summary>
    /// Quality-update list: stackable type 102 items of quality 0, 1 or 2 only, matching the three
    /// entries of QupdateNum used to price them.
    /// </summary>
    public static int Calcul_Qupdate_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
            if (item.IsStackable() == false)
                continue;
            if (item.ItemQuality != 0 && item.ItemQuality != 1 && item.ItemQuality != 2)
                continue;
            if (item.GetItemType() == 102)
            {
                AddItemToTempList(item);
            }
        }
        return ItemListTemp.Instance.ItemList.Count;
    }
    /// <summary>
    /// Level-update list: stackable type 102 items with limitlevel 0 to 5, one entry per base uid.
    /// </summary>
    public static int Calcul_Lupdate_ItemAmount()
    {
        ItemListTemp.Instance.ClearData();
        for (int j = 0, jmax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; j < jmax; j++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(j);
            if (item == null)
                continue;
            if (item.IsStackable() == false)
                continue;
            if (item.baseItem.limitlevel > 5 || item.baseItem.limitlevel < 0)
                continue;
            if (item.GetItemType() != 102)
                continue;        
            
            AddItemToTempList(item);
        }
        return ItemListTemp.Instance.ItemList.Count;
    }

    /// <summary>
    /// Fixed chip counts by quality: 0 needs 5, 1 and 2 need 10, 3 needs 15, 4 needs 20 and 5 needs
    /// 30. Any other quality gives 0, which CheckCombineBtn treats as always enough.
    /// </summary>
    public static int GetNeedChipNum(InvGameItem item)
    {
        int num = 0;
        if (item.ItemQuality == 0)
        {
            num = 5;
        }
        if (item.ItemQuality == 1)
        {
            num = 10;
        }
        if (item.ItemQuality == 2)
        {
            num = 10;
        }
        if (item.ItemQuality == 3)
        {
            num = 15;
        }
        if (item.ItemQuality == 4)
        {
            num = 20;
        }
        if (item.ItemQuality == 5)
        {
            num = 30;
        }
        return num;
    }
    public static int GetNeedChipNumQ(InvGameItem item)
    {
        int num = 0;
        // Reads QualityUpNum from the chip config row for this base uid; a missing row is logged
        // and yields 0.
        if (EquipChipConfig.m_equipchip_list.ContainsKey(item.baseItem.uid))
        {
            num = EquipChipConfig.m_equipchip_list[item.baseItem.uid].QualityUpNum;
        }
        else
        {
            UnityEngine.Debug.Log("equipchip_config is written wrong!");
        }
        return num; 
    }
    public static int GetNeedChipNumL(InvGameItem item)
    {
        int num = 0;
        // Same lookup as GetNeedChipNumQ, but reads LevelUpNum.
        if (EquipChipConfig.m_equipchip_list.ContainsKey(item.baseItem.uid))
        {
            num = EquipChipConfig.m_equipchip_list[item.baseItem.uid].LevelUpNum;
        }
        else
        {
            UnityEngine.Debug.Log("equipchip_config is written wrong!");
        }
        return num;
    }
    private static int QupdateNum(InvGameItem item)
    {
        // Multiplier for the quality-update price, defined for quality 0 to 2 only.
        int[] qNums = new int[] { 2, 4, 6 };
        return qNums[item.ItemQuality];
    }
    private static int LupdateNum(InvGameItem item)
    {
        // Multiplier for the level-update price, one entry per quality 0 to 5.
        int[] lNums = new int[] {1, 2, 4, 6, 8, 10 };
        return lNums[item.ItemQuality];
    }
    public static int GetEquipChipCombinePrice(InvGameItem item)
    {
        //2000+2000*（等级码+1）*品质系数
        int price = 2000 + 2000 * (item.baseItem.limitlevel + 1) * Tools.COST_QUALITY_MODULUS[(int)item.ItemQuality];
 
        return price;
    }
    public static int GetWingChipCombinePrice(InvGameItem item)
    {
        // Wing combine cost in VipGold is 200, 500 or 1000 for quality 2, 3 or 4; any other
        // quality costs 0.
        int price = 0;
        if (item.ItemQuality == 2)
        {
            price = 200;
        }
        else if (item.ItemQuality == 3)
        {
            price = 500;
        }
        else if (item.ItemQuality == 4)
        {
            price = 1000;
        }
        return price;
    }
    public static int GetChipQupdatePrice(InvGameItem item)
    {
        // Example: quality 1 (multiplier 4) at limitlevel 2 costs 200 + 100*4*3 = 1400.
        int price=200 + 100 * QupdateNum(item) * (item.baseItem.limitlevel + 1);
        return price;
    }
    public static int GetChipLupdatePrice(InvGameItem item)
    {
        // Uses limitlevel plus 2, one step higher than the quality-update formula: quality 0
        // (multiplier 1) at limitlevel 2 costs 200 + 100*1*4 = 600.
        int price=200+100*LupdateNum(item)*(item.baseItem.limitlevel+1+1);
        return price;
    }
    public static string GetCombineEquipLV(InvGameItem item)
    {
        // Maps limitlevel n to the range n*10 to n*10+9, except 0, which starts at 1; values
        // outside 0 to 9 return an empty string.
        string leveltext = string.Empty;
        if (item.baseItem.limitlevel == 0)
        {
            leveltext = "1-9";
        }
        if (item.baseItem.limitlevel == 1)
        {
            leveltext = "10-19";
        }
        if (item.baseItem.limitlevel == 2)
        {
            leveltext = "20-29";
        }
        if (item.baseItem.limitlevel == 3)
        {
            leveltext = "30-39";
        }
        if (item.baseItem.limitlevel == 4)
        {
            leveltext = "40-49";
        }
        if (item.baseItem.limitlevel == 5)
        {
            leveltext = "50-59";
        }
        if (item.baseItem.limitlevel == 6)
        {
            leveltext = "60-69";
        }
        if (item.baseItem.limitlevel == 7)
        {
            leveltext = "70-79";
        }
        if (item.baseItem.limitlevel == 8)
        {
            leveltext = "80-89";
        }
        if (item.baseItem.limitlevel == 9)
        {
            leveltext = "90-99";
        }
        return leveltext;
    }
    public static string GetEquipchipQ(InvGameItem item)
    {
        string Q_NextQuality = string.Empty;
        // Follows the NextQuality item id in the chip config row for this base uid and returns
        // that item's name; the result is empty when the row or the item is missing.
        if (EquipChipConfig.m_equipchip_list.ContainsKey(item.baseItem.uid))
        {
            ItemBase itemdata = GameConfig.Instance.ItemDatabase.FindItemByID(EquipChipConfig.m_equipchip_list[item.baseItem.uid].NextQuality);
            if (itemdata != null)
            {
                Q_NextQuality = itemdata.name;
            }
         }
        else
        {
            UnityEngine.Debug.Log("equipchip_config is written wrong!");
        }
        return Q_NextQuality;
    }
    public static string GetEquipchipL(InvGameItem item)
    {
        string L_NextQuality = string.Empty;
        // Same as GetEquipchipQ, but follows NextLevel.
        if (EquipChipConfig.m_equipchip_list.ContainsKey(item.baseItem.uid))
        {
            ItemBase itemdata = GameConfig.Instance.ItemDatabase.FindItemByID(EquipChipConfig.m_equipchip_list[item.baseItem.uid].NextLevel);
            if (itemdata != null)
            {
                L_NextQuality = itemdata.name;
            }
        }
        else
        {
            UnityEngine.Debug.Log("equipchip_config is written wrong!");
        }
        return L_NextQuality;
    }
    public static string GetCombineQuality(InvGameItem item)
    {
        // Returns the localized quality name for quality 0 to 5 and an empty string for any other
        // value.
        string Quality = string.Empty;
        if (item.ItemQuality==0)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_WHITE");
        }
        if (item.ItemQuality == 1)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_BLUE");
        }
        if (item.ItemQuality == 2)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_YELLOW");
        }
        if (item.ItemQuality == 3)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_VIOLET");
        }
        if (item.ItemQuality == 4)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_ORANGE");
        }
        if (item.ItemQuality == 5)
        {
            Quality = GameConfig.GetString("LBL_QUALITY_GREEN");
        }
        return Quality;
    }
}
