using System;

public enum AUCTION_DATA : byte
{
    ITEM_UID = 1,					//拍卖品唯一ID
    ITEM_OWNER_NAME = 2,			//拍卖品所有者名称
    ITEM_REMAIN_TIME = 3,			//拍卖品结束时间
    ITEM_CURRENCY_TYPE = 4,			//拍卖品一口价格币种--金币
    ITEM_BID_PRICE = 5,				//拍卖品竞拍价格--金币　Int32
    ITEM_FIX_PRICE = 6,				//拍卖品一口价格--金币	Int32
    AUCTION_ITEM_TYPE = 7,			//拍卖品类型
    AUCTION_ID = 8,
    USER_BID_PRICE = 9,				//用户竞拍价格
    RETURN_BID_MONEY = 10,
    BASE_ITEM_ID = 11,				//拍卖品基础ID
    ITEM_AMOUNT = 12,
    ITEM_DURABILITY = 13,			//拍卖品耐久
    ITEM_LEVEL = 14,				//拍卖品等级
    ITEM_QUALITY = 15,				//拍卖品品质
    ITEM_ENHANCE = 16,				//拍卖品强化次数
    ITEM_PROPERTY = 17,				//拍卖品属性字符串
    ASK_MAX_PRICE = 18,				//最高价格
    ASK_MIN_PRICE = 19,				//最低价格
    AUCTION_RETURN_DATA = 20,		//（Byte）COMFIRM_BUY＝１、CANCEL＝２、REFRESH＝３、COMFIRM_PUTITEM＝４ , AUCTION列表返回数据
    FLAG_ISEND = 21,				//是否结束
    DEAL_TYPE = 22,					//（Byte）交易历史类型，上架＝１、竞拍＝２、购买＝３
    DEAL_TIME = 23,					//交易时间
    DEAL_MONEY = 24,				//交易价格
    DEAL_COUNT = 25,				//交易量
    DEAL_PAGE = 26,					//总页数
    MY_LAST_BID_PRICE = 27,			//最近一次自己的竞拍价格
    ASK_MAX_LEVEL = 28,				//最高等级
    ASK_MIN_LEVEL = 29,				//最低等级
}

public enum AUCTION_PROPERTY
{
    CURRENCY_GOLD = 1,      //金币竞拍
    CURRENCY_VIPGOLD = 2,   //点券竞拍
    DT_RETURNITEM = 3,
    DT_RETURNMONEY = 4,
    DT_TAKEITEM = 5,
    DT_TAKEMONEY = 6,
    CANCEL_AUC = 7,         //取消拍卖
}
