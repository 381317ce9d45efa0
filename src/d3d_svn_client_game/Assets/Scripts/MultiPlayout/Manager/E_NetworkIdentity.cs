// Codes of the team and room server events (the same numbers as in E_EV_TYPE).
public enum E_NetworkIdentity : byte
{
    E_TeamOpt = 158,    // E_EV_TYPE.EV_TEAM_CODE
    E_GameStart = 159,  // E_EV_TYPE.EV_TEAM_START_GAME
    E_RoomOpt = 167,    // E_EV_TYPE.EV_STORYROOM_CODE
}
