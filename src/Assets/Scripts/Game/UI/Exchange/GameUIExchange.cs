/*
 * Runs the exchange shop panel through a static Instance that slots and buttons call.
 * SetShow(true) resets page, category and selection, subscribes to multiplayer events and requests
 * the category list. REQUEST_EXCHANGE_ITEM_OK then fills the grid, whose slots read items through
 * GetItemByIndex from the current category and page. Clicking an item shows its details and
 * previews it on the dummy model. Buying checks the held amount and backpack space, asks for
 * confirmation and sends the request; the result events reread the amount and show a message.
 */
using UnityEngine;

public class GameUIExchange : UIItemSetBase 
{
	public InGameDummy m_dummy;
    public ExchangeGrid m_grid;
    public UILabel m_lblLoading;
    public UILabel m_lblExchange;
    public GameObject m_rootUI;

    public GameObject m_leftAttributesPanel;
    public ItemDetailPanel m_detailPanel;
    public UILabel m_contentDesc;
    public UILabel m_contentTitle;

    private int nCurSort = 0;

    public UIDraggablePanel m_itemPanel;
    public GameObject m_btnPrevPage;
    public GameObject m_btnNextPage;
	
	public GameObject m_dummyRoot;
	/// <summary>
	/// Captured once, on the first show, and used by SetDummyActive to bring the preview model
	/// back.
	/// </summary>
	private Vector3 m_dummyLocalPosition;
	private bool nIsDress;
	
	private static GameUIExchange mInstance;
	
