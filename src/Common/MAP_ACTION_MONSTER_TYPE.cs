using UnityEngine;

public enum MAP_ACTION_MONSTER_TYPE{
	
	//召唤怪动作	   monsterids=怪组ID=
	spawnMonster=1,
	
	
}
