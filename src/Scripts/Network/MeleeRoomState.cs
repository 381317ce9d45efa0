// State of the melee arena (MeleeMsgHandler.m_GameState: 0 before, 1 started, 2 over).
public enum MeleeRoomState : byte
{
    NotStart = 0,
    Started = 1,
}
