/// <summary>
/// Index enums for equipment property fields and equipment parts. Each ends in a marker equal to
/// its member count, which is 8 for both.
/// </summary>
public enum EquipPropertyData
{
    E_PROPERTY_ID = 0,
    E_PROPERTY_MIN_VALUE,
    E_PROPERTY_MAX_VALUE,	
    E_PROPERTY_IS_DEPEND_LEVEL,	
    E_PROPERTY_ETYPE,	
    E_PROPERTY_MIN_LEVEL,	
    E_PROPERTY_MAX_LEVEL,	
    E_PROPERTY_PROPERTY_TYPE,	
    E_PROPERTY_END
}
public enum EquipPart
{
  EPartHead=0,
  EPartBody,
  EPartHand,
  EPartLeg,
  EPartBoots,
  EPartWeapon,
  EPartWings,
  EPartFashion,
  EPartMax
}
/// <summary>
/// As a value type, each copy is independent and both ints default to 0.
/// </summary>
public struct GSparam
{
    public int ValueParam;
    public int LevelParam;
}
