using UnityEngine;

public class HelpFlowUIInfo
{

    /// <summary>
    /// 显示位置类型ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// Transform
    /// </summary>
    public Transform ShowPos { get; set; }
    public Transform ShowPosCollider { get; set; }
    public string Remark { get; set; }
}
