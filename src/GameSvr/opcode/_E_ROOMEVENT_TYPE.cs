/// <summary>
/// Room position states 0 to 2 and free-room sort filters 0 to 3.
/// </summary>
public enum E_ROOMPOS_STATE
{
    ERPS_OPEN,
    ERPS_PLAYER,
    ERPS_CLOSE
}

public enum FreeRoom_SortType
{
    Type_All = 0,
    Type_Free,
    Type_2Free,
    type_4Free
}
