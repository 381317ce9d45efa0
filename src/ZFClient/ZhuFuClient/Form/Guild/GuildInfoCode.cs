// Keys of the guild information dictionary that FormBaseInfo.GetGuildInfo reads.
public enum GuildInfoCode
{
    /// <summary>
    /// Values run from 0 to 19 without gaps and each is unique, so a new key must take an unused
    /// number, such as 20, to keep keys distinct.
    /// </summary>
    Guild_ID = 0,
    Player_Guild_Name = 1,
    Player_Guild_Level = 2,
    Player_Guild_MemberCount = 3,
    Player_Guild_Descrip = 4,
    Player_Guild_Leader = 5,
    Player_Guild_Explevel = 6,
    Player_ContributeValue = 7,
    Player_NextContributeValue = 8,
    Player_Leavemessage = 9,
    GuildPurview = 10,
    Guild_LeaderID = 11,
    Guild_HolyName = 12,
    Guild_HolyLevel = 13,
    Guild_HolyEffect = 14,
    Player_Guild_Point = 15,
    Guild_HolyTypeCode = 16,
    Guild_PointLevelCode = 17,
    Player_Guild_Member_Max = 18,
    Player_Guild_ExpText = 19,
}
