/// <summary>
/// 公会天赋效果枚举
/// </summary>
public class Enum_GuildEffect
{
    public const int Power = 1;//力量
    public const int Intellect = 2;//智力
    public const int Agility = 3;//敏捷
    public const int Physique = 4;//体力
    public const int CritRate = 5;//暴击率
    public const int TreasureHuntRate = 6;//寻宝率
    public const int KillMonster = 7;//击杀怪物获得更多经验
    public const int Dodge = 8;//闪避
    public const int Defense = 9;//护盾值增加
    public const int AttackPower = 10;//攻击强度
    public const int Mining_Experience_Addition = 11;//采矿经验增加
    public const int Repair_Equipment_Price_Reduce = 12;//装备修理价格
    public const int Guild_Experience_Addition = 13;//公会经验增加
    public const int Get_Gold = 14;//金币掉落增加
    public const int Selling_PriceOfProps_Addition = 15;//出售道具价格增加
    public const int Extra_Points = 16;//额外点数增加
    public const int Equipment_Deduction_Durable_Reduce = 17;//装备扣除耐久
    public const int PVP_Defense_Value_Addition = 18;//PVP防御值增加
    public const int Strengthen_Equipped_Success = 19;//强化装备成功
    public const int Movement_Speed_Addition = 20;//移动速度增加
    public const int Hurt_Reduce = 21;//受伤害减少
    public const int Team_Attack_defense_Force_Addition = 22;//队伍攻防增加
    public const int CSP_Maximum_Addition = 23;//CSP点生成上限增加
    public const int SameGuildTeam_TreasureHuntRate = 24;//同公会组队后增加寻宝率
}
