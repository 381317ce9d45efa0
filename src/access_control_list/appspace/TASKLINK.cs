using UnityEngine;

//任务页签配置表，界面逐渐抛弃
public enum TASKLINK
{
	TASK_ID		        = 0,	    //任务ID
	PRE_TASK_ID			= 1,		//前置任务ID
}
