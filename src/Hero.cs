/*
 * Computes a hero's stats from a per-occupation attribute table, held in an int array indexed by
 * RoleAttrIndex. Base stats combine the table values with HeroLevel. Totals then layer on talent
 * values through Hero.WaterRule, equipment values from Hero.MyHero.HeroEquipValue, weapon and
 * equipment sums, and conditions that depend on the hero's HP. InitHeroAttrData should run first,
 * because until then the array holds only zeros and the occupation is 0. HeroLevel should be set
 * before level-scaled stats are read, and every total getter reads the static Hero.MyHero, so it
 * must exist when they are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAttrData
{
    /// <summary>
    /// Number of dodge thresholds. m_dodgeRate holds one more entry, used for any dodge value
    /// beyond the last threshold.
    /// </summary>
    const int nNum = 5;
    // 闪避值分段上限：200,1000,2000,6000,14000
    static int[] m_dodgeValue = {200,1000,2000,6000,14000};
    // 分别是闪避值在0到200、200到1000、1000到2000、2000到6000、6000到14000、14000以上时的闪避率(单位：1/值)
    static float[] m_dodgeRate = {0.05f, 0.02f, 0.01f,0.005f,0.002f,0.001f}; 
    // 存放英雄未经装备等附加前的基础属性
    private int[] m_AttrData;  
    // 英雄等级
    public int HeroLevel { get; set; }
    // 属性值修正
    public List<GetAttrValue> onAttrCallback;  
    // 职业类型
    private int m_OccType;

    public delegate int GetAttrValue(RoleAttrIndex ri);

    public HeroAttrData()
    {
        // The array is sized to cover every attribute index, so all reads below stay in range. Its
        // entries are zero until InitHeroAttrData fills them.
        m_AttrData = new int[(int)RoleAttrIndex.Role_Num_Index];
    }

    public bool InitHeroAttrData(int occType)
    {
        // The occupation is stored even when the lookup fails, so the occupation-dependent
        // formulas still branch on it.
        m_OccType = occType;    
        // The array is passed by ref, so the database may replace it as well as fill it.
        bool bRet = RoleAttrDatabase.Instance.GetAttrGroupData(occType, ref m_AttrData);
        return bRet;
    }
    // 英雄的四项基础属性
    public int GetHeroBaseSTR()
    {
        return GetBaseAttr(RoleAttrIndex.Role_STR, RoleAttrIndex.Role_STR_ADD);
    }

    public int GetHeroBaseVIT()
    {
        return GetBaseAttr(RoleAttrIndex.Role_VIT, RoleAttrIndex.Role_VIT_ADD);
    }

    public int GetHeroBaseINT()
    {
        return GetBaseAttr(RoleAttrIndex.Role_INT, RoleAttrIndex.Role_INT_ADD);
    }

    public int GetHeroBaseAGI()
    {
        return GetBaseAttr(RoleAttrIndex.Role_AGI, RoleAttrIndex.Role_AGI_ADD);
    }
    
    // 英雄基本属性公式运算
    public int GetHeroBaseHp()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_BaseHp];
        // Each point of base VIT adds 10 HP; for example, BaseHp 100 and VIT 25 give 350.
        nValue += (GetHeroBaseVIT() * 10);
        return nValue;
    }
    
    public int GetHeroBaseSp()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_BaseSp];
        // Each point of base INT adds 2 SP on top of the table value.
        nValue += (GetHeroBaseINT() * 2);
        return nValue;
    }
    
    public int GetHeroBaseAtk()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_BaseAttackPower];
        // The occupation picks which primary stat scales attack: first and fourth use STR, second
        // uses INT, and any other value, including an uninitialised 0, uses AGI.
        if (m_OccType == (int)OccupationMask.OCC_MASK_FIRST || m_OccType == (int)OccupationMask.OCC_MASK_FORTH)
        {
            nValue += GetHeroBaseSTR() * 2;
        }
        else if (m_OccType == (int)OccupationMask.OCC_MASK_SECOND)
        {
            nValue += GetHeroBaseINT() * 2;     
        }
        else
        {
            nValue += GetHeroBaseAGI() * 2;          
        }
        return nValue;
    }
    
    public int GetHeroBaseDef()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_BaseDefPower];
        // Base defense scales with STR whatever the occupation.
        nValue += GetHeroBaseSTR() * 2;
        return nValue;
    }
    
    public int GetHeroBaseCRT()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_CriticalValue];
        return nValue;
    }
        
    // 英雄基本属性的基础处理部分
    private int GetBaseAttr(RoleAttrIndex a, RoleAttrIndex b)
    {
        // Each primary stat has a base entry and a per-level growth entry; for example, base 10,
        // growth 3 and HeroLevel 5 give 10 + 3*5 = 25.
        int nStr = m_AttrData[(int)a];
        int nVal = m_AttrData[(int)b];   
        return nStr + nVal * HeroLevel;
    }

    // 英雄附加属性计算
    public int GetHeroAddSTR()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_STR);
    }

    public int GetHeroAddVIT()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_VIT);
    }

    public int GetHeroAddINT()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_INT);
    }

    public int GetHeroAddAGI()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_AGI);
    }
    
    public int GetHeroAddDodge()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_BaseDodge);
    }
    
    public int GetHeroAddAtk()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_BaseAttackPower);
    }
    
    public int GetHeroAddDef()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_BaseDefPower);
    }
    
    public int GetHeroAddHp()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_BaseHp);
    }
    
    public int GetHeroAddSp()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_BaseSp);
    }
    
    public int GetHeroAddMF()
    {
        return GetEquipAddAttr(RoleAttrIndex.Role_MF);
    }
    
    public int GetHeroSTR()
    {
        int nValue = GetHeroBaseSTR();
        // The region talent value is applied to the level-based stat only. Equipment is added
        // after that call, outside its input, and the VIT, INT and AGI getters below follow the
        // same order.
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_REGIONSTR]);
        nValue += GetHeroAddSTR();
        return nValue;
    }
    
    public int GetHeroVIT()
    {
        int nValue = GetHeroBaseVIT();
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_REGIONVIT]);
        nValue += GetHeroAddVIT();
        return nValue;
    }
    
    public int GetHeroINT()
    {
        int nValue = GetHeroBaseINT();
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_REGIONINT]);
        nValue += GetHeroAddINT();
        return nValue;
    }
    
    public int GetHeroAGI()
    {
        int nValue = GetHeroBaseAGI();
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_REGIONDEX]);
        nValue += GetHeroAddAGI();
        return nValue;
    }
    
    public float GetHeroMPRecvSpeed()
    {
        int nBaseINT = GetHeroBaseINT();
        int nAddINT = GetHeroAddINT();
        // Recovery is one hundredth of base plus equipment INT, so 150 INT gives 1.5. Unlike
        // GetHeroINT, the region INT talent is not applied here.
        float nValue = (nBaseINT + nAddINT) * 0.01f;
        if (Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_SPRECOVERSP_BONUS] != 0)
        {
            nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_SPRECOVERSP_BONUS]);
        }
        
        // This cutoff is checked before the low-HP talent, so a speed under 0.01 stays 0 even when
        // TestHPLower(30) holds.
        if (nValue <0.01f)
        {
            return 0f;
        }
       
        if (Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_LOWHP_SP] != 0 && Hero.MyHero.TestHPLower(30))
        {
            nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_LOWHP_SP]);
        }
        return nValue;
    }
    
    /// <summary>
    /// 攻击力：角色攻击力有两部分组成，一部分为攻击力基础值，另外一部分为角色一级属性提供的攻击力。
    /// </summary>
    /// <returns></returns>
    public int GetHeroAttackPower()
    {
        int nBaseAtk = m_AttrData[(int)RoleAttrIndex.Role_BaseAttackPower];
        int nParameter = 0;
        
        if (m_OccType == (int)OccupationMask.OCC_MASK_FIRST || m_OccType == (int)OccupationMask.OCC_MASK_FORTH)
        {
            // Unlike GetHeroBaseAtk, this uses the full stat from GetHeroSTR, GetHeroINT or
            // GetHeroAGI, including their talent and equipment bonuses.
            nParameter = GetHeroSTR() * 2;
        }
        else if (m_OccType == (int)OccupationMask.OCC_MASK_SECOND)
        {
            nParameter = GetHeroINT() * 2;     
        }
        else
        {
            nParameter = GetHeroAGI() * 2;          
        }
                       
        nParameter = nBaseAtk + nParameter; 
        nParameter = Hero.WaterRule(nParameter, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_ATKPOWER]);
        // Weapon attack is added after the attack talent call, so it is outside that call's input.
        // It is still inside the full-HP bonus below, which runs only when HP equals MaxHP.
        nParameter += Hero.MyHero.m_nWeaponAtk;
        if (Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_CUREHP_ATKBONUS] != 0 &&Hero.MyHero.HP == Hero.MyHero.MaxHP)
        {
            nParameter = Hero.WaterRule(nParameter, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_CUREHP_ATKBONUS]);
        }
        return nParameter;
    }
    
    // 防御力计算公式
    public int GetHeroDefPower()
    {
        int nBaseDef = m_AttrData[(int)RoleAttrIndex.Role_BaseDefPower];
        // Defense scales with total STR whatever the occupation, and the summed equipment defense
        // is added after the defense talent call.
        int nParameter = nBaseDef + GetHeroSTR() * 2;
        nParameter = Hero.WaterRule(nParameter, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_DEFPOWER]);
        nParameter += Hero.MyHero.m_nSumEquipDef;
        if (Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_LOWHP_DEFBONUS] != 0 && Hero.MyHero.TestHPLower(30) )
        {
            // Adding WaterRule of the base defense and then subtracting the base defense leaves
            // only the difference the low-HP talent makes to base defense, added on top of the
            // total.
            nParameter = nParameter + Hero.WaterRule(GetHeroBaseDef(), Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_LOWHP_DEFBONUS]);
            nParameter = nParameter - GetHeroBaseDef();
        }
        return nParameter;
    }
    
    // 幸运计算公式
    public int GetHeroMF()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_MF];
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_REGIONLUCK]);
        nValue += GetHeroAddMF();
        // The combo award multiplies the whole luck value, and the cast truncates it; for example,
        // 55 with an award of 1.5 gives 82.
        nValue = (int)(nValue * Hero.MyHero.GetComboAward());
        return nValue;
    }
    
    public int GetHeroCriticalValue()
    {
        int nValue = m_AttrData[(int)RoleAttrIndex.Role_CriticalValue];
        // Only the table value and the talent are used here; no equipment critical value is added.
        nValue = Hero.WaterRule(nValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_DODGEANDCRIT]);
        return nValue;
    }
    
    public int GetHeroBaseDodge()
    {
        int nBase = m_AttrData[(int)RoleAttrIndex.Role_BaseDodge];
        // Each point of base AGI adds 2 dodge, and equipment AGI is not counted here.
        int nDex = GetHeroBaseAGI() * 2;
        return nBase + nDex;
    }
    
    public int GetHeroDodgeRate()
    {
        int nBase = GetHeroBaseDodge();
        int nAdd = GetHeroAddDodge();
        int nDodgeValue = nBase + nAdd;
        // The talent is applied to the raw dodge value, before the nonlinear conversion to a rate.
        nDodgeValue = Hero.WaterRule(nDodgeValue, Hero.MyHero.TalentValue[(int)TalentEffecttype.TALENT_EFFECTTYPE_DODGENORMAL]);
        return CalcDodgeRate(nDodgeValue);
    }

    // 非线性闪避率处理
    // 分别是闪避值在0到200、200到1000、1000到2000、2000到6000、6000到14000、14000以上时的闪避率(单位：1/值) 
    int CalcDodgeRate(int nDodgeValue)
    { 
        // Walks the thresholds in order. Each band that is fully passed adds its width times its
        // rate, then the partial band adds the remainder, and values above 14000 use the sixth
        // rate. For example, 1500 gives 200*0.05=10, plus 800*0.02=16, plus 500*0.01=5, for 31. A
        // value of 20000 gives 10+16+10+20+16 from the five bands, plus 6000*0.001=6, for 78. The
        // result is truncated toward zero.
        float fTotalRate = 0f;
        for (int i = 0 ; i < nNum; i++)
        {
            // The test is strict, so a value exactly on a threshold is priced in the lower band;
            // for example, 200 gives 10 through the else branch.
            if (nDodgeValue > m_dodgeValue[i])
            {
                if (i == 0)
                {
                    fTotalRate += m_dodgeValue[i] * m_dodgeRate[i];
                }
                else
                {
                    if (i == (nNum - 1))
                    {
                        fTotalRate += (m_dodgeValue[i] - m_dodgeValue[i - 1]) * m_dodgeRate[i];
                        // At the last threshold, the excess above 14000 uses m_dodgeRate[5], the
                        // only place the sixth rate is read.
                        fTotalRate += (nDodgeValue - m_dodgeValue[i]) * m_dodgeRate[i + 1];
                        return (int)fTotalRate;
                    }
                    else
                    {
                        fTotalRate += (m_dodgeValue[i] - m_dodgeValue[i - 1]) * m_dodgeRate[i];
                    }
                }
            }
            else
            {
                if(i == 0)
                {
                    // Values at or below 200, including negative ones, use the first rate
                    // directly; after truncation, a negative value gives zero or a negative rate.
                    return (int)(nDodgeValue * m_dodgeRate[i]);
                }
                else
                {
                    fTotalRate += (nDodgeValue - m_dodgeValue[i - 1]) * m_dodgeRate[i];
                    return (int)fTotalRate;
                }
            }
        }
        return 0;
    }
    
    private int GetEquipAddAttr(RoleAttrIndex ri)
    {
        int nRes = 0;
        // The END value is only a placeholder, and every case that leaves the switch overwrites
        // it.
        EQUIP_PROPERTY p = EQUIP_PROPERTY.EQUIP_PROPERTY_END;
        
        switch (ri)
        {
            case RoleAttrIndex.Role_STR:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_STR;
            break;
            case RoleAttrIndex.Role_VIT:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_VIT;
            break;
            case RoleAttrIndex.Role_INT:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_INT;
            break;
            case RoleAttrIndex.Role_AGI:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_AGI;
            break;
            case RoleAttrIndex.Role_BaseHp:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_HP;
            break;
            case RoleAttrIndex.Role_BaseSp:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_SP;
            break;
            case RoleAttrIndex.Role_BaseAttackPower:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_ATK_VALUE;
            break;
            case RoleAttrIndex.Role_BaseDefPower:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_DEF_VALUE;
            break;
            case RoleAttrIndex.Role_MoveSpeed:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_MOVESPEED;
            break;
            case RoleAttrIndex.Role_AttackSpeed:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_ATKSPEED;
            break;
            case RoleAttrIndex.Role_BaseDodge:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_DODGE;
            break;
            case RoleAttrIndex.Role_CriticalValue:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_CRITICAL;
            break;
            case RoleAttrIndex.Role_MF:
                p = EQUIP_PROPERTY.EQUIP_PROPERTY_MF;
            break;
            default:
                // Indices with no matching equipment property return 0 without consulting
                // HeroEquipValue.
                return nRes;
        }
        
        //奥，如果这个函数在这里调的话，一定是装备加成，不需要再判定了。
        return Hero.WaterRule(nRes,Hero.MyHero.HeroEquipValue[(int)p]);
    }
}
