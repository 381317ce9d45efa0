/// <summary>
/// An internal enum with three states, 0 to 2: stand, fly and bomb.
/// </summary>
enum E_Soul_State
{
    ESS_STAND,
    ESS_FLY,
    ESS_BOMB,
}
