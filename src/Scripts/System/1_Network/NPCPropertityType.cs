// Keys of an NPC's detail (op 177 object detail).
public enum NPCPropertityType : byte
{
    NPC_ID = 0,
    NPC_CHARACTERID,
    NPC_LEVEL,
    NPC_EXP,
    NPC_DIRECTION,
    NPC_MODE,
}
