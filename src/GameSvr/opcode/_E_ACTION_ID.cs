/// <summary>
/// Starts at 1, and E_ACTION_MAX is 6, one past the last action.
/// </summary>
public enum E_ACTION_ID
{
    E_MELEE = 1,
    E_CHRISTMAS_1,
    E_CHRISTMAS_2,
    E_CHRISTMAS_3,
    E_CHRISTMAS_4,

    E_ACTION_MAX,
}
