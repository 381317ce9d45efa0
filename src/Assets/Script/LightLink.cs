/*
 * Keeps the link aimed at its current target point. Every m_JumpTime, it moves its origin to that
 * point and retargets to the nearest live Health of the same group within m_JumpRadius, skipping
 * the current and previous targets. Each jump attempt counts toward m_MaxCount, and ResetCount
 * starts a new chain.
 */
using UnityEngine;

// 闪电链: 从发射点连到目标, 一段时间后跳到目标附近的下一个敌人, 最多跳 m_MaxCount 次
public class LightLink : MonoBehaviour
{
    public GameObject m_PreSender = null;   // 上一个被连到的目标(不再跳回)
    public int m_MaxCount = 3;
    public float m_JumpTime = 0.3f;
    public float m_JumpRadius = 6.0f;

    GameObject m_Target = null;
    Transform m_TargetPos = null;
    int m_Count = 0;
    float m_NextJump = 0.0f;

    public void SetTarget(GameObject target, Transform pos)
    {
        m_Target = target;
        // With no explicit point, the link aims at the target's own transform.
        m_TargetPos = pos != null ? pos : (target != null ? target.transform : null);
        m_NextJump = Time.time + m_JumpTime;
    }

    public void ResetCount()
    {
        m_Count = 0;
    }

    void Update()
    {
        if (m_TargetPos == null)
        {
            return;
        }
        Vector3 vec = m_TargetPos.position - transform.position;
        if (vec != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(vec);
        }

        if (Time.time < m_NextJump || m_Count >= m_MaxCount)
        {
            return;
        }
        // The count goes up before the search, so a failed search also uses up a jump.
        m_Count++;
        Health next = FindNext();
        if (next == null)
        {
            // With no next target, jumping stops until SetTarget is called again.
            m_NextJump = float.MaxValue;
            return;
        }
        m_PreSender = m_Target;
        transform.position = m_TargetPos.position;
        SetTarget(next.gameObject, next.damageEffectTransform);
    }

    Health FindNext()
    {
        Health cur = m_Target != null ? m_Target.GetComponent<Health>() : null;
        if (cur == null)
        {
            return null;
        }
        Health best = null;
        float fBest = m_JumpRadius;
        foreach (Health h in Health.m_AllHealths)
        {
            // Only the current target's own group qualifies, and m_PreSender stops the link from
            // bouncing straight back.
            if (h == null || h == cur || h.isDead || !h.gameObject.activeSelf || h.m_Group != cur.m_Group || h.gameObject == m_PreSender)
            {
                continue;
            }
            float f = Vector3.Distance(h.transform.position, cur.transform.position);
            // fBest starts at m_JumpRadius, so only targets within that radius can win. The
            // nearest one wins, and because of <= a tie goes to the later entry.
            if (f <= fBest)
            {
                fBest = f;
                best = h;
            }
        }
        return best;
    }
}
