/// <summary>
/// Fixed numbers for drop rolls and equipment generation. The six quality weights EquipQlt1 to
/// EquipQlt6 add up to 5500+3800+500+150+30+20 = 10000, which equals MaxEquipQlt, so each weight
/// divided by 10000 is its share; for example, 3800 is 38%. The blue and yellow property-count
/// ranges overlap at 3.
/// </summary>
public  static class DropConst
{
    internal const int DropMaxRand = 1000000;   //总概率
    internal const int DropGoldRate = 100;  //金币掉落概率
    internal const int MaxEquipType = 9;
    internal const int MaxEquipQlt = 10000;	//装备总品质
    internal const int EquipQlt1 = 5500; // 装备品级1，55%，不掉落(55%，5500)
    internal const int EquipQlt2 = 3800; // 装备品级2，38%，品质一掉落(93%，3800+5500)
    internal const int EquipQlt3 = 500;  // 装备品级3，6%，品质二掉落（98.99%，500+3800+5500） 
    internal const int EquipQlt4 = 150;  // 装备品级4，1.50%，品质三掉落（99.99%，150+500+3800+5500）
    internal const int EquipQlt5 = 30; // 装备品级5，0.3%，品质蓝色四掉落（99.999%，30+150+500+3800+5500）
    internal const int EquipQlt6 = 20; // 装备品级6，0.2%，品质朱红色五掉落（100%，20+30+150+500+3800+5500）

    internal const int PropertyNumBlueMin = 1;	// 蓝色装备属性最小数量
    internal const int PropertyNumBlueMax = 3;	// 蓝色装备属性最大数量
    internal const int PropertyNumYellowMin = 3;	// 黄色装备属性最小数量
    internal const int PropertyNumYellowMax = 5;	// 黄色装备属性最大数量

    internal const int MEDICINETYPE = 10;

}
