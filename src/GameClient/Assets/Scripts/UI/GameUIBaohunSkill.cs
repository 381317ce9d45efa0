/*
 * Panel that shows the hero's soul points and one soul skill's progress, and lets the player pour
 * soul points into that skill. Start subscribes to hero attribute and multiplayer events,
 * OnDestroy unsubscribes, and both events and SetShow redraw from Hero.MyHero through Refresh and
 * RefreshRoleSoulValue. ButtonStart begins a repeating UpdateBaohunEffect that grows a pending
 * amount and previews it on the labels, slider and liquid gauge. ButtonStop cancels it and sends
 * the pending amount as one request, or requests the next level when the skill's soul is full;
 * ButtonStartSkill sends a fixed 100-point request instead.
 */
using UnityEngine;

public class GameUIBaohunSkill : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null while no panel exists.
	/// </summary>
	private static GameUIBaohunSkill mInstance = null;
	
	public static GameUIBaohunSkill Instance
	{
		get { return mInstance; }
	}
	
	#region PUBLIC VARIABLES
	
	public GameObject       m_rootUI;
	public UILabel          m_txtCurRoleSoul;
	public SoulLiquid		m_Yeti;

	//Learn skill 
	public GameObject       m_learnSoulEffect;
	public UILabel          m_txtCurEffect;    
	public UILabel          m_txtNextEffect;
	public UISprite         m_imgIcon;       
	public UILabel          m_txtSkillLevel;
	public UILabel          m_txtCurSkillSoul;  
	public UISlider         m_sliderSkillSoul;   
	public UILabel          m_txtBtnLabel;
	/// <summary>
	/// Filled by Refresh; the buttons and UpdateBaohunEffect read it, so Refresh has to have run
	/// with a skill present first.
	/// </summary>
	private SkillSlotInfo   m_skillInfo;

	// Gold/RMB
	public UILabel  m_Gold;  
	public UILabel  m_VIPGold;  

	#endregion
	
	#region PRIVATE VARIABLES

	/// <summary>
	/// True while the preview is repeating; it stops ButtonStart from starting a second one and
	/// tells ButtonStop to send the pending amount.
	/// </summary>
	private bool m_startSkillLearn = false;    
	/// <summary>
	/// Soul points previewed on screen but not yet sent to the server.
	/// </summary>
	private int  nAddValueTotal = 0;  
	/// <summary>
	/// Step counter for the growth curve in UpdateBaohunEffect; reset to 1 on each start.
	/// </summary>
	private int  nEffectOffset  = 1;

	#endregion
	
	#region MONOBEHAVIOR METHODS
	void Awake()
	{
		mInstance = this;
	}
	
	void Start()
	{
		Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		
		RefreshCoins();
		m_learnSoulEffect.SetActive(false);
	}
	
	void OnDestroy()
	{
		mInstance = null;
		Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
	}
	
	#endregion
	
	#region PUBLIC METHODS
	
	public void SetShow(bool bShow)
	{
		if (m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
			// Only becoming visible triggers a redraw; the true argument snaps the gauge to its
			// value instead of animating it.
			if (bShow)
			{
				Hero.MyHero.RefreshSkillList();
				Refresh();
				RefreshRoleSoulValue(true);
			}
		}
	}
	
	void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		if (type == Hero.E_ATTR_DATA.SOULPOINT)
		{
			RefreshRoleSoulValue(false);
		}
		if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
		{
			RefreshCoins();
		}
	}
	
	void RefreshCoins()
	{
		m_Gold.text = Hero.MyHero.Gold.ToString();
		m_VIPGold.text = Hero.MyHero.VipGold.ToString();
	}
	
	void OnMPEventHandler(MPEventArgs args)
	{
		switch(args.Type)
		{
		case MPETypes.ROLE_SKILL_ADDSOUL:
		{
			// Updates are ignored while hidden, since SetShow redraws on the next open.
			if(m_rootUI.activeSelf == false) return;
			Refresh ();
		}
			break;
		case MPETypes.ROLE_SOUL_SKILL_LEARN:
		{
			if(m_rootUI.activeSelf == false) return;
			Refresh ();
		}
			break;
		}
	}
	
	public void RefreshRoleSoulValue(bool IsOnEnable)
	{
		m_txtCurRoleSoul.text = Hero.MyHero.SoulPoint.ToString() + "/" + Hero.MyHero.SoulMaxPoint;

		if (m_Yeti != null)
		{
			if (IsOnEnable)
			{
				m_Yeti.SetRateImmediately ((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
			}
			else
			{
				m_Yeti.SetDestRate((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
			}
		}
	}
	
	public void Refresh()
	{
		m_skillInfo = Hero.MyHero.GetBaohunSoulSkill();

		if (m_skillInfo == null)
		{
			return;
		}
		
		m_txtCurEffect.text = m_skillInfo.talentItem.SoulDesc;
		m_imgIcon.atlas = m_skillInfo.iconAtlas;
		m_imgIcon.spriteName = m_skillInfo.iconName;
		m_txtSkillLevel.text = m_skillInfo.talentItem.Level.ToString() + "/" + m_skillInfo.GetSoulSkillMax();
		// A next-level ID of 0 marks the last level: the button and next-effect labels show the
		// "none" text and the slider is full.
		if (m_skillInfo.talentItem.SoulNextLevelID == 0)
		{
			m_txtBtnLabel.text = m_txtNextEffect.text = GameConfig.GetString("STRING_NONE");
			m_txtCurSkillSoul.text =  string.Empty;
			m_sliderSkillSoul.sliderValue = 1;
		}
		else
		{
			m_txtNextEffect.text = m_skillInfo.GetNextSoulSkillDesc();
			m_txtCurSkillSoul.text = Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID).ToString() + "/" + m_skillInfo.talentItem.SoulMax.ToString();
			m_sliderSkillSoul.sliderValue = (float)Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID)/ (float)m_skillInfo.talentItem.SoulMax;

			// The slider is exactly 1 only when the skill's soul equals its max, which switches
			// the button to the level-up text.
			if ( m_sliderSkillSoul.sliderValue == 1 )
			{
				m_txtBtnLabel.text = GameConfig.GetString("SOUL_SKILL_LEVELUP2");
			}
			else
			{
				m_txtBtnLabel.text = GameConfig.GetString("SOUL_SKILL_LEVELUP1");
			}
		}
	}
	
	public void ButtonStartSkill()
	{
		if(m_skillInfo == null) return;
		if (m_skillInfo.talentItem.SoulNextLevelID != 0)
		{
			// With the skill full the level is requested; otherwise 100 points are added if the
			// hero has at least 100, and nothing is sent if neither holds.
			if (m_skillInfo.talentItem.SoulMax == Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID))
			{
				Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_skillInfo.talentItem.TalentID);
			}
			else if (Hero.MyHero.SoulPoint >= 100)
			{
				Game.Instance.RequestSkillAddSoul(m_skillInfo.talentItem.TalentID, 100);
			}
		}
	}
	
	public void ButtonStop()
	{
		m_learnSoulEffect.SetActive(false);
		CancelInvoke("UpdateBaohunEffect");

		if (m_startSkillLearn)
		{
			m_startSkillLearn = false;
			// The pending total is sent only if it is positive and the hero still has that many
			// points; a stop without a running preview instead requests the level when the skill
			// is full.
			if (Hero.MyHero.SoulPoint >= nAddValueTotal && nAddValueTotal > 0)
			{
				Game.Instance.RequestSkillAddSoul(m_skillInfo.talentItem.TalentID, nAddValueTotal);
			}
		}
		else
		{
			if (m_skillInfo.talentItem.SoulMax == Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID))
			{
				Game.Instance.RequestSkill(SKILL_OP_CODE.SOUL_LEARN, m_skillInfo.talentItem.TalentID);
			}
		}
	}
	
	public void ButtonStart()
	{
		CancelInvoke("UpdateBaohunEffect");
		if(m_skillInfo == null) return;
		if (m_skillInfo.talentItem.SoulNextLevelID != 0
		    && Hero.MyHero.SoulPoint > 0
		    && m_skillInfo.talentItem.SoulMax != Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID)
		    && m_startSkillLearn == false)
		{
			m_startSkillLearn = true;
			nEffectOffset = 1;
			nAddValueTotal = 0;
			// First tick after 1.2 s, then every 0.1 s until cancelled.
			InvokeRepeating("UpdateBaohunEffect", 1.2f, 0.1f);
			
			m_learnSoulEffect.SetActive(true);
			if (m_learnSoulEffect.particleSystem != null)
			{
				m_learnSoulEffect.particleSystem.Clear(true);
				m_learnSoulEffect.particleSystem.Stop(true);
				m_learnSoulEffect.particleSystem.Play(true);
			}
		}
	}
	
	public void UpdateBaohunEffect()
	{
		nEffectOffset++;

		int nOldSoul = Hero.MyHero.GetSkillSoulByID(m_skillInfo.talentItem.TalentID);
		// Each tick adds the truncated ln(step) * 100: steps 2, 3 and 4 add 69, 109 and 138,
		// giving totals 69, 178 and 316.
		nAddValueTotal += (int)(Mathf.Log(nEffectOffset) * 100);
		// The total is clamped first to the room left in the skill, then to the hero's points;
		// e.g. skill soul 900 of 1000 with a total of 316 becomes 100.
		if (nOldSoul + nAddValueTotal > m_skillInfo.talentItem.SoulMax)
		{
			nAddValueTotal = m_skillInfo.talentItem.SoulMax - nOldSoul;
		}
		if (nAddValueTotal > Hero.MyHero.SoulPoint)
		{
			nAddValueTotal = Hero.MyHero.SoulPoint;
		}
		
		int nCurSoul = nOldSoul + nAddValueTotal;
		// Nothing is sent during the preview, so Hero.MyHero still holds the old values; this is
		// the hero's points as they would be once the pending amount is spent.
		int nTotalSoul = Hero.MyHero.SoulPoint - nAddValueTotal;
		
		m_txtCurSkillSoul.text = nCurSoul.ToString() + "/" + m_skillInfo.talentItem.SoulMax.ToString();
		m_sliderSkillSoul.sliderValue = (float)nCurSoul/ (float)m_skillInfo.talentItem.SoulMax;
		if (m_Yeti != null)
		{
			m_Yeti.SetRateImmediately((float)nTotalSoul / (float)Hero.MyHero.SoulMaxPoint);
		}
		m_txtCurRoleSoul.text = nTotalSoul.ToString() + "/" + Hero.MyHero.SoulMaxPoint;

		// Running out of hero points or filling the skill ends the preview through ButtonStop,
		// which sends the accumulated total.
		if (nTotalSoul == 0 || nCurSoul == m_skillInfo.talentItem.SoulMax)
		{
			this.ButtonStop();
		}
	}
	#endregion

}
