/*
 * Role-type selection buttons share a static map of the enabled buttons, keyed by RoleType, so one
 * button can reset the others to normal. A click asks GameUICharacter to switch the role type. If
 * the switch is accepted, the button highlights itself and shows that type's explanation text.
 * Initialize does the same for role type 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockerRoomButtonRoleType : MonoBehaviour {
	public int RoleType;
	public GameObject m_normal;
	public GameObject m_selected;
	public static  Dictionary<int,LockerRoomButtonRoleType> m_allSlots = new Dictionary<int, LockerRoomButtonRoleType>();

	void OnEnable()
	{
		// The indexer replaces any button already stored under the same RoleType instead of
		// throwing.
		m_allSlots[RoleType] = this;
		if (GameUICharacter.Instance.GetCurShowRoleType() == RoleType)
		{
			m_selected.SetActive(true);
			m_normal.SetActive(false);
		}
		else
		{
			m_selected.SetActive(false);
			m_normal.SetActive(true);
		}
	}

	void OnDisable()
	{
		m_allSlots.Remove(RoleType);
	}
	
	public void SetNormal()
	{
		m_selected.SetActive(false);
		m_normal.SetActive(true);
	}
	
	void OnClick()
	{
		// Nothing changes visually when GameUICharacter refuses the switch.
		if(GameUICharacter.Instance.SetLockerRoleType(RoleType) == true)
		{
			foreach (KeyValuePair<int, LockerRoomButtonRoleType> v in m_allSlots)
			{
				if (v.Value != this)
				{
					v.Value.SetNormal();
				}
			}
			m_selected.SetActive(true);
			m_normal.SetActive(false);
            GameUICharacter.Instance.m_CharacterExplain.text = GameConfig.GetString("LBL_ROLEEXPLAIN_" + RoleType.ToString());
        }
	}
    
	public void Initialize()
	{
		if(GameUICharacter.Instance.SetLockerRoleType(1) == true)
		{
			foreach (KeyValuePair<int, LockerRoomButtonRoleType> v in m_allSlots)
			{
				if (v.Value != this)
				{
					v.Value.SetNormal();
				}
			}
			m_selected.SetActive(true);
			m_normal.SetActive(false);
            GameUICharacter.Instance.m_CharacterExplain.text = GameConfig.GetString("LBL_ROLEEXPLAIN_" + 1);
		}
    }
}
