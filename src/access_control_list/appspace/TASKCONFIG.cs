using UnityEngine;

public enum TASKCONFIG
{
	TASK_ID						= 0,	    //任务ID
	TASK_PRETASKID				= 1,		//前置任务ID
	TASK_TYPE					= 2,		//任务类型
	TASK_PARAM					= 3,		//任务目的
	TASK_PARAM2					= 4,		//任务目的2
	TASK_PHASE					= 5,		//任务阶段	
	TASK_REWARD1				= 6,		//任务物品奖励种类型1
	TASK_REWARD1_AMOUNT			= 7,		//任务物品奖励数量1
	TASK_REWARD2				= 8,	    //任务物品奖励种类型2
	TASK_REWARD2_AMOUNT			= 9,		//任务物品奖励数量2
	TASK_REWARD3				= 10,	    //任务物品奖励种类型3
	TASK_REWARD3_AMOUNT			= 11,		//任务物品奖励数量3
	TASK_GOLD					= 12,	    //金币奖励
	TASK_EXP					= 13,		//经验奖励
	TASK_START_NPC				= 14,		//任务起始NPC
	TASK_END_NPC				= 15,		//任务结束NPC
	TASK_SORT					= 16,		//任务排序ID
	TASK_REQUEST_TEXT			= 17,		//任务接受文本
	TASK_DESCRIBE1				= 18,		//任务描述文本1
	TASK_DESCRIBE2				= 19,		//任务描述文本2
	TASK_DESCRIBE3				= 20,		//任务描述文本3
	TASK_NAME					= 21,		//任务名称文本
	TASK_MAINTASK				= 22,		//主线支线类型
	TASK_LIMITLEVEL				= 23,		//接取任务的等级限制
	TASK_ISDAILYTASK			= 24,		//是否是日常任务
	TASK_TASKQUALITY			= 25,		//任务品质
	TASK_QUICKFINISHPRICE		= 26,		//任务快速完成价格
	TASK_AUTO_WAY_NPC			= 27,		//寻路id
	TASK_MAXLEVEL				= 28,		//任务最大等级
	TASK_UIJUMPSTORYID 			= 29,		//剧情任务跳转到相应剧情
	TASK_PARAM3 				= 30,		//任务目的3
	TASK_PARAM4 			= 31,		//任务目的3

	TASK_END					= 32,		//结束
}
