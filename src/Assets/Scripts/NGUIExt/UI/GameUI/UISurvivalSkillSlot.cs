/*
 * Drives one survival skill button, chosen by nSkillIndex. On skill info or cooldown events from
 * MultiplayManager, it rebuilds the cost, effect and owned-amount labels from Hero.MyHero. When a
 * cooldown event names this slot, it also starts a countdown. The countdown ticks every 0.1 s,
 * appends the remaining seconds to the cost label and keeps the button disabled until time runs
 * out. Clicks forward the slot index to GameUISurvivalSkill.
 */
using UnityEngine;
using Engine;

public class SurvivalSkillSlot : MonoBehaviour
{
    public int nSkillIndex = 0;

    public UILabel      m_lblSkCost;
    public UILabel      m_lblSkExist;

    public UIButtonEvent    m_btnSk;

    private string      skillcdformat;
    private string      skillCost;
    private float       m_leftCDSec;

    // Use this for initialization
    void Start()
    {
        m_btnSk.onClickHandler += HandleClick;

        skillcdformat = GameConfig.GetString("SURVIVAL_SKILL_CD");

        MultiplayManager.Instance.onMPEvent += HandleMPEvent;
    }

    private void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= HandleMPEvent;       
    }

    void HandleMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.SURVIVAL_SKILL_CD)
        {
            // Refresh runs before StartCD so that skillCost is current when the countdown writes
            // it into the label.
            Refresh();

            if (nSkillIndex == args.UID)
            {
                StartCD((int)args.Params[0]);
            }
        }
        else if (args.Type == MPETypes.SURVIVAL_SKILL_INFO)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        // Localized keys are numbered from 1, so slot index 0 reads SURVIVAL_SKILL1_COST and
        // SURVIVAL_SKILL1_EFFECT.
        skillCost = string.Format(GameConfig.GetString(string.Format("SURVIVAL_SKILL{0}_COST", nSkillIndex + 1)), Hero.MyHero.SurvivalSkills[nSkillIndex].Cost);

        m_btnSk.m_lblText.text = string.Format(GameConfig.GetString(string.Format("SURVIVAL_SKILL{0}_EFFECT", nSkillIndex + 1)), Hero.MyHero.SurvivalSkills[nSkillIndex].Effect);

        if (nSkillIndex == 0)
        {
            m_lblSkExist.text = Hero.MyHero.GetItemCountByBaseItemUID(Hero.MyHero.SurvivalSkItemBaseID).ToString();
        }
        else if (nSkillIndex == 1)
        {
            // Slots 1 and 2 both show the hero's VipGold as the owned amount.
            m_lblSkExist.text = Hero.MyHero.VipGold.ToString();
        }
        else if (nSkillIndex == 2)
        {
            m_lblSkExist.text = Hero.MyHero.VipGold.ToString();
        }

        m_lblSkCost.text = skillCost + GetCDString();
    }

    string GetCDString()
    {
        // At zero or below, no cooldown text is appended, so the label shows only the cost.
        if (m_leftCDSec <= 0f)
        {
            return string.Empty;
        }
        else
        {
            return string.Format(skillcdformat, m_leftCDSec.ToString("F1"));
        }
    }

    public void StartCD(int nCDValue)
    {
        m_leftCDSec = nCDValue;

        // Cancelling first keeps a restarted cooldown from running two timers at once.
        CancelInvoke("UpdateCD");
        InvokeRepeating("UpdateCD", 0.1f, 0.1f);

        m_lblSkCost.text = skillCost + GetCDString();
        m_btnSk.SetDisable(true);
    }

    public void UpdateCD()
    {
        // StartCD(3) gives about 30 ticks that show 2.9, 2.8 and so on. Once the value drops below
        // zero, the suffix is removed, the timer stops and the button is enabled again.
        m_leftCDSec -= 0.1f;

        if (m_leftCDSec >= 0f)
        {
            m_lblSkCost.text = skillCost + GetCDString();
        }
        else
        {
            m_lblSkCost.text = skillCost;
            CancelInvoke("UpdateCD");
            m_btnSk.SetDisable(false);
        }
    }

    public void HandleClick()
    {
        GameUISurvivalSkill.Instance.UseSkill(nSkillIndex);
    }
}
