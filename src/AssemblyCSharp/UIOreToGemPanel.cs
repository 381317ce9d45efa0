/*
 * Drives the ore-to-gem exchange screen. Picking a grid slot stores the ore in kItem. OnSelect
 * then puts it in the hole and fills the target popup with that ore's gem formulas, and a popup
 * choice sets m_SelectFormula and enables the exchange button. OnCharge checks the selection and
 * backpack space, asks for an amount, confirms it and sends the exchange request. The server's
 * success event refreshes the grid, and its failure event shows a message.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIOreToGemPanel : MonoBehaviour
{
	public GameObject RootUI;
	public GameObject Main_panel;
	public GameObject ItemList_dispart;
	
	public static UIOreToGemPanel mInstance;
	
	public UISprite HoleItem;
	public UIWidget backcolor;
	
	public UILabel lbl_Diamond;
	public UILabel lbl_Coins;
	
	public UIOreToGemGrid m_ShowGrid;
	public UIDispartShowPanel m_LeftShow;
	public UIPopupList m_TargetSelect;
	public EnableButton m_BtnExchange;
	
	private OreToGemSlot m_preSlot;
	private int m_nGoldItemID;
	private OreToGemFormula m_SelectFormula;
	/// <summary>
	/// Amount parsed from the input box, which the confirmation handler reads again.
	/// </summary>
	private int m_InputAmount;
	[HideInInspector]public List<UISprite> UIfixSlotcheck = new List<UISprite>();
	
	public Dictionary<int,InvGameItem> Dispart_item_list = new Dictionary<int,InvGameItem>();
	
		// property
	public InvGameItem kItem
	{
		get;
		set;
	}
	public int Slot_type
	{
		get;
		set;
	}
	
	// get
	public static UIOreToGemPanel Instance
	{
		get { return mInstance; }
	}
	
	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}
	
	void Start()
	{
		
		SetShow(false);
	}

	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= HandleExchangeMsg;
	}
	
	void refreshcoins()
	{
		lbl_Diamond.text =  Hero.MyHero.VipGold.ToString();
		lbl_Coins.text =    Hero.MyHero.Gold.ToString();
	}
	
	public void SetShow(bool bValue)
	{
		// Acts only when the shown state changes, so repeated calls do not subscribe
		// HandleExchangeMsg twice.
		if (RootUI.activeSelf!= bValue)
		{
			RootUI.SetActive(bValue);
			Main_panel.SetActive(bValue);
			
			if (bValue)
			{
				Inintialize();
				RefreshItemGrid();
				MultiplayManager.Instance.onMPEvent += HandleExchangeMsg;
			}
			else
			{
				MultiplayManager.Instance.onMPEvent -= HandleExchangeMsg;
			}
		}
	}
	
	public void DisableUIfixSlot()
	{
		foreach(UISprite i in UIfixSlotcheck)
		{
			i.enabled = false;
		}
	}
	
	public void Inintialize()
	{
		refreshcoins();
		kItem = null;
		m_BtnExchange.Disable();
	}

	public void OnSlotClick(OreToGemSlot slot, InvGameItem item)
	{
		if (m_preSlot != null && m_preSlot != slot)
		{
			m_preSlot.EnableCheck(false);
		}
		
		m_preSlot = slot;
		m_preSlot.EnableCheck(true);
		kItem = item;
		// A new ore clears the hole and the popup, so a target must be picked again.
		AddItemToHole(null);
		m_BtnExchange.Disable();
		if(m_LeftShow != null)
        {
			m_LeftShow.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(kItem,false);
			m_LeftShow.LeftShow_explain.SetActive(false);
			m_LeftShow.LeftShow_Dispart.SetActive(true);
			m_LeftShow.Data_NorDetail.SetActive(true);
		}
	}
	
	public void OnSelect()
	{
		AddItemToHole(kItem);
	}
	
	public void OnCharge()
	{
		if (kItem == null)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TXT_SELECTOREFIRST"),null);
			return;
		}
		if(m_SelectFormula == null)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TXT_SELECTGEMFIRST"),null);
			return;
		}
		if(Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
			return;
		}
		// Input is limited to numbers, and the reply goes to HandleAmountInput.
		GameUIMessageBox.DoInputBox(GameConfig.GetString("LBL_BUYNUM2"), HandleAmountInput, GameConfig.GetString("UICONFIRM"), "1", INPUT_TYPE.OnlyNumber, 5);
	}
	
	public void AddItemToHole(InvGameItem item)
    {
		if (item != null)
        {
			HoleItem.atlas = item.baseItem.iconAtlas;
			HoleItem.spriteName = item.baseItem.iconName;
			HoleItem.MakePixelPerfect();
			
			backcolor.color = item != null ? item.ItemColor : Color.white;
	        backcolor.enabled = true;
			HoleItem.enabled =true;
          	// The popup is filled from kItem, not from the argument; OnSelect passes kItem, so the
          	// two match there.
          	SetSortShow(kItem.baseItem.uid);
		}
        else
        {
			backcolor.enabled = false;
			HoleItem.enabled =false;
			// The popup keeps one blank entry and stops taking clicks.
			m_TargetSelect.items.Clear();
			m_TargetSelect.items.Add(" ");
        	m_TargetSelect.selection = m_TargetSelect.items[0];
			m_TargetSelect.collider.enabled = false;
			m_BtnExchange.Disable();
		}
	}

    private bool HandleAmountInput(bool b, string amount)
    {
        // Cancel, empty input or "0" closes the box without an exchange; every path returns true.
        if (!b || amount == string.Empty || amount == "0")
        {
            return true;
        }
		
		if(m_SelectFormula == null)
		{
			return true;
		}
		
        // Text that fails to parse, such as "abc", leaves 0; the confirm box then shows 0, and
        // HandlerMsgBox2 does nothing because it needs an amount above zero. A negative entry such
        // as "-12" becomes 12.
        int.TryParse(amount, out m_InputAmount);
		m_InputAmount =Mathf.Abs(m_InputAmount);
		
        if (m_InputAmount > 99999)
        {
            m_InputAmount = 99999;
            amount = "99999";
        }

		ItemBase Item_gold = GameConfig.Instance.ItemDatabase.FindItemByID(m_SelectFormula.m_GoldItemID);
		ItemBase Item_goods = GameConfig.Instance.ItemDatabase.FindItemByID(m_SelectFormula.m_GoodsItemID);

		// The format receives the amount and a name twice: first for the gold item spent, then for
		// the goods item received.
		string msg = string.Format(GameConfig.GetString("TXT_CONFORM_ORETOGEM"), m_InputAmount,Item_gold.name,m_InputAmount,Item_goods.name);
		
		GameUIMessageBox.DoMessageBox(msg, HandlerMsgBox2, false);
        return true;
    }
	public bool HandlerMsgBox2(bool bYes)
    {
        if (bYes && m_InputAmount > 0 && m_SelectFormula != null)
        {
            // Space and the owned count of the formula's gold item are checked again at
            // confirmation; for example, owning 3 with an amount of 5 gives NOT_ENOUGH_EXCHANGE.
            if(Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
				return true;
			}
			
			int cur_cnt = Hero.MyHero.GetItemCountByBaseItemUID(m_SelectFormula.m_GoldItemID);
			if(cur_cnt < m_InputAmount)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_EXCHANGE"), null);
				return true;
			}
			
			Game.Instance.RequestBuyExchangeGoodID2(m_SelectFormula.m_GoodsID, m_SelectFormula.m_GoldItemID, m_InputAmount,m_SelectFormula.m_ExchangeType);
        }
        return true;
    }
	
	private void OnTargetSelect(string val)
    {
		// The chosen text is matched against the goods names of the current gold item's formulas,
		// and the first equal name wins. No match, such as the prompt entry, leaves
		// m_SelectFormula null and the button disabled.
		List<int> ListIndex = GameConfig.Instance.OreToGemFormula.GetItemListsByGoldID(m_nGoldItemID);
		if(ListIndex==null)
        {
			return;
		}
		m_SelectFormula = null;
		for (int i = 0; i < ListIndex.Count; i++)
		{
			OreToGemFormula formula = GameConfig.Instance.OreToGemFormula.GetDataByGoodsID(ListIndex[i]);
			if(formula!=null)
			{
				if(string.Compare(val,formula.m_GoodsName)==0)
				{
					m_SelectFormula = formula;
					m_BtnExchange.Enable();
					return;
				}
			}
		}
		m_BtnExchange.Disable();
	}
	
	private void InitSortShow()
	{
		int nFirst = GameConfig.Instance.OreToGemFormula.GetFirstGoldID();
		
		SetSortShow(nFirst);
	}
	
	private void SetSortShow(int nGold)
	{
		
		m_nGoldItemID = nGold;
		m_TargetSelect.items.Clear();
		List<int> ListIndex = GameConfig.Instance.OreToGemFormula.GetItemListsByGoldID(nGold);
		// When the gold item has no formulas, the popup shows a single blank, unclickable entry.
		if(ListIndex==null)
        {
			m_TargetSelect.items.Add(" ");
        	m_TargetSelect.selection = m_TargetSelect.items[0];
			m_TargetSelect.collider.enabled = false;
			return;
		}
		m_TargetSelect.collider.enabled = true;
		// Entry 0 is a prompt, so formula names start at index 1, and the shown selection is the
		// prompt.
		m_TargetSelect.items.Add(GameConfig.GetString("PleaseChoose"));
		for (int i = 0; i < ListIndex.Count; i++)
		{
			OreToGemFormula formula = GameConfig.Instance.OreToGemFormula.GetDataByGoodsID(ListIndex[i]);
			if(formula!=null)
			{
				m_TargetSelect.items.Add(formula.m_GoodsName);
			}
			// m_SelectFormula is preset to the first listed formula's lookup result, which may be
			// null, while the popup still shows the prompt.
			if( i == 0 ){
				m_SelectFormula = formula;
			}
		}
		m_TargetSelect.selection = m_TargetSelect.items[0];
	}
		
    private void HandleExchangeMsg(MPEventArgs args)
    {
		if(args.Type == MPETypes.EXCHANGEBUY_ITEM_OK)
		{
			RefreshItemGrid();
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYOK"),null);
		}
		else if(args.Type == MPETypes.EXCHANGEBUY_ITEM_FAIL)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYFAIL"),null);
		}     
    }
	private void RefreshItemGrid()
	{	
		if (m_ShowGrid != null)
		{
			m_ShowGrid.RefreshGrid();
		}
		
		// After an exchange, or when the panel opens, any selection is dropped and the hole and
		// popup are reset.
		kItem = null;
		backcolor.enabled = false;
	    HoleItem.enabled =false;
		AddItemToHole(null);
		m_BtnExchange.Disable();
	}
}
