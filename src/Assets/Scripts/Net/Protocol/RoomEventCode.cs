/// <summary>
/// Room Event 事件码
/// </summary>
class RoomEventCode
{
    /// <summary>
    /// /参数 role type  role name
    /// </summary>
    public const byte ENTER_ROOM = 1;
    /// <summary>
    /// 请求进入房间角色信息
    /// </summary>
    public const byte REQUEST_ROOM_OBJINFO = 2;
    /// <summary>
    /// /移动信息
    /// </summary>
    public const byte MOVE = 3;
    /// <summary>
    /// /可视区域对象保存信息
    /// </summary>
    public const byte OBJECT_ADD = 4;
    /// <summary>
    /// /可视区域对象消失
    /// </summary>
    public const byte OBJECT_DEL = 5;
    /// <summary>
    /// 角色对象修改区域
    /// </summary>
    public const byte OBJECT_CHANGE_REGION = 6;
    /// <summary>
    /// 角色施放攻击
    /// </summary>
    public const byte PLAYER_CAST_ATTACK = 7;
    /// <summary>
    /// 角色施放技能
    /// </summary>
    public const byte PLAYER_CAST_SKILL = 8;
    /// <summary>
    /// /角色校验位置,客户端位置和服务器位置誓言不一致强制拉回
    /// </summary>
    public const byte PLAYER_POS = 9;
    /// <summary>
    /// 传递攻击目标
    /// </summary>
    public const byte ATTACK_EVENT = 10;
    /// <summary>
    /// 对象HP更新
    /// </summary>
    public const byte OBJECT_HP = 11;
    /// <summary>
    /// 失效的区域对象
    /// </summary>
    public const byte OBJECT_INVALID = 12;
    /// <summary>
    /// 角色丢弃物品
    /// </summary>
    public const byte PLAYER_THROW_ITEM = 13;
    /// <summary>
    /// 角色捡取物品
    /// </summary>
    public const byte PLAYER_PICKUP_ITEM = 14;
    /// <summary>
    /// 角色拾取物品失败NOTICE
    /// </summary>
    public const byte PICKUP_ITEM_ERROR = 15;
    /// <summary>
    /// 角色复活剩余时间
    /// </summary>
    public const byte REVIVE_LEFT_TIME = 16;
    /// <summary>
    /// 怪物自爆，设置尸体出现时间点，自爆延迟3秒
    /// </summary>
    public const byte MONSTER_EXPLOSER = 17;
    /// <summary>
    /// 怪物召唤的骷髅血量变化
    /// </summary>
    public const byte MONSTER_SK_HP = 18;
    /// <summary>
    /// 逃遁的怪由于副本关卡推进或者其他事情消失
    /// </summary>
    public const byte MONSTER_ESCAPE = 19;
    /// <summary>
    /// 管理员T角色
    /// </summary>
    public const byte KICK_PLAYER = 20;
    /// <summary>
    /// 通知怪物出生角色可以开始游戏
    /// </summary>
    public const byte START_GAME = 21;
    // 客户端与地图精灵交互技能
    public const byte CAST_SPRITE_SKILL = 22;
    // 角色主动结束技能（消耗类技能）
    public const byte PLAYER_END_SKILL = 23;
}
