/*
 * Drives the equipment advance tab. RefreshData rebuilds the item grid and returns to the empty
 * state. A clicked UpgradeItemSlot calls SetData, which shows the cost and the before and after
 * properties and enables the add button. RequestEquipAdvance plays an effect, blocks input with
 * NoHIT and, 2.2 seconds later, sends the advance request for m_kItem.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIBombSoul_Advance : MonoBehaviour {
	private static UIBombSoul_Advance m_Instance;
	public static UIBombSoul_Advance Instance{
		get{return m_Instance;}
	}
	public GameObject       m_Detail;
	public GameObject       m_Normal;
	public Upgrade_equipGrids m_EquipGrids;
	[HideInInspector]
	public InvGameItem                m_kItem;
	public  UILabel         m_LabelAdvanceCost;
	public int              m_AdvanceCost;
	private float[]         m_partData = new float[]{0,2,1,2,1,1.6f,1,0,0,1,1.6f};
	public UIEquipProperty  m_AllDataOne;
	public UIEquipProperty  m_AllDataTwo;
	public GameObject       m_AddToButton;
	public List<UISprite>   UIAdvanceSlotcheck = new List<UISprite>();
	public GameObject       m_AdvanceEffect;
	
	void Awake () {
        m_Instance = this;

    }
	/// <summary>
	/// Clears ItemListTemp and refills it, keyed by ItemUID, with backpack items and then equipped
	/// items whose base uid appears in m_AdvanceItemList. It returns how many were added, which
	/// Upgrade_equipGrids uses as the child count.
	/// </summary>
	public int GetAdvanceAmount()
	{
		int            num = 0;
		ItemListTemp.Instance.ClearData();
		for(int i=0, imax=Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i<imax; ++i)
		{
			InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
			if (item != null&&upgradeItemConfig.m_AdvanceItemList.ContainsKey(item.baseItem.uid))
			{
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
				num ++;
				
			}
		}
		for(int i = 0, imax = Hero.MyHero.myRoleData.Equipments.Length; i < imax; ++i)
		{
			InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
			if (item != null&&upgradeItemConfig.m_AdvanceItemList.ContainsKey(item.baseItem.uid))
			{				
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
				num ++;
				
			}
		}
		
		return num;
	}
	public void RefreshData()
	{
		DisableUpgradeSlot();
		m_Detail.SetActive(false);
		m_Normal.SetActive(true);
		// The grid refresh calls GetAdvanceAmount, which repopulates ItemListTemp before the slots
		// read from it.
		m_EquipGrids.RefreshGrid();
		m_AddToButton.SetActive(false);
	}
	public void SetData(InvGameItem item)
	{
		if (item != null)
		{
			m_Detail.SetActive(true);
			m_Normal.SetActive(false);
			m_AdvanceCost = GetCostPrice(item);
			m_LabelAdvanceCost.text = string.Format(GameConfig.GetString("BOMBSOUL_UPGRADECOST"),m_AdvanceCost.ToString());
			m_AllDataOne.ShowItemDetails(item,false);
			// The second panel previews the result item built by GetTwoItem, with its flag set to
			// true, unlike the first panel.
			m_AllDataTwo.ShowItemDetails(GetTwoItem(item),true);
			m_kItem = item;
			m_AddToButton.SetActive(true);
		}
	}
	private int GetCostPrice(InvGameItem item)
	{
		int cost = 0;
		// Cost is limitlevel times the quality modulus times 150. For example, a level 30 item
		// whose quality entry is 2 costs 30 * 2 * 150 = 9000.
		cost = item.baseItem.limitlevel * Tools.COST_QUALITY_MODULUS[item.baseItem.quality] * 150;
		return cost;
	}
	private InvGameItem GetTwoItem(InvGameItem item)
	{
		InvGameItem item_two = null;
		// The item's base uid is expected to be a key in m_AdvanceItemList. The preview is created
		// at the source item's LimitLevel.
		int upgradeItemID = upgradeItemConfig.m_AdvanceItemList[item.baseItem.uid].m_ItemTwoUID;
		item_two = InvGameItem.createNewItem(upgradeItemID,item.LimitLevel,false);
		return item_two;
	}
	public void DisableUpgradeSlot()
	{
		foreach(UISprite ui in UIAdvanceSlotcheck)
		{
			ui.enabled = false;
		}
	}
	
	public void RequestEquipAdvance()
	{
		if (m_AdvanceEffect!= null)
		{
			m_AdvanceEffect.SetActive(true);
			if(m_AdvanceEffect.particleSystem != null) 
			{
				m_AdvanceEffect.particleSystem.Clear();
				m_AdvanceEffect.particleSystem.Stop();
				m_AdvanceEffect.particleSystem.Play();
			}
			// The request is only scheduled when NoHIT exists, and nothing at all happens when
			// m_AdvanceEffect is null.
			if (UIBombSoulPanel.Instance.NoHIT != null)
			{
				UIBombSoulPanel.Instance.NoHIT.SetActive(true);
				Invoke("EnEffectDelay",2.2f);
			}
		}	
	}
	/// <summary>
	/// Invoke calls this by its name as a string, so renaming it stops the request from being sent.
	/// </summary>
	public void EnEffectDelay()
	{
		if (m_kItem != null)
		{
			Game.Instance.RequestEquipAdvance(m_kItem.ItemUID);
		}
		UIBombSoulPanel.Instance.NoHIT.SetActive(false);
	}
	
}
