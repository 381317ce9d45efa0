/*
 * Cooldown window that counts down either the item cooldown or the free-soul cooldown and offers
 * to pay to clear it. Multiplayer events open it only when the matching end time is still ahead,
 * setting m_bisItemCD to choose which timer and price apply. While open, UpdateCD runs every
 * second and hides the window once that time has passed; ConfirmPay sends the matching clear
 * request and closes it.
 */
using UnityEngine;

public class GameUIRoleSoulCD : MonoBehaviour
{
	private static GameUIRoleSoulCD mInstance = null;
	public static GameUIRoleSoulCD Instance
	{
		get { return mInstance;}
	}

	#region PUBLIC VARIABLES

	public GameObject m_root;
	public UILabel  m_txtCost;
	public UILabel	m_txtLeftTime;

	#endregion

	#region PRIVATE VARIABLES

	/// <summary>
	/// True selects the item cooldown (GetSoulCDEndTime, SoulCleanCDPrice, PAY_CLEANCD); false
	/// selects the free-soul cooldown and its price and request.
	/// </summary>
	private bool   m_bisItemCD;
	
	#endregion
	
	#region MONOBEHAVIOR METHODS
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
	}
	
	void Start()
	{
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		
		SetShow(false);
	}
	
	#endregion
	
	#region PUBLIC METHODS
	
	public void SetShow(bool bValue)
	{
		if (m_root.activeSelf != bValue)
		{
			m_root.SetActive(bValue);
			if (bValue)
			{
				// First tick at once, then every second; the hide branch cancels it so it stops
				// with the window.
				InvokeRepeating("UpdateCD", 0, 1);
				// The cost text is set once when the window opens.
				if (m_bisItemCD)
				{
					m_txtCost.text = string.Format(GameConfig.GetString("SOUL_CLEANCD"), Hero.MyHero.SoulCleanCDPrice);
				}
				else
				{
					m_txtCost.text = string.Format(GameConfig.GetString("SOUL_CLEANCD"), Hero.MyHero.SoulPriceFreeCD);
				}
				
			}
			else
			{
				CancelInvoke("UpdateCD");
			}
		}
	}
	
	void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
		case MPETypes.ROLE_CLEANCD_OPEN:
		{
			if (Hero.MyHero.GetSoulCDEndTime() > System.DateTime.Now)
			{
				m_bisItemCD = true;
				SetShow(true);
			}
		}
			break;
		case MPETypes.ROLE_FREECD_OPEN:
		{
			if (Hero.MyHero.GetSoulFreeCDEndTime() > System.DateTime.Now)
			{
				m_bisItemCD = false;
				SetShow(true);
			}
		}
			break;
		case MPETypes.ROLE_SOULFREE_GETOK:
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SOUL_GETFREE_OK"), null);
		}
			break;
		}
	}
	
	public void UpdateCD()
	{
		if (m_bisItemCD)
		{
			if (Hero.MyHero.GetSoulCDEndTime() < System.DateTime.Now)
			{
				SetShow(false);
				return;
			}
			System.TimeSpan span = Hero.MyHero.GetSoulCDEndTime() - System.DateTime.Now;
			// TotalHours is truncated to int so spans over a day show as hours: 1 day 2 h 5 min 9
			// s shows 26, 5 and 9.
			m_txtLeftTime.text = string.Format(GameConfig.GetString("SOUL_CD_LEFTTIME"), ((int)span.TotalHours).ToString(), span.Minutes.ToString(), span.Seconds.ToString());
		}
		else
		{
			if (Hero.MyHero.GetSoulFreeCDEndTime() < System.DateTime.Now)
			{
				SetShow(false);
				return;
			}
			System.TimeSpan span = Hero.MyHero.GetSoulFreeCDEndTime() - System.DateTime.Now;
			m_txtLeftTime.text = string.Format(GameConfig.GetString("SOUL_CD_LEFTTIME"), ((int)span.TotalHours).ToString(), span.Minutes.ToString(), span.Seconds.ToString());
		}
	}
	
	public void ConfirmPay()
	{
		if (m_bisItemCD)
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.PAY_CLEANCD, ROLESOUL_DAY.NONE);
		}
		else
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.PAY_FREESOUL_CLEANCD, ROLESOUL_DAY.NONE);
		}
		SetShow(false);
	}
	#endregion
}
