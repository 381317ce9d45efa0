/*
 * Reward-claim popup opened by the SHOW_SURVIVAL_REWARD event, which is subscribed in Start and
 * unsubscribed in OnDestroy. RefreshRewards loads the hero's reward items, updates the slots and
 * warns when the backpack lacks room. DoFinish sends GET_REWARD to the server only if the items
 * fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUISurvivalGetReward : MonoBehaviour {
	
	private static GameUISurvivalGetReward mInstance = null;
	
	public GameObject m_rootUI;
	
	public UISurvivalAwardSlot[] m_slots;
	
	public UILabel m_lblCurReward;
	public UILabel m_lblBagFull;
	
	private List<InvGameItem> m_curItemList = new List<InvGameItem>();
	
	public static GameUISurvivalGetReward Instance
	{
		get { return mInstance; }
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
		mInstance = null;
	}

	void Start () 
	{
		SetShow(false);
		
		MultiplayManager.Instance.onMPEvent += HandleMPEvent;
	}
	
	public void SetShow(bool bShow)
	{
		if(m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
		}
	}
	
	private void HandleMPEvent(MPEventArgs args)
	{
		if(args.Type == MPETypes.SHOW_SURVIVAL_REWARD)
		{
			SetShow(true);
			RefreshRewards();
		}
	}
	
	public void RefreshRewards()
	{
		m_curItemList = Hero.MyHero.SurvivalGetRewardItems;
		
		m_lblCurReward.enabled = false;
		
		foreach(UISurvivalAwardSlot slot in m_slots)
		{
			slot.UpdateItem();
		}
		
		// The warning shows only when the items outnumber the empty backpack positions. 4 items
		// with 4 empty positions fit.
		if(m_curItemList.Count > Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition())
		{
			m_lblBagFull.enabled = true;
		}
		else
		{
			m_lblBagFull.enabled = false;
		}
	}
	
	public void DoFinish()
	{
		SetShow(false);
		
		// The check runs again on finish because the backpack can change while the popup is open.
		// When it is full, the main menu returns to the public zone and a message is shown instead
		// of a request.
		if(m_curItemList.Count > Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition())
		{
			GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
			return;
		}
		
		Game.Instance.RequestSurvival(CODE_SURVIVAL_TYPE.GET_REWARD);
	}
	
	public InvGameItem GetSurvivalAwardItem(int nIndex)
	{
		// An index out of range returns null.
		if(nIndex >=0 && nIndex < m_curItemList.Count)
		{
			return m_curItemList[nIndex];
		}
		return null;
	}
}
