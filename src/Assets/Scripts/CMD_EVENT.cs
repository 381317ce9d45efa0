// op 177 房间事件的类型(key 244)
public enum CMD_EVENT : byte
{
    CMDEVENT_ATTACK = 10,   // 命中列表
}
