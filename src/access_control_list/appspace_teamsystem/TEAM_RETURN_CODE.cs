using UnityEngine;
 

public enum TEAM_RETURN_CODE : short 
{
	TRC_NONE			= 0,	// 无错误
	TRC_SUCCESS 		= 1,    //成功
	TRC_OFFLINE 		= 2,    //离线
	TRC_HASTEAM 		= 3,    //队伍里已经有人
	TRC_LACKCSP 		= 4,    //精力不够
	TRC_TEAMFULL 		= 5,    //队伍已满
	TRC_TARGETINGAME 	= 6,    //队长在副本中
	TRC_MEMBERINGAME 	= 7,    //队伍成员在副本中
	TRC_INTEAMSYSTEM	= 8,	//目标已经加入组队
	TRC_LACKVIPGOLD		= 9,	// 缺少钻石
	TRC_MEMBERUNLOCK	= 10,	// 队伍成员未解锁
	TRC_SURVIVALTIMES 	= 11,	// 幸存者副本周重置
	TRC_SURVIVALLEVEL 	= 12,	// 幸存者副本通关
	TRC_SURVIVALPASS 	= 13,	// 幸存者副本几天
	TRC_NIANLEVEL 	= 14,	// 年兽副本通关
	TRC_NIANTIMES 		= 15,
}
