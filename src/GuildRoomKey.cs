// Keys of one guild room in the room list of op 158; EGRK_ID and EGRK_MAP_ID are also request keys
// beside key 0 (the request type), so they count up from 1.
public enum GuildRoomKey : byte
{
    EGRK_ID = 1,
    EGRK_LEADER_NAME = 2,
    EGRK_MAP_ID = 3,
    EGRK_PLAYER_NUM = 4,
}
