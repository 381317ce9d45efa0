using UnityEngine;


public enum STORY_ROOM_DATA : byte
{
	STORY_ROOM_START 		= 0,  	//无
	STORY_ROOM_OP_CODE		= 1,    //操作码
	STORY_ROOM_SCENE 		= 2,	//关卡id
	STORY_ROOM_TRIGGERID	= 3,	//触发器ID
	STORY_ROOM_REGIONSECTIONID = 4, //刷怪类型
	STORY_ROOM_X		    = 5,	//x
	STORY_ROOM_Z			= 6,     //y	
	STORY_ROOM_OBJID        = 7,    //对象ID
}
