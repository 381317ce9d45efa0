// Keys of the guild holy-relic requests that FormHoly sends through GuildMain.SendCmd (op 184).
public enum Team_MethodCode : byte
{
    Team_Holy_Get = 0,                       // holy relic of the guild {0: guild ID}
    SelectGridViewPage_Guild_HolyList = 1,   // one page of the holy relic list
}
