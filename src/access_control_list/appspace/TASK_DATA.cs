using UnityEngine;

public enum TASK_DATA : byte
{
	NONE				= 0x00,		//无
	OP_CODE				= 0x01,		//协议码,操作码
	TASK_INFO			= 0x02,		//附加数据
	TASK_ID				= 0x03,		//任务ID
	TASK_PHASE			= 0x04,		//任务阶段
	TASK_ISCOMPLETE		= 0x05,		//任务是否完成
	TASK_STATUS			= 0x06,		//任务状态
}
