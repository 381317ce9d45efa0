using UnityEngine;

public static class HateConst
{
    /// <summary>
    /// 最大仇恨
    /// </summary>
    internal const int MAX_HATE = 999999;

    //内部恒定值
    internal const int m_DecMinRate = 20;	//最小仇恨值 除以 最大仇恨值 的最低百分比

    internal const int m_SawRate = 200;		//谁最大仇恨谁就是目标的比例

    internal const int m_PerDmgVal = 2;		//每点伤害加的仇恨值

    internal const int m_PerHealVal = 1;	//每点治疗加的仇恨值

    internal const int m_AttractInt = 40;	//抢怪阀值 （玩家大于怪40点仇恨可变更）

    internal const float m_DecInterval = 1f;//仇恨衰减时间

    internal const float m_DecRate = 0.05f;//仇恨衰减系数

    internal const float m_NoDmgTime = 6f;	//脱离仇恨时间

    internal const float m_NewHateRate = 1.1f;	//新玩家仇恨倍率
}
