using UnityEngine;
 
 


 public enum SYNC_BASE_INFO : short
{
	NONE				= 0,	//无
	EXP					= 1,	//更新经验
	GOLD		        = 2,    //金币
	HP				    = 3,    //血量
	MP				    = 4,    //蓝量
	VIPMONEY		    = 5,    //钻石
	MAXHP			    = 6,    //血量
	MAXMP			    = 7,    //蓝量
	AttackPower         = 8,    //攻击力
	DefPower            = 9,    //防御力
	STR                 = 10,   //力量
	VIT                 = 11,   //体力
	INT               	= 12,   //智力
	AGI               	= 13,   //敏捷
	Dodge               = 14,   //闪避
	Critical            = 15,   //暴击
	MOVESPEED           = 16,   //移动速度
    CSP                 = 17,   //移动速度
    MFVALUE             = 18,
    VIPLevel            = 19,
    GUILD_ID            = 20,
    PVP                 = 21,
    SUCK_VALUE          = 22,
    ATKSPEED            = 23,

}
