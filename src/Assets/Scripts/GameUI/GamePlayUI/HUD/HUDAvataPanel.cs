/*
 * Binds the player HUD avatar panel to the hero's stats: experience, HP, MP and soul bars, the
 * level label and the role icon. It repaints fully through Refresh, which runs on enable, at Start
 * and on equipment changes. Single attribute changes from the hero's onAttrDataChanged event
 * update only the affected bar. It also keeps the previous HP in lastNextHp. When HP drops across
 * the 10% line, it runs a timed alpha pulse on a full-screen warning sprite, driven by
 * InvokeRepeating.
 */
using UnityEngine;

public class HUDAvataPanel : MonoBehaviour
{
    public UISprite mRoleIcon;
    public UISlider mExpBar;
    public UISlider mHP;
    public UISlider mMP;
    public UISlider mSoulPoint;
    public GameObject mBossHpObj;
    public UILabel mTxtLevel;

    public UILabel m_hpValue;
    public UILabel m_mpValue;
    public UILabel m_spValue;

    /// <summary>
    /// Full-screen overlay flashed by ShowEffect. lastNextHp, curAlpha and lastTime hold its
    /// trigger and animation state between invocations.
    /// </summary>
    public UISprite m_PercentHpEffect;
    const float percent = 0.1f;
    float lastNextHp;
    float curAlpha;
    float lastTime;

    void Start()
    {
        if(mBossHpObj!=null)
        {
            mBossHpObj.SetActive(false);
        }

        // Unity runs OnEnable, and its Refresh, before Start. On that first pass lastNextHp is
        // still 0, so the low-HP crossing test cannot fire when the panel first appears.
        lastNextHp = Hero.MyHero.HP;
        float w;
        float h;
        float.TryParse(Screen.width.ToString(),out w);
        float.TryParse(Screen.height.ToString(), out h);

        if (m_PercentHpEffect != null)
        {
            // Scales the overlay to a 720-unit height at the screen's aspect ratio, for example
            // 1280x720 gives 720*1280/720 = 1280 by 720.
            m_PercentHpEffect.transform.localScale = new Vector3(720f * w / h, 720f, 1f);
        }
        Refresh();
    }
    /// <summary>
    /// Called every 0.1 s by ShowHpLowImg. It makes the alpha ramp 0 to 1 and back in 0.5 s steps,
    /// four full pulses over 4 s, for example t = 0.75 gives 1 - 0.25/0.5 = 0.5. After 4 s it hides
    /// the overlay and stops its own repetition.
    /// </summary>
    void ShowEffect()
    {
        float t = Time.time - lastTime;
        if (t < 0.5f)
        {
            curAlpha = t / 0.5f;
        }
        else if (t < 1f)
        {
            curAlpha = 1 - (t - 0.5f) / 0.5f;
        }
        else if (t < 1.5f)
        {
            curAlpha = (t - 1f) / 0.5f;
        }
        else if (t < 2f)
        {
            curAlpha = 1 - (t - 1.5f) / 0.5f;
        }
        else if (t < 2.5f)
        {
            curAlpha = (t - 2f) / 0.5f;
        }
        else if (t < 3f)
        {
            curAlpha = 1 - (t - 2.5f) / 0.5f;
        }
        else if (t < 3.5f)
        {
            curAlpha = (t - 3f) / 0.5f;
        }
        else if (t < 4f)
        {
            curAlpha = 1 - (t - 3.5f) / 0.5f;
        }
        else
        {
            m_PercentHpEffect.gameObject.SetActive(false);
            CancelInvoke("ShowEffect");
        }
        m_PercentHpEffect.alpha = curAlpha;
    }
    /// <summary>
    /// Starts the flash only when HP falls from above 10% to below it, for example MaxHP 1000 going
    /// from 150 to 80. Rising back above 10% cancels the flash. The current HP is then stored for
    /// the next comparison.
    /// </summary>
    void ShowHpLowImg()
    {
        float lastHp = lastNextHp / Hero.MyHero.MaxHP;
        float currenthp = Hero.MyHero.HP / Hero.MyHero.MaxHP;
        if (lastHp > percent && currenthp < percent)
        {
            curAlpha = 0;
            lastTime = Time.time;
            InvokeRepeating("ShowEffect", 0, 0.1f);
            m_PercentHpEffect.alpha = curAlpha;
            m_PercentHpEffect.gameObject.SetActive(true);
        }
        if (currenthp > 0.1f)
        {
            CancelInvoke("ShowEffect");
            m_PercentHpEffect.gameObject.SetActive(false);
        }

        lastNextHp = Hero.MyHero.HP;
    }

