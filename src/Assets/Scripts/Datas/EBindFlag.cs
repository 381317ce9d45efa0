/// <summary>
/// 物品绑定标记（InvGameItem.BindFlag，1 为已绑定）
/// </summary>
public enum EBindFlag
{
    EBINDFLAG_YES = 1,
}
