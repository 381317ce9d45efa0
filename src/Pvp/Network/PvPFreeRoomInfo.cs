// One room of the free-race room list (FREERACE_CMD.EFREECMD_LIST).
public class PvPFreeRoomInfo
{
    public int RoomID;
    public string RoomName;
    public int MapID;
    public int HasPassword;     // 1 when the room has a password
    public int PlayerNum;
    public int MaxPlayerNum;
    public int CreaterLevel;
}
