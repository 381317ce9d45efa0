/*
 * Controls the kite skill upgrade view. Opening it requests sprite details and shows the list. A
 * slot click stores m_UID and shows the detail, and UpgradeSkill confirms and sends the upgrade
 * for that id. After confirmation the effect plays with the shared blocker active for 2.2 s, then
 * DelayEffect sends the request and lifts the blocker.
 */
using UnityEngine;

public class KiteSkillUpgradeSys : MonoBehaviour
{
    public static KiteSkillUpgradeSys mInstance = null;
    public UILabel m_Locklabel;
    public UISprite m_Locksprite;
    public GameObject m_Normal;
    public GameObject m_Detail;

    public BoxCollider m_Btns1;
    public BoxCollider m_Btns2;
    public UILabel m_lbl_1;
    public UILabel m_lbl_2;
    public UISprite m_sprite1;
    public UISprite m_sprite2;

    public GameObject m_learnSoulEffect;

    UICamera m_clickCamera;

    public UILabel m_txtCurRoleSoul = null;
    public SoulLiquid m_Yeti = null;

    public static KiteSkillUpgradeSys Instance
    {
        get
        {
            return KiteSkillUpgradeSys.mInstance;
        }
    }

    void Awake()
    {
        KiteSkillUpgradeSys.mInstance = this;
    }

    void Start()
    {
        Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
        RefreshRoleSoulValue(true);
    }

    void OnDestroy()
    {
        KiteSkillUpgradeSys.mInstance = null;
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
    }
    private void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.SOULPOINT:
                RefreshRoleSoulValue(false);
                break;
        }
    }

    public int m_UID { get; set; }

    /// <summary>
    /// Each opening asks for fresh sprite data and returns to the list view.
    /// </summary>
    void OnEnable()
    {
        SpriteMsgHandler.Instance.RequestSpriteDetail();
        m_Detail.SetActive(false);
        m_Normal.SetActive(true);
        m_learnSoulEffect.SetActive(false);
    }

    /// <summary>
    /// True snaps the gauge, as on Start; false goes through SetDestRate, as on soul-point events.
    /// </summary>
    public void RefreshRoleSoulValue(bool IsOnEnable)
    {
        m_txtCurRoleSoul.text = Hero.MyHero.SoulPoint.ToString() + "/" + Hero.MyHero.SoulMaxPoint;
        if (m_Yeti != null)
        {
            if (IsOnEnable)
            {
                m_Yeti.SetRateImmediately((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            }
            else
            {
                m_Yeti.SetDestRate((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            }
        }
    }
    #region Upgrade Skill
    /// <summary>
    /// Scans every kite skill for the one whose m_ID matches m_UID and builds the confirmation text
    /// from its name and exp cost. With no match, the dialog text stays empty.
    /// </summary>
    public void UpgradeSkill()
    {
        SpriteSetSkill ssk = new SpriteSetSkill();
        string str = "";
        foreach (int uid in KiteDatas.KiteSkills.Keys)
        {
            ssk = KiteDatas.KiteSkills[uid];
            
            if (ssk != null && this.m_UID == ssk.m_ID)
            {
                str = string.Format(GameConfig.GetString("KITE_CONFIRMSKILL"), KiteSkillConfig.GetSkillDataByID(m_UID).m_SkillName, ssk.m_nExp.ToString());
            }

        } 

        GameUIMessageBox.DoMessageBox(str, this.confirmUpgradeSkillHandler, false);
    }

    /// <summary>
    /// Only a yes answer starts the timed upgrade; the request itself is sent later, in
    /// DelayEffect.
    /// </summary>
    bool confirmUpgradeSkillHandler(bool bValue)
    {
        if (bValue)
        {
            Invoke("DelayEffect", 2.2f);
            m_learnSoulEffect.SetActive(true);
            if (m_learnSoulEffect.particleSystem != null)
            {
                m_learnSoulEffect.particleSystem.Clear(true);
                m_learnSoulEffect.particleSystem.Stop(true);
                m_learnSoulEffect.particleSystem.Play(true);
            }

            UIBombSoulPanel.Instance.NoHIT.SetActive(true);
        }

        return false;
    }

    public void DelayEffect()
    {
        SpriteMsgHandler.Instance.RequestUpgradeSkill(m_UID);
        UIBombSoulPanel.Instance.NoHIT.SetActive(false);
    }
    #endregion
}
