using UnityEngine;

public enum TASK_STATUS
{
	NONE				        = 0,		//无
	UNACCEPTED			    	= 1,		//尚未接受
	UNFINISHED		    		= 2,		//已接受但是未完成
	FINISHED			    	= 3,		//已经完成
}
