// Keys of the guild forms' data dictionaries (member detail, guild skill requests and replies).
public enum DBColumn
{
    PlayerName = 0,
    Grade = 1,
    Profession = 2,
    HP = 3,
    MP = 4,
    Force = 5,
    Physique = 6,
    Intellect = 7,
    Agility = 8,
    Attack = 9,
    Defense = 10,
    EvadeValue = 11,
    CTRate = 12,
    GuildMemberID = 13,
    ID = 14,
    CurrentPage = 15,
    OperationStatus = 16,
    Msg = 17,
}
