// One VIP power (effect id and value) that a VIP level holds; VipConfig keeps, per level,
// the powers of that level and of the levels below it.
public class CVipPow
{
    public int m_Index;
    public int m_PowType;
    public int m_PowValue;
}
