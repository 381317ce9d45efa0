using UnityEngine;

public enum TASK_OP_CODE : byte
{
	NONE				        = 0x00,		//无
	REQUEST_LIST			    = 0x01,		//请求任务列表
	TASK_NEWTASK		    	= 0x02,		//提交新任务
	TASK_COMPLETE		    	= 0x03,		//请求完成任务
	TASK_ADDPHASE		    	= 0x04,		//请求增加阶段
	TASK_DELTASK		    	= 0x05,		//请求删除任务
	REQUEST_DAILY_LIST		    = 0x06,		//请求日常任务列表
	VISIT_DAILY_NPC		    = 0x07,		//访问日常任务NPC
	TASK_DAILY_REFRESH_PAY		    = 0x08, 		//日常任务刷新消费
	TASK_DAILY_QUICK_FINISH		    = 0x09, 		//日常任务快速完成
}
