/*
 * Builds the item lists and computes the odds and prices behind the gem screens: inlaying,
 * punching holes, combining, picking up and upgrading. Each Get…Amount method clears the shared
 * ItemListTemp list, fills it with matching items from the hero's backpack and worn equipment, and
 * returns how many it added, so the caller can lay out a grid from that list. Equipment hole
 * values drive most choices: the punching flow looks for 0, the inlay flow for 1, and values above
 * 1 are matched against stone base uids. The success and price helpers read the same hole array
 * and the item's part and quality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public static class InsetStoneCalCulate
{

    /// <summary>
    /// Looks up the combine entry for the item's base uid and builds a new item from its NextUID,
    /// with a fresh item uid. Returns null when there is no combine entry (itemID stays 0) or when
    /// the database has no item for NextUID.
    /// </summary>
    public static InvGameItem GetUplevelItem(InvGameItem item)
    {
        InvGameItem UpItem = null;
        int itemID = 0;
        
        StoneCombineUID tempDataStonecombine = StoneCombine.GetGemData(item.baseItem.uid);
        if(tempDataStonecombine!=null)
        itemID = tempDataStonecombine.NextUID;


        // With no combine entry, this searches for id 0 and reaches the null branch unless the
        // database holds an item with that id.
        ItemBase tempItemBase =  GameConfig.Instance.ItemDatabase.FindItemByID(itemID);
        if (tempItemBase != null)
        {
           UpItem = new InvGameItem(InvGameItem.GetItemUID(), tempItemBase);
         
        }
        else
        {
            Debug.Log("default value should be 540301");
        }
        return UpItem;

    }

    /// <summary>
    /// Returns true only when at least one backpack position has an info value of 0, which this
    /// code counts as a blank slot.
    /// </summary>
    public static bool CheckDispartBtn2()
    {
        bool isOk = false;

        int backPackBlankNum = 0;

        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            if (Hero.MyHero.HeroBackpack.positionInfos[i] == 0)
            {
                backPackBlankNum++;
            }
        }

        if(backPackBlankNum<1)
        {
            isOk = false;
          
        }
        else
        {
            isOk = true;
        }

        return isOk;
    }

    /// <summary>
    /// Returns true with the coin cost when the item's combine entry has Coins above 0; otherwise
    /// returns false with the diamond cost when Diamond is above 0. If there is no entry, or both
    /// costs are 0, the result is false with a price of 0.
    /// </summary>
    public static bool GetStoneCombinePrice(InvGameItem item, out int price)
    {
        price = 0;

        bool isCoinFlag = false;

        // The lookup does not depend on i, so every pass reads the same entry. An empty combine
        // list skips the lookup altogether and leaves false with 0.
        for (int i = 0; i < StoneCombine.m_stonecombine_list.Count; i++)
        {
            StoneCombineUID temp = StoneCombine.GetGemData(item.baseItem.uid);
            if (temp != null)
            {
                if (temp.Coins > 0)
                {
                    isCoinFlag = true;
                    price = temp.Coins;
                }
                else if (temp.Diamond > 0)
                {
                    isCoinFlag = false;
                    price = temp.Diamond;
                }
            }
        }
        return isCoinFlag;
    }


    
    /// <summary>
    /// Maps a success rate to one of eleven localized labels in steps of 0.1. For example, 0.75
    /// falls in [0.7, 0.8) and gives LBL_FULLSUCCESS7, any value of 1 or more gives
    /// LBL_FULLSUCCESS10, and anything below 0.1 gives LBL_FULLSUCCESS0. A NaN matches no branch
    /// and returns an empty string.
    /// </summary>
    public static string ReturnWrittingProperty(float f)
    {
        string tempString = string.Empty;

        if(f>=1)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS10");
        }
        if (f >= 0.9f && f < 1f)
        {
             tempString = GameConfig.GetString("LBL_FULLSUCCESS9");
        }
        if (f >= 0.8f && f < 0.9f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS8");
        }
        if (f >= 0.7f && f < 0.8f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS7");
        }
        if (f >= 0.6f && f < 0.7f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS6");
        }
        if (f >= 0.5f && f < 0.6f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS5");
        }
        if (f >= 0.4f && f < 0.5f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS4");
        }
        if (f >= 0.3f && f < 0.4f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS3");
        }
        if (f >= 0.2f && f < 0.3f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS2");
        }
        if (f >= 0.1f && f < 0.2f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS1");
        }
        if (f < 0.1f)
        {
            tempString = GameConfig.GetString("LBL_FULLSUCCESS0");
        }

        return tempString;
    }

    /// <summary>
    /// Fills ItemListTemp in three stages: backpack equipment holding at least one stone, then worn
    /// equipment holding one, then backpack stones of a kind already set in some equipment. Stones
    /// at the level IsLVTen detects are left out, and each stone kind is added once per bind flag.
    /// Returns the number of entries added.
    /// </summary>
    public static int GetDiamondUpgradeAmount()
    {
        int amount = 0;
        // The list is shared with the other Get…Amount methods, so it has to be emptied before
        // each rebuild.
        ItemListTemp.Instance.ClearData();
        //背包中
        for (int i=0,count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack;i<count;i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            if (item != null && item.IsEquip())
            {

                for (int index = 0; index < item.m_HoleData.Length;index++ )
                {
                    if (item.m_HoleData[index] > 1)
                    {
                        // The break makes sure a piece with several stones is added and counted
                        // only once.
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }

            }
        }
        //装备上
        for (int j = 0,count = Hero.MyHero.myRoleData.Equipments.Length; j < count;j++ )
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null&& item.IsEquip())
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] > 1)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }
            }
        }

        //背包中贴附物品
        List<int> avableMergeNum = new List<int>();
        // These two passes collect each distinct stone uid set in backpack or worn equipment,
        // leaving out the ones IsLVTen flags. Only stones of these kinds are offered in the last
        // pass.
        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            if (item != null && item.IsEquip())
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] > 1 && !IsLVTen(item.m_HoleData[index]) && !avableMergeNum.Contains(item.m_HoleData[index]))
                    {
                        avableMergeNum.Add(item.m_HoleData[index]);
                    }
                }
            }
        }
        for (int j = 0, count = Hero.MyHero.myRoleData.Equipments.Length; j < count; j++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null && item.IsEquip())
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] > 1 && !IsLVTen(item.m_HoleData[index]) && !avableMergeNum.Contains(item.m_HoleData[index]))
                    {
                        avableMergeNum.Add(item.m_HoleData[index]);
                    }
                }
            }
        }



        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            // A backpack stone qualifies only if its kind was collected above and it has a combine
            // entry.
            if (item != null && item.IsStackable() && avableMergeNum.Contains(item.baseItem.uid))
            {
                StoneCombineUID tempData = StoneCombine.GetGemData(item.baseItem.uid);

                //筛选是否能合成
                if (tempData != null)
                {


                    if (ItemListTemp.Instance.ItemList.Count == 0)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                    }
                    else if (ItemListTemp.Instance.ItemList.Count > 0)
                    {
                        // This is a duplicate check: a stone is skipped when an entry with the
                        // same base uid and bind flag is already in the list. That way bound and
                        // unbound stacks of one kind each show once.
                        bool IsRepeat = false;
                        foreach (InvGameItem temp in ItemListTemp.Instance.ItemList.Values)
                        {
                            if (item.baseItem.uid == temp.baseItem.uid && item.BindFlag == temp.BindFlag)
                            {
                                IsRepeat = true;
                                break;
                            }
                        }
                        if (!IsRepeat)
                        {
                            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                            amount++;
                        }
                    }
                }

            }
        }

        return amount;
    }



    //判断宝石是否是10级
    private static bool IsLVTen(int num)
    {

        // Checks the thousands digit. For example, 31000 / 1000 = 31, and 31 % 10 = 1, so the
        // result is true; 32000 gives 2 and false.
        num = num / 1000;
        if (num % 10 == 1)
        {
            return true;
        }
        return false;


    }



    /// <summary>
    /// Fills ItemListTemp with equipment from the backpack and from worn slots that has a hole with
    /// value 1. It then adds every stackable backpack item that has a combine entry, one per base
    /// uid and bind flag. Returns the count added.
    /// </summary>
    public static int GetInsetStoneAmount()
    {
        int amount = 0;
        ItemListTemp.Instance.ClearData();
        //背包中
        for (int i=0,count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack;i<count;i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            if (item != null && item.IsEquip())
            {
               
                for (int index = 0; index < item.m_HoleData.Length;index++ )
                {
                    if (item.m_HoleData[index] == 1)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }
               
            }
        }
        //装备上
        for (int j = 0,count = Hero.MyHero.myRoleData.Equipments.Length; j < count;j++ )
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null && item.IsEquip())
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] == 1)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }
            }
        }

        //背包中贴附物品
        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            // Unlike the diamond-upgrade list, this accepts any stackable item that has a combine
            // entry, whether or not that stone kind is set in equipment.
            if (item != null && item.IsStackable() )
            {
                StoneCombineUID tempData = StoneCombine.GetGemData(item.baseItem.uid);

                //筛选是否能合成
                if (tempData != null)
                {


                    if (ItemListTemp.Instance.ItemList.Count == 0)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                    }
                    else if (ItemListTemp.Instance.ItemList.Count > 0)
                    {
                        bool IsRepeat = false;
                        foreach(InvGameItem temp in ItemListTemp.Instance.ItemList.Values)
                        {
                            if(item.baseItem.uid == temp.baseItem.uid&&item.BindFlag==temp.BindFlag)
                            {
                                IsRepeat = true;
                                break;
                            }
                        }
                        if (!IsRepeat)
                        {
                            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                            amount++;
                        }
                    }
                }
                
            }
        }



        return amount;
    }



    /// <summary>
    /// Lists and counts equipment that still has a hole with value 0. It checks backpack items
    /// first, then worn items. Nothing else is added.
    /// </summary>
    public static int GetHitHoleAmount()
    {
        int amount = 0;
        ItemListTemp.Instance.ClearData();
        //背包中
        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            // Equipment with base type 10 or 11 is never offered for punching.
            if (item != null && item.IsEquip() && item.baseItem.type != 10 && item.baseItem.type != 11)
            {

                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] == 0)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }

            }
        }
        //装备上
        for (int j = 0, count = Hero.MyHero.myRoleData.Equipments.Length; j < count; j++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null && item.IsEquip() && item.baseItem.type != 10 && item.baseItem.type != 11)
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] == 0)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }
            }
        }
        return amount;
    }

    /// <summary>
    /// Lists stackable backpack items whose base uid matches a combine entry with a nonzero
    /// NextUID, meaning a next level exists. Each kind is listed once per bind flag.
    /// </summary>
    public static int GetStoneCombineAmount()
    {
        int amount = 0;
        ItemListTemp.Instance.ClearData();
        for (int i=0,count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack;i<count;i++) 
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            if (item != null && item.IsStackable())
            {

                // If several combine entries share a BaseUID, the duplicate check keeps the item
                // from being added more than once.
                foreach (StoneCombineUID temp in StoneCombine.m_stonecombine_list.Values)
                {
                    if (temp.BaseUID == item.baseItem.uid && temp.NextUID != 0)
                    {

                        if (ItemListTemp.Instance.ItemList.Count == 0)
                        {
                            ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                            amount++;
                        }
                        else if (ItemListTemp.Instance.ItemList.Count > 0)
                        {
                            bool IsRepeat = false;
                            foreach (InvGameItem temp1 in ItemListTemp.Instance.ItemList.Values)
                            {
                                if (item.baseItem.uid == temp1.baseItem.uid && item.BindFlag == temp1.BindFlag)
                                {
                                    IsRepeat = true;
                                    break;
                                }
                            }
                            if (!IsRepeat)
                            {
                                ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                                amount++;
                            }
                        }



                    }
                }
            }
        }

        return amount;
    }

    /// <summary>
    /// Lists every backpack or worn item that has a hole value above 1. Unlike the other lists,
    /// there is no IsEquip check here.
    /// </summary>
    public static int GetStonePickupAmount()
    {
        int amount = 0;
        ItemListTemp.Instance.ClearData();
        //背包中
        for (int i = 0, count = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < count; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);

            if (item != null)
            {

                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] > 1)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }

            }
        }
        //装备上
        for (int j = 0, count = Hero.MyHero.myRoleData.Equipments.Length; j < count; j++)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[j];
            if (item != null )
            {
                for (int index = 0; index < item.m_HoleData.Length; index++)
                {
                    if (item.m_HoleData[index] > 1)
                    {
                        ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                        amount++;
                        break;
                    }
                }
            }
        }
        return amount;
    }

    //根据所打开第几个孔的属性选择 不同的成功率显示
    public static string GetBaseSuccess(InvGameItem item)
    {
        // The VIP rate bonus is a whole percentage and becomes a fraction; for example, 5 becomes
        // 0.05.
        int vipPower = 0;
        GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_EQUIPHOLD_RATE, out vipPower);

        float vip = 0;

        if (vipPower > 0)
        {
            vip = vipPower / 100f;
        }

        float success = 0;

        // The first hole with value 0 sets the base rate: 0.9, 0.7, 0.5 or 0.3 for holes one to
        // four. With a VIP bonus of 5, the second hole gives 0.7 + 0.05 = 0.75, which maps to
        // LBL_FULLSUCCESS7. When none of the first four holes is 0, the rate stays 0. The array
        // needs at least four entries unless an earlier hole is 0.
        if (item.m_HoleData[0] == 0)
        {
            success = 0.9f+vip;
        }

        else if (item.m_HoleData[1] == 0)
        {
            success = 0.7f + vip;
        }

        else if (item.m_HoleData[2] == 0)
        {
            success = 0.5f + vip;
        }
        else if (item.m_HoleData[3] == 0)
        {
            success = 0.3f + vip;
        }



        string tempString = string.Empty;

        tempString = ReturnWrittingProperty(success);
        

        return tempString;
    }


    /// <summary>
    /// Uses the same rate table as GetBaseSuccess, plus a flat 1. That 1 applies when the backpack
    /// holds at least one of the item HitHoleTipShow reports as item 1 and its UseIcon1 flag is
    /// set.
    /// </summary>
    public static string GetFinalSuccess(InvGameItem item)
    {
        string tempString = string.Empty;
        float udoji = 0;
        // Any rate of 1 or more shows as LBL_FULLSUCCESS10, so this bonus always gives the top
        // label whenever a hole is still 0.
        if (Hero.MyHero.HeroBackpack.GetItemAmount(HitHoleTipShow.Instance.Getitem1_UID()) >= 1 && HitHoleTipShow.Instance.UseIcon1)
        {
            udoji = 1;
        }

        int vipPower = 0;
        GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_EQUIPHOLD_RATE, out vipPower);

        float vip = 0;

        if (vipPower > 0)
        {
            vip = vipPower / 100f;
        }

        float success = 0;

        if (item.m_HoleData[0] == 0)
        {
            success = 0.9f + udoji + vip;
        }

        else if (item.m_HoleData[1] == 0)
        {
            success = 0.7f + udoji + vip;
        }

        else if (item.m_HoleData[2] == 0)
        {
            success = 0.5f + udoji + vip;
        }
        else if (item.m_HoleData[3] == 0)
        {
            success = 0.3f + udoji + vip;
        }
        tempString = ReturnWrittingProperty(success);


        return tempString;
    }


    //根据所打开第几个孔的属性选择 不同的价格显示bindPrice
    public static bool GetHitHolePrice(InvGameItem item, out int price)
    {
        // Returns true for a coin price when punching the first or second hole, and false for a
        // diamond price otherwise. The price scales with internal level, the part factor and the
        // quality factor.
        bool isCoin = true;

        if (item.m_HoleData[0] == 0)
        {
            isCoin = true;
            // Example: a weapon (part 2.0) at internal level 10 with quality 2 (factor 4) gives
            // (500 + 60 × 10 × 2) × 4 = 6800 coins.
            price = (int)((500 + 60 * item.ItemInternalLevel * Calcul_R_part(item))*(Calcul_R_quality(item)));
        }

        else if (item.m_HoleData[1] == 0)
        {
            isCoin = true;
            price = (int)((500 + 100 * item.ItemInternalLevel*Calcul_R_part(item)) * (Calcul_R_quality(item)));
        }

        else if (item.m_HoleData[2] == 0)
        {
            isCoin = false;
            // Same weapon, third hole: (50 + 0.8 × 10 × 2) × 4 = 264, truncated to an int and
            // charged in diamonds.
            price = (int)((50 + 0.8f * item.ItemInternalLevel * Calcul_R_part(item)) * (Calcul_R_quality(item)));
        }
        else
        {
            // This branch covers the fourth hole, and also equipment where none of the first three
            // holes is 0.
            isCoin = false;
            price =(int) ((50 + 1.5f * item.ItemInternalLevel*Calcul_R_part(item)) * (Calcul_R_quality(item)));
        }

        return isCoin;
    }

    /// <summary>
    /// Part factor: 1.2 for legs, 1.5 for body, 2 for weapon, and 1 for any other slot.
    /// </summary>
    public static float  Calcul_R_part(InvGameItem item)
    {
        float kup = 1;
        if(item.baseItem.slot == EQUIP_PART.EPART_LEG)
        {
            kup = 1.2f;
        }
        else if (item.baseItem.slot == EQUIP_PART.EPART_BODY)
        {
            kup = 1.5f;
        }
        else if (item.baseItem.slot == EQUIP_PART.EPART_WEAPON)
        {
            kup = 2;
        }
        else
        {
            kup = 1.0f;
        }
        return kup;
    }

    /// <summary>
    /// Quality factor for qualities 0 to 5 is 1, 2, 4, 6, 8 and 10. Any other quality gives 0,
    /// which makes the punching price 0 and cuts the pick-up price to its base amount.
    /// </summary>
    public static int Calcul_R_quality(InvGameItem item)
    {
        int kup = 0;
        if(item.ItemQuality == 0)
        {
            kup = 1;
        }
        if(item.ItemQuality == 1)
        {
            kup = 2;
        }
        if (item.ItemQuality == 2)
        {
            kup = 4;
        }
        if (item.ItemQuality == 3)
        {
            kup = 6;
        }
        if (item.ItemQuality == 4)
        {
            kup = 8;
        }
        if (item.ItemQuality == 5)
        {
            kup = 10;
        }
        return kup;
    }


    /// <summary>
    /// Returns true for coins when quality is between 0 and 2, and false for diamonds otherwise.
    /// Example: a body piece (1.5) at level 10 with quality 1 (factor 2) costs 2000 + 50 × 10 × 1.5
    /// × 2 = 3500 coins.
    /// </summary>
    public static bool GetPickUpPrice(InvGameItem item, out int price)
    {
        bool isCoin = true;

        if (item.ItemQuality <=2 && item.ItemQuality >= 0)
        {
            isCoin = true;
            price = (int)(2000 + 50 * item.ItemInternalLevel * Calcul_R_part(item) * Calcul_R_quality(item));
        }

        else 
        {
            isCoin = false;
            price = (int)(100 + 0.5f * item.ItemInternalLevel * Calcul_R_part(item) * Calcul_R_quality(item));
        }

        
        return isCoin;
    }

}
