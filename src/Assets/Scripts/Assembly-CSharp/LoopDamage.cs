/*
 * Repeatedly hits everything around this object's position for a fixed lifetime, then removes
 * itself and can spawn a follow-up blast. OnEnable sets absolute times, and Update fires the first
 * tick after m_FirstTime, then one every m_Interval seconds. Ticks stop after m_LoopCount ticks
 * when that count is positive, or when m_LifeTime runs out. Each circle tick reports nearby
 * targets over the network and applies a buff.
 */
using UnityEngine;

public class LoopDamage : FireThing
{
    public float m_LifeTime;
    public float m_Interval;
    private float m_NextTime;
    private float m_EndTime;
    
    public float m_FirstTime;
    public int m_LoopCount;
    private int m_CurLoopCount;
    public int m_BlastBullet;
    public bool m_bCircle = true;
    public float m_Radius = 5;
    // Use this for initialization
    void Start()
    {
        // A zero interval would fire a tick on every frame, so it is replaced by one second.
        if (m_Interval == 0)
            m_Interval = 1;
    }

    void Awake()
    {
        // The blast prefab is prepared up front so Update can fetch it when the lifetime ends.
        if (m_BlastBullet > 0)
        {
            AssetHolder.Instance.PrepareBulletAsset(m_BlastBullet);
        }
    }

    void OnEnable()
    {
        // Enabled at t=10 with FirstTime 0.5, LifeTime 3 and Interval 1, ticks fall near 10.5,
        // 11.5 and 12.5, and the object ends at 13.
        m_NextTime = Time.time + m_FirstTime;
        m_EndTime = Time.time + m_LifeTime;
        m_CurLoopCount = 0;
        // Cleared on every activation, so circle ticks do nothing until this flag is set true
        // again.
        m_MasterShoot = false;
    }
    // Update is called once per frame
    void Update()
    {
        // This check runs before the tick check, so no tick fires on the frame the lifetime
        // expires.
        if (Time.time >= m_EndTime)
        {
            if (m_AutoDestroy)
                Destroy(gameObject);
            else
                gameObject.SetActive(false);

            if (m_BlastBullet > 0)
            {
                GameObject blastPre = AssetHolder.Instance.GetBulletPre(m_BlastBullet);
                if (blastPre != null)
                {
                    // The blast inherits shooter, side, critical value, attack type and power so
                    // its hits are credited like this object's.
                    GameObject go = ObjectPool.poolHandle.CreateObject(blastPre, this.transform.position, Quaternion.identity, -1);
                    go.SetActive(true);
                    FireThing ft = go.GetComponent<FireThing>();
                    if (ft)
                    {
                        ft.m_Shooter = this.m_Shooter;
                        ft.m_bPlayer = this.m_bPlayer;
                        ft.CriticalValue = this.CriticalValue;
                        ft.AttackType = this.AttackType;
                        ft.m_pow = this.m_pow;
                    }
                }
            }
            return;
        }
        // A count of zero or less means unlimited ticks. Once the count is reached, the object
        // stays alive but idle until m_EndTime.
        if (m_LoopCount > 0 && m_CurLoopCount >= m_LoopCount)
            return;
        if (Time.time >= m_NextTime)
        {
            if (m_bCircle)
                CheckCircleDamage();
            else
                CheckLineDamage();

            m_CurLoopCount += 1;
            // The next tick is timed from this frame, so a late frame pushes later ticks back
            // instead of catching up.
            m_NextTime = Time.time + m_Interval;
        }
    }

    void CheckCircleDamage()
    {
        if(m_MasterShoot)
        {
            Health[] arrHealths = FindArroundAllTarget(m_Radius);

            if (arrHealths.Length <= 0)
                return;

            if (m_pow > 0)
            {
                System.Collections.Generic.List<int> listRoleid = new System.Collections.Generic.List<int>();
                int roleId = 0;
                for (int i = 0; i < arrHealths.Length; i++)
                {
                    if (arrHealths[i] == null)
                        continue;

                    // Targets without RoleData are skipped here, so they are neither reported nor
                    // given an attacker.
                    roleId = 0;
                    RoleData rd = arrHealths[i].GetComponent<RoleData>();
                    if (rd != null)
                    {
                        roleId = rd.RoleID;
                    }
                    else
                        continue;

                    if (m_Shooter)
                        arrHealths[i].m_Attacker = m_Shooter;

                    listRoleid.Add(roleId);
                }


                if (listRoleid.Count > 0)
                {
                    if (m_bPlayer)
                    {
                        if (m_Pcl != null)
                            m_Pcl.NetSendAttackEvent(listRoleid, m_skid, m_ShoujiEffectID);
                    }
                    else
                    {
                        if (m_Mai != null)
                            m_Mai.NetSendAttackEvent(listRoleid, m_skid, m_ShoujiEffectID);
                    }
                }
            }

            // Buffs go to every non-null target that has a BuffController, whether or not it has
            // RoleData or m_pow is positive. The shooter ID stays 0 without a shooter RoleData.
            if (m_BuffId > 0)
            { 
                for (int i = 0; i < arrHealths.Length; i++)
                {
                    if (arrHealths[i] == null)
                        continue;

                    BuffController target = arrHealths[i].gameObject.GetComponent<BuffController>();
                    if (target)
                    {
                        int shooterid = 0;
                        if (m_Shooter)
                        {
                            RoleData rd = m_Shooter.gameObject.GetComponent<RoleData>();
                            if (rd != null)
                            {
                                shooterid = rd.RoleID;
                            }
                        }

                        target.AddBuff(m_BuffId, m_BuffTime, shooterid, true, 0);
                    }
                }
            }
        }
    }

    void CheckLineDamage()
    {


    }

}


internal class LaserTarget
{
    public float OnWatchTime;
    public float DoHurtTime;
    public GameObject TargetObj;
}
