// 技能及其触发几率(万分比)
public class SkillRate
{
    public int m_SkId;
    /// <summary>
    /// Out of 10000: a value of 2500 means a 25% chance.
    /// </summary>
    public int m_Rate;
}
