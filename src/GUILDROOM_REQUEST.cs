// Request types of the guild room operation (op 158), sent and answered under parameter key 0.
public enum GUILDROOM_REQUEST : byte
{
    GUILDROOM_REQUEST_ROOM_LIST = 0,
    GUILDROOM_REQUEST_CREATE_ROOM = 1,
    GUILDROOM_REQUEST_JOIN_ROOM = 2,
}
