/// <summary>
/// Byte-sized indices 0 to 2 naming the monster, target and value slots of a monster-hate entry.
/// </summary>
public enum E_MONSTERHATE_PARAM : byte
{
    EMHP_MONSTER,
    EMHP_TARGET,
    EMHP_VALUE,
}
