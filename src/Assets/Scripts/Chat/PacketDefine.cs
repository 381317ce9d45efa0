/*
 * Nests the byte parameter keys of chat messages and of system-channel events; each value is a key
 * inside those messages.
 */
using UnityEngine;

public class PacketDefine
{
	// 聊天 (op 171) 参数
	public enum EPTChatString : byte
	{
		EPT_CS_CHANNEL = 0,
		EPT_CS_USER = 1,
		EPT_CS_STRING = 2,
		EPT_CS_KEY = 3,
		EPT_CS_LEVEL = 4,
	}

	// 系统频道 (event 191) 参数
	public enum EPTSystemChanne : byte
	{
		EPT_CHANNAL = 0,
		EPT_REMAINTIME = 1,
		EPT_STYPE = 2,
	}
}
