/*
 * Declares enums and one constant class named for rooms, roles, skills and souls; most enums are
 * byte-backed, so values must stay within 0 to 255. Most enums number members implicitly, so
 * inserting one mid-list shifts every later value, while appending keeps existing values.
 */
using UnityEngine;

public enum RequestResult : short
{
    REQUEST_FAIL = 0,
    REQUEST_SUCCESS,
}

/// <summary>
/// Here success is 0, the reverse of RequestResult where 0 is REQUEST_FAIL, so a zero read through
/// the wrong enum flips its meaning.
/// </summary>
public enum RC_JOIN_ROOM : short
{
    RC_JOIN_ROOM_SUCCESS = 0,
    RC_JOIN_ROOM_PASSWORD_ERROR,
    RC_JOIN_ROOM_FULL,
    RC_JOIN_ROOM_STARTED,
}

public enum RC_QUICK_TEAM : short
{
    RC_QUICK_ROOM_NONE = 0,
    RC_QUICK_ROOM_SUCCESS,
    RC_QUICK_ROOM_FAIL,
    RC_QUICK_ROOM_CANCEL,
}

public enum OP_QUICK_TEAM : byte
{
    NONE = 0,
    START_QUICK_TEAM,
    CANCEL_QUICK_TEAM,
    QUEUE_NUM,
    APPLY_START_STAGE,
    REPLY_START_STAGE,
};

public enum SERVER_QUEUE_UP_DATA : byte
{
    NONE = 0,
    QUEUE_LEFT_TIME,
    QUEUE_MEMBER_COUNT,
};

public enum ROOMLIST_OP_CODE : byte
{
    NONE = 0,
    GET_LIST,
    CREATE_GUILD_ROOM,
    JOIN_GUILD_ROOM,
}

/// <summary>
/// Unlike SKILL_DATA and ROLE_LOOK_INFO_DATA, which reserve 0 for NONE, OP_CODE here is 0, and
/// RESULT ends the run at 7.
/// </summary>
public enum ROOMLIST_DATA : byte
{
    OP_CODE = 0,

    MAP_ID,
    MAP_TYPE,
    ROOM_ID,
    ROOM_LIST,
    LEADER,
    PLAYERNUM,

    RESULT,
}

public enum ROOM_KICK_RLT : byte
{
    ERKR_SUCCED = 0,
    ERKR_NOSELF,
    ERKR_NOPLAYER,
    ERKR_BEKICK,
}

public enum ROLE_INFO : byte
{
	ROLEID = 0,
	ROLENAME,
	ROLENAME_SHOW,
	ROLETYPE,
	ROLESEX,
	ROLELEVEL,
	ROLEEXP,
	ROLEGOLD,
	EQUIPMENT,
    EQUIPMENTUID,
	SHORTCUT,
	ACCOUNT_VIPMONEY,
	
	BAG_PAGE,
    MAX_CSP,
	ROLECSP,
	MAX_CSP_RECOVER_TIMES,
	CSP_RECOVER_TIME,
	PVP_SIDE,
	
	ROLEPOS,
    LOGIN_SCENE_ID,
    ROLE_CURHP,
    ROLE_MAXHP,
    ROLE_MOVE,
    ROLE_MAXMP,
    ROLE_HEAD,
    ROLE_GUILD_ID,
	
	SKILL_PAGE,
	WAREHOUSE_PAGE,

	ROLE_LEADER,
    ROLE_GS,
    ROLE_GUILD_APPLY,
    ROLE_GUILD_NAME,
    ROLE_GUILD_POST,

    ROLE_MOVESPEED,
    LOTTERY_TIMES_1,
    LOTTERY_TIMES_2,
    LOTTERY_TIMES_3,
    GM_LEVEL,
    ROLE_SOUL,
    ROLE_SOUL_MAX,
    ROLE_SOUL_MAXUP,
    ROLE_SOUL_MAXUPSEC,
    ROLE_SOUL_REMAINSEC,
    ROLE_SOUL_NEXTMAX,
    ROLE_SOUL_ITEMCDSEC,
    ROLE_SPRITE,
    ROLE_SPRITE_SHOW,
    ROLE_SPRITE_SKILL,
    ROLE_SPRITE_EXP,
    ROLE_SOUL_FREECDSEC,
    ROLE_GUILD_PROTECT,
    ROLE_BEGINNER_STEP,
    ROLE_PUBLIC_MAP,
    ROLE_FESTIVAL_DATA,
    ROLE_ATKSPEED,

	/// <summary>
	/// PEER is pinned at 100 while the implicit run ends with ROLE_ATKSPEED at 54, so at most 45
	/// members can be appended before one lands on 100 and duplicates PEER.
	/// </summary>
	PEER = 100,
}

