/*
 * Tracks a bead counter. NormalHit adds one bead per m_HitsPerBead hits, up to m_MaxBead. UseBead
 * spends beads, and GetPowRate turns the current count into a damage bonus. BeadSpell replays the
 * cast effect. CastBead spawns pooled bullets spread evenly around the character, each carrying
 * the shooter, damage, skill id and crit.
 */
using UnityEngine;

// 魔核: 普通攻击命中积累, 技能消耗; 每颗魔核增加伤害
public class BeadController : MonoBehaviour
{
    public int m_MaxBead = 5;
    public int m_HitsPerBead = 3;           // 命中几次得一颗
    public float m_PowPerBead = 0.1f;       // 每颗魔核的伤害加成
    public GameObject m_BeadEffect;         // 魔核技能的施放特效
    public GameObject m_BeadBullet;         // 魔核释放出的子弹

    int m_BeadCount = 0;
    int m_HitCount = 0;

    public int GetBeadCount()
    {
        return m_BeadCount;
    }

    public void NormalHit()
    {
        // At the cap, hits are not counted at all, so no progress toward the next bead builds up.
        if (m_BeadCount >= m_MaxBead)
        {
            return;
        }
        m_HitCount++;
        if (m_HitCount >= m_HitsPerBead)
        {
            m_HitCount = 0;
            // With the defaults, the 3rd, 6th and 9th hits each add a bead, until 5 beads are
            // held.
            m_BeadCount++;
        }
    }

    // 消耗魔核, -1 为全部; 返回实际消耗的数量
    public int UseBead(int nNum)
    {
        // A negative count spends every bead; otherwise the request is clamped. For example,
        // UseBead(4) with 2 held spends 2 and returns 2.
        int nUse = nNum < 0 ? m_BeadCount : Mathf.Min(nNum, m_BeadCount);
        m_BeadCount -= nUse;
        return nUse;
    }

    public bool CanBeadSpell()
    {
        return m_BeadCount > 0;
    }

    public float GetPowRate()
    {
        // The bonus is linear: 3 beads at 0.1 each give 0.3.
        return m_BeadCount * m_PowPerBead;
    }

    public void BeadSpell()
    {
        if (m_BeadEffect)
        {
            // Turning the object off and on again makes it go through disable and enable, so the
            // effect replays even if it was already active.
            m_BeadEffect.SetActive(false);
            m_BeadEffect.SetActive(true);
        }
    }

    // 每颗消耗的魔核放出一颗子弹
    public void CastBead(float fPow, int nSkillId, int nNum)
    {
        if (m_BeadBullet == null)
        {
            return;
        }
        RoleData rd = GetComponent<RoleData>();
        PlayerController pc = GetComponent<PlayerController>();
        for (int i = 0; i < nNum; ++i)
        {
            // Headings are spread evenly around the character's facing. With nNum 4 they are
            // offset by 0, 90, 180 and 270 degrees.
            Quaternion rot = transform.rotation * Quaternion.Euler(0, 360.0f * i / Mathf.Max(nNum, 1), 0);
            GameObject go = ObjectPool.poolHandle.CreateObject(m_BeadBullet, transform.position, rot, -1);
            if (go == null)
            {
                continue;
            }
            go.SetActive(true);
            FireThing ft = go.GetComponent<FireThing>();
            if (ft)
            {
                ft.m_bPlayer = true;
                ft.m_Shooter = gameObject;
                ft.m_pow = fPow;
                ft.m_skid = nSkillId;
                ft.m_shootObjId = rd != null ? rd.RoleID : 0;
                if (pc != null)
                {
                    ft.CriticalValue = pc.CriticalValue;
                }
            }
        }
    }
}
