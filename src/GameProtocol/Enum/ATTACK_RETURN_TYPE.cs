/// <summary>
/// Byte attack outcomes, numbered 0 to 3 in declaration order.
/// </summary>
public enum ATTACK_RETURN_TYPE : byte
{
    NORMAL = 0,
    CRITICAL,
    MISS,
    DAMAGESELF,
}
