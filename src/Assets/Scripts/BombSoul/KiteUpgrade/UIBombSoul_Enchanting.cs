/*
 * Drives the enchant tab. RefreshData rebuilds the grid and selects its first child. SetDate fills
 * the labels, icon, cost and EnchantTable for the chosen item, or blanks them all for null.
 * RequestEquipEnchant records the item UID, plays an effect, blocks input with NoHIT and, 2.2
 * seconds later, EnEffectDelay sends the enchant request and clears the pending UID.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobleDefine;
public class UIBombSoul_Enchanting: MonoBehaviour {
    private static UIBombSoul_Enchanting m_Instance;
	public Enchanting_equipGrids m_EquipGrids;
	public UILabel   m_ItemName;
	public UILabel   m_ItemType;
	public UILabel   m_ItemGS;
	public UILabel   m_ItemNowEnchanting;
	public UILabel   m_ItemCost;
	public UISprite  m_Icon;
	public UISprite  m_IconBackground;
    /// <summary>
    /// This holds the UID of the item shown in SetDate, or 0 when nothing is shown.
    /// </summary>
    public int       m_EnchantItemUID;
    public int       m_EnchantCost;
	public GameObject m_EnchantEffect;
	[HideInInspector]
	public List<UISprite>     UIEnchantingSlotcheck = new List<UISprite>();
	[HideInInspector]
	public List<string>     Enchanting_pro_label = new List<string>();
	public static UIBombSoul_Enchanting Instance{
		get{return m_Instance;}
	}
    UICamera     m_clickCamera;
    
    /// <summary>
    /// This holds the item waiting for the delayed request, and 0 means nothing is pending.
    /// </summary>
    int          m_nEnItemUID = 0;
    void Awake () {
        m_Instance = this;
    }
	void OnEnable () {
		// Hiding the effect each time the tab opens stops a previous playback from still showing.
		m_EnchantEffect.SetActive(false);
	}
	/// <summary>
	/// Clears ItemListTemp and fills it, keyed by ItemUID, with every backpack or equipped item
	/// that is equipment of quality 5. It returns how many it added.
	/// </summary>
	public int GetEnchantingAmount()
	{
		int            num = 0;
		ItemListTemp.Instance.ClearData();
		for(int i=0, imax=Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i<imax; ++i)
		{
			InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
			if (item != null&&item.IsEquip()&&item.baseItem.quality == 5)
			{				
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
				num ++;
				
			}
		}
		for(int i = 0, imax = Hero.MyHero.myRoleData.Equipments.Length; i < imax; ++i)
		{
			InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
			if (item != null&&item.IsEquip()&&item.baseItem.quality == 5)
			{					
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
				num ++;
				
			}
		}
		
		return num;
	}
	public int GetEnchantingProAmount( InvGameItem item )
	{
		int            num = 10;
		#region test
		for(int i=0; i<10; ++i)
		{			
			Enchanting_pro_label.Add("i: "+i);
		}
		#endregion
		return num;
	}
	public void DisableEnchantingSlot()
	{
		foreach(UISprite ui in UIEnchantingSlotcheck)
		{
			ui.enabled = false;
		}
	}
	public void RefreshData()
	{
        m_EquipGrids.RefreshGrid();
        // The first child's slot value is an ItemUID and is used as the key into ItemListTemp. Its
        // check sprite is enabled to show that child as selected.
        if (m_EquipGrids.transform.childCount > 0)
        {
            SetDate(ItemListTemp.Instance.ItemList[m_EquipGrids.transform.GetChild(0).GetComponent<EnchantingItemSlot>().slot]);
            m_EquipGrids.transform.GetChild(0).GetComponent<EnchantingItemSlot>().UIcheck.enabled = true;
        }
        else
        {
            // An empty grid clears the detail view through SetDate's null branch.
            SetDate(null);
        }
        
	}
	public void SetDate(InvGameItem item)
	{
		if (item != null)
		{
            m_EnchantItemUID = item.ItemUID;
			m_ItemName.text = item.nameHtml;
			EItemType itype = (EItemType)item.baseItem.type;
			m_ItemType.text = GameConfig.GetString(itype.ToString());
            
			m_IconBackground.color = (item != null) ? item.ItemColor : Color.white;
			m_IconBackground.enabled = true;
			m_Icon.atlas = item.baseItem.iconAtlas;
			m_Icon.spriteName = item.baseItem.iconName;
			m_Icon.enabled = true;
			m_Icon.MakePixelPerfect();
            // Score text is only written for equipment that is neither ToMaterial nor ToItem, and
            // the label is left untouched otherwise.
            if (item.baseItem.type != (int)EItemType.ToMaterial && item.baseItem.type != (int)EItemType.ToItem && item.IsEquip())
            {
                string Eq_gs = GameConfig.GetString("TIP_EQUIPSCORE") + "[ffff00]" + item.GetEquipGS();
                m_ItemGS.text = Eq_gs;
            }
			// An m_EnchantID of 0 means no enchant. Any other value is cast to EQUIP_PROPERTY, and
			// its enum name is used as the string key.
			if (item.m_EnchantID !=0 )
			{
				m_ItemNowEnchanting.text = ItemTipPanel.kBlue + GameConfig.GetString(((EQUIP_PROPERTY)item.m_EnchantID).ToString());
			}
			else
			{
				m_ItemNowEnchanting.text = ItemTipPanel.kBlue + GameConfig.GetString("NO_ENCHANT");
			}
			m_EnchantCost = item.GetEnchantCost();
			m_ItemCost.text = string.Format(GameConfig.GetString("ENCHANTINGCOST"),m_EnchantCost);
			EnchantTable.Instance.RefreshTable(item);
		}
		else {
              m_EnchantItemUID = 0;
			m_ItemName.text = string.Empty;
			m_ItemType.text = string.Empty;
			m_IconBackground.enabled = false;
			m_Icon.enabled = false;
			m_ItemGS.text = string.Empty;
			m_ItemNowEnchanting.text = string.Empty;
            m_EnchantCost = 0;
			// The cost line is still formatted with 0, so the label keeps its layout when nothing
			// is selected.
			m_ItemCost.text = string.Format(GameConfig.GetString("ENCHANTINGCOST"),m_EnchantCost);
			EnchantTable.Instance.RefreshTable(item);
		}
		
	}
    public void RequestEquipEnchant( int nItemUID )  {
        m_nEnItemUID = nItemUID;
        m_EnchantEffect.SetActive(true);
        if(m_EnchantEffect.particleSystem != null) 
		{
			m_EnchantEffect.particleSystem.Clear();
			m_EnchantEffect.particleSystem.Stop();
			m_EnchantEffect.particleSystem.Play();
        }
        // NoHIT stays active until EnEffectDelay turns it off 2.2 seconds later.
        UIBombSoulPanel.Instance.NoHIT.SetActive(true);
        Invoke("EnEffectDelay", 2.2f);
    }
    public void EnEffectDelay()
    {
        if (m_nEnItemUID > 0)
        {
            // Resetting to 0 after sending means a repeated call without a new RequestEquipEnchant
            // sends nothing.
            Game.Instance.RequestEquipEnchant(m_nEnItemUID);
            m_nEnItemUID = 0;
        }
        UIBombSoulPanel.Instance.NoHIT.SetActive(false);
    }
}
