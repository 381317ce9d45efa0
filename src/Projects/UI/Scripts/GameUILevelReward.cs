/*
 * Shows a reward list panel, either for one story's rewards or for a given list of gift items,
 * through a static instance set in Awake and cleared in OnDestroy. ShowByStory stores the story ID
 * and opens the root UI. If the hero has no cached rewards for that story, it asks the game to
 * load them. While the story view is open the panel listens for multiplayer events and rebuilds
 * the grid when LOAD_STORY_REWARD arrives. GetItemByIndex and findItemBaseById return entries from
 * the cached lists by slot index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUILevelReward : MonoBehaviour
{
	public UIEquipProperty boUIEquipProperty;
	public static GameUILevelReward Instance { get { return mInstance; } }
    private static GameUILevelReward mInstance = null;

    public GameObject m_rootUI = null;
    public LevelRewardGrid m_grid = null;
    public UIDraggablePanel m_panel = null;
    /// <summary>
    /// Story whose rewards are shown; RefreshGrid reads it, so ShowByStory sets it before opening
    /// the panel.
    /// </summary>
    private int m_nShowStoryID = 0;
	public Transform FormDetailInfo;

   	//显示道具规则的面板
	void On_CloseDetail(GameObject go)
	{
		Hide_FormDetailInfo();
	}
	
	public void Show_FormDetailInfo()
	{
		if (FormDetailInfo != null)
		{
			FormDetailInfo.gameObject.SetActive(true);
		}
	}
	
	public void Hide_FormDetailInfo()
	{
		if (FormDetailInfo != null)
		{
			FormDetailInfo.gameObject.SetActive(false);
		}
	}

    public void Awake()
    {
        mInstance = this;

    }

    void OnDestroy()
    {
        // Removing a handler that was never added does nothing in C#, so this is harmless when the
        // panel was never shown.
        MultiplayManager.Instance.onMPEvent -= this.HandleMPEvent;
        mInstance = null;
    }

    void Start()
    {
        SetShow(false);
		Hide_FormDetailInfo();
    }

    public void ShowByStory(int nStoryID)
    {
        m_nShowStoryID = nStoryID;
        // If rewards are already cached, the grid is filled at once. Otherwise it shows three
        // empty slots until the LOAD_STORY_REWARD event triggers RefreshGrid.
        SetShow(true);
        if (null == Hero.MyHero.GetStoryReward(nStoryID))
        {
            Game.Instance.RequestStoryReward(nStoryID);
        }
    }

    public void SetShow(bool bShow)
    {
        // Acts only on a real change of state, so the event handler is never added twice.
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                MultiplayManager.Instance.onMPEvent += this.HandleMPEvent;
                RefreshGrid(3);
            }
            else
            {
                MultiplayManager.Instance.onMPEvent -= this.HandleMPEvent;
            }
        }
    }

    private void HandleMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.LOAD_STORY_REWARD)
        {
            if (m_rootUI.activeSelf)
            {
                RefreshGrid(3);
            }
        }
    }

    private void RefreshGrid(int nCount = 3)
    {
        m_lstStoryReward = Hero.MyHero.GetStoryReward(m_nShowStoryID);
        if (null != m_lstStoryReward)
        {
             // The grid always has at least the requested slot count. For example, five rewards
             // give 5 slots, and one reward or a null list gives 3.
             nCount = Mathf.Max(nCount, m_lstStoryReward.Count);
        }
        m_grid.RefreshSlots (nCount);
        m_panel.ResetPosition ();
    }

    private List<Hero.StoryRewardBase> m_lstStoryReward = null;

    public Hero.StoryRewardBase GetItemByIndex(int nIndex)
    {
        if (null != m_lstStoryReward && nIndex < m_lstStoryReward.Count)
        {
            return m_lstStoryReward[nIndex];
        }
        return null;
    }
	
	
		//礼物相关
	List<ItemInfo> itemBaseIds;
	public ItemInfo findItemBaseById(int i)
	{
		if (itemBaseIds != null && i >= 0 && i < itemBaseIds.Count)
		{
			return itemBaseIds[i];
		}
		// Out-of-range indices get a new item with id -1 instead of null.
		return new ItemInfo(){id=-1};
	}

	public void SetShowGift(bool bShow, List<ItemInfo> itemIds)
	{
		itemBaseIds = itemIds;
		// The gift view stores its list first and does not subscribe to multiplayer events.
		if (m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
			if (bShow)
			{
				RefreshGiftGrid(Mathf.Max(itemIds.Count, 3));
			}
		}
	}
	private void RefreshGiftGrid(int nCount)
	{
		nCount = Mathf.Max(nCount, itemBaseIds.Count);
		
        m_grid.RefreshSlotsGift (nCount);
        m_panel.ResetPosition ();
    }
}
