/*
 * Shows a panel listing the survival-mode rewards for a given wave together with the wave that
 * follows it. DoShow activates the root object and then calls RefreshRewards. RefreshRewards
 * rebuilds one shared item list from the reward config of both waves and tells every slot to
 * update. GetSurvivalAwardItem hands items out by index. The live instance is published through
 * Instance from Awake and cleared in OnDestroy, and Start hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using System;

public class GameUISurvivalViewReward : MonoBehaviour
{
    static GameUISurvivalViewReward mInstance = null;

    public GameObject m_rootUI = null;
    public UISurvivalAwardSlot[] m_slots;

    private List<InvGameItem> m_curItemList = new List<InvGameItem>();

    public static GameUISurvivalViewReward Instance
    {
        get { return mInstance; }
    }

    public void Awake()
    {
        mInstance = this;     
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
            m_rootUI.SetActive(bShow);
    }

    public void DoShow(int nWaveID)
    {
        SetShow(true);

        RefreshRewards(nWaveID);        
    }

    public void RefreshRewards(int nWaveID)
    {
        // The list is cleared first so items never pile up across calls. With 2 rewards for wave 5
        // and 3 for its next wave, indices 0–1 hold wave 5 and indices 2–4 hold the next wave.
        m_curItemList.Clear();

        if (GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs.ContainsKey(nWaveID))
        {
            ProcessReward(GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs[nWaveID], ref m_curItemList);
        }

        int nextWaveID = GameConfig.Instance.SurvivalRewardDB.GetNextWaveID(nWaveID);

        if (GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs.ContainsKey(nextWaveID))
        {
            ProcessReward(GameConfig.Instance.SurvivalRewardDB.SurvivalRewardConfigs[nextWaveID], ref m_curItemList);
        }

        foreach (UISurvivalAwardSlot slot in m_slots)
        {
            slot.UpdateItem();         
        }
    }

    public void ProcessReward(List<SurvivalRewardBase> rewardList, ref List<InvGameItem> rList)
    {
        if (rewardList == null)
        {                        
            return;
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            // Each reward becomes a new item whose stack count is the reward's AmountMax. A null
            // reward list adds nothing.
            InvGameItem newItem = InvGameItem.createNewItem(rewardList[i].ItemBaseID, 0, false);
            newItem.CountOfStack = rewardList[i].AmountMax;

            rList.Add(newItem);
        }
    }

    public void DoFinish()
    {
        SetShow(false);
    }

    public InvGameItem GetSurvivalAwardItem(int nIndex)
    {        
        // Any index outside the current list, including a negative one, gives null.
        if (nIndex >= 0 && nIndex < m_curItemList.Count)
            return m_curItemList[nIndex];
        return null;
    }
}
