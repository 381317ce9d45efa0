/// <summary>
/// 打造方式
/// </summary>
public enum E_FORGE_TYPE
{
    EET_Type1,
    EET_Type2,
}
