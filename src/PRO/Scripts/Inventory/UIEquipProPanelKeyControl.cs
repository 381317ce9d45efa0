/*
 * Reveals the UIUnEquip buttons in key order. initialize hides them all and resets the cursor, and
 * each Add shows the next button and assigns its label and type.
 */
using UnityEngine;

public class UIEquipProPanelKeyControl : MonoBehaviour
{
	private	static	UIEquipProPanelKeyControl	mInstance	= null;

	private int m_curIndex;
	public	static	UIEquipProPanelKeyControl	Instance 
	{
		get { return mInstance; }
	}
	
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}

	// Use this for initialization
	public void	initialize()
	{
		foreach ( System.Collections.Generic.KeyValuePair<int, UIUnEquip> unEquip in UIUnEquip.ms_unEquip )
		{
			unEquip.Value.gameObject.SetActive (false);
		}
		
		this.m_curIndex = 0;
	}

	public	void	Add(string labelName, UIUnEquip.EquipBtnType type)
	{
		// Needs an entry under the current count.
		UIUnEquip.ms_unEquip[m_curIndex].gameObject.SetActive (true);
		UIUnEquip.ms_unEquip[m_curIndex].SetFunction ( labelName, type );
		this.m_curIndex++;
	}
}
