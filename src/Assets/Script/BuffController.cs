/*
 * Keeps the buff list of one character. AddBuff creates or refreshes an entry, Update drops
 * expired entries, and RemoveBuff deletes one entry. A new buff with a value registers an absorb
 * shield on Health and plays its start effect. Removal drops the shield and plays the end effect.
 * Sync goes through PlayerController, or MonsterAI when there is no PlayerController.
 */
using System.Collections.Generic;
using UnityEngine;

// 角色身上的buff: 添加/刷新/到期移除, 主控方把增删同步到网络(EV_PLAYER_BUFF_ADD/REMOVE, 怪物 NetSendAddBuff)
public class BuffController : MonoBehaviour
{
    public bool m_bEnemy = false;       // 由敌方(陷阱等)添加, 只在本地生效

    List<BuffInfo> m_Buffs = new List<BuffInfo>();
    PlayerController m_pcl = null;
    MonsterAI m_mai = null;
    Health m_health = null;

    void Awake()
    {
        m_pcl = GetComponent<PlayerController>();
        m_mai = GetComponent<MonsterAI>();
        m_health = GetComponent<Health>();
    }

    void Update()
    {
        // The loop runs backward because RemoveBuff takes entries out of the list during it.
        for (int i = m_Buffs.Count - 1; i >= 0; --i)
        {
            BuffInfo bi = m_Buffs[i];
            // An end time below zero never expires. Expiry passes bSend false, so it stays local.
            if (bi.m_EndTime >= 0 && bi.m_EndTime <= Time.time)
            {
                RemoveBuff(bi.m_Id, false);
            }
        }
    }

    public BuffInfo GetBuff(int nId)
    {
        foreach (BuffInfo bi in m_Buffs)
        {
            if (bi.m_Id == nId)
            {
                return bi;
            }
        }
        return null;
    }

    // time<0 不会到期, time==0 用配置时间; bSend 为真时同步到网络
    public void AddBuff(int nId, float time, int nReleaser, bool bSend = false, int nValue = 0)
    {
        if (nId <= 0)
        {
            return;
        }
        // Config data may be missing. The buff is still tracked, just without a configured
        // duration or effects.
        BuffData data = GameConfig.Instance.BuffDB.GetDataByID(nId);
        if (time == 0 && data != null)
        {
            time = data.m_Time;
        }

        // Adding an id that is already present refreshes it in place. End time, releaser and value
        // are overwritten, but the shield and start effect are not applied again.
        BuffInfo bi = GetBuff(nId);
        bool bNew = bi == null;
        if (bNew)
        {
            bi = new BuffInfo();
            bi.m_Id = nId;
            bi.m_Data = data;
            m_Buffs.Add(bi);
        }
        // For example, time 5 at Time.time 100 ends at 105, and a negative time stores -1. A zero
        // time with no config data ends now, so the next Update removes the buff.
        bi.m_EndTime = time < 0 ? -1.0f : Time.time + time;
        bi.m_Releaser = nReleaser;
        bi.m_Value = nValue;

        if (bNew)
        {
            if (nValue > 0 && m_health != null)
            {
                m_health.AddAbsorb(bi, nValue);
            }
            if (data != null && data.m_EffectId > 0)
            {
                AssetHolder.Instance.PlayEffectOnObject(gameObject, data.m_EffectId, Vector3.zero, time);
            }
        }

        // Buffs added by enemies stay local even when bSend is true.
        if (bSend && !m_bEnemy)
        {
            if (m_pcl != null)
            {
                m_pcl.NetSendAddBuff(nId, time, nValue, nReleaser);
            }
            else if (m_mai != null)
            {
                m_mai.NetSendAddBuff(nId, time, nValue, nReleaser);
            }
        }
    }

    public void RemoveBuff(int nId, bool bSend)
    {
        BuffInfo bi = GetBuff(nId);
        if (bi == null)
        {
            return;
        }
        // RemoveAbsorb is called whether or not the buff had a value.
        m_Buffs.Remove(bi);
        if (m_health != null)
        {
            m_health.RemoveAbsorb(bi);
        }
        if (bi.m_Data != null && bi.m_Data.m_EffectEndId > 0)
        {
            AssetHolder.Instance.PlayEffectOnObject(gameObject, bi.m_Data.m_EffectEndId, Vector3.zero, 1.0f);
        }

        if (bSend && !m_bEnemy)
        {
            if (m_pcl != null)
            {
                m_pcl.NetSendRemoveBuff(nId);
            }
            else if (m_mai != null)
            {
                m_mai.NetSendRemoveBuff(nId);
            }
        }
    }

    // 吸收护盾耗尽
    public void OnAbsorbOver(BuffInfo bi)
    {
        if (bi != null)
        {
            // Removal after a shield runs out is sent to the network, unlike timer expiry in
            // Update.
            RemoveBuff(bi.m_Id, true);
        }
    }

    // 移除所有减益buff(buffSort 为1)
    public void RemoveAllBadBuff()
    {
        for (int i = m_Buffs.Count - 1; i >= 0; --i)
        {
            // A buffSort of 1 marks a debuff. Buffs without config data are kept.
            if (m_Buffs[i].m_Data != null && m_Buffs[i].m_Data.m_buffSort == 1)
            {
                RemoveBuff(m_Buffs[i].m_Id, true);
            }
        }
    }

    public void ClearAll()
    {
        for (int i = m_Buffs.Count - 1; i >= 0; --i)
        {
            // A local clear; nothing is sent.
            RemoveBuff(m_Buffs[i].m_Id, false);
        }
    }
}
