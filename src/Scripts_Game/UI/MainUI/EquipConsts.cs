// 换装常量
public static class EquipConsts
{
    public const int EDressingType_Equip = 1;      // 按装备换装
    public const int EDressingType_Fashion = 2;    // 按时装换装
    public const int ENumFashion = 2;              // 套装特效: 0 装备, 1 时装
}
