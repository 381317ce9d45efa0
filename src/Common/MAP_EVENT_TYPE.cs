using UnityEngine;



public enum MAP_EVENT_TYPE{
	
	//范围触发器	  						area=50|50|50:areatype=box     (范围，类型)
	areaBoxTrigger=1,
	
    //范围触发器	  						area=50|50|50:areatype=circle
	areaCircleTrigger=2,
	
	//客户端直接触发  					无参数(废弃不要用)
	clientActiveTrigger=3,
}
