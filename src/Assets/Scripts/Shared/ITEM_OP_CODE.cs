using UnityEngine;

public enum ITEM_OP_CODE : byte
{
    NONE					=(byte)0x00,
	ITEM_LIST				=(byte)0x01,
    AWARD_ITEM				=(byte)0x02,
    REMOVE_ITEM				=(byte)0x03,
    UPDATE_AMOUNT			=(byte)0x04,
    UPDATE_POSITION			=(byte)0x05,
    EQUIP_CHANGE			=(byte)0x06,
    SELL_ITEM				=(byte)0x07,
    ITEM_DETAIL				=(byte)0x08,
    USE_ITEM				=(byte)0x09,
	REPAIR_EQUIP			=(byte)0x0A,
	EQUIP_ENHANCE			=(byte)0x0B,
	EQUIP_BREAK				=(byte)0x0C,
	EQUIP_COMPOSE			=(byte)0x0D,
	EQUIP_IDENTIFY			=(byte)0x0E,	
	EQUIP_FLUSH				=(byte)0x0F,
    STONE_MAKE              =(byte)0x10,
    STONE_EMBED             =(byte)0x11,
    EQUIP_MAKE_HOLE         =(byte)0x12,
    GEM_EXCISE              =(byte)0x13,
    ITEM_BIND               =(byte)0x14,
    AUCTION_ITEM            =(byte)0x15,

    WAREHOUSE_DATA          =(byte)0x16,       //消息头  读取档案        返回程：  完整列表结构
    MOVETO_WAREHOUSE        =(byte)0x17,       //消息头  存放物品        返回程：  结果码
    MOVEFROM_WAREHOUSE      =(byte)0x18,       //消息头  仓库档案取出    返回程：  结果码
    WAREHOUSE_ADD           =(byte)0x19,       //消息头  新格子_Post     返回程：  结果码
    WAREHOUSE_REMOVE        =(byte)0x1A,       //消息头  删除格子_Post   返回程：  结果码

    ITEM_SPLIT              =(byte)0x1B,       //拆分物品
    ITEM_MERGE              =(byte)0x1C,       //合并物品

    OP_INSERT               =(byte)0x1D,       //碎片升级; 合成羽毛翅膀 (UIFixPanel), answer shows the item got
    OP_REMOVE               =(byte)0x1E,       //碎片升品; 合成水晶翅膀 (UIFixPanel), answer shows the item got

    WING_COMPOSE            =(byte)0x1F,       //翅膀

    FASHION_COMPOSE         = (byte)0x20,       //时装合成
    GEM_COMPOSE_EQUIP       = (byte)0x21,       //镶嵌宝石

    SOUL_INFUSE             = (byte)0x22,       //元魂注魂
    SOUL_REFRESH            = (byte)0x23,       //元魂刷新

	EQUIP_ENCHANT			= (byte)0x24,		//装备附魔

	EQUIP_ADVANCE			= (byte)0x25,		//装备精炼
     
    EQUIP_GODBLESS          = (byte)0x26,       //神祝

}
