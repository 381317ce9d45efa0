/*
 * Setting m_Shooter caches the shooter's Health, PlayerController and MonsterAI, takes the
 * shooter's group, and decides whether this machine judges the hits. Target searches scan
 * Health.m_AllHealths on the XZ plane and filter them through IsEnemy. Subclasses can then take
 * all targets in range, the nearest one, or only those in front. AttackTarget marks the shooter as
 * the target's attacker. When power is positive, it sends the hit through the shooter's network
 * interface.
 */
using System.Collections.Generic;
using UnityEngine;

// 子弹/陷阱/激光的基类: 记录发射者和伤害参数, 查找范围内的目标, 把命中发给发射者的网络接口
public class FireThing : MonoBehaviour
{
    /// <summary>
    /// OnSetShooter reads this flag, so set it before m_Shooter. It also chooses which controller
    /// AttackTarget sends through.
    /// </summary>
    public bool m_bPlayer = false;          // 发射者是玩家
    public float m_pow = 0.0f;              // 伤害值
    public int CriticalValue = 0;           // 暴击值
    public int AttackType = 0;              // 攻击类型
    public bool m_AutoAim = false;          // 自动瞄准
    public bool m_AutoDestroy = true;       // 结束时销毁(否则隐藏)
    public bool IsSkillAttack = true;       // 技能攻击(普通攻击为false)
    public int m_shootObjId = 0;            // 发射者的角色id
    public int m_skid = 0;                  // 技能id
    public int m_ShoujiEffectID = 0;        // 受击特效
    public int m_BuffId = 0;                // 命中后加的buff
    public float m_BuffTime = 0.0f;

    protected GameObject m_shooter = null;
    protected eHealthGroup m_Group = eHealthGroup.EPG_NORMAL;
    protected Health m_HealthOfShooter = null;
    protected PlayerController m_Pcl = null;
    protected MonsterAI m_Mai = null;
    protected bool m_MasterShoot = false;   // 由本机控制的发射者发出, 本机判断命中

    public GameObject m_Shooter
    {
        get { return m_shooter; }
        set
        {
            m_shooter = value;
            // Every assignment recomputes the cached components, group and master flag. A later
            // change to m_bPlayer does not update the group until the shooter is assigned again.
            OnSetShooter();
        }
    }

    protected virtual void OnSetShooter()
    {
        m_HealthOfShooter = null;
        m_Pcl = null;
        m_Mai = null;
        if (m_shooter != null)
        {
            m_HealthOfShooter = m_shooter.GetComponent<Health>();
            m_Pcl = m_shooter.GetComponent<PlayerController>();
            m_Mai = m_shooter.GetComponent<MonsterAI>();
        }
        if (m_HealthOfShooter != null)
        {
            m_Group = m_HealthOfShooter.m_Group;
        }
        else
        {
            // When the shooter has no Health, the group falls back on m_bPlayer.
            m_Group = m_bPlayer ? eHealthGroup.EPG_PLAYER : eHealthGroup.EPG_MONSTER;
        }
        ReCalIsMaster();
    }

    protected void ReCalIsMaster()
    {
        m_MasterShoot = false;
        if (m_Pcl != null)
        {
            m_MasterShoot = m_Pcl.m_bIsMaster;
        }
        else if (m_Mai != null)
        {
            // A monster's shot is judged locally when it is the master monster or the game is
            // single-player. A player's shot follows the controller's master flag. With neither
            // component, the flag stays false.
            m_MasterShoot = m_Mai.m_bIsMasterMonster || !Game.Instance.IsMultiPlayer;
        }
    }

    // 朝向目标
    public virtual void SetFaceTarget(GameObject otarget)
    {
        if (otarget == null)
        {
            return;
        }
        Vector3 vec = otarget.transform.position - transform.position;
        // The vector is flattened so the object turns only around the vertical axis. A target
        // directly above or below leaves the rotation unchanged.
        vec.y = 0;
        if (vec != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(vec);
        }
    }

    protected bool IsEnemy(Health h)
    {
        if (h == null || !h.gameObject.activeSelf || h.isDead || h.gameObject == m_shooter)
        {
            return false;
        }
        // When the shooter has Health, the shared player rules apply. Otherwise the cached group
        // is used with the same free-for-all and guild checks.
        if (m_HealthOfShooter != null)
        {
            return AttackTargetCheck.PlayerCheckTarget(m_HealthOfShooter, h);
        }
        if (m_Group == eHealthGroup.EPG_GROUPALL)
        {
            return !AttackTargetCheck.FireThingCheckTargetGuildProtect(m_shooter, h);
        }
        return h.m_Group != m_Group;
    }

