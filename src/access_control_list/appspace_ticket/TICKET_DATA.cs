using UnityEngine;
 
public enum TICKET_DATA : byte
{
	TICKET_LEVEL 			= 1,  	//关卡ID
	TICKET_TIMES			= 2,	//门票次数
	TICKET_TYPE				= 3,	//门票类型
	TICKET_ITEMID			= 4,	//门票所需物品ID
	TICKET_ITEMCOUNT		= 5,	//门票所需物品数量
}
