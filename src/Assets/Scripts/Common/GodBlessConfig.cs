using UnityEngine;

public enum GodBlessEnum
{
	Level,		//强化等级
	Material1,	//材料1
	Amount1,	//材料1数量
	Material2,	//材料2
	Amount2,	//材料2数量
	AddAtk,		//加成普通物理攻击
	AddDef,		//加成普通物理防御
	AddStr,		//力量
	AddVit,		//体力
	AddInt,		//智力
	AddAgi,		//敏捷
	AddHp,		//生命值
	AddSp,		//怒气值
	AddAtkValue,	//攻击值
	AddAtkScale,	//攻击倍率
	AddDefValue,	//防御值
	AddDefScale,	//防御倍率
	AddMoveSpeed,	//移动速度
	AddAtkSpeed,	//攻击速度
	AddDodge,		//闪避
	AddCritical,	//暴击
	AddMF,			//掉率倍率
	AddExpScale,	//经验倍率
	AddHumanoid,	//人型增伤
	AddElement,		//元素增伤
	AddUndead,		//不死族增伤
	AddAnimal,		//动物增伤
	AddDizzy,		//眩晕概率
	UnDestroy,		//防破坏
	AddPVPDef,		//PVP减伤
	AddPVPAtk,		//PVP增伤
	AddMagicDef,	//法术减伤

	//特殊加成--暂时根据需求写死
	HelmetAndPants,		//头+腿
	NecklaceAndRing,	//项+手
	ShoeAndGlown,		//鞋子＋肩膀
	WeaponAndArmor,		//武器&衣服

	//end
	END
}
