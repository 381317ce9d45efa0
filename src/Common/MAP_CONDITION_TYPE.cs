using UnityEngine;

public enum MAP_CONDITION_TYPE{
	
	//玩家全在方框   	 			pos=100|100|100:posoffset=100|100|100    （坐标，坐标误差）  	
	allPlayerInBox=1,
	
	//玩家全活   	 
	allPlayerAlive=2,
	
	
}
