/*
 * A Unity panel that shows the local hero's character sheet or its item slots, keeps the gold, VIP
 * gold and level labels in step with the hero's attribute-change event, and runs a confirm panel
 * for using an item, with a countdown while the item is on cooldown. Awake stores a static
 * instance and OnDisable clears it. Start subscribes to Hero.MyHero.onAttrDataChanged and hides
 * everything, and OnDisable unsubscribes. Hiding the panel at game start or in gameplay refreshes
 * equipment and sends dressing data, and every hide checks shortcut saving. DoShowUseItem stores
 * the pending item, and SetShowUseItem(false) clears it and stops the countdown.
 */
using UnityEngine;

public class GameUIEquipment : MonoBehaviour {
	/// <summary>
	/// Awake runs once per component, so after a disable and re-enable this stays null and Instance
	/// returns null.
	/// </summary>
	private static GameUIEquipment mInstance = null;
	
	public UILabel m_chtAttributesLeft;
	public UILabel m_chtAttributesRight;
	public InGameDummy m_ChtDummy;
	public GameObject m_ChtInfo;
	public GameObject m_ItemSlot;
	public UILabel m_PlayerName;
	public UILabel m_LabelLevel;
	public UISprite m_ProfessionSprite;
	public GameObject m_rootUI;
	public UILabel m_lblGold;
	public UILabel m_lblGoldVip;
	public GameObject m_panelUseItem;
	public GameObject m_characterRootUI;
	
	public enum E_WHERE
	{
		E_ATGAMESTART,
		E_ATMULTIREADY,
		E_ATGAMEPLAY,
	}
	
	/// <summary>
	/// SetShow(bool, E_WHERE) stores this, so the one-argument SetShow reuses the last location.
	/// </summary>
	public E_WHERE m_whereTheUIShowing = E_WHERE.E_ATGAMESTART;
	/// <summary>
	/// The item awaiting confirmation; it is null whenever the use-item panel has been closed
	/// through SetShowUseItem(false).
	/// </summary>
	private InvGameItem m_willUseItem;
	
	public UILabel m_willUseContent;
	public MainMenuButton m_willUseButton;
	
	public static GameUIEquipment Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	public void SetRootShow(bool bValue)
	{
		if (m_characterRootUI.activeSelf != bValue)
		{
			m_characterRootUI.SetActive(bValue);
		}
	}
	
	// Use this for initialization
	void Start () {
		// Hero.MyHero must already exist when Start runs, since it is dereferenced here and again
		// in OnDisable.
		Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
		SetShow(false);
		SetRootShow(false);
	}
	
	void OnDisable()
	{
		mInstance = null;
		Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
	}

    private void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		// For any change type, the attribute text is recomputed only while the character info view
		// is active.
		if (m_ChtInfo.activeSelf)
		{
			Hero.MyHero.RefreshEquipValue();
			ChtAttributes();
		}
		if (type == Hero.E_ATTR_DATA.GOLD && m_lblGold != null)
		{
			m_lblGold.text = Hero.MyHero.Gold.ToString();
		}
		
		if (type == Hero.E_ATTR_DATA.VIPGOLD && m_lblGoldVip != null)
		{
			m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
		}
		
