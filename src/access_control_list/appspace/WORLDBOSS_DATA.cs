using UnityEngine;
 
public enum WORLDBOSS_DATA : byte
{
	OP_CODE = 0,	// OP_CODE,
	INT_VALUE,		// eDataValue
	STARTHOUR,		//活动开始小时
	STRATMINUTE,	// 活动开始分
	ENDHOUR,			//活动结束小时 
	ENDMINUTE,		//活动结束分
}
