using UnityEngine;

public enum HelpButtonType
{
	/// <summary>
	/// 关闭帮助
	/// </summary>
	help_Close = 0,
	/// <summary>
	/// 邮件帮助
	/// </summary>
	Help_Mail,
	/// <summary>
	///  体力
	/// </summary>
	Help_Power,
	/// <summary>
	///  在线奖励
	/// </summary>
	Help_OnlineReward,
	/// <summary>
	///  VIP
	/// </summary>
	Help_Vip,
	/// <summary>
	///  活动
	/// </summary>
	Help_Activity,
	/// <summary>
	///  指南针
	/// </summary>
	Help_Compass ,
	/// <summary>
	/// 背包
	/// </summary>
	Help_BackPack,
	/// <summary>
	/// 角色信息
	/// </summary>
	Help_Character,
	/// <summary>
	/// 好友信息
	/// </summary>
	Help_Friend,
	/// <summary>
	///  技能界面
	/// </summary>
	Help_Skill,
	/// <summary>
	///  任务帮助
	/// </summary>
	Help_Task,
	/// <summary>
	///  天赋窗口
	/// </summary>
	Help_Talent,
	/// <summary>
	/// 每日任务
	/// </summary>
	Help_EveryDayTask,
	/// <summary>
	/// 战斗结算
	/// </summary>
	Help_Result,
	/// <summary>
	/// 铁匠铺_修理
	/// </summary>
	Help_Smithy_Repair,
	/// <summary>
	/// 铁匠铺_拆分
	/// </summary>
	Help_Smithy_Split,
	/// <summary>
	/// 铁匠铺_合成
	/// </summary>
	Help_Smithy_Synthetic,
	/// <summary>
	/// 附魔池_强化
	/// </summary>
	Help_Enchanter_Intensify,
	/// <summary>
	/// 附魔池_鉴定
	/// </summary>
	Help_Enchanter_Identify,
	/// <summary>
	/// 拍卖行_购买物品
	/// </summary>
	Help_Auction_BuyGoods,
	/// <summary>
	/// 拍卖行_出售物品
	/// </summary>
	Help_Auction_SaleGoods,
	/// <summary>
	/// 拍卖行_记录
	/// </summary>
	Help_Auction_Record,
	/// <summary>
	/// 宝石匠_镶嵌
	/// </summary>
	Help_Gem_Inlay,
	/// <summary>
	///  宝石匠_打孔
	/// </summary>
	Help_Gem_Aperture,
	/// <summary>
	/// 宝石匠_合成
	/// </summary>
	Help_Gem_Synthetic,
	/// <summary>
	/// 宝石匠_拆分
	/// </summary>
	Help_Gem_Split,
	/// <summary>
	/// 国战 信息  战况
	/// </summary>
	Help_Guild_Info,
	/// <summary>
	/// 国战  成员
	/// </summary>
	Help_Guild_Member,
	/// <summary>
	/// 国战 祭坛
	/// </summary>
	Help_Guild_Totem,
	/// <summary>
	/// 国战  技能
	/// </summary>
	Help_Guild_Skill,
	/// <summary>
	/// 国战  商店
	/// </summary>
	Help_Guild_Shop,
	/// <summary>
	/// 军团设置
	/// </summary>
	Help_Guild_Control,
	Help_Qupdate,
	Help_Lupdate,
	Help_TeamSystem,
	Help_DayActiveness,
	Help_Melee,
	Help_DiamondUpgrade,
	Help_Sprite,
	Help_RoleSoul,
	Help_SoulSkill,
	Help_BaohunSkill,
	Help_KiteSkill,
	Help_InjectSoul,
	Help_Max,
	
	/// <summary>
	/// 附魔
	/// </summary>
	Help_Enhanting,

    /// <summary>
    /// 矿石转水晶
    /// </summary>
    Help_OreToGem,

    /// <summary>
    /// 神祝
    /// </summary>
    Help_GodBless,

    /// <summary>
    ///  精炼
    /// </summary>
    Help_Advance
}
