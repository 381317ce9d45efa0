using UnityEngine;


//任务状态
public enum TaskStatusType
{
    NONE = 0,
    NOT_STARTED = 1,  // 未开始
    IN_PROGRESS = 2,  // 进行中
    COMPLETE = 3,     // 已完成
}

//任务目标类型
public enum TaskType
{
	ID_NONE						= 0,		//不配置
	MONSTER_KILL_ID				= 1,		//杀指定ID的怪
	MONSTER_KILL_TYPE			= 2,		//杀某类型的怪
	AssignmentCollection		= 3,		//收集指定的物品
	SCENE_PASS					= 4,		//通过指定场景关卡
	ATTACK_WITH_WEAPON			= 5,		//攻击X次
	DEFENSE_WITH_EQUIP			= 6,		//护甲防御X次
	BE_ATTACK					= 7,		//被攻击X次
	VISIT_NPC					= 8,		//访问NPC
	EQUIP_IDENTIFY				= 9,		//鉴定
	EQUIP_ENHANCE				= 10,		//强化
	GEM_COMPOSE					= 11,		//宝石镶嵌
	HOLE_MAKE					= 12,		//打孔
	EQUIP_EMBED					= 13,		//附魔
	GEM_EXCISE					= 14,		//宝石挖除
	PVP_FINISHED				= 15,		//PVP
	MONSTER_KILL_ID_DIFFICULT	= 16,		//在指定难度下杀死指定id的怪
	MONSTER_DROP_ITEM			= 17,		//击杀怪物收集道具
	ForgeCollection				= 18,		//收集打造的物品
}
