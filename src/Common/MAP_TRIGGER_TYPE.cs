using UnityEngine;



public enum MAP_TRIGGER_TYPE{
	
	// 默认触发
	defaultActive=1,
	
	// 仅可触发一次
	ActiveOnce =2,
	
	// 随机发生     一定概率触发 = 概率 个数：个数之内随机发生    个数为0代表一直随机
	RandActive=4,
}
