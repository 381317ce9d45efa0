// State of a seat in a free-race room (PVPRoomPosData.m_nState: 0 open, 1 taken, 2 closed).
public enum FreeRacePosState
{
    EPOS_UNSET = 0,
}
