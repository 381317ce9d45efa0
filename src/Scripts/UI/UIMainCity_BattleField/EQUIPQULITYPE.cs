/// <summary>
/// 装备品质分类（从该品质起的未绑定装备显示“装备后绑定”）
/// </summary>
public enum EQUIPQULITYPE
{
    EQUIPQULITYPE_PRATICAL,
}
