/// <summary>
/// Holds shared compile-time constants in one static class: physics layer indices and their layer
/// masks, role stat factors, class and difficulty codes, text style codes, task and scene ids, and
/// assorted caps and costs. Because these are const fields, their values are inlined into each
/// caller at build time, so a change reaches only code that is rebuilt.
/// </summary>
internal static class IntDefine
{
    internal const int UNITY_VER = 8;
	//physical layer
	internal const int LAYER_Player = 0x8;
	/// <summary>
	/// Layer indices run from 8 (Player) to 15 (Radar) in steps of one.
	/// </summary>
	internal const int LAYER_Monster = 0x9;
    internal const int LAYER_UI = 0xA;
    internal const int LAYER_Obstruct = 0xB;
    internal const int LAYER_Canbreak = 0xC;
    internal const int LAYER_DropItem = 0xD;
    internal const int LAYER_DropGold = 0xE;
    internal const int LAYER_Radar = 0xF;
	
	//Property
	internal const int ROLE_HP_REF = 10;
	internal const int ROLE_SP_REF = 2;
	internal const int ROLE_ATTACK_REF = 2;
	internal const int ROLE_DEF_REF = 2;
	internal const int ROLE_DODGE_REF = 2;
	internal const float ROLE_MP_RECOVER = 0.01f;
	
	internal const int RULE_BASE = 100;	
	internal const int HIT_RATE = 2;
	
	internal const int EXP_BASE = 10;
	internal const int EXP_ADD = 5;
	
	//角色职业字段
	internal const int OCC_WARRIOR = 1;
	internal const int OCC_MAGE = 2;
	internal const int OCC_RANGER = 3;
	internal const int OCC_MONK = 4;
	//副本的难度
	internal const int DIFFICULTY_NORMAL = 1;
	internal const int DIFFICULTY_NIGHTMARE = 2;
	internal const int DIFFICULTY_HELL = 3;
    internal const int DIFFICULTY_ELITE = 4;
    /// <summary>
    /// Survival difficulty jumps to 10 instead of following 4.
    /// </summary>
    internal const int DIFFICULTY_SURVIVAL = 10;
	

	//人物上限等级
	internal const int HERO_MAX_LEVEL = 70;

	//人物闪避概率=(闪避/（敌方闪避*闪避修正常数+闪避修正参数)+闪避比值)*100%)
	internal const float HERO_DODGE_RATE = 0.007f;
	//人物暴击概率=（暴击/（敌方暴击*暴击修正常数+暴击修正参数））+暴击比值）*100%
	internal const float HERO_DAMAGE_RATE = 0.007f;

	//人物队伍上限人数
	internal const int TEAM_MEMBER_MAXCOUNT = 4;


	//英雄的攻击类型（根据职业来区分）
	internal const int HERO_PHYSICS_ATTACK = 1;
	internal const int HERO_MAGIC_ATTACK = 2;

	/// <summary>
	/// Text style codes run from 0 to 7 with no gaps.
	/// </summary>
	internal const int TEXTSTYLE_BEATTACKED_NORMAL = 0;
	internal const int TEXTSTYLE_BEATTACKED_DODGE = 1;
	internal const int TEXTSTYLE_BEATTACKED_BASHHIT = 2;
	internal const int TEXTSTYLE_GAIN_GOLD = 3;
	internal const int TEXTSTYLE_HEROTAKEDANAMGE = 4;
	internal const int TEXTSTYLE_HEROTAKECRITICALDANAMGE = 5;
	internal const int TEXTSTYLE_HERORECOVERHP = 6;
	internal const int TEXTSTYLE_HERORECOVERMP = 7;
	

	internal const int SKILL_NUMBER = 5;	//技能数量
	internal const int MAX_AWARDITEM_SLOT = 3;	//物品奖励上限
	internal const int WATERRULE_THRESHOLD1 = 100000;
	internal const int WATERRULE_THRESHOLD2 = 10;
	internal const int DEFAULT_SCENE_ID = 101;
    internal const int DEFAULT_NEWSCENE_ID = 401;
	/// <summary>
	/// Layer masks hold one bit per layer index: 0x200 is 1 &lt;&lt; 9, the LAYER_Monster bit, so
	/// these masks must change together with the layer indices above.
	/// </summary>
	internal const int LAYMASK_MONSTER = 0x200;		//物理层
    /// <summary>
    /// 0x1200 is 0x1000 | 0x200, that is bits 12 and 9, covering LAYER_Canbreak and LAYER_Monster.
    /// </summary>
    internal const int LAYMASK_MONSTER_CANBREAK = 0x1200;		//物理层
	/// <summary>
	/// 0x100 is 1 &lt;&lt; 8, the LAYER_Player bit.
	/// </summary>
	internal const int LAYMASK_PLAYER = 0x100;		//物理层
	/// <summary>
	/// 0x800 is 1 &lt;&lt; 11, the LAYER_Obstruct bit.
	/// </summary>
	internal const int LAYMASK_OBSTRUCT = 0x800;	//物理层
	internal const int MONSTER_BE_ATTRACT_EFFECTID = 29;	//怪被吸力特效的ID
	//first task
	internal const int TASKID_PLAYER_FIRST_TASK = 110101;
	internal const int TASKID_PLAYER_SECOND_TASK = 110102;
	internal const int HEALTH_RECOVER_OFBACK = 3;		//回城恢复血量系数
	internal const int ITEM_ROLE_LIMIT_LEVEL = 60;			//装备背包最大容量开放等级
	internal const int PVP_PLAYER_DMG_RATE = 10;
	internal const int BASE_CSP_RECOVER_TIMES = 5;
    internal const int VIP_CSP_RECOVER_TIMES_ADD = 0;
	internal const int DROP_OWNER_SHOWTIME = 90;
	internal const int TASK_DAILY_REFRESH_PAY_COST = 30;
    internal const int MAX_EQUIP_HOLE_NUM = 4;
    internal const int MAX_GODBLESS_LEVEL = 4;
    internal const int MAIL_CHARGE = 100;
    internal const int AUCTION_SELL_MAXCOUNT = 10;
    internal const int TASK_MINOR_LIMIT = 3;
    internal const int SKILL_COST_4 = 1000;
    internal const int SKILL_COST_5 = 2000;
    internal const int ID_ITEM_BAGOFGOLD = 777777;
}
