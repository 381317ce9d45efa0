using UnityEngine;

public enum SURVIVAL_DATA : byte
{
	SURVIVAL_START 		= 0,  	//无
	SURVIVAL_OP_CODE	= 1,    //操作码
	SURVIVAL_REWARD_WAVE = 2,	//重置类型
	SURVIVAL_DIALY_TIMES 		= 3,	//每天进行副本最大次数
	SURVIVAL_VIP_TIMES 		= 4,	//每天进行副本最大次数
	SURVIVAL_VIP_PRICE 		= 5,	//每天进行副本最大次数
	SURVIVAL_LEVEL 		= 6,		//当前挑战关卡
	SURVIVAL_FINISHED_WAVE = 7,	//已经完成最大波数
	SURVIVAL_REWARD_LIST = 8,	//已经完成最大波数
	NIAN_DAY_TIMES 		= 9,
	NIAN_VIP_PRICE 		= 10,		//每天进行副本最大次数
	NIAN_LEVEL 		= 11,		//当前进行关卡
	NIAN_CLOSE 		= 12, 		//副本是否关闭
}
