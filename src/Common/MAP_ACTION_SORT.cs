using UnityEngine;

public enum MAP_ACTION_SORT{
	
	//剧情大类
	story=1,
	
	//地图类
	map=2,
	
	//怪物类
	monster=3,
	
	//玩家类
	player=4,
	
	
}
