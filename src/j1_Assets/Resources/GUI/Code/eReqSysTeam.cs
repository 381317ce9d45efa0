// 系统组队 (op 155) 请求参数; 与列表/创建/加入的请求键 (100 列表条件, 101 页, 102 创建, 106 加入, 108 查看) 同一编号段
public enum eReqSysTeam : byte
{
    Dismiss = 103,
    My = 104,
    Kick = 105,
    Exit = 107,
}
