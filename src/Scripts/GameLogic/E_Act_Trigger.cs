// 场景触发事件(EV_SCENE_TRIGGER)的数据键
public enum E_Act_Trigger : byte
{
    /// <summary>
    /// Key of the trigger id in the scene-trigger event data.
    /// </summary>
    ID = 0,
}
