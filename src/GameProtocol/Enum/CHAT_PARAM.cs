/// <summary>
/// Byte keys 0 to 4 for chat message fields, in declaration order.
/// </summary>
public enum CHAT_PARAM : byte
{
    CHANNEL,
    TEXT,
    SENDER_NAME,
    RECEIVER_NAME,
    GM_FLAG,
}
