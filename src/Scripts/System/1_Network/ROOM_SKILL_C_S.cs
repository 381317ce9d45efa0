// Keys of the use-skill answer of op 177 (4 is the MP left, 15 the HP).
public enum ROOM_SKILL_C_S : byte
{
    REQ_C_S_SKILL_SKILLID = 8,  // the skill id, as in the sprite cast-skill event
}
