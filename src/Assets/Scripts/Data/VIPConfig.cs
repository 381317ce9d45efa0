/*
 * Holds one VIP level's data: its recharge amount and three effects, each with an ID, display text
 * and value.
 */
using UnityEngine;
using CSVHelper;

public class VipConfigData
{
    public int m_Lvl;
    public int m_RechargeAmount;

    public int m_Effect1ID;
    public string m_Effect1Text;
    public int m_Effect1Val;
    
    public int m_Effect2ID;
    public string m_Effect2Text;
    public int m_Effect2Val;
    
    public int m_Effect3ID;
    public string m_Effect3Text;
    public int m_Effect3Val;
}
