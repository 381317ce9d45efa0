using UnityEngine;


public enum TALENT_OP_CODE : byte
{
	NONE        	= 0x00,		//无
	REQUEST_LIST    = 0x01,		//请求列表
	LEARN    		= 0x02,		//请求学习
	RESET   		= 0x03,		//请求洗点
	LEARN_MULITY	= 0x04,		//一次学习多个天赋
}
