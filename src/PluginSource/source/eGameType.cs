// Game modes that RoomObjectController tests the map type against (values of MAP_TYPE).
public enum eGameType : byte
{
    eGT_PVP_Survival = (byte)MAP_TYPE.MAP_PVPFREE_WAIT,
    eGT_PVP_Domination = (byte)MAP_TYPE.MAP_PVP,
}
