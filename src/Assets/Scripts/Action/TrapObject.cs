/*
 * Runs an area trap. While closed, it checks every m_Interval seconds for a target within
 * m_Radius. Once one appears, the trap opens for m_OpenedTime and hits and buffs targets within
 * m_EffectRadius on each tick. Update paces everything with m_NextTime and m_EndTime, calling
 * CheckOpened while closed and CheckCircle while open. OnEnable resets both timers and the loop
 * count on every activation.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapObject : FireThing
{
	public float m_Radius = 5.0f;				// 半径
	public float m_LifeTime = 30.0f;				// 生命周期
	public float m_OpenedTime = 5.0f;				// 生效时间
	public float m_Interval = 1.0f;			// 每个tick时间

	public float m_EffectRadius = 9.0f;		// 效果半径
	public bool m_OpenOnEnable = false;

	public GameObject m_EffectNormal = null;		// 正常时的特效
	public GameObject m_EffectActive = null;		// 生效时的特效

	float m_NextTime = 0.0f;
	float m_EndTime = 0.0f;
	bool m_bOpen = false;

	public int m_LoopCount = 0;				// 生效的持续tick数，为0则不停止
	int m_CurLoopCount = 0;

	public float GetLifeTime()
	{
		// Returns m_LifeTime unless the shooter is the local hero's object and TalentValue entry
		// 54 is nonzero; in that case Hero.WaterRule combines the two.
		if (m_Shooter == Hero.MyHero.heroObj && Hero.MyHero.TalentValue[54] != 0)
		{
			return Hero.WaterRule(m_LifeTime, Hero.MyHero.TalentValue[54]);
		}
		return m_LifeTime;
	}

	void Start()
	{
		// Start follows the first OnEnable, so a trap that is still closed re-bases its end time
		// here, while an open trap keeps the m_OpenedTime window.
		m_NextTime = Time.time;
		if (!m_bOpen)
		{
			m_EndTime = Time.time + m_LifeTime;
		}
	}

	void OnEnable()
	{
		m_NextTime = Time.time;
		if (m_OpenOnEnable)
		{
			m_bOpen = true;
			m_EndTime = Time.time + m_OpenedTime;
		}
		else
		{
			m_bOpen = false;
			m_EndTime = Time.time + m_LifeTime;
			if (m_EffectNormal)
			{
				m_EffectNormal.SetActive(true);
			}
			if (m_EffectActive)
			{
				m_EffectActive.SetActive(false);
			}
		}

		m_CurLoopCount = 0;
	}

	void Update()
	{
		// This is checked before any tick, so reaching m_OpenedTime ends the trap even when
		// m_LoopCount ticks remain.
		if (Time.time >= m_EndTime)
		{
			if (m_AutoDestroy)
			{
				GameObject.Destroy(this.gameObject);
			}
			else
			{
				// 不自动销毁时隐藏
				this.gameObject.SetActive(false);
			}
			return;
		}

		if (Time.time >= m_NextTime)
		{
			if (!m_bOpen)
			{
				CheckOpened();
			}

			if (m_bOpen)
			{
				// Zero or below means unlimited. With m_LoopCount 3 and m_Interval 1, CheckCircle
				// runs on three consecutive ticks, the first being the tick that opened the trap.
				if (m_LoopCount <= 0 || m_CurLoopCount < m_LoopCount)
				{
					CheckCircle();
					m_CurLoopCount++;
				}
			}

			// The next tick is scheduled from now, so a late frame delays later ticks rather than
			// catching up; this also overrides the m_NextTime that CheckOpened set.
			m_NextTime = Time.time + m_Interval;
		}
	}

	void CheckCircle()
	{
		if (m_MasterShoot)
		{
            Health[] healths = FindArroundAllTarget(m_EffectRadius);
			if (healths.Length <= 0)
			{
				return;
			}

			if (m_pow > 0)
			{
                // Targets without RoleData are skipped and keep their m_Attacker. The rest go out
                // as one attack event, through m_Pcl when m_bPlayer is set and through m_Mai
                // otherwise.
                List<int> roleids = new List<int>(); int roleid = 0;
                for (int i = 0; i < healths.Length; i++)
                {
                    if (healths[i] == null)
                        continue;

                    roleid = 0;
					RoleData roleData = healths[i].GetComponent<RoleData>();
                    if (roleData != null)
                    {
                        roleid = roleData.RoleID;
                    }
                    else
                    {
                        continue;
                    }

					if (m_Shooter)
					{
						healths[i].m_Attacker = m_Shooter;
					}
                    roleids.Add(roleid);
                }

                if (roleids.Count > 0)
                {
                    if (m_bPlayer)
                    {
                        if (m_Pcl != null)
                            m_Pcl.NetSendAttackEvent(roleids, m_skid, m_ShoujiEffectID);
                    }
                    else
                    {
                        if (m_Mai != null)
                            m_Mai.NetSendAttackEvent(roleids, m_skid, m_ShoujiEffectID);
                    }
                }
			}

            if (m_BuffId > 0)
            {   // 给命中的目标增加buff					
                // Buffs skip the RoleData check and reach any non-null target with a
                // BuffController; the master id stays 0 unless the shooter has a RoleData.
                for (int i = 0; i < healths.Length; i++)
                {
                    if (healths[i] == null)
                        continue;

                    BuffController bc = healths[i].gameObject.GetComponent<BuffController>();
                    if (bc)
                    {
                        int nMasterId = 0;
						if (m_Shooter)
						{
							RoleData roleData = m_Shooter.gameObject.GetComponent<RoleData>();
							if (roleData != null)
							{
								nMasterId = roleData.RoleID;
							}
						}
                        bc.AddBuff(m_BuffId, m_BuffTime, nMasterId, true);
                    }
                }
            }
		}
	}

	void CheckOpened()
	{
		Health[] healths = FindArroundAllTarget(m_Radius);
		if (healths.Length > 0)
		{
			m_bOpen = true;
			m_NextTime = Time.time;
			// Opening replaces the end time, which discards whatever life span was left.
			m_EndTime = Time.time + m_OpenedTime;

			// 正常时的特效
			if (m_EffectNormal)
			{
				m_EffectNormal.SetActive(false);
			}

			// 生效时的特效
			if (m_EffectActive)
			{
				m_EffectActive.SetActive(true);
			}
		}
	}

    protected override void OnSetShooter()
    {
        base.OnSetShooter();
        if (m_EffectNormal != null)
        {
            bool bShow = true;
            // The normal effect is shown only to the local hero's group, and in the all-group case
            // only when m_shooter is the local hero controller's object.
            if (m_Group != Hero.MyHero.m_MyGroup)
            {
                bShow = false;
            }
            else if (m_Group == eHealthGroup.EPG_GROUPALL && m_shooter != Hero.MyHero.heroController.gameObject)
            {
                bShow = false;
            }
            if (bShow)
            {
                m_EffectNormal.SetActive(true);
            }
            else
            {
                m_EffectNormal.SetActive(false);
            }
        }
    }
}
