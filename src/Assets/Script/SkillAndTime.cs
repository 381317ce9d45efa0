// 技能及其到期时间
public class SkillAndTime
{
    public int m_SkId;
    /// <summary>
    /// Holds the moment the skill expires, not how long it lasts.
    /// </summary>
    public float m_Time;
}
