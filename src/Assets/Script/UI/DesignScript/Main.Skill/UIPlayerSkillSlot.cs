/*
 * Drives one skill button on the main screen. It reads the skill in its shortcut index, or the
 * soul skill when IsBaohunSkill is set. It shows that skill's round icon, tells the hero
 * controller which skill the slot holds, and greys the button when the skill can't be cast.
 * Refresh reruns on hero changes to MP, skill enable state, skill info or soul points, and Update
 * redraws the cooldown text and slider every fifth frame.
 */
using UnityEngine;
using Games.Item;
using Games.GlobleDefine;

[AddComponentMenu("Game GUI/UIPlayerSkillSlot")]
public class UIPlayerSkillSlot : MonoBehaviour
{
	public UISprite m_icon;
	public int SkillIndex;
    /// <summary>
    /// Null when the slot is locked or empty; press handling and cooldown drawing then do nothing.
    /// </summary>
    SkillSlotInfo m_skillInfo;

    public UILabel txtCDMS;
    public UISlider sliderCD;
    public UISprite disableField;
    public UISprite m_lock;

    public bool IsBaohunSkill = false;

    private int nFrame = 0;

    void Start()
    {
        txtCDMS.enabled = false;
        sliderCD.sliderValue = 0f;
		m_icon.enabled = false;

        // Subscribed here and removed in OnDestroy, so Refresh follows hero attribute changes
        // while the button exists.
        Hero.MyHero.onAttrDataChanged += OnHeroAttrChanged;
        Refresh();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    { 
    }

    void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= OnHeroAttrChanged;
    }

    void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
    {
		switch (type)
		{
		case Hero.E_ATTR_DATA.MP:
			Refresh();
			break;
		case Hero.E_ATTR_DATA.SKILLENABLE:
			Refresh();
			break;
		case Hero.E_ATTR_DATA.SKILLINFO:
			Refresh();
			break;
        case Hero.E_ATTR_DATA.SOULPOINT:
            Refresh();
            break;
		}	
    }

    void OnPress(bool isPressed)
    {
        if (m_skillInfo == null) return;

        if (isPressed)
        {
            // The disabled overlay also gates casting: a greyed button sends no skill command,
            // while a release always reaches the controller.
            if (!disableField.enabled)
		        Hero.MyHero.heroController.CmdSkillsById(m_skillInfo.SkillID);
        }
        else
        {
            Hero.MyHero.heroController.OnSkillsMouseUp();
        }
    }
    /// <summary>
    /// Same press and release handling as OnPress, for callers outside NGUI input.
    /// </summary>
    public void HitSkillByATET(bool byes)
    {
        if (m_skillInfo == null) return;

        if (byes)
        {
            if (!disableField.enabled)
		        Hero.MyHero.heroController.CmdSkillsById(m_skillInfo.SkillID);
        }
        else
        {
            Hero.MyHero.heroController.OnSkillsMouseUp();
        }
    }
    void Update()
    {
        if (m_skillInfo == null) return;

        // nFrame counts up every frame, so the cooldown is redrawn on frames 0, 5, 10 and so on.
        if(nFrame++ % 5 == 0)
            FlashCDEffect();
    }

	public void Refresh()
	{
		int skillId;
        skillId = Hero.MyHero.heroShortCut.GetShortCutValue(true, SkillIndex);

        // The soul-skill button hides its whole object when the hero has no soul skill.
        if (IsBaohunSkill)
        {
            m_skillInfo = Hero.MyHero.GetBaohunSoulSkill();
            base.gameObject.SetActive(m_skillInfo != null);
            if (m_skillInfo == null)
                return;
        }
        else
        {
            // Indices past the hero's skill slot count show the lock sprite and hold no skill.
            if (SkillIndex >= Hero.MyHero.SizeOfSkillSlot)
            {
                m_skillInfo = null;

                m_icon.enabled = false;

                if (m_lock != null)
                    m_lock.enabled = true;
                return;
            }

            m_skillInfo = Hero.MyHero.GetSkillByID(skillId);
            if (m_skillInfo == null)
            {
                m_icon.enabled = false;

                if (Hero.MyHero.heroController != null)
                {
                    // Writing 0 clears the controller's record for this index when the shortcut
                    // names no known skill.
                    Hero.MyHero.heroController.SetSlotSkill(SkillIndex, 0);
                }

                return;
            }
        }

        if (m_lock != null)
            m_lock.enabled = false;

        m_icon.atlas = m_skillInfo.iconAtlasCircle;
        m_icon.spriteName = m_skillInfo.iconNameCircle;
		m_icon.enabled = true;

        if (Hero.MyHero.heroController == null)
            return;

		Hero.MyHero.heroController.SetSlotSkill(SkillIndex,m_skillInfo.SkillID);

        if (IsBaohunSkill)
        {
            SkillData skillData = GameConfig.Instance.SkillDB.GetSkillByID(m_skillInfo.SkillID);
            // Greyed when the skill data is missing or the soul points are below its cost.
            if (skillData == null || Hero.MyHero.SoulPoint < skillData.m_CostValue)
            {
                disableField.enabled = true;
            }
            else
                disableField.enabled = false;
        }
        else
        {
            bool bMpEnough = Hero.MyHero.heroController.IsMPEnoughBySkillID(m_skillInfo.SkillID);
            bool bSkillEnable = Hero.MyHero.heroController.IsEnableBySkillID(m_skillInfo.SkillID);
            if (bMpEnough && bSkillEnable)
            {
                disableField.enabled = false;
            }
            else
            {
                disableField.enabled = true;
            }
        }
	}

    public void FlashCDEffect()
    {
		int leftTime = Hero.MyHero.heroController == null ?
						0 : Hero.MyHero.GetLeftCDTimeBySkillID(m_skillInfo.SkillID);
        if (leftTime == 0)
        {
            txtCDMS.enabled = false;
            sliderCD.sliderValue = 0f;
            return;
        }

        int fullTime = Hero.MyHero.GetFullCDTimeBySkillID(m_skillInfo.SkillID);
        // leftTime is treated as milliseconds: 2500 shows "2s", 750 shows "0.7s" (750 / 100 = 7),
        // and with a full time of 5000 the slider reads 2500 / 5000 = 0.5.
        if (leftTime >= 1000)
        {
            txtCDMS.text = string.Format("{0}s", leftTime / 1000);
        }
        else
        {
            txtCDMS.text = string.Format("0.{0}s", leftTime/100);
        }

        sliderCD.sliderValue = (float)leftTime / fullTime;

        txtCDMS.enabled = true;
    }
}
