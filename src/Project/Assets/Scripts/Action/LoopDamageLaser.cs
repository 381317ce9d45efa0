/*
 * Deals damage over time to what a ray along the object's forward direction hits. While
 * m_MasterShoot is set, Update calls CheckLaserDamage, which passes qualifying hits to AddTarget
 * for m_TargetList. Update then walks that list, calls DamageTarget on entries whose hurt time has
 * come, and drops entries whose watch time has lapsed. A positive m_LifeTime destroys the object
 * that many seconds after OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;

// 持续伤害的激光
public class LoopDamageLaser : FireThing
{
    public bool m_IgnoreY = true;          // 是否忽略发射点与所命中目标的高度差,影响激光的发射方向
    public float m_Interval = 0.0f;  // 激光照射间隔
    public float m_LifeTime = -1.0f;     // 激光持续时间
    public float m_LaserLength = 10.0f;  // 激光长度

    private float m_EndTime = 0.0f;         // 激光结束时间
    private List<LaserTarget> m_TargetList = new List<LaserTarget>();
    private int m_layerMask;
    int mi;

    int m_tick = 0;

    void OnEnable()
    {
        m_tick = 0;
        // If m_LifeTime is zero or negative, m_EndTime is never set, and Update's expiry check
        // never fires.
        if (m_LifeTime > 0.0f)
        {
            m_EndTime = Time.time + m_LifeTime;
        }
        m_MasterShoot = false;

        m_layerMask = 768;
    }

    Vector3 m_v3;
    void Update()
    {
        if (m_LifeTime > 0.0f && Time.time >= m_EndTime)
        {
            m_TargetList.Clear();
            // 时间到，激光强制消失
            GameObject.Destroy(gameObject);
            return;
        }

        if (m_MasterShoot)
        {
            // 检测激光伤害
            if (m_tick == 0)
            {
                CheckLaserDamage();
            }
            else
            {
                m_tick++;
                if (m_tick >= 2)
                    m_tick = 0;
            }


            // 自增的列表循环要从后面往前面遍历
            for (mi = m_TargetList.Count - 1; mi >= 0; mi--)
            {
                // 还在观察时间内，还会触发伤害，但一段时间后就没伤害了，好比激光在移动
                if (m_TargetList[mi].OnWatchTime > Time.time)
                {
                    // 伤害到了这个目标
                    if (m_TargetList[mi].DoHurtTime <= Time.time)
                    {
                        // Example with m_Interval 0.5, first hit at t=10: DoHurtTime is 0, so
                        // damage lands at once and the next hit is due at 10.5. The entry survives
                        // only while ray hits keep pushing OnWatchTime past the current time.
                        DamageTarget(m_TargetList[mi].TargetObj);
                        m_TargetList[mi].DoHurtTime = Time.time + m_Interval;
                    }
                }
                else
                {
                    // 从伤害列表中移除
                    m_TargetList.Remove(m_TargetList[mi]);
                }
            }
        }
    }

    // 检测目标伤害
    void CheckLaserDamage()
    {
        m_v3 = transform.forward;		// 激光射出方向
        if (m_IgnoreY)
        {
            m_v3.y = 0.0f;
        }
        // Every collider along the ray up to m_LaserLength is returned, so one cast can add
        // several targets. The shooter and inactive or dead objects are skipped below.
        RaycastHit[] hits = Physics.RaycastAll(transform.position, m_v3, m_LaserLength, m_layerMask);

        for (int i = 0; i < hits.Length; ++i)
        {
            if (hits[i].collider.gameObject == m_Shooter)
            {
                continue;
            }

            Health h = hits[i].collider.gameObject.GetComponent<Health>();
            if (h == null || !h.gameObject.activeSelf || h.realHealth<=0)
            {
                continue;
            }

            // In the all-group mode, any target is added unless the guild protection check rejects
            // it. Otherwise only targets of a different health group are added.
            if (m_Group == eHealthGroup.EPG_GROUPALL)
            {
                if (!AttackTargetCheck.FireThingCheckTargetGuildProtect(m_shooter, h))
                {
                    AddTarget(hits[i].collider.gameObject);
                }
            }
            else if (h.m_Group != m_Group)
            {
                AddTarget(hits[i].collider.gameObject);
            }
        }
    }

    // 添加伤害对象
    void AddTarget(GameObject Obj)
    {
        // 多次射线会多次击中激光范围内的同一对象，不能添加重复的激光对象
        foreach (LaserTarget targ in m_TargetList)
        {
            if (targ.TargetObj == Obj)
            {
                targ.OnWatchTime = Time.time + m_Interval;
                return;
            }
        }

        // 新对象，添加
        LaserTarget newtarg = new LaserTarget();
        newtarg.OnWatchTime = Time.time + m_Interval;
        // A zero hurt time makes a new target take damage on the next pass of Update's list loop.
        newtarg.DoHurtTime = 0.0f;
        newtarg.TargetObj = Obj;
        m_TargetList.Add(newtarg);
    }

    // 伤害目标
    void DamageTarget(GameObject target)
    {
        if (!target)
        {
            return;
        }

        Health h = target.GetComponent<Health>();
        if (h == null || !h.gameObject.activeSelf || h.realHealth<=0)
        {
            return;
        }

        AttackTarget(h, 3);
    }
}
