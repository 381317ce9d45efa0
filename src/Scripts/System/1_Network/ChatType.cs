// Chat channels that room notices are shown in.
public enum ChatType
{
    FB_Total = 8,   // the system channel, shown on every channel (as GameUIHUDChatBox's own notices)
}
