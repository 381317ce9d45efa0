/*
 * Window that shows the hero's soul points, maximum and day timers, and sends requests to claim
 * free soul or to pay for a soul refill or a raised maximum lasting 1, 7 or 30 days. Start
 * subscribes to hero attribute and multiplayer events and hides the window; OnDestroy
 * unsubscribes. DoButtonRemain and DoButtonMaxUp set m_bIsMaxUp, open the pay panel, run a hero
 * price check and refill the days popup. OnSelectDay turns a chosen day string into a price and
 * day type, which DoWindowPay checks against VIP gold before sending the request.
 */
using UnityEngine;

public class GameUIRoleSoul : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy.
	/// </summary>
	private static GameUIRoleSoul mInstance = null;
	public static GameUIRoleSoul Instance
	{
		get { return mInstance; }
	}

	#region PUBLIC VARIABLES

	public GameObject m_root;
	public UILabel  m_txtRoleSoulMax;                  //max
	public UILabel  m_txtDayMaxUp;                //max's left time 
	public UILabel  m_txtDayRemain;               //remainsoul's cd

	public UILabel  m_txtMaxUpRoleSoul;
	public UILabel  m_txtNextRoleSoul;                 //next max
	public UILabel  m_txtLeftCurRoleSoul;            //cur left point
	
	public SoulLiquid m_Yeti;

	// Gold/RMB
	public UILabel  m_lblGold;  
	public UILabel  m_lblGoldVip;  

	public GameObject m_rootPanelSoulPay;
	public UILabel    m_txtVipGold;

	public UIPopupList m_popupDays;
	public UILabel     m_winTitle;
	#endregion

	#region PRIVATE VARIABLES

	/// <summary>
	/// True when the pay panel raises the maximum, false when it refills; it picks both the price
	/// in OnSelectDay and the request code in DoWindowPay.
	/// </summary>
	private bool m_bIsMaxUp;
	/// <summary>
	/// VIP gold price of the chosen option; it stays 0 until a day string is matched.
	/// </summary>
	private int  m_nPayPrice;
	private ROLESOUL_DAY  m_nPayType;
	
	#endregion
	
	#region MONOBEHAVIOR METHODS
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
		Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
	}
	
	void Start()
	{
		Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		
		// SetShow(false) only acts when the root is active, so the window starts hidden without a
		// redraw.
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
				// The pay panel is closed every time the window opens.
				m_rootPanelSoulPay.SetActive(false);
				RefreshValues(true);

				m_lblGold.text = Hero.MyHero.Gold.ToString();
				m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
			}
		}
	}
	
	void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		if (type == Hero.E_ATTR_DATA.SOULPOINT)
		{
			RefreshValues(false);
		}

		if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
		{
			m_lblGold.text = Hero.MyHero.Gold.ToString();
			m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
		}
	}
	
	void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
		case MPETypes.ROLE_SOUL_PRICE:
		{
			RefreshPrice();
		}
			break;
		}
	}
	
	void RefreshValues(bool IsOnEnable)
	{
		m_txtLeftCurRoleSoul.text = Hero.MyHero.SoulPoint.ToString() + "/" + Hero.MyHero.SoulMaxPoint.ToString();
		m_txtRoleSoulMax.text = Hero.MyHero.SoulMaxPoint.ToString();
		m_txtMaxUpRoleSoul.text = Hero.MyHero.SoulMaxUpPoint.ToString();
		// A next maximum of 0 is shown as "-".
		if (Hero.MyHero.SoulNextMaxPoint == 0)
		{
			m_txtNextRoleSoul.text = "-";
		}
		else
		{
			m_txtNextRoleSoul.text = Hero.MyHero.SoulNextMaxPoint.ToString();
		}
		
		m_txtDayMaxUp.text = string.Format(GameConfig.GetString("SOUL_LEFT_TIME"), Hero.MyHero.GetSoulMaxUpLeftDay().ToString());
		m_txtDayRemain.text = string.Format(GameConfig.GetString("SOUL_LEFT_TIME"), Hero.MyHero.GetSoulRemainLeftDay().ToString());
		
		if (m_Yeti != null && m_Yeti.gameObject.activeSelf)
		{
			float rate = 0;
			// The rate stays 0 when the maximum is 0, so the gauge reads empty instead of dividing
			// by zero.
			if(Hero.MyHero.SoulMaxPoint > 0)
			{
				rate = (float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint;
			}
			if (IsOnEnable)
			{
				m_Yeti.SetRateImmediately(rate);
			}
			else
			{
				m_Yeti.SetDestRate(rate);
			}
		}
	}
	
	public void DoButtonFreeSoul()
	{
		// A full soul pool only shows a message; no request is sent.
		if (Hero.MyHero.SoulPoint == Hero.MyHero.SoulMaxPoint)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SOUL_POINT_FULL"), null);
			return;
		}

		// While the free claim is on cooldown this asks for the price of clearing it instead of
		// claiming.
		if (Hero.MyHero.GetSoulFreeCDEndTime() > System.DateTime.Now)
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.REQUEST_FREECD_PRICE, ROLESOUL_DAY.NONE);
		}
		else
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.GET_FREESOUL, ROLESOUL_DAY.NONE);
		}
	}
	
	public void DoButtonRemain()
	{
		m_bIsMaxUp = false;
		m_winTitle.text = GameConfig.GetString("SOUL_REMAIN_BUTTON");
		m_rootPanelSoulPay.SetActive(true);
		// The popup is rebuilt now with the current prices and again when a ROLE_SOUL_PRICE event
		// arrives.
		Hero.MyHero.CheckSoulPriceRemainServer();
		RefreshPrice();
	}
	
	public void DoButtonMaxUp()
	{
		m_bIsMaxUp = true;
		m_winTitle.text = GameConfig.GetString("SOUL_MAXUP_BUTTON");
		m_rootPanelSoulPay.SetActive(true);
		Hero.MyHero.CheckSoulPriceMaxUpServer();
		RefreshPrice();
	}
	
	public void RefreshPrice()
	{
		m_popupDays.items.Clear();
		m_popupDays.items.Add(GameConfig.GetString("SOUL_1DAY"));
		m_popupDays.items.Add(GameConfig.GetString("SOUL_7DAY"));
		m_popupDays.items.Add(GameConfig.GetString("SOUL_30DAY"));
		// Clearing first makes the next assignment a change even when the first item was already
		// selected, so the popup notifies its listeners again.
		m_popupDays.selection = string.Empty;
		m_popupDays.selection = m_popupDays.items[0];
	}
	
	public void DoWindowClose()
	{
		m_rootPanelSoulPay.SetActive(false);
	}
	
	public void DoWindowPay()
	{
		// A price of 0 sends nothing and leaves the panel open.
		if (m_nPayPrice == 0)
		{
			return;
		}
		
		// Too little VIP gold shows the not-enough message and keeps the panel open.
		if (Hero.MyHero.VipGold < m_nPayPrice)
		{
			GameUIMessageBox.Instance.DoNotEnoughVipGold();
			return ;
		}
		
		if (m_bIsMaxUp)
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.PAY_MAXUP, m_nPayType);
		}
		else
		{
			Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.PAY_REMAIN, m_nPayType);
		}
		m_rootPanelSoulPay.SetActive(false);
	}
	
	void OnSelectDay(string val)
	{
		// The value is compared with the same localized strings RefreshPrice adds; an unmatched
		// value keeps the previous price and type. For example, the 7-day string in max-up mode
		// picks SoulPriceMaxUp7Day and DAY7.
		if (GameConfig.GetString("SOUL_1DAY") == val)
		{
			if (m_bIsMaxUp)
			{
				m_nPayPrice = Hero.MyHero.SoulPriceMaxUp1Day;
			}
			else
			{
				m_nPayPrice = Hero.MyHero.SoulPriceRemain1Day;
			}
			m_nPayType = ROLESOUL_DAY.DAY1;
		}
		else if (GameConfig.GetString("SOUL_7DAY") == val)
		{
			if (m_bIsMaxUp)
			{
				m_nPayPrice = Hero.MyHero.SoulPriceMaxUp7Day;
			}
			else
			{
				m_nPayPrice = Hero.MyHero.SoulPriceRemain7Day;
			}
			m_nPayType = ROLESOUL_DAY.DAY7;
		}
		else if (GameConfig.GetString("SOUL_30DAY") == val)
		{
			if (m_bIsMaxUp)
			{
				m_nPayPrice = Hero.MyHero.SoulPriceMaxUp30Day;
			}
			else
			{
				m_nPayPrice = Hero.MyHero.SoulPriceRemain30Day;
			}
			m_nPayType = ROLESOUL_DAY.DAY30;
		}
		m_txtVipGold.text = m_nPayPrice.ToString();
	}
	#endregion
}
