// Map ids that Game names: the town a role first enters (GameUICharacter sends 101 for it).
public enum MapIdentity
{
    MAP_PVE_ARENA = 0,
    MAP_CITY = 101,
}
