using UnityEngine;

/// <summary>
/// 任务处理方式
/// </summary>
public enum e_Tip_PorcessType
{
    /// <summary>
    /// 打开界面类型
    /// </summary>
    ETP_OPENUI = 1,
    /// <summary>
    /// 移动到NPC
    /// </summary>
    ETP_MOVETONPC = 2,
}
