/*
 * Gives fixed integer codes for talent and passive effect kinds: one numbered range from 1 up to
 * MAXTYPE, and a separate group from 1001 upward.
 */
using UnityEngine;

/// <summary>
/// A static class of const ints rather than an enum, so each code is a plain int that compares
/// directly with int data and serves as a switch case label without a cast.
/// </summary>
public static class TALENTTYPE  
{
	/// <summary>
	/// Codes start at 1, and no constant here has the value zero.
	/// </summary>
	internal const int PC_MF                   = 1; //物理命中率增加xd%
	internal const int PC_STR					= 2; //角色力量增加xd%
    internal const int PC_VIT					= 3; //角色体力增加xd%
    internal const int PC_INT					= 4; //角色智力增加xd%
    internal const int PC_AGI					= 5; //角色敏捷增加xd%  
    internal const int PC_HP					= 6; //角色生命值增加xd%
    internal const int PC_SP					= 7; //角色法力值增加xd%
    internal const int PC_MOVESPEED			= 8; //角色移动速度增加xd%
    internal const int PC_ATTACKSPEED			= 9; //角色攻击速度增加xd%
    internal const int PC_ATK					= 10;//角色攻击力增加xd%
    internal const int PC_DEF					= 11;//角色防御力增加xd%
    internal const int PC_DODGE				= 12;//角色闪避增加xd%
    internal const int PC_CRITICAL				= 13;//角色暴击增加xd%
    internal const int EQUIP_WEAPON_ATK        = 14;//武器的攻击力xd%
    internal const int EQUIP_ARMORS_DEF        = 15;//护甲的防御力xd%
    /// <summary>
    /// Numbering skips 16 and 17, so after 15 the codes resume at 18.
    /// </summary>
    internal const int AWARD_EXP               = 18;//额外获得经验xd
    internal const int AWARD_GOLD              = 19;//额外获得金币xd
    internal const int ITEM_EFFECT_HP          = 20;//药水类道具对角色HP的加成xd%
    internal const int ITEM_EFFECT_SP          = 21;//药水类道具对角色的SP的加成xd%
    internal const int ITEM_EFFECT_HPSP        = 22;//技能书道具对角色的PH与SP的加成xd%
    internal const int PC_LOWHP_ENHANCEDEF     = 23;//HP小于25%时角色防御增加xd%
    internal const int PC_LOWHP_ENHANCEMPRECV  = 24;//HP小于25%时角色MP缓慢回复xd%
    internal const int PC_MPRECV               = 25;//角色MP每隔1s额外增加xd
    internal const int PC_SAVECASTMP           = 26;//角色技能蓝量消耗减少xd%
    internal const int PC_NOCASTMP             = 27;//角色受到伤害时有xd%几率抵消技能蓝量消耗
    internal const int PC_MPCONVERT            = 28;//角色受到xd%伤害转化为自身MP消耗
    internal const int PC_HPCONVERT            = 29;//角色受到xd%伤害转化为自身HP消耗
    internal const int PC_WAKENINFLICT          = 30;//角色受到xd%伤害时自身物理攻击提升xd%
    internal const int ITEM_ENHACEPRICE        = 31;//装备升级价格减少xd%
    internal const int PC_DROPGOLDRATE         = 32;//击杀怪物是额外掉落金币概率xd%
    internal const int PC_FULLHP_ENHANCEATK    = 33;//HP满值时角色攻击力增加xd%
    internal const int PC_FULLHP_ENHANCEDODGE  = 34;//HP满值时角色闪避增加xd%
    internal const int PC_LOWHP_ENHANCEDODGE   = 35;//HP不满25%，角色闪避额外xd%
    internal const int PC_FULLHP_CRITICALDAMAGE = 36; //攻击血量满时 暴击伤害增加xd%
    internal const int PC_SAVECOOLDOWN         = 37;//角色技能释放后冷却缩减xd%



