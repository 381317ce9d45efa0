using UnityEngine;


public enum WORLDBOSS_MSGTYPE : byte
{
	WBMT_WILLSTART = 0,	// 即将开始
	WBMT_START,			// 开始了
	WBMT_BOSSDIE,		// Boss死了
	WBMT_TIMEUP,		// 时间到了
}
