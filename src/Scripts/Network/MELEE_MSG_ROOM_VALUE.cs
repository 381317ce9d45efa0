// Keys of a melee room's table: the fighters' names are at 0, 1, 2...; the room id and rule stand apart.
public enum MELEE_MSG_ROOM_VALUE
{
    EMMRV_ROOMID = 100,
    EMMRV_RULE = 101,
}
