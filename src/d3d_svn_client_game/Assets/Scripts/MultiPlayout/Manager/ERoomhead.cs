// Keys of a looked-at role's data (op 239 role look).
public enum ERoomhead
{
    ER_RoomUserActorID = 0,
    ER_RoomUserNickName,
    ER_RoomUserType,
    ER_RoomUserSex,
    ER_RoomUserLevel,
    ER_GuildName,
    ER_GuildPost,
    ER_RoomUserEquipment,
}
