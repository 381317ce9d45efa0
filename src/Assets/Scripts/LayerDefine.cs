// 层定义(玩家的陷阱找第9层=怪物, 怪物的陷阱找第8层=玩家, 武器碰第9层)
public static class LayerDefine
{
    public const int HeroLayer = 8;
    public const int MonsterLayer = 9;
}
