/// <summary>
/// 装备品质（取值同 EQuality）
/// </summary>
public enum EQUIP_QUALITY
{
    EQ_Blue = 1,
    EQ_Purple = 3,
    EQ_Orange = 4,
}
