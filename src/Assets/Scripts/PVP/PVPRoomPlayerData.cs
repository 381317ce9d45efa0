// A player in a free-race room, as the seats show it.
public class PVPRoomPlayerData
{
    public int RoleID;
    public string RoleName;
    public int RoleCharacter;
    public int RoleSex;
    public int RoleFaceNum;
    public int RoleLV;
    public int RoleGS;
    public int IsLeader;    // 1 for the room's leader
    public int IsReady;     // 1 when ready
    public int RolePosIdx;  // seat, 0-3 one group and 4-7 the other
}
