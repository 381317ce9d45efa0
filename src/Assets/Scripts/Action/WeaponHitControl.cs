using UnityEngine;

public class WeaponHitControl : MonoBehaviour
{
	bool m_isAttack;

	// Use this for initialization
	void Start()
	{		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void OnStartFire()
	{
		m_isAttack = true;
	}

	public void OnStopFire()
	{
		m_isAttack = false;
	}

	void OnTriggerEnter(Collider Other)
	{
		if (!m_isAttack)
		{
			return;
		}

		if (Other.gameObject.layer == 9)
		{
			Health h = Other.gameObject.GetComponent<Health>();
			if (h)
			{
				h.OnDamage(1, 0, 0);
			}
		}
	}
}
