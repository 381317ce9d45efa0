// Team operations in a team event (E_ProtocolData.E_OptCode); the numbers are those of CODE_TEAM_TYPE
// and of NetMsgHandler.ProcessTeamOperation (6 removes the member in key 3, 5 also sets the leader in key 6).
public enum E_TeamOp : byte
{
    TEAM_MEMBER_JOIN = 4,   // CODE_TEAM_TYPE.TEAM_JOIN
    TEAM_LEADER_LEAVE = 5,  // CODE_TEAM_TYPE.TEAM_LEAVE
    TEAM_MEMBER_LEAVE = 6,  // CODE_TEAM_TYPE.TEAM_KICK
    TEAM_DISMISS = 7,       // CODE_TEAM_TYPE.TEAM_DISMISS
    TEAM_SET_ROUTE = 10,    // CODE_TEAM_TYPE.TEAM_SELECTSTORY
}
