// 怪物事件: 检查条件 m_ec 满足(m_Value0)后执行 m_ed(m_Value1, m_Value2)
[System.Serializable]
public class MonsterEvent
{
    public MonsterEvtCheck m_ec;
    public MonsterEvtDo m_ed;
    public float m_Value0;
    public float m_Value1;
    public float m_Value2;
    public bool m_Loop = false;     // 可重复触发
    [System.NonSerialized]
    public float m_ecValue = 0;     // 条件的累计值/计时
    [System.NonSerialized]
    public bool IsDo = false;       // 已触发(不重复)
}
