/*
 * Shows one entry in the skill-learning list. Each entry registers by its slot number, and Refresh
 * pulls that slot's skill from GameUISkill. SetSlot then shows the icon and name, greying passive
 * and assist skills that are not yet learnt. Showing the tooltip makes this the only selected
 * entry, stores its skill in the static SelectedItem, and passes the skill to GameUISkill's detail
 * view and, when present, to the teaching guide. Learnt skills can be picked onto the cursor
 * inside a public zone, but nothing can be dropped here.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillLearnSlot : UIItemSlot
{
    public int slot;
    public UISprite m_background;
    public UISprite m_backgroundSelected;
    public UILabel m_skillName;
    private SkillSlotInfo m_skillInfo;
    public static Dictionary<int, UISkillLearnSlot> m_slotSets = new Dictionary<int, UISkillLearnSlot>();

    /// <summary>
    /// Shared across every entry; the entry that last showed a tooltip sets it, and
    /// CleanSelectedStatus resets it to null.
    /// </summary>
    public static SkillSlotInfo SelectedItem = null;

    public void Awake()
    {
        m_background.enabled = true;
        m_backgroundSelected.enabled = false;
        // Registering in Awake puts every entry in the registry before any Start or tooltip runs.
        m_slotSets[slot] = this;
    }

    public void Refresh()
    {
        SetSlot(GameUISkill.Instance.GetSkillInfoByIndex(slot));
    }

    public void Start()
    {
        
    }

    public static void CleanSelectedStatus()
    {
        foreach (KeyValuePair<int, UISkillLearnSlot> kp in m_slotSets)
        {
            kp.Value.SetSelected(false);
        }
        SelectedItem = null;
    }

    public void SetSelected(bool bValue)
    {
        if (bValue)
        {
            m_backgroundSelected.enabled = true;
        }
        else
        {
            m_backgroundSelected.enabled = false;
        }
    }

    void OnDestroy()
    {
        // Clear empties the registry for all entries, not only this one.
        m_slotSets.Clear();
    }

    public void SetSlot(SkillSlotInfo skillInfo)
    {
        m_skillInfo = skillInfo;
        // With no skill, the icon and name are hidden, and the tooltip and pickup do nothing.
        if (m_skillInfo == null)
        {
            icon.enabled = false;
            m_skillName.text = string.Empty;
            return;
        }
        icon.atlas = m_skillInfo.iconAtlas;
        icon.spriteName = m_skillInfo.iconName;
        switch (m_skillInfo.GetSkillType())
        { 
            // Active skills are always drawn white, whether or not they are learnt.
            case (int)SkillType.SkillType_Active:
                icon.color = Color.white;
                break;
            case (int)SkillType.SkillType_Passive:

                if (m_skillInfo.IsLearnt)
                {
                    icon.color = Color.white;
                }
                else
                {
                    icon.color = Color.gray;
                }

                break;
            case (int)SkillType.SkillType_Assist:
                if (m_skillInfo.IsLearnt)
                {
                    icon.color = Color.white;
                }
                else
                {
                    icon.color = Color.gray;
                }
                break;
            // Any other skill type keeps whatever color the icon already had.
            default: break;
        }
        
        icon.enabled = true;
        icon.MakePixelPerfect();

        m_skillName.text = m_skillInfo.titleName;
    }

    public override void OnTooltip(bool show)
    {
        if (m_skillInfo != null)
        {
            CleanSelectedStatus();
            SetSelected(true);
            SelectedItem = m_skillInfo;
            GameUISkill.Instance.SetSkillInfo(m_skillInfo);
            if (UITeachingMain.instance != null)
            {
                UITeachingMain.instance.OnSkillPageSelectSkill(slot);
            }
        }
    }


    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ItemSlotType.SKILL;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return null;
        }
    }

    protected override bool DoPickup()
    {
        if(PublicZoneController.Instance == null){
            return false;
        }
        // Only an empty cursor can take a skill, and the list entry keeps its skill, unlike a
        // skill bar slot.
        if (!s_cursorItem.IsExist)
        {
            if (m_skillInfo != null && m_skillInfo.IsLearnt)
            {
                s_cursorItem.SetSkillItem(m_skillInfo.talentItem.TalentID);
                return true;
            }
        }
        return false;
    }

    protected override bool DoDropdown()
    {
        return false;
    }
}
