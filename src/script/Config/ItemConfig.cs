/*
 * Defines an item template and the table that loads all item templates, plus static conversions
 * between item enums. ItemDatabase reads one ItemBase per row into mAllItems and also keeps money
 * items in mAllMoney. For money items, atkValue and defValue serve as an amount range. Lookups
 * walk these lists in table order: FindItemByID by uid, ChooseItem for a random pick by type,
 * level and quality, and GetMoneyItem by amount. ItemBase resolves its icon atlas through IconSet
 * and its color through quality on every read.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

public class ItemBase
{
    // uid，从1开始定义，用于识别不同类型。在机械压制时，需要同样uid的道具才能兑换。
    public int uid;         

    // 物品类型
    public int type;       

    // 文字描述（技能书）
    public string name;      

    // (技能书为学习需求)
    public string description;   

    // 物品格子类型: 队伍物品栏、英雄物品栏、装备栏、背包、仓库
    public EQUIP_PART slot;    
   
    // 使用需求等级
    public int limitlevel;     

    // 限制种族（英雄职业）
    public int limitrole;     

    // 装备部位
    public int eqpartID;       

    // 品质
    public int quality;        

    // (剑  弓  魔法)  
    public int atkValue;       
   
    // (胸甲 腿甲 头的防御)  
    public int defValue;      
   
    // 最大仓储个数
    public int durabilityValue;

    // 是否为经验道具 0:表示不是 1：表示是
    public int propertyType;

    public int itemprice;

    // 有些物品没有对应模型，无法几名使用此参数
    public int dropPrefab;

    // 掉落等级下限
    public int dropMinLevel;

    // 掉落等级上限
    public int dropMaxLevel;

    // 最大叠加数量
    public int maxOfStack;

    public int actionID;

    public int m_EquipEffectId;

    /// <summary>
    /// LoadFromCSV does not fill this list.
    /// </summary>
    public List<InvStat> stats = new List<InvStat>();

    public string iconName = string.Empty;

    /// <summary>
    /// Resolved through IconSet on each read; null when iconName is in no saved atlas.
    /// </summary>
    public UIAtlas iconAtlas
    {
        get
        {
            return GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName);
        }
    }

    /// <summary>
    /// Maps the slot enum to EquipPart; EPART_SHOE becomes EPartBoots, and any slot without a case
    /// gives EPartMax.
    /// </summary>
    public static EquipPart ConvertFromSlot(EQUIP_PART kSlot)
    {
        switch (kSlot)
        {
                case EQUIP_PART.EPART_BODY: return EquipPart.EPartBody;
                case EQUIP_PART.EPART_LEG: return EquipPart.EPartLeg;
                case EQUIP_PART.EPART_HEAD: return EquipPart.EPartHead;
                case EQUIP_PART.EPART_SHOE: return EquipPart.EPartBoots;
                case EQUIP_PART.EPART_HAND: return EquipPart.EPartHand;
                case EQUIP_PART.EPART_WEAPON: return EquipPart.EPartWeapon;
                case EQUIP_PART.EPART_FASHION: return EquipPart.EPartFashion;
                case EQUIP_PART.EPART_WING: return EquipPart.EPartWings;
                default: return EquipPart.EPartMax;
        }
    }

    /// <summary>
    /// Reverses ConvertFromSlot for the same eight parts; any other value gives EPART_END.
    /// </summary>
    public static EQUIP_PART ConvertFromEPart(EquipPart epart)
    {
        switch (epart)
        {
            case EquipPart.EPartBody: return EQUIP_PART.EPART_BODY;
            case EquipPart.EPartHand: return EQUIP_PART.EPART_HAND;
            case EquipPart.EPartHead: return EQUIP_PART.EPART_HEAD;
            case EquipPart.EPartLeg: return EQUIP_PART.EPART_LEG;
            case EquipPart.EPartBoots: return EQUIP_PART.EPART_SHOE;
            case EquipPart.EPartWeapon: return EQUIP_PART.EPART_WEAPON;
            case EquipPart.EPartWings: return EQUIP_PART.EPART_WING;
            case EquipPart.EPartFashion: return EQUIP_PART.EPART_FASHION;
            default: return EQUIP_PART.EPART_END;
        }
    }

    public Color iconColor
    {
        get { 
            // Recomputed from quality on every read.
            return Tools.GetColorByQuality(quality); 
        }
    }

    /// <summary>
    /// Groups item types into weapon, armor or other sorts. Rings, necklaces, wings and fashion
    /// count as armor. A type with no case, such as EIT_Money, gives EIS_NONE.
    /// </summary>
    public static EItemSort CovertSortFormType(int type)
    {
        switch ((EItemType)type)
        {
            case EItemType.EIT_Sword:
            case EItemType.EIT_Staff:
            case EItemType.EIT_Bow:
            case EItemType.EIT_Claw:    
                {
                    return EItemSort.EIS_WEAPON;
                }
            case EItemType.EIT_Head:
            case EItemType.EIT_Body:
            case EItemType.EIT_Hand:
            case EItemType.EIT_Leg:
            case EItemType.EIT_Shoe:
            case EItemType.EIT_Wings:
            case EItemType.EIT_Fashion:
            case EItemType.EIT_Ring:
            case EItemType.EIT_Necklace:
                {
                    return EItemSort.EIS_ARMOR;
                }
            case EItemType.EIT_DRUG://药水
            case EItemType.EIT_EQUIP_CHIP://装备碎片
            case EItemType.EIT_ORE://矿石
            case EItemType.EIT_SMELT_STONE://洗炼石
            case EItemType.EIT_DIAMOND://钻石
            case EItemType.EIT_ENHANCE_STONE://强化石
            case EItemType.EIT_PROTECT_STONE://保护符
            case EItemType.EIT_CASH_STONE://现金符
            case EItemType.EIT_SKILL_BOOK://技能书
            case EItemType.EIT_OTHER://材料
            case EItemType.EIT_AUCTION_MATERIAL://拍卖行材料
            case EItemType.EIT_AUCTION_OTHER://拍卖道具
            case EItemType.EIT_AUCTION_CLIP://拍卖装备碎片
                {
                    return EItemSort.EIS_OTHER;
                }
            default:
                {
                    return EItemSort.EIS_NONE;
                }
        }
    }
    //返回拍卖行分类道具类型
    public static int GetTypeAtAuctionSection(int type)
    {
        // Ore, enhance stones and materials go to the other section, and smelt, protect and cash
        // stones and skill books go to the material section. Equipment, wing and fashion chips go
        // to the clip section. Any other type is returned unchanged.
        switch ((EItemType)type)
        {
            //其他菜单栏
            case EItemType.EIT_ORE://矿石
            case EItemType.EIT_ENHANCE_STONE://强化石
            case EItemType.EIT_OTHER://材料
                {
                    return (int)EItemType.EIT_AUCTION_OTHER;
                }
            //道具菜单栏
            case EItemType.EIT_SMELT_STONE://洗炼石
            case EItemType.EIT_PROTECT_STONE://保护符
            case EItemType.EIT_CASH_STONE://现金符
            case EItemType.EIT_SKILL_BOOK://技能书
                {
                    return (int)EItemType.EIT_AUCTION_MATERIAL;
                }
            //碎片
            case EItemType.EIT_EQUIP_CHIP://装备碎片
            case EItemType.EIT_WING_CHIP:
            case EItemType.EIT_FASHION_CHIP:
                {
                    return (int)EItemType.EIT_AUCTION_CLIP;
                }

            default:
                {
                    return type;
                }
        }
    }
}

public class ItemDatabase : CsvLoader
{
    /// <summary>
    /// Holds only items of type EIT_Money, in table order.
    /// </summary>
    private List<ItemBase> mAllItems = new List<ItemBase>();
    private List<ItemBase> mAllMoney = new List<ItemBase>();

    public List<ItemBase> AllItems
    {
        get
        {
            return mAllItems;
        }
    }

    public override string GetCsvFileName()
    {
        return "itemconfig";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        mAllItems.Clear();
        
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length == 0)
            {
                continue;
            }
            ItemBase tmpItem;
            switch (values[1])
            {
                default: tmpItem = new ItemBase(); break;
            }

            int index = 0;

            // The first cell must be an integer uid; header rows fail here and are skipped.
            if (int.TryParse(values[index], out tmpItem.uid) == false)
            {
                continue;
            }
            
            // The 21 columns are read in this order: uid, type, slot, eqpartID, limitrole,
            // limitlevel, name, iconName, description, atkValue, defValue, quality,
            // durabilityValue, propertyType, itemprice, dropPrefab, dropMinLevel, dropMaxLevel,
            // maxOfStack, actionID and m_EquipEffectId. Integers that fail TryParse become 0.
            int.TryParse(values[++index], out tmpItem.type);
            // Unlike the other columns, slot uses int.Parse, which throws on a non-integer cell
            // and ends the load.
            tmpItem.slot = (EQUIP_PART)(int.Parse(values[++index]));
            int.TryParse(values[++index], out tmpItem.eqpartID);
            int.TryParse(values[++index], out tmpItem.limitrole);
            int.TryParse(values[++index], out tmpItem.limitlevel);
            tmpItem.name = values[++index];
            tmpItem.iconName = values[++index];
            // Turns the two-character sequence backslash n in the table text into a real line
            // break.
            tmpItem.description = values[++index].Replace("\\n", "\n");
            int.TryParse(values[++index], out tmpItem.atkValue);
            int.TryParse(values[++index], out tmpItem.defValue);
            int.TryParse(values[++index], out tmpItem.quality);
            int.TryParse(values[++index], out tmpItem.durabilityValue);
            int.TryParse(values[++index], out tmpItem.propertyType);
            int.TryParse(values[++index], out tmpItem.itemprice);
            int.TryParse(values[++index], out tmpItem.dropPrefab);
            int.TryParse(values[++index], out tmpItem.dropMinLevel);
            int.TryParse(values[++index], out tmpItem.dropMaxLevel);
            int.TryParse(values[++index], out tmpItem.maxOfStack);
            int.TryParse(values[++index], out tmpItem.actionID);
            int.TryParse(values[++index], out tmpItem.m_EquipEffectId);

            mAllItems.Add(tmpItem);

            // For money items, GetMoneyItem reads atkValue as the lowest amount and defValue as
            // the highest.
            if (tmpItem.type == (int)EItemType.EIT_Money)
            {
                mAllMoney.Add(tmpItem);
            }
        }

        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Linear scan that returns the first uid match, or null.
    /// </summary>
    public ItemBase FindItemByID(int uid)
    {
        foreach (ItemBase item in mAllItems)
        {
            if (item.uid == uid)
            {
                return item;
            }
        }

        return null;
    }

    public int Count
    {
        get
        {
            return mAllItems.Count;
        }
    }

    static Dictionary<string, int> dm = null;

    /// <summary>
    /// Returns a random item of type nType whose drop level range includes nLvl, preferring quality
    /// nQlt and then falling back one quality at a time. With nQlt 3 it tries 3, then 2, then 1,
    /// and returns null if none match. A quality of 1 or less is tried only once.
    /// </summary>
    public ItemBase ChooseItem(int nType, int nLvl, int nQlt)
    {
        List<ItemBase> alist = new List<ItemBase>();
        // 找等级在范围内的装备
        foreach (ItemBase item in mAllItems)
        {
            if (item.type == nType
                && item.dropMinLevel<=nLvl
                && item.dropMaxLevel>=nLvl
                && item.quality == nQlt)
            {
                alist.Add(item);
            }
        }

        // 选中并返回
        if (alist.Count>0)
        {
            // Random.Range with int arguments excludes the upper bound, so index runs from 0 to
            // Count - 1 with equal chance.
            int index = UnityEngine.Random.Range(0, alist.Count);
            return alist[index];
        }

        // 未找到的情况下，向下寻找更差品质的
        while (nQlt>1)
        {
            // alist is still empty at this point, so each pass collects only items of the current
            // lower quality.
            nQlt--;
            foreach (ItemBase item in mAllItems)
            {
                if (item.type == nType
                && item.dropMinLevel <= nLvl
                && item.dropMaxLevel >= nLvl
                && item.quality == nQlt)
                {
                    alist.Add(item);
                }
            }

            // 选中并返回
            if (alist.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, alist.Count);
                return alist[index];
            }
        }

        // 未找到合适物品则返回 null
        return null;
    }


    /// <summary>
    /// Returns the first money item in table order with atkValue &lt;= nMoney, and either defValue
    /// of -1, meaning no upper limit, or nMoney &lt;= defValue. For 500, an item with 100 and -1
    /// matches, while one with 100 and 400 does not.
    /// </summary>
    public ItemBase GetMoneyItem(int nMoney)
    {
        foreach (ItemBase item in mAllMoney)
        {
            if (nMoney >= item.atkValue)
            {
                if (item.defValue == -1
                    || nMoney <= item.defValue)
                {
                    return item;
                }
            }
        }

        return null;
    }
}
