/// <summary>
/// Because it starts at 1, a default 0 matches neither status.
/// </summary>
public enum EnumVipGoodsUseStatus
{
    Activated = 1,
    HasBeenUsed = 2
}
