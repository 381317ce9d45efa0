// 身上的一个buff
public class BuffInfo
{
    public int m_Id;
    public BuffData m_Data;
    public float m_EndTime;     // <0 不会到期
    public int m_Releaser;      // 施放者角色id
    /// <summary>
    /// The shield amount given when the buff was added. Above zero, it was registered as an absorb
    /// on Health.
    /// </summary>
    public int m_Value;
}
