/*
 * Init caches the owner's Health and role id from m_Trans. Until it runs, DoCheck does nothing,
 * because m_Owner stays null. Each check runs at most once a second and re-applies m_BuffId to
 * every living, active Health on the chosen side within m_Radius.
 */
using UnityEngine;

// 光环技能: 每秒给范围内的队友(或敌人)加buff
public class halo
{
    public int m_SkId;
    public bool m_bPlayer;
    public bool m_TargetTeam;   // true 作用于队友, false 作用于敌人
    public int m_BuffId;
    public float m_Radius;
    public Transform m_Trans;

    const float CHECK_INTERVAL = 1.0f;
    float m_NextTime;
    Health m_Owner;
    int m_OwnerId;

    public void Init()
    {
        // Starting at the current time lets the first DoCheck fire at once.
        m_NextTime = Time.time;
        m_Owner = m_Trans != null ? m_Trans.GetComponent<Health>() : null;
        RoleData rd = m_Trans != null ? m_Trans.GetComponent<RoleData>() : null;
        m_OwnerId = rd != null ? rd.RoleID : 0;
    }

    public void DoCheck()
    {
        if (m_Trans == null || m_Owner == null || m_BuffId <= 0 || Time.time < m_NextTime)
        {
            return;
        }
        m_NextTime = Time.time + CHECK_INTERVAL;

        Vector3 pos = m_Trans.position;
        foreach (Health h in Health.m_AllHealths)
        {
            if (h == null || h.isDead || !h.gameObject.activeSelf)
            {
                continue;
            }
            bool bFit = m_TargetTeam ? h.m_Group == m_Owner.m_Group : AttackTargetCheck.PlayerCheckTarget(m_Owner, h);
            if (!bFit)
            {
                continue;
            }
            Vector3 d = h.transform.position - pos;
            // Height is ignored, so the radius is a flat circle around the owner.
            d.y = 0;
            if (d.magnitude > m_Radius)
            {
                continue;
            }
            BuffController bc = h.GetComponent<BuffController>();
            if (bc)
            {
                // The buff lasts 1.5 s against a 1 s check, so it never lapses while a target
                // stays in range and ends within 1.5 s after it leaves.
                bc.AddBuff(m_BuffId, CHECK_INTERVAL + 0.5f, m_OwnerId, false);
            }
        }
    }
}
