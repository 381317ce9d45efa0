public enum ENTERROOM_RESULT : byte
{
    ENTERR_NOTOPEN = 1,//房间未开启
    ENTERR_NIANCLOSE = 2,//年兽副本开启次数超过

    ENTERR_RETURNERROR = 99,//错误情况
}
