/*
 * Plain data holders filled by SpriteMsgHandler: SpriteSetData holds one level's stats and costs,
 * and SpriteSetSkill holds one skill's ID, slot, experience and level limits.
 */
using UnityEngine;

public class SpriteSetData
{
    public int m_nLevel;
    public int m_nModelID;
    public int m_nNextExp;
    public int m_nNextMaxExp;
    public int m_nUnlockSkillID;
    public int m_nNeedCount;
    public int m_nNeedMoney;
    public int m_Atk;
    public int m_Def;
    public int m_HP;
    public int m_MP;
    public int m_Crit;
    public int m_Dodge;
}

public class SpriteSetSkill
{
    public int m_ID;
    public int m_slot;
    public int m_nExp;
    public int m_nLevel;
    public int m_nMaxLevel;
    public int m_nUnLockLV;
}
