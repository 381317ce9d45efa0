/*
 * Represents one concrete inventory item layered over a shared ItemBase configuration record.
 * Items are either built locally by createNewItem, which rolls their properties through
 * DropRuleManager, or filled from a server Hashtable by LoadFromNetItem and LoadItemDetails.
 * Detail data is fetched lazily: the EquipProperty and HideEquipProperty getters call
 * CheckItemDetail, which sends a request through Game.Instance and then stays quiet until
 * LoadItemDetails marks the details as received. Sell price, god-bless price, enchant cost and
 * gear score are derived from the base record plus per-instance level, enhancement, properties,
 * gem holes and equip-soul data. Many members read baseItem directly, so it must be set before
 * they are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvGameItem
{

    /// <summary>
    /// Values start at 1, so the default value 0 of m_Postion matches none of these positions until
    /// it is assigned.
    /// </summary>
    public enum E_ITEM_POSITION
    {
        E_EQUIPMENT = 1,		//背包下的装备位置
        E_BACKPACK,				//包裹
        E_AUCTION,				//拍卖中
        E_MAILBOX,				//邮箱
        E_TEMPPACKET,			//临时背包
        E_WAREHOUSE,			//仓库
    }

    /// <summary>
    /// Base offsets for lookup IDs: GetNextEnhanceUID adds level*100+type to ENHANCETYPE, and the
    /// forge methods add forgeType*100+type to FORGETYPE.
    /// </summary>
    public const int ENHANCETYPE = 10000;
    public const int FORGETYPE = 20000;

    public E_ITEM_POSITION m_Postion;
    //装备强化增加属性百分比
    public int[] kEnhancedPer = { 100, 110, 120, 130, 140, 160 };

    /// <summary>
    /// Only the two property dictionaries are created here; mUID stays 0 and baseItem stays null.
    /// Hole and soul data come from their field initializers.
    /// </summary>
    public InvGameItem()
    {
        m_EquipProperty = new Dictionary<int, int>();
        m_HideEquipProperty = new Dictionary<int, int>();
    }

    /// <summary>
    /// A null bi is only logged, not rejected. The name property tolerates a null baseItem, but
    /// most other members read baseItem fields directly.
    /// </summary>
    public InvGameItem(int id, ItemBase bi)
    {
        mUID = id;
        if (bi == null)
        {
            Debug.Log("FUCKING BUG ItemBase == null");
        }
        mBaseItem = bi;
        m_EquipProperty = new Dictionary<int, int>();
        m_HideEquipProperty = new Dictionary<int, int>();
    }

    /// <summary>
    /// Together with m_requestDetail this tracks lazy detail loading: m_gotDetail is set once
    /// details arrived or no request is needed, and m_requestDetail is set while a request is
    /// outstanding, which keeps duplicate requests from being sent.
    /// </summary>
    private bool m_gotDetail = false;

    private bool m_requestDetail = false;

    /// <summary>
    /// Indexed by (int)baseItem.slot in ESoulLoadFromString and GetEnchantCost, so slot values must
    /// lie in 0..10. Slots with a 0 entry get zero soul values and a zero enchant cost.
    /// </summary>
    public static float[] EQUIP_SOUL_VALUE_MODULUS = { 0, 2f, 1.0f, 2.0f, 1.0f, 1.6f, 1.0f, 0, 0, 1.0f, 1.6f };

    /// <summary>
    /// Multiplier applied last in GetEnchantCost.
    /// </summary>
    private static int EQUIP_ENCHANT_COST_MODULUS = 100;

    /// <summary>
    /// Per-slot multiplier for the formula branch of SellPrice, indexed by slot like
    /// EQUIP_SOUL_VALUE_MODULUS.
    /// </summary>
    private static float[] slotFactor = { 0, 2f, 1.0f, 1.5f, 1.0f, 1.2f, 1.0f, 0, 0, 4f, 5f };

    /// <summary>
    /// Indexed by ItemQuality in SellPrice, so quality must lie in 0..5.
    /// </summary>
    private static float[] qualityFactor = { 1.0f, 1.2f, 1.4f, 1.6f, 1.8f, 2.0f };

    /// <summary>
    /// 是否装备在身上
    /// </summary>
    public bool IsOnEquip
    {
        get { return m_Postion == E_ITEM_POSITION.E_EQUIPMENT; }
    }

    #region variable
    /// <summary>
    /// Only mUID is marked for Unity serialization among the private fields.
    /// </summary>
    [UnityEngine.SerializeField]
    private int mUID;
    private ItemBase mBaseItem;

    private int m_bindFlag;
    /// <summary>
    /// Starts at 1 to match the ItemLevel setter, which never stores less than 1.
    /// </summary>
    private int m_itemLevel = 1;
    private int m_enhancedLevel;
    private int m_curDurability;
    public Dictionary<int, int> m_EquipProperty;
    public Dictionary<int, int> m_HideEquipProperty;
    /// <summary>
    /// Filled from PARAM_ITEM_IDENTIFY in LoadItemDetails.
    /// </summary>
    public int IsIdentify = 0;

    public int CountOfStack = 1;//同类别道具的叠加数量

    private Color m_Color;
    #endregion

    // ItemShop 道具附加信息
    public int ShopGPrice = 0;
    public int ShopVIPPrice = 0;
    public int ShopExchangePrice = 0;
    public int ShopGoodID = 0;
    public int ShopStock = 999999;
    public int ShopDiscount = 0;

    // Item Star
    public Dictionary<int, int> identify_star = new Dictionary<int, int>();

    /// <summary>
    /// Pre-increments NewItemUNIID on the hero's role data and returns the new value, so the
    /// counter itself advances (41 becomes 42 and 42 is returned). Without role data it returns 1
    /// on every call.
    /// </summary>
    public static int GetItemUID()
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return 1;
        }
        else
        {
            RoleDataRaw roledatanew = Hero.MyHero.myRoleData;
            return ++roledatanew.NewItemUNIID;
        }

    }

    /// <summary>
    /// 创建一个道具
    /// </summary>
    /// <param name="nBaseItemID">道具LIST编号</param>
    /// <param name="nLevel">道具的道具等级</param>
    /// 
    /// <param name="noValue">无额外属性值</param>
    /// 
    /// <returns></returns>
    public static InvGameItem createNewItem(int nBaseItemID, int nLevel = 0, bool noValue = false)
    {

        // An unknown base ID makes the method return null without creating anything.
        ItemBase itembase = GameConfig.Instance.ItemDatabase.FindItemByID(nBaseItemID);
        if (itembase != null)
        {
            InvGameItem item = new InvGameItem(GetItemUID(), itembase);
            // The CurDurability setter clamps against baseItem.durabilityValue, which works here
            // because the constructor has already set baseItem.
            item.CurDurability = item.baseItem.durabilityValue;
            // The default nLevel of 0 is raised to 1 by the ItemLevel setter, but the unclamped
            // nLevel is still passed to the DropRuleManager calls below.
            item.ItemLevel = nLevel;
            item.IsUpdated = false;
            
            item.Atkvalue = itembase.atkValue;
            item.DefValue = itembase.defValue;

            // propertyType chooses the property source. Type 1 uses fixed properties per base uid
            // and keeps the empty dictionary when the lookup returns null. Type 2 generates them
            // from the level and noValue. Any other type rolls them by level, type and quality,
            // and the out value replaces the dictionary as it is.
            if (item.baseItem.propertyType == 1)
            {
                
                Dictionary<int, int> itemProperty = DropRuleManager.GetEquipPropertyStatic(item.baseItem.uid);

                if (itemProperty != null)
                    item.m_EquipProperty = itemProperty;
            }
            else if (item.baseItem.propertyType == 2)
            {
                item.m_EquipProperty = DropRuleManager.CreateDynamicProperty(item.baseItem.uid, nLevel, noValue);
            }
            else
            {
                Dictionary<int, int> itemProperty = null;

                DropRuleManager.DropItemPropretyRule(nLevel, itembase.type, itembase.quality, out itemProperty);

                item.m_EquipProperty = itemProperty;
            }

            return item;
        }

        return null;
    }

    /// <summary>
    /// 将物品生成网络物品
    /// </summary>
    /// <returns></returns>
    public Hashtable GenerateNetItem()
    {
        // Keys are ITEM_OP_PARAM values cast to byte, the same keys the loaders read. ItemLevel is
        // written under PARAM_ITEM_LEVEL, which LoadItemDetails reads into ItemInternalLevel;
        // ItemLevel itself is read there from PARAM_ITEM_LEVEL1.
        Hashtable serializeItem = new Hashtable();

        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_UID] = ItemUID;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID] = baseItem.uid;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_DURABLITY] = CurDurability;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK] = CountOfStack;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL] = ItemLevel;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_QUALITY] = ItemQuality;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_ENHANCED] = EnhancedLevel;
        serializeItem[(byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY1] = m_EquipProperty;

        return serializeItem;
    }

    public bool LoadFromNetItem(Hashtable ht)
    {
        // Each unboxing cast throws if its key is absent or holds a non-int, so UID, base uid,
        // stack count and bind flag must all be present.
        ItemUID = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_UID];
        //此处没有必要抛出异常
        int itembaseuid = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID];
        // Returns false for an unknown base uid, but ItemUID has already been overwritten by then.
        baseItem = GameConfig.Instance.ItemDatabase.FindItemByID(itembaseuid);
        if (baseItem == null)
            return false; //出现物品无法识别

        CountOfStack = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK];
        BindFlag = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG];

        // Equipment takes its details from the same table. m_gotDetail is cleared first so that,
        // if the table lacks PARAM_ITEM_PROPERTY1, it stays false and a later CheckItemDetail
        // requests the details. Non-equipment is marked complete and never requests them.
        if (this.IsEquip())
        {
            //防止该ID尚未取得 总是去获取
            m_gotDetail = false;
            LoadItemDetails(ht);
        }
        else
        {
            //无需更新完全
            m_gotDetail = true;
        }

        return true;

    }

    /// <summary>
    /// 利用协议中的数据生成物品
    /// </summary>
    /// <param name="ht"></param>
    public void LoadItemDetails(Hashtable ht)
    {
        // Nothing is applied unless PARAM_ITEM_PROPERTY1 is present. Within that block each other
        // key is optional, and an absent key keeps the field's previous value.
        if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY1))
        {
            m_EquipProperty = (Dictionary<int, int>)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY1];

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL1))
            {
                // The setters clamp: ItemLevel stays at least 1 and CurDurability stays within
                // 0..durabilityValue.
                ItemLevel = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL1];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL))
            {
                ItemInternalLevel = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_LEVEL];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_ATK))
            {
                Atkvalue = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_ATK];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_DEF))
            {
                DefValue = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_DEF];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_DURABLITY))
            {
                CurDurability = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_DURABLITY];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_ENHANCED))
            {
                EnhancedLevel = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_ENHANCED];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_IDENTIFY))
            {
                IsIdentify = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_IDENTIFY];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY2))
            {
                m_HideEquipProperty = (Dictionary<int, int>)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_PROPERTY2];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE1))
            {
                // Holes map to m_HoleData[0..3]. IsCanEmbed treats a value of 1 as an open hole,
                // and GetGemGSValue treats values above 1 as gem IDs.
                m_HoleData[0] = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE1];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE2))
            {
                m_HoleData[1] = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE2];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE3))
            {
                m_HoleData[2] = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE3];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE4))
            {
                m_HoleData[3] = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_HOLE4];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_IDENTIFY_STAR))
            {
                identify_star = (Dictionary<int, int>)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_IDENTIFY_STAR];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_ESOUL_STR))
            {
                string strEquipSoul = (string)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_ESOUL_STR];
                // ESoulLoadFromString clears the previous soul data and scales values by
                // baseItem.slot, which LoadFromNetItem has already set.
                ESoulLoadFromString(strEquipSoul);
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_ENCHANT_ID))
            {
                m_EnchantID = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_ENCHANT_ID];
            }

            if (ht.ContainsKey((byte)ITEM_OP_PARAM.PARAM_ITEM_GOD_BLESS))
            {
                m_GodBlessLevel = (int)ht[(byte)ITEM_OP_PARAM.PARAM_ITEM_GOD_BLESS];
            }

            // Marking the details received and the request finished makes every later
            // CheckItemDetail a no-op.
            m_gotDetail = true;
            m_requestDetail = false;
        }
    }

    /// <summary>
    /// 至关重要的方法 获取道具的全部信息
    /// </summary>
    public void CheckItemDetail()
    {
        // Only the first call while details are missing and no request is pending does anything.
        // Later calls return at once until LoadItemDetails resets the flags.
        if (!m_gotDetail && !m_requestDetail)
        {
            m_requestDetail = true;

            // Reference equality: only the exact instance the hero holds under this UID gets an
            // ITEM_DETAIL request. Auction items are requested by auction ID, and any other item
            // is simply marked complete so it never asks again.
            if (Hero.MyHero.GetItemByUID(this.ItemUID) == this)
            {
                Game.Instance.RequestItem(ITEM_OP_CODE.ITEM_DETAIL, ItemUID);
            }
            else if (Hero.MyHero.IsAuctionItem(this))
            {
                // The cast throws InvalidCastException if IsAuctionItem accepts an object whose
                // runtime type is not InvAuctionItem.
                Game.Instance.RequestAucItem(ITEM_OP_CODE.AUCTION_ITEM, ((InvAuctionItem)this).auctionID);
            }
            else
            {
                m_gotDetail = true;
            }
        }
    }

    /// <summary>
    /// 物品编号 判断是否同一个物品的依据
    /// </summary>
    /// <value>The name of the item.</value>
    public int ItemUID
    {
        get { return mUID; }
        set { mUID = value; }
    }

    /// <summary>
    /// 物品的自身等级
    /// </summary>
    /// <value>The name of the item.</value>
    public int ItemLevel
    {
        get
        {
            return m_itemLevel;
        }
        set
        {
            // Values below 1 are raised to 1, so 0 or -5 both store 1.
            m_itemLevel = (value < 1) ? 1 : value;
        }
    }

    /// <summary>
    /// 物品所需的公会等级
    /// </summary>
    public int ItemGuildLevel { get; set; }

    /// <summary>
    /// 物品所需的声望等级
    /// </summary>
    public int ItemReputationLevel { get; set; }

    /// <summary>
    /// 物品的计算等级(类似于原来物品等级)
    /// </summary>
    /// <value>The name of the item.</value>
    public int ItemInternalLevel { get; set; }


    /// <summary>
    /// 物品的品质
    /// </summary>
    public int ItemQuality
    {
        // Quality is not stored per instance; it always comes from the base record, so baseItem
        // must be set.
        get { return baseItem.quality; }
    }

    /// <summary>
    /// 物品的锁定持有者
    /// </summary>
    public int BindFlag
    {
        get
        {
            // Items of type EIT_OtherBindItem always report bound, whatever the setter stored.
            if (baseItem.type == (int)EItemType.EIT_OtherBindItem)
            {
                return (int)EBindFlag.EBINDFLAG_YES;
            }
            return m_bindFlag;
        }
        set { m_bindFlag = value; }
    }

    /// <summary>
    /// 物品强化等级
    /// </summary>
    public int EnhancedLevel
    {
        get
        {
            return m_enhancedLevel;
        }
        set
        {
            m_enhancedLevel = value;
        }
    }

    /// <summary>
    /// 物品实际服务器提供攻击力
    /// </summary>
    public int Atkvalue { get; set; }

    /// <summary>
    /// 物品实际服务器提供防御力
    /// </summary>
    public int DefValue { get; set; }

    /// <summary>
    /// 物品当前耐久度
    /// </summary>
    public int CurDurability
    {
        get
        {
            return m_curDurability;
        }
        set
        {
            // Clamps into 0..max. With max 1000, assigning 1200 stores 1000 and assigning -5
            // stores 0. The setter requires baseItem to be set.
            int maxDurability = baseItem.durabilityValue;
            int curDurability = value > maxDurability ? maxDurability : value;
            m_curDurability = curDurability < 0 ? 0 : curDurability;
        }
    }


    /// <summary>
    /// 显示用耐久度 为1/10
    /// </summary>
    public int ShowDurability { get { return CurDurability / 10; } }

    /// <summary>
    /// 显示用最大耐久度 为1/10
    /// </summary>
    public int ShowMaxDurability { get { return baseItem.durabilityValue / 10; } }

    /// <summary>
    /// 物品的变化属性
    /// </summary>
    public Dictionary<int, int> EquipProperty
    {
        get
        {
            // Reading may trigger a detail request and returns the current dictionary immediately,
            // even if it has not been filled yet. The setter does not touch the detail flags.
            CheckItemDetail();
            return m_EquipProperty;
        }
        set
        {
            m_EquipProperty = value;
        }
    }

    /// <summary>
    /// 物品的隐藏属性(需要鉴定)
    /// </summary>
    public Dictionary<int, int> HideEquipProperty
    {
        get
        {
            CheckItemDetail();
            return m_HideEquipProperty;
        }
        set
        {
            m_HideEquipProperty = value;
        }
    }

    /// <summary>
    /// 物品的基础配置项
    /// </summary>
    public ItemBase baseItem
    {
        get { return mBaseItem; }
        set { mBaseItem = value; }
    }

    /// <summary>
    /// 物品名称
    /// </summary>
    public string name
    {
        get
        {
            if (baseItem == null) return null;

            return baseItem.name;
        }

    }

    public string nameHtml
    {
        get
        {
            string htmlname = string.Empty;
            // NGUIMath.ColorToInt packs RGBA with red in the high byte. The uint cast makes the
            // shift logical, and >>8 drops alpha. X8 then pads to eight digits, and Substring(2)
            // keeps RRGGBB. Pure red gives 0xFF0000FF, then 0x00FF0000, then "00FF0000", which
            // ends as "[FF0000]".
            htmlname = ((uint)NGUIMath.ColorToInt(ItemTextColor) >> 8).ToString("X8");
            htmlname = "[" + htmlname.Substring(2) + "]";
            // The result is the colour tag, an optional god-bless prefix, the name and an optional
            // " +N" suffix, such as "[FF0000]Sword +3".
            if (m_GodBlessLevel > 0)
            {
                htmlname += GameConfig.GetString("GODBLESS_ITEM_NAME");
            }
            htmlname += name;
            if (EnhancedLevel > 0)
            {
                htmlname += " +" + EnhancedLevel;
            }

            return htmlname;
        }
    }

    /// <summary>
    /// 物品颜色
    /// </summary>
    public Color ItemColor
    {
        get
        {
            // ItemColor and ItemTextColor return the same quality-based colour.
            return Tools.GetColorByQuality(ItemQuality);
        }
    }

    public Color ItemTextColor
    {
        get
        {
            return Tools.GetColorByQuality(ItemQuality);
        }
    }

    /// <summary>
    /// 尚可堆叠数
    /// </summary>
    public int LeftCountOfStack
    {
        get
        {
            // With maxOfStack 99 and CountOfStack 40 this returns 59. It can go negative if the
            // count exceeds the maximum.
            return baseItem.maxOfStack - CountOfStack;
        }
    }

    /// <summary>
    /// 是否可以堆叠
    /// </summary>
    /// <returns></returns>
    public bool IsStackable()
    {
        return baseItem.maxOfStack > 1;
    }

    /// <summary>
    /// 是否存在Actionable  item , etc: item triggled when clicked
    /// </summary>
    /// <returns></returns>
    public bool IsUseable()
    {
        return baseItem.actionID != 0;
    }

    /// <summary>
    /// 是否是复活药水
    /// </summary>
    public bool IsRevivePotion()
    {
        return baseItem.uid == 888888;
    }

    /// <summary>
    /// 是否是金币
    /// </summary>
    /// <returns></returns>
    public bool IsBagOfGold()
    {
        return baseItem.uid == 777777;
    }
    /// <summary>
    /// 取得下一个强化ID
    /// </summary>
    public int GetNextEnhanceUID()
    {
        // Only types from EIT_Sword through EIT_Necklace get an ID; all others return 0. At
        // EnhancedLevel 2 the ID is 10000 + 3*100 + type, which is 10300 + type.
        if ((this.baseItem.type >= (int)EItemType.EIT_Sword) && (this.baseItem.type <= (int)EItemType.EIT_Necklace))
        {
            int id = ENHANCETYPE + (this.EnhancedLevel + 1) * 100 + this.baseItem.type;
            return id;
        }

        return 0;
    }

    /// <summary>
    /// 取得下一个打造ID
    /// </summary>
    public int GetNextForgeUID1()
    {
        // Forge IDs exist only for quality-0 items in the Sword..Necklace type range; every other
        // item returns 0.
        if (ItemQuality != 0)
            return 0;

        if ((this.baseItem.type >= (int)EItemType.EIT_Sword) && (this.baseItem.type <= (int)EItemType.EIT_Necklace))
        {
            int id = FORGETYPE + (int)E_FORGE_TYPE.EET_Type1 * 100 + this.baseItem.type;
            return id;
        }

        return 0;
    }

    /// <summary>
    /// 取得下一个打造ID
    /// </summary>
    public int GetNextForgeUID2()
    {
        if (ItemQuality != 0)
            return 0;

        if ((this.baseItem.type >= (int)EItemType.EIT_Sword) && (this.baseItem.type <= (int)EItemType.EIT_Necklace))
        {
            int id = FORGETYPE + (int)E_FORGE_TYPE.EET_Type2 * 100 + this.baseItem.type;
            return id;
        }

        return 0;
    }

    /// <summary>
    /// 是否为玩家装扮物品
    /// </summary>
    public bool IsDressItem()
    {
        // Relies on the EQUIP_PART numbering placing every dress slot between EPART_WEAPON and
        // EPART_FASHION.
        return (this.baseItem.slot >= EQUIP_PART.EPART_WEAPON && this.baseItem.slot <= EQUIP_PART.EPART_FASHION) ? true : false;
    }

    /// <summary>
    /// 出售时的价格
    /// </summary>
    public int SellPrice
    {
        get
        {
            // Equipment slots with nonzero quality, other than wing and fashion, use the formula;
            // everything else uses the configured price. Both results are at least 1. Internal
            // level 20, quality 2 (1.4) and slot 3 (1.5) give 10*20*1.4*1.5 = 420, while an
            // internal level of 0 yields 1.
            if (this.baseItem.slot >= EQUIP_PART.EPART_WEAPON && this.baseItem.slot <= EQUIP_PART.EPART_NECKLACE
                && ItemQuality != 0 && this.baseItem.slot != EQUIP_PART.EPART_WING && this.baseItem.slot != EQUIP_PART.EPART_FASHION)
            {
                float value = 10f * this.ItemInternalLevel * qualityFactor[this.ItemQuality] * slotFactor[(int)this.baseItem.slot];
                return (int)Mathf.Max((int)value, 1);
            }
            return Mathf.Max(baseItem.itemprice, 1);
        }
    }
    public int GodblessPrice
    {
        get
        {
            // Blue uses a multiplier of 6, purple 8, orange 10 and any other quality 1. A purple
            // item at LimitLevel 30 costs 8*30*200 = 48000.
            float param1 = 1;
            if(ItemQuality == (int)EQUIP_QUALITY.EQ_Blue )
            {
                param1 = 6;
            }
            else if (ItemQuality == (int)EQUIP_QUALITY.EQ_Purple )
            {
                param1 = 8;
            }
            else if (ItemQuality == (int)EQUIP_QUALITY.EQ_Orange )
            {
                param1 = 10;
            }
            else
            {
                param1 = 1;
            }
            float cost = param1 * LimitLevel * 200;
            return (int)cost;
        }
    }
    /// <summary>
    /// 道具所属类型
    /// </summary>
    /// <returns></returns>
    public int GetItemSort()
    {
        // Category derived from the base type, not stored on the item.
        return (int)ItemBase.CovertSortFormType(baseItem.type);

    }

    /// <summary>
    /// Gets the type of the item.
    /// </summary>
    /// <returns>The item type.</returns>
    /// 
    public int GetItemType()
    {
        return baseItem.type;
    }

    public int GetAuctionItemType()
    {
        return ItemBase.GetTypeAtAuctionSection(baseItem.type);
    }

    public string GetDescription()
    {
        if (IsBagOfGold())
        {
            // For gold bags the description is a format string whose {0} receives ItemLevel.
            return string.Format(baseItem.description, ItemLevel); ;
        }

        return baseItem.description;
    }

    /// <summary>
    /// 所需物品等级
    /// </summary>
    public int LimitLevel
    {
        get
        {
            // Quality-0 items use the configured limit level. Others use ItemLevel capped at 60,
            // so ItemLevel 75 gives 60.
            if (baseItem.quality == 0)
            {
                return baseItem.limitlevel;
            }
            return Mathf.Min(ItemLevel, 60);
        }
    }

    /// <summary>
    /// 是否已经完成更新
    /// </summary>
    public bool IsUpdated
    {
        get;
        set;
    }

    /// <summary>
    /// 物品是否是装备
    /// </summary>
    /// <returns></returns>
    public bool IsEquip()
    {
        // Base types below 14 count as equipment. IsNormalEquip further excludes types 10 through
        // 13.
        return baseItem.type < 14;
    }

    /// <summary>
    /// 装备GS的综合评分
    /// </summary>
    public int GetEquipGS()
    {
        //翅膀的GS分值直接为０ 不进行任何计算
        if (baseItem.slot == EQUIP_PART.EPART_WING || baseItem.slot == EQUIP_PART.EPART_FASHION)
        {
            return 0;
        }

        // Base score is 5 * internal level * the quality modulus. It is scaled by 1 plus the
        // property, gem and soul scores, then raised 5% per enhancement level. A base of 100 with
        // factor 1.5 gives 150, and EnhancedLevel 4 then gives 150 + 150*20/100 = 180.
        float a1_base = 5 * ItemInternalLevel * Tools.COST_QUALITY_MODULUS[ItemQuality];

        float a2_factor = 1f + GetPropertyGSValue() + GetGemGSValue() + GetESoulGSValue();

        a1_base = (float)(a1_base * a2_factor);

        float score = a1_base + a1_base * (m_enhancedLevel * 5) / 100;

        return (int)score;
    }

    /// <summary>
    /// 获取当前装备属性的GS加分
    /// </summary>
    public float GetPropertyGSValue()
    {
        // Raises a non-positive ItemInternalLevel to 1 as a lasting side effect, so the
        // level-scaled division below never divides by zero.
        if (ItemInternalLevel <= 0)
        {
            ItemInternalLevel = 1;
        }
        float propertyValue = 0f;

        // m_EquipProperty is read directly, but HideEquipProperty goes through its getter and may
        // trigger CheckItemDetail. A ValueParam of 0 adds a flat 1. LevelParam 1 divides by
        // ValueParam*level, and any other LevelParam divides by ValueParam alone. Value 50,
        // ValueParam 10 and level 5 give 50/50 = 1.0.
        foreach (int type in m_EquipProperty.Keys)
        {
            float baseParam = DropRuleManager.PropertyGS[type].ValueParam;
            if (baseParam == 0)
            {
                propertyValue += 1;
                continue;
            }

            if (DropRuleManager.PropertyGS[type].LevelParam == 1)
            {
                propertyValue += m_EquipProperty[type] / (baseParam * ItemInternalLevel);
            }
            else
            {
                propertyValue += m_EquipProperty[type] / baseParam;
            }
        }

        foreach (int type in HideEquipProperty.Keys)
        {
            float baseParam = DropRuleManager.PropertyGS[type].ValueParam;
            if (baseParam == 0)
            {
                propertyValue += 1;
                continue;
            }

            if (DropRuleManager.PropertyGS[type].LevelParam == 1)
            {
                propertyValue += HideEquipProperty[type] / (baseParam * ItemInternalLevel);
            }
            else
            {
                propertyValue += HideEquipProperty[type] / baseParam;
            }
        }

        return propertyValue;
    }

    /// <summary>
    /// 获取镶嵌宝石GS加分总和
    /// </summary>
    public float GetGemGSValue()
    {
        // Each hole holding a gem (value above 1) adds its value divided by the maximum for its
        // gem type. A gem of 30 against a maximum of 60 adds 0.5, and gems with an unknown ID or a
        // maximum of 0 add nothing.
        float gemValue = 0f;
        for (int i = 0; i < m_HoleData.Length; i++)
        {
            if (m_HoleData[i] > 1)
            {
                StoneCombineUID data = StoneCombine.GetGemData(m_HoleData[i]);
                if (data != null)
                {
                    float ValueMax = StoneCombine.GetGemMaxValue(data.type);
                    if (ValueMax > 0)
                    {
                        gemValue += (data.values / ValueMax);
                    }
                }
            }
        }

        return gemValue;
    }

    /// <summary>
    /// 获取装备之魂GS加分总和
    /// </summary>
    public float GetESoulGSValue()
    {
        // Adds 0.1 per distinct soul property type, not per soul, so three types give 0.3.
        return m_ESoulData.Count / 10f;
    }

    /// <summary>
    /// 读取装备之魂
    /// </summary>
    public void ESoulLoadFromString(string strEquipSoul)
    {
        // Resets data and counters, splits on ';' and parses each entry with int.Parse, which
        // throws on non-numeric or empty segments. Nonzero IDs count toward m_ESoulTimes even when
        // the lookup finds no data, and zeros count toward m_ESoulFail, so "5;0;7" gives 2 and 1.
        m_ESoulData.Clear();
        m_ESoulTimes = 0;
        m_ESoulFail = 0;
        if (strEquipSoul != string.Empty)
        {
            string[] data = strEquipSoul.Split(';');
            for (int i = 0; i < data.Length; i++)
            {
                int nSoulID = int.Parse(data[i]);
                if (nSoulID != 0)
                {
                    ESoulData soulData = EquipSoulDataManager.GetSoulDataValue(nSoulID);
                    if (soulData != null)
                    {
                        // The value is scaled by the slot's soul modulus and truncated per soul,
                        // then summed by property type. A value of 12.5 in a slot with modulus 1.6
                        // adds 20.
                        float value = Hero.WaterRuleShowDigital(soulData.nValue);
                        if (!m_ESoulData.ContainsKey(soulData.nProType))
                        {
                            m_ESoulData.Add(soulData.nProType, (int)(value * EQUIP_SOUL_VALUE_MODULUS[(int)baseItem.slot]));
                        }
                        else
                        {
                            m_ESoulData[soulData.nProType] += (int)(value * EQUIP_SOUL_VALUE_MODULUS[(int)baseItem.slot]);
                        }
                    }

                    m_ESoulTimes++;
                }
                else
                {
                    m_ESoulFail++;
                }
            }
        }
    }

    /// <summary>
    /// Exposes the live dictionary. A dictionary assigned through the setter is cleared and
    /// refilled by the next ESoulLoadFromString.
    /// </summary>
    public Dictionary<int, int> SoulData
    {
        get
        {
            return m_ESoulData;
        }
        set
        {
            m_ESoulData = value;
        }
    }

    private Dictionary<int, int> m_ESoulData = new Dictionary<int, int>();

    public int m_ESoulTimes = 0;
    public int m_ESoulFail = 0;
    public int m_EnchantID = 0;
    /// <summary>
    /// Four entries matching PARAM_ITEM_HOLE1 through PARAM_ITEM_HOLE4.
    /// </summary>
    public int[] m_HoleData = new int[4];
    public int m_GodBlessLevel = 0;//神佑等级

    /// <summary>
    /// 是否可以继续强化
    /// </summary>
    public bool IsCanEnhance()
    {
        // Enhancement is allowed while EnhancedLevel is below the number of entries in
        // EnhancePercent.m_Enhance_P; with 10 entries, levels 0 through 9 can still be enhanced.
        if (IsEquip() && EnhancedLevel < EnhancePercent.m_Enhance_P.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断装备是否可以鉴定,传入的为白色装备
    /// </summary>
    public bool IsCanIdentify()
    {
        // Reads through the HideEquipProperty getter, so this may trigger a detail request, and it
        // reports false until hidden properties have arrived.
        if (HideEquipProperty.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断装备是否可以镶嵌,寻找是否有未镶嵌的孔
    /// </summary>
    public bool IsCanEmbed()
    {
        // Returns true at the first hole whose value is 1.
        for (int i = 0; i < m_HoleData.Length; i++)
        {
            if (m_HoleData[i] == 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取附魔费用
    /// </summary>
    public int GetEnchantCost()
    {
        // LimitLevel * slot modulus * 100, truncated. LimitLevel 40 with modulus 1.6 costs 6400,
        // and slots with modulus 0 cost nothing.
        int cost = (int)(this.LimitLevel * EQUIP_SOUL_VALUE_MODULUS[(int)baseItem.slot] * EQUIP_ENCHANT_COST_MODULUS);
        return cost;
    }

    public bool IsNormalEquip()
    {
        // Equipment (type below 14) other than types 10, 11, 12 and 13.
        if (IsEquip() && baseItem.type != 12 && baseItem.type != 13 && baseItem.type != 11 && baseItem.type != 10)
        {
            return true;
        }

        return false;
    }
}
