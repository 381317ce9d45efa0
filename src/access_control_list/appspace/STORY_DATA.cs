using UnityEngine;


public enum STORY_DATA : byte
{
    STORY_ID = 0x00,     //剧情ID
    STORY_STATUS = 0x01,     //剧情状态
    STORY_OPTYPE = 0x02,    //发起请求的类型
    AGREE_OR_NOT = 0x03,    //是否同意进入

}
