using UnityEngine;

public enum TW_VER_OPEN
{
    WILD_ROOM           = 0x01, //野外玩法开放
    PVP_ROOM            = 0x02, //竞技场开放
    JY_STORY_ROOM       = 0x04, //精英副本开放

    EQUIP_ENCHANT       = 0x08, //装备强化开放
    WORLD_BOSS          = 0x10, //世界BOSS开放

    NEW_STORY1          = 0x20, //新的英雄之章剧情开放
    NEW_STORY2          = 0x40, //新圣子之章剧情开放
    EQUIP_GODBLESS      = 0x80, // 装备运气祝福      // 补偿功能
    EQUIP_ADVANCE       = 0x100, // 装备进化
}