    /// <summary>
    /// Codes continue in sequence from 37 through 62 despite the blank lines above.
    /// </summary>
    internal const int PC_SKILLDAMAGE          = 38;//技能核心造成伤害public增加xd%
    internal const int PC_WAKENPHYSICSATK      = 39;//技能触发后，下一次技能核心造成的物理伤害提升xd%
    internal const int PC_RECVMPHITTED         = 40;//角色收到伤害后MP回恢复xd%
    internal const int PC_WAKENMAGICATK        = 41;//技能核心造成伤害触发后，下一次技能核心造成的魔法伤害提升xd%(对应技能被动3的魔法爆表)
    internal const int SKILL_MAGEABSORBDMG     = 42;//震雷领域技能，技能核心造成的伤害中，xd%的伤害转化为生命值回复
    internal const int PC_DMGUP_HUMANNPC       = 43;//角色造成的伤害对人形怪物增加xd%
    internal const int PC_DMGUP_ELEMENTNPC     = 44;//角色造成的伤害对元素怪物增加×3（对应3选3中的元素伤害）
    internal const int PC_RECVMP_ELEMENTNPC    = 45;//击杀元素属性怪物，角色MP恢复xd%
    internal const int PC_WAKENDMG_ANIMALNPC   = 46;//技能核心造成伤害，击杀的下一个野生动物怪物血量为一刀致死（对应技能被动3的嗜血本能）
    internal const int PC_DMGUP_ANIMALNPC      = 47;//角色造成的伤害对野生动物怪物增加xd%
    internal const int PC_DMGUP_UNDEADNPC      = 48;//角色造成的伤害对不死族怪物增加xd%
    internal const int SKILL_MONK5BEAD         = 49;//晨曦之珠技能，任意5颗都可以回复xd HP
    internal const int PC_WAKEN_DEBUFFTIME     = 50;//收到xd%伤害后下一次技能核心造成的伤害的效果持续时间增加xd%（对应3选3中的摧残观念）
    internal const int PC_ENHANCE_NPCDEBUFF    = 51;//对怪物施加的异常状态持续时间增加xd%
    internal const int SKILL_MONKBEADEXTEND    = 52;//晨曦之珠技能增加一颗护盾念珠，伤害减少xd%
    internal const int SKILL_ATKFAINT          = 53;//攻击造成眩晕概率提升xd%
    internal const int SKILL_TRAPEXTEND        = 54;//地雷陷阱造成的眩晕效果。每1s额外生成一个地雷陷阱
    internal const int SKILL_TRAPDMG           = 55;//地雷陷阱造成的效果，每1s造成一次伤害，可以获得xd%伤害加成
    internal const int PC_COUNTER              = 56;//反击
    internal const int PC_LOWHP_ATTACKSPEED    = 57;//HP小于25%时攻击速度增加xd%
    internal const int PC_FULL_ATTACKSPEED     = 58;//HP满时攻击速度增加xd%

    /// <summary>
    /// The two-line comment belongs to this one constant; the next code is 60.
    /// </summary>
    internal const int SKILL_4SECDMG       = 59;//双生枪术中会有一个标记wtff，如果这个技能触发了，那么persist没有4s到时候，
                                      //这个id是FireAndIce的id，这个技能可以让双生枪术1.1s伤害增加5%ATK。给这个标记叠加上去，最高5层
    internal const int SKILL_BURNSOUL          = 60;//choucaokufuo

    internal const int SKILL_BLOODTHIRSTY      = 61;//xuesehanwei

    internal const int STUDY_NEWSKILL = 62;


    /// <summary>
    /// One more than the highest numbered code, 62, so a check such as value &lt; MAXTYPE admits
    /// every number from 1 through 62. A new numbered code needs this raised at the same time.
    /// </summary>
    internal const int MAXTYPE                 = 63;


    ///自定义
    internal const int SKILL_ROLEOWN           = 1001;      //角色自带被动

    /// <summary>
    /// The 1000-range codes lie above MAXTYPE, so a range check against MAXTYPE excludes them, and
    /// they must be matched by their exact values.
    /// </summary>
    internal const int SKILL_NEWLEARN          = 1002;      //新学技能

    internal const int SKILL_SHOPBUY           = 1003;      //商店技能书

    internal const int SKILL_SOULSKILL         = 1004;      //魂技

    /// <summary>
    /// The last custom code; the five custom codes run consecutively from 1001 to 1005.
    /// </summary>
    internal const int SKILL_SOULSKILL_BAOHUN  = 1005;      //宝魂技

}
