/*
 * Runs the equipment soul-injection panel. It counts eligible equipment from the backpack and worn
 * slots, shows the chosen item with its soul cost per injection, and sends injection or free
 * re-injection requests. Slots call SetData on a click, and property rows come from
 * InjectionGrids. EquipInjectSoul needs a non-zero property id. During the 2.2 s effect the shared
 * blocker on UIBombSoulPanel stays active, then EffectDelay sends the request and clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class InjectSoulPanel : MonoBehaviour {

    public static InjectSoulPanel mInstance;
		
	public GameObject m_Detail;
	public GameObject m_Normal;
	
	public UISprite m_Icon;
	
	public UISprite m_Quality;
	public UILabel 	m_Num;
	
	public UILabel m_ItemName;
	public UILabel m_GS;
	public UILabel m_SoulStar;
	public UILabel m_InjectCost;
	
    public UIEquipPropertySoulGrid m_SoulGrids;

    public InvGameItem m_SelectItem;
    public GameObject m_learnSoulEffect;

    int m_CurrentCost = 0;
    
	public List<UISprite> m_checkList = new List<UISprite>();
	public List<UISprite> m_checkPropertylist = new List<UISprite>();
	
	UICamera m_clickCamera;
	
	int m_proID; 
	
	public UILabel m_txtCurRoleSoul = null;
	public SoulLiquid m_Yeti = null;
    public int m_propertyID { get; set; }
	
    /// <summary>
    /// Cost factor per equipment slot, indexed by the item's slot value and used by
    /// GetSoulCostAmount.
    /// </summary>
    float[] equippart = 
    {
        0,
        2f,
        1f,
        2f,
        1f,
        1.6f,
        1f,
        0,
        0,
        1f,
        1.6f
    };
    public static InjectSoulPanel Instance
    {
        get
        {
            return InjectSoulPanel.mInstance;
        }
    }

    void Awake()
    {
        InjectSoulPanel.mInstance = this;
    }

    /// <summary>
    /// Each time the panel opens it returns to the list view with the effect hidden.
    /// </summary>
    void OnEnable()
    {
        m_Detail.SetActive(false);
        m_Normal.SetActive(true);
        m_learnSoulEffect.SetActive(false);
    }

    void Start()
    {
		RefreshRoleSoulValue(true);
        Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
    }

    void OnDestroy()
    {
        InjectSoulPanel.mInstance = null;
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(HandleHeroMyHeroonAttrDataChanged);
    }
    private void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.SOULPOINT:
                RefreshRoleSoulValue(false);
                break;
        }
    }
	
	/// <summary>
	/// Resets the chosen property to none before rebuilding the equipment grid, so EquipInjectSoul
	/// refuses until a property is picked again.
	/// </summary>
	public void RefreshDate()
	{
		InjectSoulPanel.Instance.m_propertyID =0 ;
		EquipInjectSoulGrids.Instance.RefreshGrid();
	}
	
	/// <summary>
	/// Clears the shared item list, then refills it keyed by item UID. Backpack items come first,
	/// then worn equipment. An item is added if it is equipment with at least one property and a
	/// base type other than 10 or 11. Returns the number added.
	/// </summary>
	public int GetInjectAmount()
	{
		int count = 0;
		ItemListTemp.Instance.ClearData();
		//背包里得装备
		int maxBackPackCount = Hero.MyHero.HeroBackpack.MaxCountOfBackpack;
			
		for (int i=0,imax = maxBackPackCount;i<imax;++i)
		{
			 InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
			
			if (item == null)
				continue;
			
			if(item.IsEquip()&&item.EquipProperty.Count>0&&item.baseItem.type!=10&&item.baseItem.type!=11 )
			{
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
				count++;
			}
		}
		
		//角色身上的装备
		for (int i=0,imax = Hero.MyHero.myRoleData.Equipments.Length;i<imax;++i)
		{
			InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
			
			if (item == null)
				continue;
			
			if(item.IsEquip()&&item.EquipProperty.Count>0&&item.baseItem.type!=10&&item.baseItem.type!=11)
			{
				ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);	
				count++;
			}		
		}	
		
		return count;
	}
	
	/// <summary>
	/// Hides every item check mark before a slot shows its own.
	/// </summary>
	public void DisableCheck()
	{
		foreach(UISprite sprite in m_checkList)
		{
			sprite.enabled = false;	
		}
	}
	
	/// <summary>
	/// Resets every property checker to the same sprite name.
	/// </summary>
	public void DisablePropertyCheck()
	{
		foreach(UISprite sprite in m_checkPropertylist)
		{
			sprite.spriteName = "mpRoomTitle";	
		}
	}
	
	

    public int GetSoulCostAmount(InvGameItem item)
    {
        int needsoulvalue = 0;
        // Cost is limit level × slot factor × 10, truncated. For example, limit level 30 with a
        // factor of 1.6 gives 30*1.6*10 = 480.
        needsoulvalue = (int)((float)item.baseItem.limitlevel * equippart[(int)item.baseItem.slot] * 10f);
        return needsoulvalue;
    }
	
	/// <summary>
	/// Null input leaves the panel unchanged. The cost is stored so that EquipInjectSoul can
	/// compare it to the hero's soul.
	/// </summary>
	public void SetData(InvGameItem item)
	{
		if(item == null)
			return;

        m_SelectItem = item;
		
		m_Icon.atlas = item.baseItem.iconAtlas;
        m_Icon.spriteName = item.baseItem.iconName;
        m_Icon.MakePixelPerfect();
        m_ItemName.text = item.nameHtml;
		m_GS.text = GameConfig.GetString("TIP_GS")+" "+item.GetEquipGS().ToString();
		m_SoulStar.text = GameConfig.GetString("SOUL_INJECTSTARLV");
        m_CurrentCost = GetSoulCostAmount(item);
        m_InjectCost.text = string.Format(GameConfig.GetString("SOUL_COSTPERTIME"), m_CurrentCost);
        m_Quality.color = (item != null) ? item.ItemColor : Color.white;
		m_Quality.enabled = item != null;
		
        // Worn items are marked with E.
        if (item.IsOnEquip)
		    m_Num.text = "E";
		else
			m_Num.text = "";
        m_SoulGrids.refreshGrid(item);
        InjectionGrids.Instance.RefreshGrids(item);
	}

    /// <summary>
    /// Stores the property id for EffectDelay. Shows a message and stops when no property is chosen
    /// or the cost exceeds the hero's soul. Otherwise it plays the effect, blocks input and sends
    /// the request 2.2 s later.
    /// </summary>
    public void EquipInjectSoul(int propertyID)
    {
        m_proID = propertyID;
        if (propertyID == 0)
        { 
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("INJECT_PROPERTYTYPE"),null);
			return;
        }
        if (m_CurrentCost > Hero.MyHero.SoulPoint)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("INJECT_SOULLESS"), null);
            return;
        }
        m_learnSoulEffect.SetActive(true);
        if (m_learnSoulEffect.particleSystem != null)
        {
            m_learnSoulEffect.particleSystem.Clear(true);
            m_learnSoulEffect.particleSystem.Stop(true);
            m_learnSoulEffect.particleSystem.Play(true);
        }

        UIBombSoulPanel.Instance.NoHIT.SetActive(true);
        Invoke("EffectDelay", 2.2f);
    }

    public void EffectDelay()
    {
        Game.Instance.RequestEquipSoulInfuse(ITEM_OP_CODE.SOUL_INFUSE, m_SelectItem.ItemUID, m_proID);
        UIBombSoulPanel.Instance.NoHIT.SetActive(false);
    }

    /// <summary>
    /// Asks for confirmation; on yes, a refresh request is sent for the selected item with property
    /// 0.
    /// </summary>
    public void FreeReinject()
    {
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("INJECT_REINJECTFREE"), comfirmReinject,false);
    }

    private bool comfirmReinject(bool b)
    {
        if (b)
        {
            Game.Instance.RequestEquipSoulInfuse(ITEM_OP_CODE.SOUL_REFRESH, m_SelectItem.ItemUID, 0);
        }
        else
        { 
        }
        return false;
    }

   /// <summary>
   /// True snaps the gauge, as on Start; false goes through SetDestRate, as on soul-point events.
   /// </summary>
   public  void RefreshRoleSoulValue(bool IsOnEnable)
    {
        m_txtCurRoleSoul.text = Hero.MyHero.SoulPoint.ToString() + "/" + Hero.MyHero.SoulMaxPoint;
        if (m_Yeti != null)
        {
            if (IsOnEnable)
            {
                m_Yeti.SetRateImmediately((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            }
            else
            {
                m_Yeti.SetDestRate((float)Hero.MyHero.SoulPoint / (float)Hero.MyHero.SoulMaxPoint);
            }
        }
    }
}
