// 动作状态(PlayerAnimation 的 SetAniState 状态值)
public enum ActionState
{
    Idle = 0,
    Run,
}
