using UnityEngine;


public enum GoftType
{
	FirstPay=1,
	Upgrade,
	Level,
	DayLogin,
	Ranking,
	GroupRanking,
	EquipRanking,
	FB,
    /// <summary>
    /// 这个是修行活动的界面，不是npc
    /// </summary>
    Spirit = 10,
	Pay,
	/// <summary>
	/// 这个是活动寻宝的界面 不是npc
	/// </summary>
	Treasure,
	V6,
	WeekEnd,
	Hero,

	/// <summary>
	/// 兑换码
	/// </summary>
	EXCHAGE = -1,
	/// <summary>
	/// 这个是充值赠送钻石的界面 不是npc
	/// </summary>
	PayGem = -2,
	/// <summary>
	/// 这个是每日签到的界面 不是npc
	/// </summary>
	DayGet = -3,
    /// <summary>
    /// 这个是战令 不是Npc
    /// </summary>
    FIGHT = -4,
    Notice =-5,


	Null = -4
}
