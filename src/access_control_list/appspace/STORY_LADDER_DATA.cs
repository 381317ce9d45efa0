using UnityEngine;

public enum STORY_LADDER_DATA : byte
{
    NONE                = 0x00,     //无
    STORY_ID            = 0x01,     //剧情id
    ROLE_ID             = 0x02,     //角色id
    ROLE_NAME           = 0x03,     //角色姓名
    LEVEL               = 0x04,     //角色等级
    TIME_TICK           = 0x05,     //通关时间
    ROLE_TYPE           = 0x06,     //角色种类
}
