public enum EItemType
{
	EIT_Sword = 1,	// 武器
	EIT_Head = 2,	// 头盔
	EIT_Body = 3,	// 盔甲
	EIT_Hand = 4,	// 护手
	EIT_Leg = 5,	// 护腿
	EIT_Shoe = 6,	// 鞋子
	EIT_Staff = 7,	//魔法棒
	EIT_Bow = 8,	// 弓
	EIT_Claw = 9,	// 符咒
	EIT_Wings = 10,	// 背饰
    EIT_Fashion = 11,   // 时装
    EIT_Ring = 12,      // 戒指
	EIT_Necklace = 13,	// 项链
	EIT_EQUIP_END = 14,

	EIT_NO_EQUIP_START = 99,

	EIT_DRUG = 100,	// 药品类
	EIT_Money = 101,	// 钞票
	EIT_EQUIP_CHIP = 102,	// 场景4新增内容，装备碎片增加
	EIT_ORE = 103,	// 场景4新增内容，矿石

	EIT_SMELT_STONE = 104,	// 场景5新增内容
	EIT_DIAMOND = 105,	// 场景5新增内容 钻石
	EIT_ENHANCE_STONE = 106,	// 场景5新增内容 强化石
	EIT_PROTECT_STONE = 107,	// 场景5新增内容 保护石
	EIT_CASH_STONE = 108,	// 场景5新增内容 现金包
	EIT_SKILL_BOOK = 109,	// 场景5新增内容 技能书
	EIT_GUILD_ITEM = 110,	// 场景5新增内容 战团

	EIT_GIFT = 111,	// 357新添加礼包
	EIT_EXCHANGETICKET = 112,	// 357新添加兑换券
	EIT_EXP_DRUG = 113,	// 357新添加经验药品

	EIT_WING_CHIP = 114,	// 357新添加羽饰碎片
	EIT_FASHION_CHIP = 115,	// 357新添加时装碎片

    EIT_SOUL_ITEM = 116,    //灵魂道具

    EIT_SPRITE_ITEM = 117,  //魂

    EIT_CSP_ITEM = 118,     //兑换道具

    EIT_TASK_ITEM = 119,    //任务道具

    EIT_USEITEM_END = 120,   // 可使用道具结束 数量必须大于等于99 以便于装备道具分类

	EIT_OTHER = 1000,	// 其他类
	EIT_AUCTION_MATERIAL = 1001,	// 拍卖专用，拍卖材料
	EIT_AUCTION_OTHER = 1002,	// 拍卖专用，其他
	EIT_AUCTION_CLIP = 1003,    // 拍卖专用，道具碎片
	EIT_MaxCount = 1004,

	EIT_OtherBindItem,	// 总是绑定的物品
	ToMaterial,	// 进阶材料
	ToItem,	// 进阶所得物品
}
