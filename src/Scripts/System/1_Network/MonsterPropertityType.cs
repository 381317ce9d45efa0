// Keys of a monster's detail (op 177 object detail).
public enum MonsterPropertityType : byte
{
    MONSTER_ID = 0,
    MONSTER_LEVEL,
    MONSTER_BOSS,
    MONSTER_HP,
    MONSTER_MAXHP,
    MONSTER_MP,
    MONSTER_PRESTIGE,
    MONSTER_ARTISANSHIP_BASE,
}
