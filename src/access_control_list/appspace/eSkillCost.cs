/// <summary>
/// 技能代价类型
/// </summary>
public enum eSkillCost
{
    eSC_None = 0, // 无代价,*_COST = 0时默认为无代价
    eSC_Mp,	// 蓝
    eSC_Hp, // 生命
    eSC_Coin,	// 金币
    eSC_Item, // 道具

}
