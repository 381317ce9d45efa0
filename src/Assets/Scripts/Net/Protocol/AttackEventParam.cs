/// <summary>
/// Attack Event 事件参数
/// </summary>
public class AttackEventParam
{
    /// <summary>
    /// 被攻击者ID
    /// </summary>
    public const byte ATTACK_ROLE_ID = 1;
    /// <summary>
    /// 技能ID
    /// </summary>
    public const byte SKILL_ID = 2;
    /// <summary>
    /// 被攻击者目标数据
    /// </summary>
    public const byte ATTACK_TARGET_DATA = 3;
    /// <summary>
    /// 被攻击者返回数据
    /// </summary>
    public const byte ATTACK_RETURN_DATA = 4;
    /// <summary>
    /// 击飞buff
    /// </summary>
    public const byte ATTACK_SHOUJI = 5;
    /// <summary>
    /// 吸引buff
    /// </summary>
    public const byte ATTACK_SUCK = 6;
}
