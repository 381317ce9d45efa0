// Tutorial flow ("mission") the guide runs now: the value is the help flow id that
// UnLock_Datas.SetNowMissionRate makes current (EnumHelpID.EnumFlowID_*); 0 closes the guide.
public enum NowMisstion
{
    MissionComplete = 0,
    MISSION_HELP_2 = 2,
    MISSION_HELP_3 = 3,
    MISSION_HELP_4 = 4,
    MISSION_HELP_5 = 5,
    MISSION_HELP_6 = 6,
    MISSION_HELP_7 = 7,
    MISSION_HELP_8 = 8,
    MISSION_HELP_9 = 9,
    MISSION_HELP_10 = 10,
}
