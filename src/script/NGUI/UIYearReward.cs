/*
 * Fills a fixed set of award slots with the rewards configured for one survival wave, read once in
 * Start from SurvivalRewardDB under m_Reward_WaveID. Each reward becomes a new item whose stack
 * count is the configured maximum amount. With no config entry the list stays empty, and every
 * slot gets null from GetItemByIndex.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using System.Collections.Generic;

public class UIYearReward : UIItemSetBase
{
	public UISurvivalAwardSlot[] m_slots;

	private List<InvGameItem> m_curItemList = new List<InvGameItem>();
    public int m_Reward_WaveID = 999;

	void Start()
	{
		Refresh();
	}

	void Refresh()
	{
		
		m_curItemList.Clear();

        if (GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs.ContainsKey(m_Reward_WaveID))
        {
            List<SurvivalRewardBase> Rewardlst = GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs[m_Reward_WaveID];

            for (int i = 0; i < Rewardlst.Count; i++)
            {
                InvGameItem item = InvGameItem.createNewItem(Rewardlst[i].ItemBaseID, 0, false);
                item.CountOfStack = Rewardlst[i].AmountMax;
                m_curItemList.Add(item);
            }
        }
		
		foreach(UISurvivalAwardSlot s in m_slots)
		{
			s.ItemSets = this;

			s.UpdateItem();	
		}
	}

	public override InvGameItem GetItemByIndex(int nIndex) 
	{
		if(nIndex >= 0 && nIndex < m_curItemList.Count)
		{
			return m_curItemList[nIndex];
		}

		return null;
	}

}
