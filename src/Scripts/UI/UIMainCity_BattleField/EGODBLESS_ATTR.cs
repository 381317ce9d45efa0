/// <summary>
/// 神佑套装加成在 GodBlessConfig.m_GodBlessList 中的列
/// </summary>
public enum EGODBLESS_ATTR
{
    /// <summary>
    /// Each member equals its GodBlessEnum value, so it can directly index that column.
    /// </summary>
    Egodbless_helmet = (int)GodBlessEnum.HelmetAndPants,
    Egodbless_necklace = (int)GodBlessEnum.NecklaceAndRing,
    Egodbless_shoe = (int)GodBlessEnum.ShoeAndGlown,
    Egodbless_weapon = (int)GodBlessEnum.WeaponAndArmor,
}
