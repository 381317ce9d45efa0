// Parameter keys of the team data (event E_TeamOpt and op 187, as NetMsgHandler.ProcessTeamOperation reads them).
public enum E_ProtocolData : byte
{
    E_OptCode = 1,
    E_TeamList = 7,
    E_GuildName = 11,   // a member's guild
    E_SystemTeam = 13,
}
