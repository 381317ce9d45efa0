/*
 * Popup listing survival rewards for the current and the next wave. Showing it copies the hero's
 * two wave item lists and asks every slot to UpdateItem. GetSurvivalAwardItem serves items by
 * index from either list. DoFinish hides the popup and tells SurvivalController that the reward
 * step is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUISurvivalAward : MonoBehaviour {
	
	private static GameUISurvivalAward mInstance = null;
	
	public GameObject m_rootUI;
	
	public UISurvivalAwardSlot[] m_slots;
	
	public UILabel m_lblCurReward;
	public UILabel m_lblNextReward;
	
	private List<InvGameItem> m_curItemList = new List<InvGameItem>();
	private List<InvGameItem> m_nextItemList = new List<InvGameItem>();
	
	public static GameUISurvivalAward Instance
	{
		get { return mInstance; }
	}
	
	public void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}

	void Start () 
	{
		SetShow(false);
	}
	
	public void SetShow(bool bShow)
	{
		// The popup only changes on a real state change, so calling SetShow(true) while it is
		// already shown does not refresh the rewards.
		if(m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
			if(bShow)
			{
				RefreshRewards();
			}
		}
	}
	
	public void RefreshRewards()
	{
		m_curItemList = Hero.MyHero.SurvivalCurWaveItems;
		m_nextItemList = Hero.MyHero.SurvivalNextWaveItems;
		
		m_lblCurReward.enabled = false;
		m_lblNextReward.enabled = false;
		
		foreach(UISurvivalAwardSlot slot in m_slots)
		{
			slot.UpdateItem();
		}
	}
	
	public void DoFinish()
	{
		SetShow(false);
		
		SurvivalController.Instance.SendServerIsRewardFinish();
	}
	
	public InvGameItem GetSurvivalAwardItem(int nIndex, bool bCurWave)
	{
		List<InvGameItem> list;
		if(bCurWave)
		{
			list = m_curItemList;
		}
		else
		{
			list = m_nextItemList;
		}
		// An index outside the list returns null; with 3 items, index 3 gives null.
		if(nIndex >= 0 && nIndex < list.Count)
		{
			return list[nIndex];
		}
		return null;
	}
}
