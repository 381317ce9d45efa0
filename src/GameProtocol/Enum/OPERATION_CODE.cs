/// <summary>
/// Byte keys and fixed numbers shared across the game. The STATUS_ keys run from 43 to 119, plus
/// 255, and each value is used once. The rest are fixed figures: HP and attack values for NORMAL,
/// NIGHTMARE and HELL at TWO, THREE and FOUR, level additions, item IDs, limits and region flags.
/// Being const, these values are fixed into the code that uses them when it is built.
/// </summary>
internal static class Constants
{
    internal const byte STATUS_PLAYER_POS = 43;
    internal const byte STATUS_TARGET_POS = 45;
    internal const byte STATUS_PLAYER_MOVE = 46;

    internal const byte STATUS_MONSTER_MONSTERID = 64;
    internal const byte STATUS_MONSTER_SPAWNPOS = 65;
    internal const byte STATUS_MONSTER_BLOOD = 66;

    internal const byte STATUS_SKILL_ID = 70;
    internal const byte STATUS_SKILL_POS = 71;
    internal const byte STATUS_SKILL_ORATTACK = 72;


    internal const byte STATUS_PLAYER_ANIMATE = 75;
    internal const byte STATUS_PLAYER_DIRINPUT = 76;

    internal const byte STATUS_MONSTER_ANI = 80;
    internal const byte STATUS_MONSTER_HP = 81;
    internal const byte STATUS_MONSTER_POS = 82;
    internal const byte STATUS_MONSTER_FIRE = 83;
    internal const byte STATUS_MONSTER_AIEVENT_TYPE = 84;
    internal const byte STATUS_MONSTER_ID = 85;
    internal const byte STATUS_MONSTER_TARGETID = 86;
    internal const byte STATUS_MONSTER_HP_TYPE = 87;
    internal const byte STATUS_BEATTACK_TYPE = 88;
    internal const byte STATUS_MONSTER_SKILLID = 89;
    internal const byte STATUS_TRIGGER_ID = 90;

    internal const byte STATUS_MST_TRANS = 91;
    internal const byte STATUS_MST_NAVDEST = 92;
    internal const byte STATUS_MST_TRANS0 = 93;
    internal const byte STATUS_MST_TRANS1 = 94;
    internal const byte STATUS_MST_TRANS2 = 95;
    internal const byte STATUS_MST_TRANS3 = 96;
    internal const byte STATUS_BUFFID = 97;
    internal const byte STATUS_BUFFTM = 98;
    internal const byte STATUS_PLAYER_ID = 99;
    internal const byte STATUS_CHAT_TP = 100;
    internal const byte STATUS_CHAT_NAME = 101;
    internal const byte STATUS_CHAT_CONT = 102;
    internal const byte STATUS_BUFFVAL = 103;

    internal const byte STATUS_TRANSDOOR_ID = 104;
    internal const byte STATUS_TRANSDOOR_ST = 105;
    internal const byte STATUS_HITTYPE = 106;

    /// <summary>
    /// Player position also has separate x, y and z keys, 107 to 109, alongside the single
    /// STATUS_PLAYER_POS key 43.
    /// </summary>
    internal const byte STATUS_PLAYER_POSX = 107;
    internal const byte STATUS_PLAYER_POSY = 108;
    internal const byte STATUS_PLAYER_POSZ = 109;

    internal const byte STATUS_PLAYER_AUTOWAYREM = 110;

    internal const byte STATUS_PLAYER_HP = 111;
    internal const byte STATUS_PLAYER_MAXHP = 112;

    internal const byte STATUS_SUMMON_ID = 113;
    internal const byte STATUS_SUMMON_MAXTICK = 114;

    internal const byte STATUS_MONSTER_MAX_HP = 115;

    internal const byte STATUS_SUMMON_LEVEL = 116;
    internal const byte STATUS_ATTACKED_TARGETPLAYER = 117;

    internal const byte STATUS_ROLEID = 118;
    internal const byte STATUS_NEWMAPNODEID = 119;

    /// <summary>
    /// 255 is the largest byte value and stands apart from the 43 to 119 range.
    /// </summary>
    internal const byte STATUS_STORY_SECTION_INDEX = 255;

    //归原攻击力血量
    internal const int NORMAL_TWO_HP = 175;
    /// <summary>
    /// Each step from TWO to FOUR rises by a fixed amount: 75 for NORMAL (175, 250, 325), 85 for
    /// NIGHTMARE (185, 270, 355) and 95 for HELL (195, 290, 385).
    /// </summary>
    internal const int NORMAL_THREE_HP = 250;
    internal const int NORMAL_FOUR_HP = 325;
    internal const int NIGHTMARE_TWO_HP = 185;
    internal const int NIGHTMARE_THREE_HP = 270;
    internal const int NIGHTMARE_FOUR_HP = 355;
    /// <summary>
    /// NIGHTMARE and HELL use the same attack figures, 105, 110 and 115.
    /// </summary>
    internal const int NIGHTMARE_TWO_ATK = 105;
    internal const int NIGHTMARE_THREE_ATK = 110;
    internal const int NIGHTMARE_FOUR_ATK = 115;
    internal const int HELL_TWO_HP = 195;
    internal const int HELL_THREE_HP = 290;
    internal const int HELL_FOUR_HP = 385;
    internal const int HELL_TWO_ATK = 105;
    internal const int HELL_THREE_ATK = 110;
    internal const int HELL_FOUR_ATK = 115;
    /// <summary>
    /// NIGHTMARE adds 25 and DEVIL adds 50, so DEVIL's addition is twice NIGHTMARE's.
    /// </summary>
    internal const int NIGHTMARE_ADD_LEVEL = 25;
    internal const int DEVIL_ADD_LEVEL = 50;
    internal const int MAX_TASK_NUM = 5;

    internal const byte SYSTEM_MSG = 39;

    internal const short ERROR_MAX = 180;	// 定义错误码

    internal const int ENHANCE_GS_PERCENT = 5;

    internal const int STORE_STOCK_INFINITE = 999999;	//无限库存显示，定义大于这个数  就显示无限

    internal const int SPRITE_BOMB_SKILLID = 800;	//魂的自爆技能
    internal const int METAL_STONE = 440001;	//金属结晶
    internal const int PROTECT_STONE = 470001;	// 保护结晶

    internal const int ALL_EQUIP_PROPERTY_START = 7;	// 全部装备属性起始

    internal const int MAX_ENHANCE_LEVEL = 12;	//最大装备强化次数
    /// <summary>
    /// V_JP, Jp_Close and V_TW are const bools, so any branch on them is settled at build time
    /// rather than at run time.
    /// </summary>
    internal const bool V_JP = false;	// 是否日本（没有邮件系统）
    internal const bool Jp_Close = false;	// 是否日本入口

    internal const bool V_TW = true;	// 是否台湾服
    internal const int CREAT_NEW_GUILD_DIAMOND = 500;	// 创建战团钻石需求
}