		if (type == Hero.E_ATTR_DATA.LEVEL && m_LabelLevel != null)
		{
			m_LabelLevel.text = "LV." + Hero.MyHero.Level;
		}
		
	}
	
	public bool IsShow()
	{
		return m_rootUI.activeSelf;
	}
	
	public void SetShow(bool bValue)
	{
		SetShow(bValue, m_whereTheUIShowing);
	}
	
	public enum E_SHOWWHAT
	{
		E_SHOWATTRIBUTE,
		E_SHOWGOODSITEM,
	}
	
	public void SetShowWhat(bool flag, E_SHOWWHAT what)
	{
		if (what == E_SHOWWHAT.E_SHOWGOODSITEM)
		{
			m_ChtInfo.SetActive(false);
			m_ItemSlot.SetActive(true);
		}
		else if (what == E_SHOWWHAT.E_SHOWATTRIBUTE)
		{
			m_ChtInfo.SetActive(true);
			m_ItemSlot.SetActive(false);
			ChtAttributes();
		}
		// The sub-view is switched even when flag is false; flag only decides whether the whole
		// root is visible.
		m_rootUI.SetActive(flag);
	}
	
	public void SetShow(bool bValue, E_WHERE eWhere)
	{
		// Stored before the branch, so a hide call also changes where the next one-argument
		// SetShow acts.
		m_whereTheUIShowing = eWhere;
		
		if (bValue)
		{
			if (!m_rootUI.activeSelf)
			{
				m_rootUI.SetActive(true);
			}
			
			if (m_lblGold != null)
			{
				m_lblGold.text = Hero.MyHero.Gold.ToString();
			}
			
			if (m_lblGoldVip != null)
			{
				m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
			}
			
			if (m_PlayerName != null)
			{
				m_PlayerName.text = Hero.MyHero.myRoleData.RoleName;
			}
			
			if (m_LabelLevel != null)
			{
				m_LabelLevel.text = "LV." + Hero.MyHero.Level;
			}
			
			if (m_ProfessionSprite != null)
			{
				m_ProfessionSprite.spriteName = Tools.GetRoleImgNameByStyle(Hero.MyHero.myRoleData.RoleType);
			}

			SetShowUseItem(false);
		}
		else
		{
			// Only game start and gameplay hide the root and push equipment. At multi-ready the
			// root stays visible and only the use-item panel closes.
			if (eWhere == E_WHERE.E_ATGAMESTART)
			{
				m_rootUI.SetActive(false);
				Hero.MyHero.RefreshPlayerEquipment();
				Hero.MyHero.SendDressingData();
			}
			else if (eWhere == E_WHERE.E_ATGAMEPLAY)
			{
				m_rootUI.SetActive(false);
				Hero.MyHero.RefreshPlayerEquipment();
				Hero.MyHero.SendDressingData();
			}
			else
			{
				SetShowUseItem(false);
			}
			
			Hero.MyHero.CheckSaveShortcutToServer();
		}
		
	}
	
	public void ChtAttributes()
	{
		// Both columns grow in step: every newline added to ltext has a matching one in rtext, so
		// each label sits beside its value, and double newlines separate the groups.
		string ltext = string.Empty;
		string rtext = string.Empty;
		
		ltext += GameConfig.GetString("TIP_LEV");
		rtext += Hero.MyHero.Level;
		ltext += "\n" + GameConfig.GetString("TIP_NEXTLEV");
		rtext += "\n";
		// Level 70 shows MAX. Below that the row shows the exp still needed, GetUpLevelExp() minus
		// Exp, e.g. 1200 - 950 gives 250.
		if (Hero.MyHero.Level == 70)
		{
			rtext += "MAX";
		}
		else
		{
			rtext += (Hero.MyHero.GetUpLevelExp() - Hero.MyHero.Exp).ToString();
		}
		ltext += "\n" + GameConfig.GetString("TIP_HP");
		rtext += "\n" + (int)(Hero.MyHero.HP) + "/" + Hero.MyHero.MaxHP;
		ltext += "\n" + GameConfig.GetString("TIP_SP");
		rtext += "\n" + (int)(Hero.MyHero.MP) + "/" + Hero.MyHero.MaxMP;
		
		ltext += "\n\n" + GameConfig.GetString("TIP_STR");
		rtext += "\n\n" + (Hero.MyHero.HeroSTR).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_VIT");
		rtext += "\n" + (Hero.MyHero.HeroVIT).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_INT");
		rtext += "\n" + (Hero.MyHero.HeroINT).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_AGI");
		rtext += "\n" + (Hero.MyHero.HeroAGI).ToString();
		
		ltext += "\n\n" + GameConfig.GetString("TIP_ATK");
		rtext += "\n\n" + (Hero.MyHero.HeroAttackPower).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_DEF");
		rtext += "\n" + (Hero.MyHero.HeroDefPower).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_DODGE");
		rtext += "\n" + (Hero.MyHero.HeroDodge).ToString();
		ltext += "\n" + GameConfig.GetString("TIP_CRT");
		rtext += "\n" + Hero.MyHero.HeroCritical + "%";
		ltext += "\n" + GameConfig.GetString("TIP_MF");
		rtext += "\n" + Hero.MyHero.MF + "%";
		
		m_chtAttributesLeft.text = ltext;
		m_chtAttributesRight.text = rtext;
	}
	
	/// <summary>
	/// Returns only the bonus over the item's base stat: WaterRule applied to the base value minus
	/// the base, plus god-bless column 5 for attack or column 6 for defense, read at row
	/// GodBlessLevel - 1. It is 0 when the enhance level is not in m_Enhance_P. When both stats are
	/// positive, the defense result overwrites the attack one.
	/// </summary>
	public int GetAtkDefValue_B(InvGameItem item)
	{
		int extraValue = 0;
		if (item.Atkvalue > 0)
		{
			if (EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel))
			{
				extraValue = Hero.WaterRule(item.Atkvalue, EnhancePercent.m_Enhance_P[item.EnhancedLevel].m_AtkWaterRule) - item.Atkvalue;
				if (item.m_GodBlessLevel > 0)
				{
					extraValue = extraValue + GodBlessConfig.m_GodBlessList[item.m_GodBlessLevel - 1, 5];
				}
			} 
		}
		
		if (item.DefValue > 0)
		{
			if (EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel))
			{
				extraValue = Hero.WaterRule(item.DefValue, EnhancePercent.m_Enhance_P[item.EnhancedLevel].m_DefWaterRule) - item.DefValue;
				if (item.m_GodBlessLevel > 0)
				{
					extraValue = extraValue + GodBlessConfig.m_GodBlessList[item.m_GodBlessLevel - 1, 6];
				}
			}
		}
		
		return extraValue;
	}
	
	public void DoShowUseItem(InvGameItem item)
	{
		if (item == null)
		{
			return;
		}
		
		SetShowUseItem(true);
		
		m_willUseItem = item;
		if (Hero.MyHero.CanUseItem(item))
		{
			m_willUseContent.text = string.Format(GameConfig.GetString("BAG_USE_ITEM"), m_willUseItem.baseItem.name);
			m_willUseButton.SetDisable(false);
		}
		else
		{
			m_willUseButton.SetDisable(true);
			// The cooldown is shown in whole seconds, rounded up, so 1500 ms shows 2. Polling
			// starts after one second and repeats each second.
			int cdInMS = ActionManager.Instance.GetCDLeftMSByActID(item.baseItem.actionID);
			if (cdInMS != 0)
			{
				m_willUseContent.text = string.Format(GameConfig.GetString("BAG_ITEM_CD"), m_willUseItem.baseItem.name, Mathf.CeilToInt(cdInMS / 1000.0f));
				InvokeRepeating("RefreshUseItemCD", 1.0f, 1.0f);
			}
			else
			{
				m_willUseContent.text = "check";
			}
		}
	}
	
	public void RefreshUseItemCD()
	{
		int cdInMS = ActionManager.Instance.GetCDLeftMSByActID(m_willUseItem.baseItem.actionID);
		if (cdInMS != 0)
		{
			m_willUseContent.text = string.Format(GameConfig.GetString("BAG_ITEM_CD"), m_willUseItem.baseItem.name, Mathf.CeilToInt(cdInMS / 1000.0f));
			m_willUseButton.SetDisable(true);
		}
		else
		{
			// At zero cooldown polling stops. The button is enabled only if CanUseItem now passes;
			// otherwise it stays disabled with the last text.
			CancelInvoke("RefreshUseItemCD");
			if (Hero.MyHero.CanUseItem(m_willUseItem))
			{
				m_willUseContent.text = string.Format(GameConfig.GetString("BAG_USE_ITEM"), m_willUseItem.baseItem.name);
				m_willUseButton.SetDisable(false);
			}
		}
	}
	
	public void SetShowUseItem(bool bValue)
	{
		m_panelUseItem.SetActive(bValue);
		if (!bValue)
		{
			// Stopping the poll here keeps RefreshUseItemCD from running after m_willUseItem is
			// set to null.
			CancelInvoke("RefreshUseItemCD");
			m_willUseItem = null;
		}
	}
	
	public void DoUseItem()
	{
		if (m_willUseItem != null)
		{
			Hero.MyHero.UseItem(m_willUseItem);
		}
		
		// The panel closes whether or not an item was pending.
		SetShowUseItem(false);
	}
}
