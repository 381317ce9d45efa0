using UnityEngine;

//地图类型
public enum MAP_TYPE
{
	MAP_GUIDE           =0x01,
    MAP_PUBLIC          =0x02,
    MAP_STORY           =0x03,
	MAP_SURVIVAL        =0x04,
	MAP_WILD            =0x05,
	MAP_PVP             =0x06,
    MAP_GUILD = 0x07,		//军团战地图
    MAP_GUILD_WAIT = 0x08,//军团战前准备地图
    MAP_PVPFREE_WAIT = 0x09,
    MAP_MELEE = 0x0A,       //竞技场对战地图
    MAP_MELEE_WAIT=0x0B,    //竞技场准备地图
    MAP_NIAN=0x0c,			//年兽
	MAP_WORLDBOSS =0xD,	//世界BOSS
	MAP_UNION = 0x0E,	// read by GameUIDeath (revives as in the wild); no map of this type in the tables
}
