/*
 * Receives chat packets as byte-keyed dictionaries, checks that channel, user and text are
 * present, reads the optional key and level, and passes them all to the HUD chat box. SendCmd
 * sends an outgoing dictionary to the server under code 171. Instance is set in Awake, so it is
 * null until a component has woken and then points to whichever one woke last.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatSystemMain : MonoBehaviour
{
	private static ChatSystemMain _Instance = null;
	public static ChatSystemMain Instance
	{
		get { return ChatSystemMain._Instance; }
	}

	void Awake()
	{
		ChatSystemMain._Instance = this;
	}

	public void CommandCenter(Dictionary<byte, object> dict)
	{
		if( dict == null )
			return;
		if( dict.Count > 0 )
		{
			if( !dict.ContainsKey((byte)PacketDefine.EPTChatString.EPT_CS_CHANNEL ))
				return;
			if( !dict.ContainsKey((byte)PacketDefine.EPTChatString.EPT_CS_USER ))
				return;
			if( !dict.ContainsKey((byte)PacketDefine.EPTChatString.EPT_CS_STRING ))
				return;

			// The channel is read as an int but narrowed to a byte for ShowAA, so only its low
			// eight bits reach the chat box.
			int		EPT_CS_CHANNEL	= (int)dict[(byte)PacketDefine.EPTChatString.EPT_CS_CHANNEL];
			string	EPT_CS_USER		= (string)dict[(byte)PacketDefine.EPTChatString.EPT_CS_USER];
			string	EPT_CS_STRING	= (string)dict[(byte)PacketDefine.EPTChatString.EPT_CS_STRING];
            // Key and level are optional: when missing they stay empty and 0 rather than failing
            // the packet.
            string EPT_CS_KEY = string.Empty;
            if (dict.ContainsKey((byte)PacketDefine.EPTChatString.EPT_CS_KEY))
                EPT_CS_KEY = (string)dict[(byte)PacketDefine.EPTChatString.EPT_CS_KEY];
            int EPT_CS_LEVEL = 0;
            if (dict.ContainsKey((byte)PacketDefine.EPTChatString.EPT_CS_LEVEL))
                EPT_CS_LEVEL = (int)dict[(byte)PacketDefine.EPTChatString.EPT_CS_LEVEL];


            if (GameUIHUDChatBox.Instance != null)
                GameUIHUDChatBox.Instance.ShowAA(EPT_CS_USER, (byte)EPT_CS_CHANNEL, EPT_CS_STRING, EPT_CS_KEY, EPT_CS_LEVEL);

		}
	}
    // 发送
    public void SendCmd(Dictionary<byte, object> dict)
    {
        Game.Instance.SendToServer(171, dict, false);
    }
}
