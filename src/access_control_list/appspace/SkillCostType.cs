/// <summary>
/// 技能代价类型
/// </summary>
public enum SkillCostType
{
    SCT_None = 0, // 无代价,*_COST = 0时默认为无代价
    SCT_MP,	// 蓝
    SCT_HP, // 生命
    SCT_COIN,	// 金币
    SCT_MPCONT, // 蓝(按帧持续消耗)
    SCT_HPCONT, // 生命(按帧持续消耗)
    SCT_BEAD, // 念珠
    SCT_SOUL, // 魂
    SCT_HP_PRE,  //消耗生命（技能发动前扣除）
    SCT_HPCONT_PRE, // 生命(按帧持续消耗，技能发动前扣除)
    SCT_MP_PRE, //消耗蓝（技能发动前扣除）
    SCT_MPCONT_PRE, //消耗蓝（按帧持续消耗，技能发动前扣除）
    SCT_COUNT, // NOT USED
}
