/*
 * Keeps a table from GameObject to hate, fed by damage, healing, sight, taunts and server sync,
 * and tells MonsterAI when the target changes. Gains go through AddHate, which re-checks the
 * target. Update decays and prunes entries every HateConst.m_DecInterval seconds, and a taunt
 * holds the target until m_AttractEnd.
 */
using System.Collections.Generic;
using UnityEngine;

// 怪物的仇恨表(参数见 HateConst): 伤害加仇恨, 随时间衰减, 仇恨最高者成为目标
public class HateControl : MonoBehaviour
{
    class HateItem
    {
        public int m_Hate;
        public float m_LastDmgTime;
    }

    Dictionary<GameObject, HateItem> m_Hates = new Dictionary<GameObject, HateItem>();
    /// <summary>
    /// Reused list of keys to remove once the enumeration in Update ends.
    /// </summary>
    List<GameObject> m_TmpKeys = new List<GameObject>();
    GameObject m_CurTarget = null;
    float m_NextDecTime = 0.0f;
    float m_AttractEnd = 0.0f;
    MonsterAI m_mai = null;

    void Awake()
    {
        m_mai = GetComponent<MonsterAI>();
    }

    void OnDisable()
    {
        m_Hates.Clear();
        m_CurTarget = null;
    }

    HateItem GetItem(GameObject go, bool bNew)
    {
        HateItem item;
        // With bNew false, a missing entry gives null; a new entry starts at 0 hate, stamped with
        // the current time.
        if (!m_Hates.TryGetValue(go, out item) && bNew)
        {
            item = new HateItem();
            item.m_LastDmgTime = Time.time;
            m_Hates.Add(go, item);
        }
        return item;
    }

    void AddHate(GameObject go, int nVal)
    {
        if (go == null || nVal <= 0)
        {
            return;
        }
        bool bNew = !m_Hates.ContainsKey(go);
        HateItem item = GetItem(go, true);
        if (bNew)
        {
            // Only a source's first gain is scaled: with a rate of 0.5, a first 100 becomes 50.
            // Sources entered by AddHateBySee already have an entry, so they are not scaled.
            nVal = (int)(nVal * HateConst.m_NewHateRate);
        }
        item.m_Hate = Mathf.Min(item.m_Hate + nVal, HateConst.MAX_HATE);
        item.m_LastDmgTime = Time.time;
        CheckTarget();
    }

    public void AddHateByDmg(GameObject attacker, int nDmg)
    {
        AddHate(attacker, nDmg * HateConst.m_PerDmgVal);
    }

    public void AddHateByHeal(GameObject healer, int nHeal)
    {
        AddHate(healer, nHeal * HateConst.m_PerHealVal);
    }

    // 看见目标: 进入仇恨表
    public void AddHateBySee(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (!m_Hates.ContainsKey(go))
        {
            // Hate 1 only enters the table; taking the target here sets m_CurTarget without
            // calling MonsterAI.OnHateChange.
            GetItem(go, true).m_Hate = 1;
            if (m_CurTarget == null)
            {
                m_CurTarget = go;
            }
        }
    }

    // 嘲讽: 施放者仇恨最高, tm 秒内不换目标
    public void BeAttract(GameObject attractor, float tm)
    {
        if (attractor == null)
        {
            return;
        }
        HateItem item = GetItem(attractor, true);
        // Tops the current maximum by m_AttractInt, then sets the target directly, bypassing the
        // m_SawRate test.
        item.m_Hate = Mathf.Min(GetMaxHate() + HateConst.m_AttractInt, HateConst.MAX_HATE);
        item.m_LastDmgTime = Time.time;
        m_AttractEnd = Time.time + tm;
        SetTarget(attractor);
    }

    // 服务器同步的仇恨(消息179)
    public void NetGetAddHate(int nRoleId, int nVal)
    {
        GameObject go = RoomObjectController.Instance.GetObjectGameObject(nRoleId);
        // If the lookup yields null, AddHate ignores the gain.
        AddHate(go, nVal);
    }

    public int GetMaxHate()
    {
        int nMax = 0;
        foreach (HateItem item in m_Hates.Values)
        {
            if (item.m_Hate > nMax)
            {
                nMax = item.m_Hate;
            }
        }
        return nMax;
    }

    GameObject GetMaxHateObject()
    {
        GameObject best = null;
        // Starting at -1 lets a 0-hate entry win; destroyed or inactive keys are skipped, giving
        // null when none remain.
        int nMax = -1;
        foreach (KeyValuePair<GameObject, HateItem> kv in m_Hates)
        {
            if (kv.Key != null && kv.Key.activeSelf && kv.Value.m_Hate > nMax)
            {
                nMax = kv.Value.m_Hate;
                best = kv.Key;
            }
        }
        return best;
    }

    // 目标丢失: 移出仇恨表, 返回新的目标
    public GameObject OnTargetLost(GameObject lost)
    {
        if (lost != null)
        {
            m_Hates.Remove(lost);
        }
        // Sets the new target without calling MonsterAI.OnHateChange and returns it, null when no
        // live key remains.
        m_CurTarget = GetMaxHateObject();
        return m_CurTarget;
    }

    // 别人的仇恨超过当前目标的 m_SawRate% 时换目标
    void CheckTarget()
    {
        if (Time.time < m_AttractEnd)
        {
            return;
        }
        GameObject best = GetMaxHateObject();
        if (best == null || best == m_CurTarget)
        {
            return;
        }
        HateItem cur = m_CurTarget != null ? GetItem(m_CurTarget, false) : null;
        // Switches when the current target has no entry, or when best*100 >= current*m_SawRate:
        // with m_SawRate 110 and current hate 1000, best needs 1100.
        if (cur == null || m_Hates[best].m_Hate * 100 >= cur.m_Hate * HateConst.m_SawRate)
        {
            SetTarget(best);
        }
    }

    void SetTarget(GameObject go)
    {
        m_CurTarget = go;
        if (m_mai != null)
        {
            m_mai.OnHateChange(go);
        }
    }

    void Update()
    {
        if (Time.time < m_NextDecTime || m_Hates.Count == 0)
        {
            return;
        }
        m_NextDecTime = Time.time + HateConst.m_DecInterval;

        // The decay floor is an integer: a max of 1000 with m_DecMinRate 20 gives 200.
        int nMin = GetMaxHate() * HateConst.m_DecMinRate / 100;
        m_TmpKeys.Clear();
        foreach (KeyValuePair<GameObject, HateItem> kv in m_Hates)
        {
            // Destroyed keys and sources idle longer than m_NoDmgTime are dropped, except the
            // current target, which stays however long it is idle.
            if (kv.Key == null || (Time.time - kv.Value.m_LastDmgTime > HateConst.m_NoDmgTime && kv.Key != m_CurTarget))
            {
                m_TmpKeys.Add(kv.Key);
                continue;
            }
            int nDec = (int)(kv.Value.m_Hate * HateConst.m_DecRate);
            // Decay stops at the floor and never raises a value: with floor 200 and m_DecRate 0.5,
            // 300 falls to 200, while 100 stays 100.
            kv.Value.m_Hate = Mathf.Max(kv.Value.m_Hate - nDec, Mathf.Min(nMin, kv.Value.m_Hate));
        }
        foreach (GameObject go in m_TmpKeys)
        {
            m_Hates.Remove(go);
        }
    }
}
