// 系统组队 (op 155) 返回参数; 1-3, 9-11 为列表, 4 为创建, 5 为是否在队伍中
public enum eSysTeam : byte
{
    My = 6,
    TeamisDissolution = 7,
    QuitTeam = 8,
}
