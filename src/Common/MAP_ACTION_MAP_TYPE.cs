using UnityEngine;

public enum MAP_ACTION_MAP_TYPE{
	
	//初始化地图动作  不需要：仅限地图事件内嵌套监听
	map_init=1,
	
}