    /// <summary>
    /// Full repaint. Each bar is guarded so a zero maximum or an unassigned slider is skipped, not
    /// divided by zero.
    /// </summary>
    void Refresh()
    {
        if (Hero.MyHero.GetUpLevelExp() == 0)
        {
            mExpBar.sliderValue = 0;
        }
        else
        {
            mExpBar.sliderValue = (float)Hero.MyHero.Exp / (float)Hero.MyHero.GetUpLevelExp();
        }

        if (Hero.MyHero.MaxHP != 0 && mHP != null)
        {
            ShowHpLowImg();
            mHP.sliderValue = (float)Hero.MyHero.HP / (float)Hero.MyHero.MaxHP;
            m_hpValue.text = Hero.MyHero.HP.ToString("F0") + "/" + Hero.MyHero.MaxHP.ToString("F0");
        }

        if (Hero.MyHero.MaxMP != 0 && mMP != null)
        {
            mMP.sliderValue = (float)Hero.MyHero.MP / (float)Hero.MyHero.MaxMP;
            m_mpValue.text = Hero.MyHero.MP.ToString("F0") + "/" + Hero.MyHero.MaxMP.ToString("F0");
        }

        if (mSoulPoint != null)
        {
            // A zero soul maximum hides the bar entirely rather than showing an empty one.
            if (Hero.MyHero.SoulMaxPoint == 0)
            {
                mSoulPoint.gameObject.SetActive(false);
            }
            else
            {
                mSoulPoint.gameObject.SetActive(true);
                mSoulPoint.sliderValue = (float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint;
                m_spValue.text = Hero.MyHero.SoulPoint.ToString("F0") + "/" + Hero.MyHero.SoulMaxPoint.ToString("F0");
            }
        }

        mTxtLevel.text = "Lv." + Hero.MyHero.Level.ToString();
        RefreshRoleIcon();
    }

    /// <summary>
    /// Handles one changed attribute at a time. An EQUIPMENT change falls back to a full Refresh
    /// because it can move several maxima at once.
    /// </summary>
    void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.EXP:
                if (Hero.MyHero.GetUpLevelExp() == 0)
                {
                    mExpBar.sliderValue = 0;
                }
                else
                {
                    mExpBar.sliderValue = (float)Hero.MyHero.Exp / (float)Hero.MyHero.GetUpLevelExp();
                }
                break;
            case Hero.E_ATTR_DATA.HP:
                if (mHP != null)
                {
                    ShowHpLowImg();
                    mHP.sliderValue = (float)Hero.MyHero.HP / (float)Hero.MyHero.MaxHP;
                    m_hpValue.text = Hero.MyHero.HP.ToString("F0") + "/" + Hero.MyHero.MaxHP.ToString("F0");
                }
                break;
            case Hero.E_ATTR_DATA.MP:
                if (mMP != null)
                {
                    mMP.sliderValue = (float)Hero.MyHero.MP / (float)Hero.MyHero.MaxMP;
                    m_mpValue.text = Hero.MyHero.MP.ToString("F0") + "/" + Hero.MyHero.MaxMP.ToString("F0");
                }
                break;
            case Hero.E_ATTR_DATA.LEVEL:
                mTxtLevel.text = "Lv." + Hero.MyHero.Level.ToString();
                break;
            case Hero.E_ATTR_DATA.EQUIPMENT:
                Refresh();
                break;
            case Hero.E_ATTR_DATA.SOULPOINT:
                if (mSoulPoint != null)
                {
                    if (Hero.MyHero.SoulMaxPoint == 0)
                    {
                        mSoulPoint.gameObject.SetActive(false);
                    }
                    else
                    {
                        mSoulPoint.gameObject.SetActive(true);
                        mSoulPoint.sliderValue = (float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint;
                        m_spValue.text = Hero.MyHero.SoulPoint.ToString("F0") + "/" + Hero.MyHero.SoulMaxPoint.ToString("F0");
                    }
                }
                break;
        }
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps exactly one handler while the
        // panel is active. Removal by a new delegate works because delegates compare by target and
        // method.
        Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(OnHeroAttrChanged);

        Refresh();
    }

    void OnDisable()
    {
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(OnHeroAttrChanged);
    }

    /// <summary>
    /// The atlas is looked up from the sprite name and assigned before spriteName, so the sprite is
    /// resolved in the atlas that contains it.
    /// </summary>
    void RefreshRoleIcon()
    {   
        string IconName = GameConfig.GetFace(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.HeroFace);
        mRoleIcon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(IconName);
        mRoleIcon.spriteName = IconName;
    }
}
