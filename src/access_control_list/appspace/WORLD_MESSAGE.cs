using UnityEngine;

 
public enum WORLD_MESSAGE : byte 
{
	SENDER_NAME = 0,	// 发送者的名字
	MESSAGE				// 消息内容
}
