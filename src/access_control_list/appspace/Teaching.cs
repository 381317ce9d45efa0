using UnityEngine;

public enum TeachingStage
{
	TeachingStage_Level = 0,		//关卡
    TeachingStage_AutoPath,         //寻路
    TeachingStage_SkillInfo,        //技能
    TeachingStage_PlayerInfo,       //角色信息
    TeachingStage_TalentInfo,       //基因
    TeachingStage_TaskInfo,         //任务
    TeachingStage_Repair,           //修理
    TeachingStage_ResolveEquip,     //分解
    TeachingStage_Intensify,        //强化
    TeachingStage_Identify,         //鉴定
    TeachingStage_Gem,              //神石
    TeachingStage_Branch,           //分支任务
	TeachingChangeStrong,			//变强
	TeachingStage_Guild,			//工会
    TeachingStage_Auction,          //拍卖行
    TeachingStage_DailyReward,      //日常任务
    TeachingStage_Medal,            //荣耀玛丽
    TeachingStage_Storage,          //读写仓库
    TeachingStage_Ladder,           //每周竞技
    TeachingStage_Max,

}

//新手引导类型
public enum TeachingType
{ 
	Teaching_Move						= 0, //地图移动引导
	Teaching_Att						= 1, //攻击第一个怪物引导
	Teaching_Skill						= 2, //学习到第一个技能后引导释放技能
	Teaching_PlayerItemInfo				= 3, //未打开人物所有装备栏
	Teaching_ClickLevelBox				= 4, //第一关尚未开启，第二关开启
	Teaching_AutoPathButton				= 5, //未打开寻路信息UI
	Teaching_ClickTask					= 6, //点击任务未打开任务UI
	Teaching_ClickAccept				= 7, //点击接受任务和一键接受未打开任务UI
	Teaching_ClickFinish				= 8, //未完成任务未点击完成任务
	Teaching_PlayerSkillInfo			= 9, //未打开技能UI
	Teaching_ClickSkillInfo				= 10, //未打开技能UI引导技能二
	Teaching_PlayerInfo					= 11, //未打开人物属性UI-升级引导
	Teaching_ClickPlayerInfo			= 12, //点击属性信息点击属性tab界面按钮
	Teaching_PlayerTalentInfo			= 13, //为打开基因UI
	Teaching_ClickTalentInfo			= 14,
	Teaching_PlayerTaskInfo				= 15,
	Teaching_ClickTaskInfo				= 16,
	Teaching_FixDispart					= 17, //打开分解界面 - 弹窗
	Teaching_FixCombine					= 18, //打开合成界面 - 弹窗
	Teaching_Enchanter_Identify			= 19, //打开鉴定界面 - 弹窗
	Teaching_StoneHitHole				= 20, //打开神石 打孔界面 - 弹窗
	Teaching_StoneCombine				= 21, //打开神石 镶嵌界面 - 弹窗
	Teaching_StonePickup				= 22, //打开神石 挖除界面 - 弹窗
	Teaching_Arrow_All					= 23, //主城出现地图上所有任务可做位置的箭头指示
	Teaching_PickGoods					= 24, //引导拾取掉落物
	Teaching_ClickShortcut				= 25, //点击初始飘血操作条上任意一个可点击按钮
	Teaching_FirstMoneyTip				= 26, //首次获得钻石时弹出引导提示
	Teaching_GoToFix					= 27, //根据修理按钮是否显示来判断 //打开修理界面引导 -- 仅修理按钮点击
	Teaching_GoToEnchanter				= 28, //根据升级按钮是否显示来判断 //打开附魔界面引导 -- 仅升级按钮点击
	Teaching_GoToGem					= 29, //根据印玺按钮是否显示来判断  //打开印玺界面引导 -- 仅印玺按钮点击
	Teaching_GoToGuild					= 30, //根据名字后面骷髅图标是否显示来判断  //打开公会界面引导 -- 仅骷髅图标/工会tab 点击
	Teaching_GoToAuction				= 31, //根据升级按钮是否显示来判断  //打开拍卖行界面引导 -- 仅 拍卖行按钮点击
	Teaching_GoToDaily					= 32, //点击日常任务栏timer打开日常任务界面引导
	Teaching_GoToMedal					= 33, //骷髅图标和工会tab都没出现时，引导点击荣耀玛丽功能按钮
	Teaching_GoToStorage				= 34,
	Teaching_GoToLadder					= 35,
	Teaching_All						= 36, //引导总开关
}
