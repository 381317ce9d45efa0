/*
 * Byte operation codes for world boss requests: fetch data or join.
 */
using UnityEngine;

 

public enum WORLDBOSS_OP_CODE : byte
{
	REQUEST_DATA = 0,		// 请求数据
	JOIN = 1,				// 请求加入
}
