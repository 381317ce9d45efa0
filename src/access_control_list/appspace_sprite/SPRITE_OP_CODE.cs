 
using UnityEngine;

//对应面额基因系统  都是Tcp连接
public enum SPRITE_OP_CODE : byte
{
    NONE = 0,                   //无
    REQUEST_DETAIL = 1,         //请求基因信息
    REQUEST_NEXTLEVEL_CFG = 2,  //获取下一等级属性
    REQUEST_NEXTSKILL_CFG = 3,  //获取下一技能等级属性

    SHOW_HIDE = 4,              //隐藏或显示基因
    REQUEST_UPGRADE = 5,        //升级基因
    SPRITE_NEWLEVEL = 6,        //通知基因新的等级
    REQUEST_SKILLUP = 7,        //技能升级
    SPRITE_NEWSKILL = 8,        //通知基因新的等级
    ERROR_RESULT = 9,           //错误结果
    S2C_LEVELUP = 10,
    CHANGE_SKILL = 11,

    REQUEST_SKILL_UPGRADE = 12,

    S2C_BASEINFO = 13,
    
}
