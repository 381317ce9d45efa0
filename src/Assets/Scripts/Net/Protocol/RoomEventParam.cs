/// <summary>
/// Room Event 事件参数枚举
/// </summary>
public class RoomEventParam
{
    /// <summary>
    /// 对象类型
    /// </summary>
    public const byte OBJ_TYPE = 1;
    /// <summary>
    /// 对象ID
    /// </summary>
    public const byte OBJ_ID = 2;
    /// <summary>
    /// 对象区域ID
    /// </summary>
    public const byte OBJ_REGIONID = 3;
    /// <summary>
    /// 对象数据buffer base64 encode
    /// </summary>
    public const byte OBJ_DATA = 4;
    /// <summary>
    /// 对象坐标X
    /// </summary>
    public const byte OBJ_POS_X = 5;
    /// <summary>
    /// 对象坐标Y
    /// </summary>
    public const byte OBJ_POS_Y = 6;
    /// <summary>
    /// 对象坐标Z
    /// </summary>
    public const byte OBJ_POS_Z = 7;
    /// <summary>
    /// 使用的技能ID
    /// </summary>
    public const byte DO_SKILL_ID = 8;
    /// <summary>
    /// 施法位置
    /// </summary>
    public const byte DO_SKILL_POSSELECT = 9;
    /// <summary>
    /// 对象坐标V2
    /// </summary>
    public const byte OBJ_VEC2 = 10;
    /// <summary>
    /// 对象死亡，掉落的物品数据
    /// </summary>
    public const byte OBJ_ITEM = 11;
    /// <summary>
    /// 对象分组编号
    /// </summary>
    public const byte OBJ_GROUP = 12;
    /// <summary>
    /// 时间数据，例如复活剩余时间
    /// </summary>
    public const byte OBJ_TIMEDATA = 13;
    /// <summary>
    /// 骷髅血量变化类型 17表示伤害 18表示治疗
    /// </summary>
    public const byte SK_HP_TYPE = 14;
    /// <summary>
    /// 骷髅血量变化类型 具体伤害和持续恢复的血量数据
    /// </summary>
    public const byte SK_HP_VALUE = 15;
    /// <summary>
    /// 对象血量
    /// </summary>
    public const byte OBJ_HP = 16;
    /// <summary>
    /// 对象动画状态
    /// </summary>
    public const byte BOOL_PARAM = 17;
    /// <summary>
    /// 带队id
    /// </summary>
    public const byte PL_LEADER = 18;
    /// <summary>
    /// 对象移动速度
    /// </summary>
    public const byte OBJ_MOVESPEED = 19;
    /// <summary>
    /// 渠道类型
    /// </summary>
    public const byte FORMATCHAT_TYPE = 20;
    /// <summary>
    /// 剩余个数
    /// </summary>
    public const byte LEFT_VALUE = 21;
    /// <summary>
    /// 喇叭信息传递渠道类型
    /// </summary>
    public const byte FORMATCHAT_CHANAL = 22;
    /// <summary>
    /// 召唤传送
    /// </summary>
    public const byte ROOM_RULE = 23;
    /// <summary>
    /// 攻击速度
    /// </summary>
    public const byte ROOM_ATTACKSPEED = 24;
    /// <summary>
    /// 是否处于公会守护状态
    /// </summary>
    public const byte ROLE_GUILDPROTECT = 25;
}
