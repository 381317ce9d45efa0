/*
 * Slot in the soul-injection item list. A click clears every check mark, marks this slot, switches
 * the panel to its detail view and loads this slot's item.
 */
using UnityEngine;

public class InjectSoulItemSlot : MonoBehaviour {
	
	public UILabel m_Num; 
	
	public UISprite m_Icon;
	public UISprite m_Quality;
	public UISprite m_Check;
	
	public UISprite m_Equip;
	
	public int m_UID { get; set; }
	public InvGameItem m_item { get; set;	}
	
	void OnClick()
	{
		InjectSoulPanel.Instance.DisableCheck();
		m_Check.enabled = true;
		InjectSoulPanel.Instance.m_Detail.SetActive(true);
		InjectSoulPanel.Instance.m_Normal.SetActive(false);
		InjectSoulPanel.Instance.SetData(m_item);
	}
}
