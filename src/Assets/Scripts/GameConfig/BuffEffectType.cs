enum BuffEffectType
{
	/// <summary>
    /// 眩晕
    /// </summary>
    BET_Faint = 1,
    /// <summary>
    /// 减伤
    /// </summary>
    BET_DeDamage = 2,
    /// <summary>
    /// 吸收伤害
    /// </summary>
    BET_Absorb = 3,
    /// <summary>
    /// 移动速度
    /// </summary>
    BET_MOVESPEED = 5,
    /// <summary>
    /// 闪避
    /// </summary>
    BET_DODGE = 6,
    /// <summary>
    /// 伤害
    /// </summary>
    BET_DAMAGE = 7,
    /// <summary>
    /// 攻速
    /// </summary>
    BET_ATKSPEED = 8,
    /// <summary>
    /// 防御
    /// </summary>
    BET_DEFENSE = 9,
    /// <summary>
    /// 生命恢复
    /// </summary>
    BET_HEALRATERECOVE = 10,
    /// <summary>
    /// 沉默
    /// </summary>
    BET_SILENCE = 11,
    /// <summary>
    /// 生命值恢复
    /// </summary>
    BET_HEALRECOVE = 12,
    /// <summary>
    /// 法力恢复
    /// </summary>
    BET_MPRATERECOVE = 13,
    /// <summary>
    /// 法力值恢复
    /// </summary>
    BET_MPRECOVE = 14,
    /// <summary>
    /// 命中
    /// </summary>
    BET_HITRATE = 15,
    /// <summary>
    /// 技能伤害
    /// </summary>
    BET_SKILLDMG = 16,
    /// <summary>
    /// 燃烧灵魂
    /// </summary>
    BET_BURNSOUL = 17,
    /// <summary>
    /// 死亡倒计时
    /// </summary>
    BET_DEADLINE = 18,	
    /// <summary>
    /// 禁锢
    /// </summary>
    BET_HOLDED = 19,
	/// <summary>
    /// 无敌
    /// </summary>
    BET_Invincible = 106,
    BET_MAX
}
