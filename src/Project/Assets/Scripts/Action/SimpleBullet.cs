/*
 * Moves a pooled projectile along its forward axis each frame and resolves what it hits. Update
 * runs a fixed sequence: a two-frame warm-up tracked by m_nAwake, end checks by position, time and
 * distance, an optional one-time turn, homing or random wandering, movement with optional gravity,
 * then hit detection. Detection uses queries in CheckRaycast, or trigger contact when m_Collider
 * is set. A found hit is not applied at once: it sets m_bFastDestroying, FastDamageTime and
 * FastDamageObj, UpdateDestroying applies a blast or an attack when that time comes, and a few
 * frames later DestroySelf returns the object to ObjectPool. Piercing bullets instead attack each
 * object once, remembering them in m_PierceTargets until DestroySelf clears it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SimpleBullet : FireThing
{	
	public float dist = 10000f;
	public float lifeTime = 0.5f;
	public float speed = 10f;
	public int m_nMaxDestroyTick = 6;

	float m_CurDist;
	float spawnTime;
	Transform tr;
	bool hitted;
	Vector3 forw;
	bool isEnable = false;
    public float  damageradiu = 0;
	bool m_RecalRadiu = false;

	float FastDamageTime = 0.0f;
	GameObject FastDamageObj = null;
	bool m_bFastDestroying = false;
	RaycastHit tmphits = new RaycastHit();
	int m_nAwake = 0;
	int m_nHitTick = 0;

	public float m_Gravity = 0.0f; // 重力导致的下落
	float m_preTimeDataTo0 = 0.0f;
	float m_TmpTimedt0 = 0.0f;

	Transform m_AutoTarget = null;

    public float m_AutoRadius = 20.0f;
    int m_AutoAimTick = 11;

    public bool m_bPierce = false;  // 穿透
    public bool m_bBlast = false; // 爆炸
    public bool m_bEndBlast = false; // 只会在结束的时候爆炸一次
    public bool m_bHitWallOnly = false; // 只会和墙碰撞
    public int m_BlastBullet = 0;
	GameObject m_preBlast = null;
    public bool m_Collider = false;	// 使用碰撞器检测命中
	public int m_HitFlyForce = 0;
    public bool m_RandDir = false;	// 随机方向圆周移动
    public bool m_RandInLine = false;
    List<GameObject> m_PierceTargets = new List<GameObject>();
	Vector3 m_BornDir = Vector3.zero;
	public Vector3 m_RandDirValue = new Vector3(0.1f, 0.1f, 0.1f);
	public float m_AimStartTime = 0.4f;
	float m_AimStart = 0.0f;
	float m_AimCurSpeed = 0.0f;
	Quaternion m_TargetRot = Quaternion.identity;

	public bool m_RandY = false;	// 忽略y方向的随机

	public float m_ChangeDirTime = 0.0f;		// 改变方向的时间

	bool m_bChangeDir = false;	// 是否已经变换了方向

	int m_RotTick = 5;
	public int m_MaxRotTick = 10;
	float m_RotLerp = 0.05f;

	[HideInInspector]
	public int m_EndStyle = 0;	// 0为不启用, 1-6分别为x,y,z坐标大于等于/小于等于m_EndValue时结束
	[HideInInspector]
	public float m_EndValue = 0;	

    public bool m_bPierceHitWall = false;	// 允许穿透时撞墙

	Health m_FaceTarget = null;
	bool m_bGoToFaceTarget = false;

    void Awake()
    {
        if (m_BlastBullet > 0)
        {
            // Requests the blast bullet asset when the bullet is created; Blast later fetches it
            // with GetBulletPre and spawns nothing if that returns null.
            AssetHolder.Instance.PrepareBulletAsset(m_BlastBullet);
        }      
    }

    public void OnEnable()
	{
		isEnable = true;
		m_CurDist = dist;
		tr = transform;
        spawnTime = Time.time;
		hitted = false;
		forw = tr.forward;
		m_AutoTarget = null;
		m_nAwake = 1;
		m_MasterShoot = false;
		m_BornDir = transform.forward;
		m_AimStart = Time.time + m_AimStartTime;
		if (m_Shooter != null)
		{
			ReCalIsMaster();
		}
		// A damageradiu of 0 in the prefab switches recalculation on for good, so every spawn
		// re-derives it as one frame of travel plus 0.2. At speed 10 and a 0.02 s frame that gives
		// 0.4.
		if (damageradiu == 0)
		{
			m_RecalRadiu = true;
		}
		// 初始化计算伤害半径,子弹真正打到目标前就判断伤害
		if (m_RecalRadiu)
		{
			damageradiu = Time.deltaTime * speed + 0.2f;
		}
		m_AutoAimTick = m_MaxRotTick;
		m_RotTick = m_MaxRotTick;

		m_bChangeDir = false;
		m_RotLerp = 0.05f;

		m_FaceTarget = null;
		m_bGoToFaceTarget = false;
	}

	void OnDisable()
	{
		isEnable = false;
	}

	void CheckRaycast()
	{
		if (!m_bPierce)
		{
			Health h = FindForwardTarget(damageradiu);
			if (h)
			{
				m_bFastDestroying = true;

				FastDamageTime = Time.time + tmphits.distance / speed;
				FastDamageObj = h.gameObject;
			}

			GameObject go = FindArroundObstruct(damageradiu);
			if (go != null)
			{
				m_bFastDestroying = true;
				FastDamageTime = Time.time + 0.01f;
				FastDamageObj = go;
				return;
			}
		}
		else
		{
			Health[] healths = FindForwardAllTargets( damageradiu);
			foreach (Health h in healths)
			{
				if (!TargetInPierceTargets(h.gameObject))
				{
					if( m_MasterShoot )
					{
						AttackTarget(h, 0);
					}
					m_PierceTargets.Add(h.gameObject);
				}
			}

            if (m_bPierceHitWall)
            {
                GameObject go = FindArroundObstruct(damageradiu);
                if (go != null)
                {
                    m_bFastDestroying = true;
                    // A wall stops a piercing bullet after damageradiu / speed seconds, for
                    // example 0.4 / 10 = 0.04 s.
                    FastDamageTime = Time.time + (damageradiu / speed);
                    FastDamageObj = go;
                    return;
                }
            }
		}
	}

	/// <summary>
	/// Returns true when the bullet has already hit or a hit was just scheduled; a piercing bullet
	/// gets false here without any check.
	/// </summary>
	bool CheckAround()
	{
		if (hitted)
		{
			return true;
		}

		if (m_bPierce)
		{
			return false;
		}

		Health h = FindArroundTarget(damageradiu);
		if (h != null)
		{
			m_bFastDestroying = true;
			FastDamageTime = Time.time + 0.01f;
			FastDamageObj = h.gameObject;
			return true;
		}

		GameObject go = FindArroundObstruct(damageradiu);
		if (go != null)
		{
			m_bFastDestroying = true;
			FastDamageTime = Time.time + 0.01f;
			FastDamageObj = go;
			return true;
		}

		return false;
	}

	void FindAimTarget()
	{
		if (m_AutoTarget == null)
		{
			Health health = FindNoNormalArroundTarget(m_AutoRadius);
			if (health && health.damageEffectTransform != null)
			{
				m_AutoTarget = health.damageEffectTransform;
			}
		}
	}

	void UpdateAimRot()
	{
		if (m_AutoTarget == null)
		{
			return;
		}

		if (m_RotTick < m_MaxRotTick)
		{
			m_RotTick++;

		}
		else
		{
			m_RotTick = 0;

			// The aim direction is refreshed only every m_MaxRotTick + 1 frames; between refreshes
			// the bullet keeps turning toward the last stored rotation.
			Vector3 vec = m_AutoTarget.position - tr.position;
			vec.y++; // 子弹吃目标middle的高度
			if (vec == Vector3.zero)
			{
				return;
			}
			m_TargetRot = Quaternion.LookRotation(vec);

		}

		tr.rotation = Quaternion.Slerp(tr.rotation, m_TargetRot, m_RotLerp);
		// The blend factor grows by 0.02 per frame from 0.05 and is reset only in OnEnable, so
		// after 48 frames it reaches 1 and the bullet turns fully to the stored rotation each
		// frame.
		m_RotLerp += 0.02f;
	}

	void UpdatePosition()
	{
		forw = tr.forward;
		tr.position += forw * speed * Time.deltaTime;

		if (m_Gravity != 0.0f)
		{   
			// 当前位置加上重力导致下落的距离(重力乘以时间)就是该帧应该处于的位置
			Vector3 pos = tr.position;
			m_preTimeDataTo0 = m_TmpTimedt0;
			m_TmpTimedt0 = Time.time - spawnTime;
			// Each frame drops the bullet by m_Gravity * dt * (t + previous t), and these steps
			// add up to about m_Gravity * t² since spawn. With m_Gravity 5, t 0.52, previous t
			// 0.50 and dt 0.02, this frame drops it 0.102.
			pos.y -= (m_Gravity * Time.deltaTime) * (m_TmpTimedt0 + m_preTimeDataTo0);
			tr.position = pos;
		}
	}

	public void Update()
	{
		if (!isEnable)
		{
			return;
		}

		if (hitted)
		{
			// After a hit the bullet lingers: m_nHitTick counts up from 0, and with
			// m_nMaxDestroyTick 6 the eighth Update after the hit returns it to the pool.
			if (m_nHitTick > m_nMaxDestroyTick)
			{
				m_nHitTick = 0;
                DestroySelf();
			}
			else
			{
				m_nHitTick++;
			}
			return;
		}

		// The first Update re-runs ReCalIsMaster, so a shooter assigned after activation is picked
		// up; Blast, for example, activates its bullet before setting m_Shooter. The second Update
		// runs one CheckAround, and CheckRaycast stays off until m_nAwake reaches 0.
		if (m_nAwake == 1)
		{
			m_nAwake = 2;
			if (m_Shooter != null)
			{
				ReCalIsMaster();
			}
		}
		else if (m_nAwake == 2 && !m_bFastDestroying)
		{
			CheckAround();
			m_nAwake = 0;
		}

		if (m_bFastDestroying)
		{
            UpdateDestroying();
			return;
		}

		// Ending by position only works with a positive m_EndValue, because a zero or negative
		// value skips CheckEndStyle entirely.
		if(m_EndValue > 0.0f && CheckEndStyle())
		{
            if (m_bBlast && m_bEndBlast)
            {
                Blast();
            }
			DestroySelf();
			return;
		}

		// 朝向一个目标
		if (m_bGoToFaceTarget && m_FaceTarget != null && !m_FaceTarget.isDead && m_FaceTarget.gameObject.activeSelf)
		{
			Vector3 vec = m_FaceTarget.transform.position - tr.position;
			vec.y = 0;
			tr.rotation = Quaternion.LookRotation(vec);
		}

		m_CurDist -= (speed * Time.deltaTime);
		
		if (Time.time > spawnTime + lifeTime || m_CurDist < 0)
		{
            if (m_bBlast && m_bEndBlast)
            {
                Blast();
            }
            DestroySelf();
		}
		else
		{
			// 改变方向
			if (m_ChangeDirTime > 0.0f && !m_bChangeDir)
			{
				if (Time.time > spawnTime + m_ChangeDirTime)
				{
					m_bChangeDir = true;
					ChangeDir();
				}
			}

			// 如果还没有锁定目标并且到了开始寻找目标的时间
			if (m_AutoAim && Time.time > m_AimStart && m_AutoTarget == null)
			{
				// 如果达到10tick
				if (m_AutoAimTick >= 10)
				{
					FindAimTarget();
					m_AutoAimTick = 0;
				}
				else
				{
					m_AutoAimTick++;
				}
			}

			if (m_AutoTarget != null)
			{
				UpdateAimRot();
			}
			else if (m_RandDir)
			{
				UpdateRandomRot();
			}

			UpdatePosition();

			if (!m_Collider && m_nAwake == 0)
			{
				CheckRaycast();
			}
		}
	}

	void UpdateRandomRot()
	{
		if (m_RotTick < m_MaxRotTick)
		{
			m_RotTick++;
		}
		else
		{
			m_RotTick = 0;

			Vector3 forw = Vector3.zero;
			if (m_RandInLine)
			{
				forw = m_BornDir;
			}
			else
			{
				forw = transform.forward;
			}

			// Each axis is jittered by up to m_RandDirValue, and y varies only when m_RandY is
			// set. m_RandInLine jitters around m_BornDir, so the path stays near one line instead
			// of drifting.
			forw.x += UnityEngine.Random.Range(-m_RandDirValue.x, m_RandDirValue.x);
			if (m_RandY)
			{
				forw.y += UnityEngine.Random.Range(-m_RandDirValue.y, m_RandDirValue.y);
			}
			forw.z += UnityEngine.Random.Range(-m_RandDirValue.z, m_RandDirValue.z);
			forw.Normalize();

			m_TargetRot = Quaternion.LookRotation(forw);
		}
		tr.rotation = Quaternion.Slerp(tr.rotation, m_TargetRot, m_RotLerp);
		m_RotLerp += 0.02f;
	}
	void OnTriggerEnter(Collider Other)
	{
        if (!m_Collider)
        {
            return;
        }

		bool bCanAttack = false;
        if (m_bHitWallOnly)
        {
            // In wall-only mode only layer 11 counts. Otherwise a non-piercing bullet accepts
            // layer 11 outright, and anything else must carry a Health in another group, with the
            // shooter's own object ignored.
            if (Other.gameObject.layer == 11)
            {
                bCanAttack = true;
            }
        }
        else
        {
			if (!m_bPierce)
			{
				if (Other.gameObject.layer == 11)
				{
					bCanAttack = true;
				}
			}

            if (!bCanAttack)
            {
                if (Other.gameObject == m_Shooter)
                {
                    return;
                }

                Health h = Other.gameObject.GetComponent<Health>();
                if (h)
                {   
                    eHealthGroup shooterGroup = eHealthGroup.EPG_NORMAL;
                    if (m_HealthOfShooter != null)
                    {
                        shooterGroup = m_HealthOfShooter.m_Group;
                    }
                    // Shooters in the all-group are checked through
                    // FireThingCheckTargetGuildProtect instead of by comparing groups; without a
                    // shooter Health, the group defaults to EPG_NORMAL.
                    if (shooterGroup == eHealthGroup.EPG_GROUPALL)
                    {
                       if (!AttackTargetCheck.FireThingCheckTargetGuildProtect(m_shooter, h))
                       {
                           bCanAttack = true;
                       }
                    }
                    else if (h.m_Group != shooterGroup)
                    {
                       bCanAttack = true;
                    }
                }
            }
        }

        if (!bCanAttack)
        {
            return;
        }

        if (!m_bPierce)
        {
            m_bFastDestroying = true;
            FastDamageTime = Time.time;
            FastDamageObj = Other.gameObject;
        }
        else if (!TargetInPierceTargets(Other.gameObject))
        {
            if ( m_MasterShoot )
            {
				ObjComponent ocom = ObjCahe.Instance.GetObjComponent( Other.gameObject );
				Health h = ocom.m_health;
                AttackTarget(h, 0);
            }

			m_PierceTargets.Add(Other.gameObject);
		}
	}

	void ChangeDir()
	{
		 Vector3 v3 = Vector3.zero;
		 // Integer Random.Range excludes the upper bound, so each axis is -1, 0 or 1. The all-zero
		 // pick becomes x = 1, and a diagonal such as (1, 0, -1) normalizes to about (0.71, 0,
		 // -0.71).
		 v3.x = UnityEngine.Random.Range(-1, 2);
		 v3.z = UnityEngine.Random.Range(-1, 2);
		 if (v3.x == 0 && v3.z == 0)
		 {
		 	v3.x = 1;
		 }
		 v3.Normalize();
		 m_BornDir = v3;
		 tr.rotation = Quaternion.LookRotation(v3);
	}

	bool CheckEndStyle()
	{
		if (m_EndStyle == 1)
		{
			if (transform.position.x >= m_EndValue)
			{
				return true;
			}
		}
		else if (m_EndStyle == 2)
		{
			if (transform.position.x <= m_EndValue)
			{
				return true;
			}
		}
		else if (m_EndStyle == 3)
		{
			if (transform.position.y >= m_EndValue)
			{
				return true;
			}
		}
		else if (m_EndStyle == 4)
		{
			if (transform.position.y <= m_EndValue)
			{
				return true;
			}
		}
		else if (m_EndStyle == 5)
		{
			if (transform.position.z >= m_EndValue)
			{
				return true;
			}
		}
		else if (m_EndStyle == 6)
		{
			if (transform.position.z <= m_EndValue)
			{
				return true;
			}
		}
		return false;
	}

	void Blast()
	{
		// 产生爆炸子弹
		if (m_BlastBullet > 0)
		{
			m_preBlast = AssetHolder.Instance.GetBulletPre(m_BlastBullet);
			if (m_preBlast)
			{
				Vector3 birthPosition = transform.position;
				if (m_Shooter)
				{
					birthPosition.y = m_Shooter.transform.position.y;
				}
				
				GameObject obj = ObjectPool.poolHandle.CreateObject(m_preBlast, birthPosition, Quaternion.identity, -1);
				if (obj != null)
				{
					obj.SetActive(true);
					FireThing fireThing = obj.GetComponent<FireThing>();
					if (fireThing)
					{
						fireThing.m_Shooter = m_Shooter;
						fireThing.m_bPlayer = m_bPlayer;
						fireThing.CriticalValue = CriticalValue;
						fireThing.AttackType = AttackType;
						fireThing.m_pow = m_pow;
					}
				}	
			}
		}
	}

	void UpdateDestroying()
	{
		if (Time.time < FastDamageTime)
		{
			return;
		}

		// If the target object is gone by now, nothing is applied but the bullet still counts as
		// hit. When m_bBlast is set, the blast replaces the direct attack.
		if (FastDamageObj)
		{
            if (m_bBlast)
            {
                Blast();
            }
            else if( m_MasterShoot )
            {
				ObjComponent ocom = ObjCahe.Instance.GetObjComponent( FastDamageObj );
				Health h = ocom.m_health;
				AttackTarget(h, 0);
            }
		}
		m_bFastDestroying = false;
		hitted = true;
		m_nHitTick = 0;
	}

	bool TargetInPierceTargets(GameObject targ)
	{
		foreach (GameObject obj in m_PierceTargets)
		{
			if (obj == targ)
			{
				return true;
			}
		}
		return false;
	}

	void DestroySelf()
	{
        m_PierceTargets.Clear();
		ObjectPool.poolHandle.DestroyObject(gameObject);
	}

	// 设置子弹飞行时朝向的目标
	public override void SetFaceTarget(GameObject otarget)
	{
		if (otarget == null)
		{
			return;
		}

		m_FaceTarget = otarget.GetComponent<Health>();
		if (m_FaceTarget == null)
		{
			return;
		}

		// 明确有自己的一个目标，就先把朝向这个方式关闭，等orgShoot的时候再判断
		m_bGoToFaceTarget = false;

        // 仅在飞行的子弹开启朝向
        if (m_EndValue <= 0 && !m_RandDir && !m_bPierce && !m_Collider)
        {
			// 目标距离太近就不朝向
			float fx = transform.position.x - otarget.transform.position.x;
			// Facing is enabled only beyond 2 units of horizontal distance, and only when the
			// target lies within about 66 degrees of forward, the angle whose cosine is 0.4.
			float fz = transform.position.z - otarget.transform.position.z;
			float fDist = Mathf.Sqrt(fx * fx + fz * fz);
			if (fDist <= 2.0f)
			{
				return;
			}

			Vector3 forw = transform.forward;
			Vector3 vec = otarget.transform.position - transform.position;
			vec.Normalize();
			float f = Vector3.Dot(forw, vec);
			if (f >= 0.4)
			{
				m_bGoToFaceTarget = true;
			}
        }
	}
}