/// <summary>
/// Values start at 1, so default(ROOMOBJ_TYPE), which is 0, names no member.
/// </summary>
public enum ROOMOBJ_TYPE : byte
{
    OBJ_TYPE_PLAYER = 1,
    OBJ_TYPE_MONSTER = 2,
    OBJ_TYPE_DROPITEM = 3,
    OBJ_TYPE_NPC = 4,
    OBJ_TYPE_TRP = 5,
}

public enum PlayerCommond
{
    ePC_idle,
    ePC_run,
    ePC_attack,
    ePC_skill,
    /// <summary>
    /// ePC_num evaluates to 4, the count of commands before it.
    /// </summary>
    ePC_num,
}

/// <summary>
/// Values are not sorted, as PF_PICKUP_EFFECT 19 follows 332, so scan the whole list for a clash
/// before adding one.
/// </summary>
internal static class PrefabIDDefine
{
    internal const int PF_LEVEL_UP = 14;
    internal const int PF_HP_RECOVER = 29;
    internal const int PF_MP_RECOVER = 30;
    internal const int PF_HERO_POSITION = 31;
    internal const int PF_TEAM_POSITION = 32;
    internal const int PF_NAME_LABEL = 42;
    internal const int PF_TICKET_EFFECT = 45;
    internal const int PF_TASK_COMPLETE = 46;
    internal const int PF_SUMMON_MONSTER = 49;
    internal const int PF_ENEMY_POSITION = 51;
    internal const int PF_BOSS_POSITION = 59;
    internal const int PF_DROP_OWNER = 332;
    internal const int PF_PICKUP_EFFECT = 19;
    internal const int ES_SOUL_EFFECT = 423;
    internal const int ES_SOULLEARN_EFFECT = 426;
}

public enum SKILL_DATA :byte
{
	NONE = 0,
	OP_CODE,
	SKILL_ID,
	SKILL_LEVEL,
	SKILL_TYPE,
	SKILL_INFO,
    SKILL_SOUL,
}

public enum SKILL_OP_CODE :byte
{
    NONE = 0,
    REQUEST_LIST,
    LEARN,
    SKILL_SOUL_ADD,
    SOUL_LEARN,
}
public enum ROLETYPE 
{ 
    ROLETYPE_NONE = 0, 
    ROLETYPE_HUMANOID = 1, 
    ROLETYPE_ELEMENT = 2, 
    ROLETYPE_UNDEAD = 3, 
    ROLETYPE_ANIMAL = 4, 
    ROLETYPE_SPECIAL = 5, 
}

public enum SKILL_TYPE : byte
{
	SKILL_NORMAL=0,
	SKILL_TALENT=1,
}
public enum RoleAttrIndex
{
	Role_ID,
	Role_STR,
	Role_STR_ADD,
	Role_VIT,
	Role_VIT_ADD,
	Role_INT,
	Role_INT_ADD,
	Role_AGI,
	Role_AGI_ADD,	
	
	Role_BaseHp,		
	Role_BaseSp,		
	Role_MF,			
	Role_MoveSpeed,		
	Role_AttackSpeed,	
	Role_BaseAttackPower, 	
	Role_BaseDefPower,		
	Role_BaseDodge,			
	Role_CriticalValue,		
	Role_ExpParam,			
	Role_MonsterType,
    Role_BodyR,
    Role_Soul,
	/// <summary>
	/// Role_Num_Index evaluates to 22, the number of members above it; adding an attribute before
	/// it raises it by one.
	/// </summary>
	Role_Num_Index,
}

public enum ROLE_LOOK_INFO_OPCODE : byte
{
    NONE = 0,
    ASK_ROLE_INFO,
    ASK_ITEM_INFO,
    ASK_ROLE_LADDER_INFO,
}

public enum ROLE_LOOK_INFO_DATA : byte
{
    NONE = 0,
    OP_CODE,
    ROLENAME,
    ROLEINFO,
    ITEMSLOT,
    ITEMINFO,
    ROLEID,
    ROLETYPE,
    ROLESEX,
    ROLELEVEL,
    ROLEGUILD,
    ROLEGUILDPOST,
    EQUIPMENT,
}

/// <summary>
/// Starts at 1, so a zero-initialised value of this type is neither BY_VALUE nor BY_RATE.
/// </summary>
public enum SK_ADDHP_TYPE :byte
{
    BY_VALUE = 1,
    BY_RATE,
}

public enum ROLESOUL_DAY : byte
{
    NONE = 0,
    DAY1,
    DAY7,
    DAY30,
}

public enum ROLESOUL_DATA : byte
{
    NONE = 0,
    ROLESOUL_OP_CODE,
    PAY_LEVEL,
    PAY_PRICE,
}
