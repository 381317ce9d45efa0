using UnityEngine;


public enum SummonMonsterParam : byte
{
	SMP_SUMMONID	    = 0,		//怪物召唤表id
	SMP_MONSTERID	    = 1,			//怪物Id
	SMP_MAXTICK			= 2,			//持续时间
	SMP_POSX			= 3,			//召唤x位置
	SMP_POSY			= 4,			//召唤y位置
	SMP_POSZ			= 5,			//召唤z位置
	SMP_LEVEL			= 6,			//等级
	SMP_ASSETID			= 7,			//模型Id
	SMP_DROPID			= 8,			//掉落Id
	SMP_MONSTERTYPE		= 9,			//怪物类型
	SMP_MAXACTIVECOUNT	= 10,			//最大活动数量

}