    static float DistOf2D(Vector3 a, Vector3 b)
    {
        float fx = a.x - b.x;
        float fz = a.z - b.z;
        return Mathf.Sqrt(fx * fx + fz * fz);
    }

    static float BodyRadius(Health h)
    {
        // Only monsters have a body radius; every other target counts as a point.
        return h.m_mai != null ? h.m_mai.m_BodyR : 0;
    }

    // 周围所有敌人
    protected Health[] FindArroundAllTarget(float fRadius)
    {
        List<Health> list = new List<Health>();
        Vector3 pos = transform.position;
        for (int i = 0; i < Health.m_AllHealths.Count; ++i)
        {
            Health h = Health.m_AllHealths[i];
            // The range grows by the target's body radius. With fRadius 3, a monster with m_BodyR
            // 1 is found up to 4 units away, measured on XZ.
            if (IsEnemy(h) && DistOf2D(pos, h.transform.position) <= fRadius + BodyRadius(h))
            {
                list.Add(h);
            }
        }
        return list.ToArray();
    }

    // 周围最近的敌人
    protected Health FindArroundTarget(float fRadius)
    {
        return Nearest(FindArroundAllTarget(fRadius), false);
    }

    // 周围最近的非普通阵营(非场景物件)敌人
    protected Health FindNoNormalArroundTarget(float fRadius)
    {
        return Nearest(FindArroundAllTarget(fRadius), true);
    }

    // 前方(朝向一侧)的所有敌人
    protected Health[] FindForwardAllTargets(float fRadius)
    {
        List<Health> list = new List<Health>();
        Vector3 pos = transform.position;
        Vector3 fwd = transform.forward;
        foreach (Health h in FindArroundAllTarget(fRadius))
        {
            // A dot product of zero or more keeps targets in the front half-plane, including those
            // exactly to the side.
            if (Vector3.Dot(fwd, h.transform.position - pos) >= 0.0f)
            {
                list.Add(h);
            }
        }
        return list.ToArray();
    }

    // 前方最近的敌人
    protected Health FindForwardTarget(float fRadius)
    {
        return Nearest(FindForwardAllTargets(fRadius), false);
    }

    // 周围的墙(layer 11)
    protected GameObject FindArroundObstruct(float fRadius)
    {
        // The mask 1 << 11 limits the check to layer 11. The first collider returned is used,
        // which is not necessarily the nearest.
        Collider[] cols = Physics.OverlapSphere(transform.position, fRadius, 1 << 11);
        if (cols != null && cols.Length > 0)
        {
            return cols[0].gameObject;
        }
        return null;
    }

    Health Nearest(Health[] healths, bool bNoNormal)
    {
        Health best = null;
        float fBest = float.MaxValue;
        Vector3 pos = transform.position;
        foreach (Health h in healths)
        {
            // With bNoNormal set, EPG_NORMAL entries are skipped, so the result can be null even
            // when enemies are in range.
            if (bNoNormal && h.m_Group == eHealthGroup.EPG_NORMAL)
            {
                continue;
            }
            float f = DistOf2D(pos, h.transform.position);
            // Strict less-than keeps the earlier entry when two distances tie.
            if (f < fBest)
            {
                fBest = f;
                best = h;
            }
        }
        return best;
    }

    // 命中目标: 由发射者发送命中事件, 服务器结算伤害
    protected void AttackTarget(Health h, int nHitType)
    {
        if (h == null || h.m_myRoleData == null)
        {
            return;
        }
        if (m_shooter)
        {
            // The attacker is recorded before the power check, so a zero-power hit still sets it.
            h.m_Attacker = m_shooter;
        }
        if (m_pow <= 0)
        {
            return;
        }
        int nRoleId = h.m_myRoleData.RoleID;
        // The hit is routed by m_bPlayer. If the matching controller is absent, nothing is sent.
        if (m_bPlayer)
        {
            if (m_Pcl != null)
                m_Pcl.NetSendAttackEvent(nRoleId, m_skid, m_ShoujiEffectID);
        }
        else
        {
            if (m_Mai != null)
                m_Mai.NetSendAttackEvent(nRoleId, m_skid, m_ShoujiEffectID);
        }
    }
}
