using System;
using UnityEngine;

public class HelpFlowInfo
{

    /// <summary>
    /// 显示ID
    /// </summary>
    public int Index { get; set; }
    /// <summary>
    /// 流程ID
    /// </summary>
    public int FlowID { get; set; }
    /// <summary>
    /// 流程顺序号(对其中每步操作编号)
    /// </summary>
    public int SequenceNumber { get; set; }
    /// <summary>
    /// 显示位置类型ID
    /// </summary>
    public int FlowUIID { get; set; }
    /// <summary>
    /// 箭头样式ID
    /// </summary>
    public int EnumArrowType { get; set; }
    /// <summary>
    /// 提示信息
    /// </summary>
    public string TipMessageID { get; set; }
    /// <summary>
    /// 显示位置对象
    /// </summary>
    public Transform ShowPos { get; set; }
    /// <summary>
    /// 最大引导操作
    /// </summary>
    public int MaxFlow { get; set; }
    /// <summary>
    /// 任务ID
    /// </summary>
    public int MissionID { get; set; }
}
