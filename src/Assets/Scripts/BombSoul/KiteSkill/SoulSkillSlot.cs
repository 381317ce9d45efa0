/*
 * Each slot registers itself by its slot number in a shared static map. It draws the skill that
 * GameUISoulSkill returns for that index, or a blank slot if there is none. Clicking a filled slot
 * clears the selection frame on every registered slot, marks this one and sends its skill info
 * back to GameUISoulSkill.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulSkillSlot : MonoBehaviour
{
    public int slot;
	public UISprite     m_background;
	public UISprite     m_backgroundSelected;
	public UISprite     m_icon;
	public UILabel      m_skillName;

	private SkillSlotInfo  m_skillInfo;
	/// <summary>
	/// The map is shared by every instance and keyed by slot, so two slots with the same number
	/// leave only the last one to run Awake.
	/// </summary>
	public 		static 	Dictionary<int, SoulSkillSlot> 	m_slotSets = new Dictionary<int, SoulSkillSlot>();
	public static void CleanSelectedStatus()
	{
		foreach (KeyValuePair<int, SoulSkillSlot> var in m_slotSets)
		{
			var.Value.SetSelected(false);
		}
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

	public void Awake()
	{
		m_background.enabled = true;
		m_backgroundSelected.enabled = false;
        m_slotSets[slot] = this;
    }

    void OnDestroy()
    {
        // Destroying any single slot clears the entire map, not just its own entry.
        m_slotSets.Clear();
    }

	public void Refresh()
	{
		m_skillInfo = GameUISoulSkill.Instance.GetSkillInfoByIndex(slot);
		if (m_skillInfo == null)
		{
			m_icon.enabled = false; 
			m_skillName.text = string.Empty;
			SetSelected(false);
		}
		else
		{
			m_icon.enabled = true; 
			m_icon.atlas = m_skillInfo.iconAtlas;
			m_icon.spriteName = m_skillInfo.iconName;
			m_skillName.text = m_skillInfo.titleName;

		}		
	}
	public void OnClick()
	{
		// Empty slots ignore clicks, so the current selection stays as it is.
		if (m_skillInfo == null)
			return;

		CleanSelectedStatus();
		SetSelected(true);
		GameUISoulSkill.Instance.SetSkillInfo(m_skillInfo);
	}
}
