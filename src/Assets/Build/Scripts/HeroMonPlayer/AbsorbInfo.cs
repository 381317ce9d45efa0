// 吸收护盾: 来自哪个buff, 还能吸收的伤害
public class AbsorbInfo
{
    public BuffInfo m_BuffInf;
    public int m_Val;
}