    public static GameUIExchange Instance
    {
        get
        {
            return mInstance;
        }
    }
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
        MultiplayManager.Instance.onMPEvent -= HandleExchangeManagerInstanceonRequestSuccess;
		mInstance = null;
	}

	// Use this for initialization
	void Start () 
    {
        m_grid.ItemSets = this;
		SetShow(false);
	}

    public void SetShow(bool bShow)
    {
        // Acting only when the state really changes keeps the event handler from being added twice
        // by repeated SetShow(true) calls.
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);

            if (bShow)
            {
                m_viewItem = null;
                nIsDress = false;
                nCurSort = 1;
                m_curPageForShown = 0;
                ExchangeSortSlot.SetFoucs(nCurSort);
                ExchangeItemSlot.ClearSelectedStatus();
                SetExchangeNum();

                // This must run before ShowAttributes below, which calls SetDummyActive(false) and
                // moves the root away; a zero value means nothing has been captured yet.
                if (m_dummyLocalPosition.Equals(Vector3.zero))
                {
                    m_dummyLocalPosition = m_dummyRoot.transform.localPosition; //计算得出模型位置
                }
				
                if (m_dummy != null)
                {
                    m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
                }
				
				ShowAttributes(); //显示人物属性
				SetDefaultText(); //初始化文字

                // Added on show and removed on hide or destroy; the results of the list request
                // below arrive through it.
                MultiplayManager.Instance.onMPEvent += HandleExchangeManagerInstanceonRequestSuccess;

                m_lblLoading.enabled = true;
                m_grid.RefreshSlots(nCurSort);
                ExchangeManager.Instance.RequestListBySort(nCurSort);
            }
            else
            {
                MultiplayManager.Instance.onMPEvent -= HandleExchangeManagerInstanceonRequestSuccess;
            }
        }
    }

    /// <summary>
    /// Item id counted in the backpack as the amount held for paying exchange prices; it is also
    /// passed with each buy request.
    /// </summary>
    private int nExchangeID = 520001;
    private void SetExchangeNum()
    {
        if (m_lblExchange != null)
        {
            m_exchangeNum = Hero.MyHero.HeroBackpack.GetItemAmount(nExchangeID);
            m_lblExchange.text = "" + m_exchangeNum;
        }
    }

    private int PageOfShown = 6;
    public void SelectSort(int nSort)
    {
        // Only a new category drops the dress state and returns to the attribute view;
        // ShowAttributes runs before nCurSort changes but does not read it.
        if (nCurSort != nSort)
        {
			nIsDress = false;
          	ShowAttributes(); //显示人物属性
            nCurSort = nSort;
        }
        ButtonShowAttributes.SetActive(false);
        ButtonShowDummy.SetActive(false);

        // Clears all slot texts and highlights, then refreshes six slots so they read the items of
        // the current page.
        m_grid.SetClean();
        m_grid.RefreshSlots(PageOfShown);
        m_viewItem = null;
        m_detailPanel.Clear();
        SetDefaultText();
        m_itemPanel.ResetPosition();

        // Example: 13 items give a last page of 2, so on page 2 only the previous button shows.
        m_btnPrevPage.SetActive(m_curPageForShown != 0);
        m_btnNextPage.SetActive(m_curPageForShown != GetMaxIndexPage());
    }

    private void HandleExchangeManagerInstanceonRequestSuccess(MPEventArgs args)
    {
        if (args.Type == MPETypes.REQUEST_EXCHANGE_ITEM_OK)
        {
            m_grid.RefreshSlots(PageOfShown);
            m_lblLoading.enabled = false;

            m_btnPrevPage.SetActive(m_curPageForShown != 0);
            m_btnNextPage.SetActive(m_curPageForShown != GetMaxIndexPage());
		}
        else if (args.Type == MPETypes.EXCHANGEBUY_ITEM_OK)
        {
            SetExchangeNum();
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYOK"));
        }
        else if (args.Type == MPETypes.EXCHANGEBUY_ITEM_FAIL)
        {
            SetExchangeNum();
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYFAIL"));
        }
    }

    public override InvGameItem GetItemByIndex(int nIndex)
    {
        // Maps a slot on the current page to an index in the whole category; for example, page 2,
        // slot 3 gives 2*6+3 = 15.
        int nR = m_curPageForShown * PageOfShown + nIndex; 
        return ExchangeManager.Instance.GetItemByIndex(nCurSort, nR);
    }

    private int GetMaxIndexPage()
    {
        // Last page index, counted from zero: 13 items give 12/6 = 2, 12 items give 11/6 = 1, and
        // 0 items give 0.
        return Mathf.Max(GetCountBySort() - 1, 0) / PageOfShown;
    }

    public void NextPageOfShown()
    {
        int maxpage = GetMaxIndexPage();
        // Clamps to the last page: with a last page of 2, page 1 moves to 2 and page 2 stays at 2.
        if (m_curPageForShown + 1 >= maxpage)
        {
            m_curPageForShown = maxpage;
        }
        else
        {
            m_curPageForShown++;
        }

        SelectSort(nCurSort);
    }

    public void PrevPageOfShown()
    {
        if (m_curPageForShown - 1 <= 0)
        {
            m_curPageForShown = 0;
        }
        else
        {
            m_curPageForShown--;
        }

        SelectSort(nCurSort);
    }

    public int GetCountBySort()
    {
        return ExchangeManager.Instance.GetCountBySort(nCurSort);
    }

    public InvGameItem m_viewItem { get;set;}

    /// <summary>
    /// Shows the item's details. If it is a dress item the hero can equip, it is previewed on the
    /// dummy; otherwise the dummy goes back to the hero's own outfit. For equipment it also offers
    /// the button that switches to the other view.
    /// </summary>
    public override void OnClickItem(InvGameItem item)
    {
        m_viewItem = item;
        m_contentDesc.enabled = false;
        m_detailPanel.gameObject.SetActive(true);
        ItemTipPanel.ItemContentDesctiption(m_viewItem, m_detailPanel);

        if (item.IsDressItem() && Hero.MyHero.TestToEquip(item, false))
        {
            TryDressItem();
        }
        else
        {
            m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
        }
        if (item.IsEquip())
        {
			nIsDress = true;
            if (m_leftAttributesPanel.activeSelf)
            {
                ButtonShowDummy.SetActive(true);
			    ButtonShowAttributes.SetActive(false);
            }
            else
            {
                ButtonShowDummy.SetActive(false);
			    ButtonShowAttributes.SetActive(true);
            }
        }
        else
        {
			nIsDress = false;
			ButtonShowDummy.SetActive(false);
			ButtonShowAttributes.SetActive(false);
        }
    }


    public void ConfirmBuyItem()
    {
        if (m_viewItem == null || m_viewItem.ShopGoodID == 0)
        {
            return;
        }

        if (m_viewItem.ShopExchangePrice > m_exchangeNum)
        {
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_EXCHANGE"));
            return;
        }

        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
        {
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
            return;
        }
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGEXCHANGEBUY"), HandlerMsgBox, false);
    }

    /// <summary>
    /// Quantity chosen in the input box; it is kept static so HandlerMsgBox2 can read it after the
    /// confirm box closes.
    /// </summary>
    public static int amount { get; set; }

    public bool HandlerMsgBox2(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestBuyExchangeGoodID2(m_viewItem.ShopGoodID, this.nExchangeID, amount, 0);
        }
        return true;
    }

    public void ConfirmBuyItem2(int amount)
    {
        if (m_viewItem == null || m_viewItem.ShopGoodID == 0)
        {
            return;
        }

        // Backpack positions the quantity needs, rounded up by stack size: 25 with stacks of 10
        // gives 2 full stacks and a remainder, so 3, while 20 gives exactly 2.
        int g = amount % m_viewItem.baseItem.maxOfStack;
        if (g == 0)
        {
            g = amount / m_viewItem.baseItem.maxOfStack;
        }
        else//剩余
        {
            g = amount / m_viewItem.baseItem.maxOfStack + 1;
        }

        // Inside this method the parameter hides the static amount; HandlerMsgBox2 sends the
        // static value, which ExchangeItemButton sets to the same number first.
        if (m_viewItem.ShopExchangePrice * amount > m_exchangeNum)
        {
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_EXCHANGE"));
            return;
        }
        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < g)
        {
			GameUIMessageBox.DoMessageOKBox( GameConfig.GetString("BACKPACK_FULL"));
            return;
        }
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGEXCHANGEBUY"), HandlerMsgBox2, false);
    }

    public bool HandlerMsgBox(bool bYes)
    {
       if (bYes)
		{
            Game.Instance.RequestBuyExchangeGoodID(m_viewItem.ShopGoodID, this.nExchangeID, 0);
        }
        return true;
    }


    public void TryDressItem()
    {
        // Cloned so that the preview does not change the hero's own model array.
        int[] models = (int[])Hero.MyHero.DressingModels.Clone();
        models[(int)ItemBase.ConvertFromSlot(m_viewItem.baseItem.slot)] = m_viewItem.baseItem.uid;
        m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, models);
    }
	
	public static string StringCheck(int nOldValue, int nNewValue)
    {
        // Returns the signed change with a colour prefix: 10 to 14 gives kBlue+"+4", 14 to 10
        // gives kRed+"-4", and equal values give a blue +0.
        string sz = string.Empty;
        if(nNewValue>=nOldValue){
            sz = ItemTipPanel.kBlue+"+"+ (nNewValue-nOldValue);
        }else{
            sz = ItemTipPanel.kRed+"-"+(nOldValue - nNewValue);
        }
        return sz;
    }

    public GameObject ButtonShowDummy;
    public GameObject ButtonShowAttributes;

    public void ShowDummy()
    {
        ButtonShowDummy.SetActive(false);
        ButtonShowAttributes.SetActive(true);
		// Turns the model about y by 180 minus its current angle, for example from 30 by 150, so
		// that it ends at 180.
		m_dummy.mDummyPosition.Rotate(0, -m_dummy.mDummyPosition.eulerAngles.y+180, 0);
        m_dummy.SetDummyHide(false);
        SetDummyActive(true);
		m_leftAttributesPanel.SetActive(false);
    }
	
	public void ShowAttributes()
	{
		ButtonShowDummy.SetActive(nIsDress?true:false);
        ButtonShowAttributes.SetActive(false);
		m_dummy.SetDummyHide(true);
        SetDummyActive(false);
		m_leftAttributesPanel.SetActive(true);
        if (m_viewItem == null)
        {
            SetDefaultText();
        }
        else
        {
            m_detailPanel.gameObject.SetActive(true);
        }
	}
    public void SetDefaultText()
    {
        m_contentTitle.text = GameConfig.GetString("SHOPTITLE");
        m_contentDesc.text = GameConfig.GetString("EXCHANGECONTENT");
        m_contentDesc.enabled = true;
        m_detailPanel.gameObject.SetActive(false);
    }
    public int GetCurSort()
    {
        return nCurSort;
    }

    private int m_exchangeNum;
    public int m_curPageForShown;

    private void SetDummyActive(bool isActive)
    {
        if (isActive)
        {
            m_dummyRoot.transform.localPosition = m_dummyLocalPosition;
        }
        else
        {
            // Hidden by moving the root to a fixed distant position rather than by deactivating
            // it; SetDummyActive(true) restores the saved position.
            m_dummyRoot.transform.localPosition = new Vector3(10000.0f, 10000.0f, 10000.0f);
        }
    }


    public override void ShopSwitchEquip(InvGameItem item)
    {
        if (item == null)
        {
            return;
        }
        EquipPart slot = ItemBase.ConvertFromSlot(item.baseItem.slot);
        // Skips items with no mapped equip part and items the hero's role may not use.
        if (slot == EquipPart.EPartMax || !Hero.MyHero.TestRoleLimit(item.baseItem.limitrole))
        {
            return;
        }

        m_dummy.CurrentDress.ChangeDressingPart(slot, item.baseItem.uid);
    }
}
