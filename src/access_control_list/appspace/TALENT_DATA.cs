using UnityEngine;

public enum TALENT_DATA : byte
{
	NONE				= 0x00, 	//无
	OP_CODE				= 0x01,		//协议码
	TALENT_ID			= 0x02,		//技能ID
	TALENT_INFO			= 0x03,		//技能数据
	
}
