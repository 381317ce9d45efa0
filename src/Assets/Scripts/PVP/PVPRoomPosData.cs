// A seat of a free-race room.
public class PVPRoomPosData
{
    public int m_nState;                    // 0 open, 1 taken, 2 closed
    public PVPRoomPlayerData m_PlayerData;  // the player on a taken seat
}
