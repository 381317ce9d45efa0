/*
 * A timed zone that, every m_Interval seconds, finds colliders within m_Radius of its position
 * that pass the layer mask chosen in Start, and gives each a buff through its BuffController,
 * adding one if missing. Update destroys the object once m_LifeTime seconds have passed since
 * Start.
 */
using UnityEngine;

// 减速区
public class TrapSpeedCut : MonoBehaviour
{
	public bool m_IsPlayer = false;
	public float m_SpeedRate = 1.0f;
	public float m_Radius = 2.0f;
	public float m_LifeTime = 0.0f;
	public int m_BuffId = 0;

	float m_NextTime = 0.0f;
	float m_EndTime = 0.0f;
	float m_Interval = 0.3f;

	private GameObject m_shooter;
	public GameObject m_Shooter
	{
		get { return m_shooter; }
		set { m_shooter = value; }
	}

	int m_layerMask = 0;
	
	// Use this for initialization
	void Start()
	{
		if (m_IsPlayer)
		{
			// 只能是玩家使用
			m_layerMask = 512;
		}
		else
		{
			// 只能是怪物使用
			m_layerMask = 256;
		}

		m_NextTime = Time.time;
		// With the default m_LifeTime of 0, the end time equals the start time, so the first
		// Update destroys the object.
		m_EndTime = Time.time + m_LifeTime;
	}

	// Update is called once per frame
	void Update()
	{
		if (Time.time >= m_EndTime)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}

		if (Time.time >= m_NextTime)
		{
			CheckCircle();
			m_NextTime = Time.time + m_Interval;
		}
	}

	void CheckCircle()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, m_Radius, m_layerMask);

		if (m_IsPlayer)
		{
			for (int i = 0; i < colliders.Length; i++)
			{
				BuffController bc = colliders[i].collider.gameObject.GetComponent<BuffController>();
				if (bc == null)
				{
					bc = colliders[i].gameObject.AddComponent<BuffController>();
					bc.m_bEnemy = true;
				}
				// With the default interval, the buff lasts 0.31 s, just longer than the 0.3 s gap
				// to the next check. A target that stays inside is refreshed before the buff runs
				// out.
				bc.AddBuff(m_BuffId, m_Interval + 0.01f, 0);
			}
		}
	}
}
