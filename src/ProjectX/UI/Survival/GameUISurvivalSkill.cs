/*
 * Survival skill panel with a tower HP bar. Start hides the panel, subscribes to events and calls
 * Check, which finds the tower's Health once and polls UpdateHealth every 0.1 s. Check runs again
 * on SURVIVAL_GAMEPLAY_START. UseSkill checks a skill's cost, sends the room request and hides the
 * panel.
 */
using UnityEngine;

public class GameUISurvivalSkill : MonoBehaviour {
	
	private static GameUISurvivalSkill mInstance = null;
	
	public GameObject m_rootUI;
	
	public UISlider m_HpLine;
	public UILabel m_lblHealth;
	
	private Health m_health;
	
	public static GameUISurvivalSkill Instance
	{
		get { return mInstance; }
	}
	
	public void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
		
		MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
		// Stops the polling started by Check.
		CancelInvoke("UpdateHealth");
	}

	void Start () 
	{
		SetShow(false);
		
		MultiplayManager.Instance.onMPEvent += HandleMPEvent;
		
		Check();
	}
	
	private void HandleMPEvent(MPEventArgs args)
	{
		if(args.Type == MPETypes.SURVIVAL_GAMEPLAY_START)
		{
			Check();
		}
	}
	
	public void SetShow(bool bShow)
	{
		if(m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
			
			if(bShow)
			{
				// Slots refresh only on a hidden-to-shown change.
				foreach(SurvivalSkillSlot slot in m_skillSlots)
				{
					slot.Refresh();
				}
			}
		}
	}
	
	private void Check()
	{
		if(SurvivalController.Instance == null)
		{
			return;
		}
		
		// Once found, m_health is cached and never looked up again. If the controller or tower is
		// missing, Check returns and waits for the next start event.
		if(m_health == null)
		{
			GameObject tower = SurvivalController.Instance.GetTowerNPC();
			if(tower == null)
			{
				return;
			}
			
			m_health = tower.GetComponent(typeof(Health)) as Health;
			
			if(m_health != null)
			{
				// Cancelling first keeps polling from being scheduled twice.
				CancelInvoke("UpdateHealth");
				InvokeRepeating("UpdateHealth", 0f, 0.1f);
			}
		}
	}
	
	private void UpdateHealth()
	{
		if(m_health == null)
		{
			return;
		}
		// Zero or negative health shows "0/0" and an empty bar. Otherwise, 250 of 1000 shows
		// "250/1000" with a bar value of 0.25.
		if(m_health.realHealth <= 0)
		{
			m_lblHealth.text = "0/0";
			m_HpLine.sliderValue = 0f;
		}
		else
		{
			m_lblHealth.text = string.Format("{0}/{1}", m_health.realHealth, m_health.MaxHP);
			m_HpLine.sliderValue = (float)m_health.realHealth / (float)m_health.MaxHP;
		}
	}
	
	public SurvivalSkillSlot[] m_skillSlots;
	
	public void UseSkill(int nSkillIndex)
	{
		// Skill 0 costs items of SurvivalSkItemBaseID and returns silently when short. Skills 1
		// and 2 cost VipGold and show a message when short. Early returns leave the panel shown,
		// while other indices just hide it.
		if(nSkillIndex == 0)
		{
			int nCost =  Hero.MyHero.SurvivalSkills[0].Cost;
			if(Hero.MyHero.GetItemCountByBaseItemUID(Hero.MyHero.SurvivalSkItemBaseID) < nCost)
			{
				return;
			}
			
			Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.SURVIVAL_USESKILL1);
		}
		else if(nSkillIndex == 1)
		{
			int nCost =  Hero.MyHero.SurvivalSkills[1].Cost;
			if(Hero.MyHero.VipGold < nCost)
			{
				GameUIMessageBox.Instance.DoNotEnoughVipGold();
				return;
			}
			
			Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.SURVIVAL_USESKILL2);
		}
		else if(nSkillIndex == 2)
		{
			int nCost =  Hero.MyHero.SurvivalSkills[2].Cost;
			if(Hero.MyHero.VipGold < nCost)
			{
				GameUIMessageBox.Instance.DoNotEnoughVipGold();
				return;
			}
			
			Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.SURVIVAL_USESKILL3);
		}
		
		SetShow(false);
	}
}
