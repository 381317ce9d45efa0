// 层定义(雷达图标所在的层)
public enum GameLayer
{
    /// <summary>
    /// The only member, so its value is 0.
    /// </summary>
    LM_ADDII,
}
