/*
 * Registers SelectTab with its UICheckbox. Checking the tab sets the hero's current warehouse page
 * to nIndex, and unchecking does nothing.
 */
using UnityEngine;

public class UIWarehouseTab : MonoBehaviour {
	
	private UICheckbox m_chk;
	
	public int nIndex = 0;
	
	void Start () {
		m_chk = gameObject.GetComponent(typeof(UICheckbox)) as UICheckbox;
		if(m_chk != null)
		{
			m_chk.eventReceiver = gameObject;
			m_chk.functionName = "SelectTab";
		}
	}
	
	void SelectTab(bool bValue)
	{
		if(bValue)
		{
			Hero.MyHero.CurIndexOfBagForWarehouse = nIndex;
		}
	}
}
