using UnityEngine;

/// <summary>
/// 技能状态
/// </summary>
public enum eSkillState
{
    eSS_None = 0,   //无
    eSS_SelectPos,	//选择技能释放位置
    eSS_Begin,	//技能开始
    eSS_Hold,   //技能处于保持状态
    eSS_End,	//技能结束
}
