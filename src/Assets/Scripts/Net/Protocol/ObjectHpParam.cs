using System;
/// <summary>
/// Object Hp Event 事件参数
/// </summary>
public class ObjectHpParam
{
    /// <summary>
    /// 对象ID
    /// </summary>
    public const byte OBJECT_ID = 1;
    /// <summary>
    /// 当前血量
    /// </summary>
    public const byte CURRENT_HP = 2;
}
