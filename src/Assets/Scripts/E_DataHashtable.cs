// 命中事件(key 245)的数据键
public enum E_DataHashtable : byte
{
    /// <summary>
    /// The values are byte keys read from the hit data, so keep each number unchanged.
    /// </summary>
    EDH_RoleID = 1,
    EDH_SkillId = 2,
    EDH_TagList = 3,
    EDH_ShoujiEffectId = 5,
}
