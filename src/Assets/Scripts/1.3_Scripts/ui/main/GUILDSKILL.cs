/// <summary>
/// 公会技能类型（Hero.GetGuildSkillValue 的键）
/// </summary>
public enum GUILDSKILL
{
    GUILDSKILL_REDUCE_SMITHING_PRICE,   //降低铁匠铺价格
}
