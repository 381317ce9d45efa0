/*
 * Shows and hides the warehouse panel and keeps its two gold labels current. SetShow is the entry
 * point. Opening requests warehouse data, fills the labels, sorts the warehouse, and subscribes to
 * hero attribute changes and multiplayer events. Closing removes both subscriptions. While open,
 * the handlers refresh the labels when gold changes and re-sort when warehouse data loads.
 */
using UnityEngine;

/// <summary>
/// GameUIWarehouse
/// </summary>
public class GameUIWarehouse : MonoBehaviour
{

	// VARS
	public UILabel m_lblGold;
	public UILabel m_lblGoldVip;
	public GameObject m_uiRoot;
	
	// SINGLETON
	private static GameUIWarehouse mInstance;
	public static GameUIWarehouse Instance
	{
		get { return mInstance; }
	}
	
	// MONOBEHAVIOURS
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;

		// These removals also run when the panel was never opened; removing a handler that is not
		// attached leaves the event unchanged.
		Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
		MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
	}
	
	void Start()
	{
		SetShow(false);
	}

	// METHODS
	/// <summary>
	/// 显示/隐藏仓库
	/// </summary>
	/// <param name="bShow"></param>
	public void SetShow(bool bShow)
	{
		// Acting only on a real change keeps repeated SetShow(true) calls from attaching the
		// handlers twice.
		if (m_uiRoot.activeSelf != bShow)
		{
			m_uiRoot.SetActive(bShow);
			if (bShow)
			{
				Hero.MyHero.TryGetWarehouseData();
				Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
				m_lblGold.text = Hero.MyHero.Gold.ToString();
				m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
				// make sure the gird layout update
				Hero.MyHero.SortWarehouse();
				MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;
			}
			else
			{
				Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
				MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
			}
		}
	}

	void HandleMultiplayManagerInstanceonMPEvent (MPEventArgs args)
	{
		if (args.Type == MPETypes.LOAD_WAREHOUSE)
		{
			// make sure the gird layout update
			Hero.MyHero.SortWarehouse();
		}
	}
	/// <summary>
	/// 当前自己英雄数据改变
	/// </summary>
	/// <param name="type"></param>
	void HandleHeroMyHeroonAttrDataChanged (Hero.E_ATTR_DATA type)
	{
		if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
		{
			m_lblGold.text = Hero.MyHero.Gold.ToString();
			m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
		}
	}
}
