// Keys of the member-list requests that FormBaseInfo_TabB sends through GuildMain.SendCmd (op 184).
public enum GuildChildCode : byte
{
    MemberExitGuild = 0,         // leave the guild
    GuildMemberDeleteCode = 1,   // remove the member with the given ID
}
