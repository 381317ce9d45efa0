/*
 * Runs a shop screen as a singleton MonoBehaviour. SetShow(true) resets sort and page, subscribes
 * to hero gold changes and multiplayer events, and asks OnlineShopManager for the item list of the
 * current sort. Replies come back through the event handler, which redraws the paged grid. Buy
 * results refresh stock and re-select the item. Picking an item with DoBuyItem fills the detail
 * panel and can preview it on the dummy. ConfirmBuyItem or ConfirmBuyItem2 check backpack space
 * and funds, then open a confirmation box whose handler sends the buy request for m_viewItem.
 */
using UnityEngine;
using System.Collections;
using Cloud.Message;

public class GameUIShop : MonoBehaviour
{
    public GameObject jpnShopAlert;

    public InGameDummy m_dummy;
    public OnlineShopGrid m_grid; 
    public UILabel m_lblLoading;
    public UILabel m_lblGold;
    public UILabel m_lblGoldVip;
	public GameObject m_rootUI;

    #region UI Variables
    public GameObject m_leftAttributesPanel;
    public ItemDetailPanel m_detailPanel;
    public UILabel m_contentDesc;
    public UILabel       m_contentTitle;
    #endregion

    #region internal variables
    int nCurSort;
    /// <summary>
    /// Number of items per page; GetItemByIndex and GetMaxIndexPage both turn slot and page numbers
    /// into list positions with it.
    /// </summary>
    private const int PageOfShown = 6;
	/// <summary>
	/// Zero-based page index, kept between 0 and GetMaxIndexPage by the page buttons.
	/// </summary>
	public int m_curPageForShown;
    #endregion

    public GameObject ButtonShowDummy;
    public GameObject ButtonShowAttributes;
    public UIDraggablePanel m_itemPanel;
    public GameObject m_btnPrevPage;
	public GameObject m_btnNextPage;
    public GameObject m_dummyRoot;
    public GameObject m_BuyItemButton;
    /// <summary>
    /// Dummy position taken on the first open and restored by SetDummyActive(true); Vector3.zero
    /// means it has not been recorded yet.
    /// </summary>
    private Vector3 m_dummyLocalPosition;
    /// <summary>
    /// True while the viewed item is equipment, which lets ShowAttributes offer the button that
    /// switches to the dummy view.
    /// </summary>
    private bool nIsDress = false;
    private static GameUIShop mInstance;
    #region global instance
    public static GameUIShop Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion
    #region MonoBehaviour
    private void Awake()
    {
        mInstance = this;
    }
    /// <summary>
    /// Removes both handlers in case the screen is destroyed while open; removing a delegate that
    /// was never added does nothing in C#.
    /// </summary>
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= HandleOnlineShopManagerInstanceonRequestSuccess;
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        mInstance = null;
    }
    private void Start()
    {
        SetShowAlert(false);
        SetShow(false);
    }
    #endregion

    public void SetShowAlert(bool isState)
    {
        if (jpnShopAlert != null)
        {
            jpnShopAlert.SetActive(isState);
        }
    }

    #region SetShow
    public void SetShow(bool bShow)
	{

		// Repeated calls with the current state do nothing, so the handlers are not subscribed
		// twice.
		if(m_rootUI.activeSelf != bShow)
		{
	        m_rootUI.SetActive(bShow);
	        if (bShow)
	        {
	            //init
	            nIsDress = false;
                nCurSort = 0;
	            m_curPageForShown = 0;
	            UIShopSortSlot.SetFoucs(nCurSort);

                UIShopItemSlot.ClearSelectedStatus();

                Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
                // record initial position
                if (m_dummyLocalPosition.Equals(Vector3.zero))
                    m_dummyLocalPosition = m_dummyRoot.transform.localPosition;

                if(m_dummy != null)
                {
                    m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
                }

                // Runs after nIsDress is reset, so the dummy button stays hidden and the
                // attributes panel is shown.
                ShowAttributes();

                SetDefaultText();

                // Subscribes before sending the list request, so a reply to that request reaches
                // HandleOnlineShopManagerInstanceonRequestSuccess.
                MultiplayManager.Instance.onMPEvent += HandleOnlineShopManagerInstanceonRequestSuccess;
                m_lblLoading.enabled = true; 
                m_grid.RefreshSlots(nCurSort);
                OnlineShopManager.Instance.RequestListBySort(nCurSort);
	        }
	        else
	        {
                Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
                MultiplayManager.Instance.onMPEvent -= HandleOnlineShopManagerInstanceonRequestSuccess;
	        }
        }
    }

    /// <summary>
    /// Only gold and VIP gold changes update the labels; other attribute changes are ignored.
    /// </summary>
    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
        {
            m_lblGold.text = Hero.MyHero.Gold.ToString();
            m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
        }
    }
    #endregion
    #region update
    // on click sort button, change item shown
    public void SelectSort(int nSort)
    {
        // when change sort, reset to attributes panel and destory dummy
        if (nCurSort != nSort)
        {
            nIsDress = false;
            ShowAttributes();
            nCurSort = nSort;
        }

        // Selecting a sort clears the viewed item, so neither panel toggle has an item to act on.
        ButtonShowAttributes.SetActive(false);
        ButtonShowDummy.SetActive(false);
        
        m_grid.SetClean();
        m_grid.RefreshSlots(PageOfShown);
        m_viewItem = null;
        m_detailPanel.Clear();
        SetDefaultText();
		// The previous button is hidden on page 0 and the next button on the last page.
		m_btnPrevPage.SetActive(!(0 == m_curPageForShown));
		m_btnNextPage.SetActive(!(m_curPageForShown == GetMaxIndexPage()));
    }
    #endregion
    #region event handle
    /// <summary>
    /// Branches on args.Type; any event type not tested here is ignored.
    /// </summary>
    private void HandleOnlineShopManagerInstanceonRequestSuccess(MPEventArgs args)
    {
        if (args.Type == MPETypes.REQUEST_ITEM_OK) // request shop list ok, refresh list
        {
            m_grid.RefreshSlots(PageOfShown);
            m_lblLoading.enabled = false;
            m_btnPrevPage.SetActive(!(0 == m_curPageForShown));
            m_btnNextPage.SetActive(!(m_curPageForShown == GetMaxIndexPage())); 
            OnlineShopManager.Instance.SortAllItem();

        }
        else if (args.Type == MPETypes.SHOPBUY_ITEM_OK) // refresh item stock
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYOK"), null);
            RefreshStock(args.Params);
        }
        else if (args.Type == MPETypes.SHOPBUY_ITEM_FAIL)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYFAIL"), null);
            RefreshStock(args.Params);
        }
        else if (args.Type == MPETypes.YYY_PAY)
        {
            GameUIMessageBox.HideWaitingBox();
        }
    }

    /// <summary>
    /// Reads Params as [uid, good id, remaining stock], all ints; an empty list does nothing.
    /// </summary>
    private void RefreshStock(System.Collections.ArrayList Params)
    {
        if (Params.Count > 0)
        {
            int nUID = (int)Params[0];
            int nGoodID = (int)Params[1];
            int nRestStock = (int)Params[2];
            InvGameItem item = OnlineShopManager.Instance.RefreshStock(nGoodID, nUID, nRestStock);

            if (item != null)
            {
                // Re-selects the updated item, so the detail panel and the buy button show the new
                // stock.
                DoBuyItem(item);
            }
        }
    }
    #endregion
    public void YYYPay()
    {
        AppServerController.Instance.Pay();
    }

    #region UI Get Item Methods
    public InvGameItem GetItemByIndex(int nIndex)
    {
        // Example: page 2, slot 3 gives 2 * 6 + 3 = 15 within the current sort.
        int nTempIndex = m_curPageForShown * PageOfShown + nIndex;
        return OnlineShopManager.Instance.GetItemByIndex(nCurSort, nTempIndex); 
    }
    private int GetMaxIndexPage()
    {
        // Example: 13 items gives 12 / 6 = 2 (pages 0 to 2), 12 items gives 11 / 6 = 1, and 0
        // items gives page 0.
        return Mathf.Max(GetCountBySort() - 1, 0)/PageOfShown;
    }
    #endregion
    #region OnClickEvent
    public void NextPageOfShown()
    {

		int nMax = GetMaxIndexPage();
		// Clamps to the last page; with nMax 2, moving from page 1 lands on 2 and stays there.
		// SelectSort then redraws the grid and the buttons.
		if(m_curPageForShown +1 >= nMax)
            m_curPageForShown = nMax;
        else
            m_curPageForShown++;
        SelectSort(nCurSort);
    }
    
    public void PrevPageOfShown()
    {
        // Clamps to page 0 before SelectSort redraws the page.
        if (m_curPageForShown - 1 <= 0)
            m_curPageForShown = 0;
        else
            m_curPageForShown--;
        SelectSort(nCurSort);
    }

    #endregion

    #region UI behavior functions
    public int GetCountBySort()
    {
        return OnlineShopManager.Instance.GetCountBySort(nCurSort); 
    }

    public InvGameItem m_viewItem { get; set; }
    /// <summary>
    /// Only shows the chosen item and sets up the buttons; no purchase request is sent here.
    /// </summary>
    public void DoBuyItem(InvGameItem item)
    {
        m_viewItem = item;
        m_contentDesc.enabled = false;
        m_detailPanel.gameObject.SetActive(true);
        ItemTipPanel.ItemContentDesctiption(m_viewItem, m_detailPanel);
        // if the item is a wearable dress, show it on the dummy
        if (item.IsDressItem() && Hero.MyHero.TestToEquip(item, false))
        {
            // Previews the item on the dummy only when it is a dress item the hero could equip;
            // otherwise the dummy goes back to the hero's current outfit.
            TryDressItem();
        }
        else
        {
            // update to original dress
            m_dummy.SetRoleData(
                Hero.MyHero.RoleType,
                Hero.MyHero.Sex,
                Hero.MyHero.DressingModels);
        }
        // For equipment, the button shown leads to whichever panel is currently hidden.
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

        // Items with zero stock can be viewed but not bought.
        if (m_viewItem.ShopStock == 0)
        {
            m_BuyItemButton.SetActive(false);
        }
        else
        {
            m_BuyItemButton.SetActive(true);
        }
    }

    /// <summary>
    /// Checks run in order: a selected item with a good id, one free backpack slot, then VIP gold
    /// and gold. Only when all pass does the confirm box open.
    /// </summary>
    public void ConfirmBuyItem()
    {
        if (m_viewItem == null)
            return;
        if (m_viewItem.ShopGoodID == 0)
            return;


        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
            return;
        }

        // if item is bag, skip check
        if (m_viewItem.baseItem.type == (int)EItemType.EIT_GIFT)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox, false);
            return;
        }


        // get the buy discount
        int discount = 0;
        // discount comes back as a percentage of the price that is applied only when it is above
        // zero.
        GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BUYFROMSHOP, out discount);


        if (m_viewItem.ShopVIPPrice > 0)
        {
            int nPrice = m_viewItem.ShopVIPPrice;
            // Example: a price of 200 with ShopDiscount 25 gives 200 * 0.75 = 150. A VIP discount
            // of 80 then gives 150 * 80 / 100 = 120, with integer division dropping remainders.
            nPrice = (int)(nPrice * (m_viewItem.ShopDiscount != 0 ? (1.0f - m_viewItem.ShopDiscount / 100f) : 1.0f));
            if (discount > 0)
                nPrice = nPrice * discount / 100;
            if (nPrice > Hero.MyHero.VipGold)
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
                return;
            }
        }

        if(m_viewItem.ShopGPrice > 0)
        {
            int nPrice = m_viewItem.ShopGPrice;
            nPrice = (int)(nPrice * (m_viewItem.ShopDiscount != 0 ? (1.0f - m_viewItem.ShopDiscount / 100f) : 1.0f));
            if (discount > 0)
                nPrice = nPrice * discount / 100;
            if (nPrice > Hero.MyHero.Gold)
            {
                // The shortfall shown is based on the undiscounted ShopGPrice.
                GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_viewItem.ShopGPrice - Hero.MyHero.Gold);
                return;
            }
        }

        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox, false);
    }
    
    /// <summary>
    /// Same checks as ConfirmBuyItem, for a quantity: backpack slots follow the stack size and
    /// prices are multiplied by amount before any discount.
    /// </summary>
    public void ConfirmBuyItem2(int amount)
    {
        if (m_viewItem == null)
            return;
        if (m_viewItem.ShopGoodID == 0)
            return;

        // Rounds slots up. Example: amount 25 with maxOfStack 10 gives remainder 5, so 25 / 10 + 1
        // = 3 slots; amount 20 gives 2.
        int num = amount % m_viewItem.baseItem.maxOfStack;

        if (num == 0)
            num = amount/ m_viewItem.baseItem.maxOfStack;
        else
            num = amount / m_viewItem.baseItem.maxOfStack +1;

        if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < num)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
            return;
        }

        // if item is bag, skip check
        if (m_viewItem.baseItem.type == (int)EItemType.EIT_GIFT)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox2, false);
            return;
        }

        // get the buy discount
        int discount = 0;
        GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BUYFROMSHOP, out discount);

        if (m_viewItem.ShopVIPPrice > 0)
        {
            // The total is multiplied by amount first, so each discount applies to the whole
            // total.
            int nPrice = m_viewItem.ShopVIPPrice * amount;
            nPrice = (int)(nPrice * (m_viewItem.ShopDiscount != 0 ? (1.0f - m_viewItem.ShopDiscount / 100f) : 1.0f));
            if (discount > 0)
                nPrice = nPrice * discount / 100;
            if (nPrice > Hero.MyHero.VipGold)
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
                return;
            }
        }

        if (m_viewItem.ShopGPrice > 0)
        {
            int nPrice = m_viewItem.ShopGPrice * amount;
            nPrice = (int)(nPrice * (m_viewItem.ShopDiscount != 0 ? (1.0f - m_viewItem.ShopDiscount / 100f) : 1.0f));
            if (discount > 0)
                nPrice = nPrice * discount/100;
            if (nPrice > Hero.MyHero.Gold)
            {
                GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_viewItem.ShopGPrice * amount - Hero.MyHero.Gold);
                return;
            }
        }

        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox2, false);
    }

    /// <summary>
    /// HandlerMsgBox2 sends this static value rather than ConfirmBuyItem2's parameter, which is not
    /// stored here.
    /// </summary>
    public static int amount { get; set; }

    /// <summary>
    /// Confirmation callback; only a yes sends the request for m_viewItem, and true is returned
    /// either way.
    /// </summary>
    public bool HandlerMsgBox2(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestBuyShopGoodID2(m_viewItem.ShopGoodID, amount);
        }
        return true;
    }

    /// <summary>
    /// Callback for single-item purchases; a yes sends the request for the current m_viewItem.
    /// </summary>
    public bool HandlerMsgBox(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestBuyShopGoodID(m_viewItem.ShopGoodID);
        }
        return true;
    }
    public void TryDressItem()
    {
        // Works on a copy, so the preview does not change the hero's own DressingModels array.
        int[] nDressingItemModel = (int[])Hero.MyHero.DressingModels.Clone(); 
        // Puts the item's uid into the model index that matches its equipment slot.
        nDressingItemModel[(int)ItemBase.ConvertFromSlot(m_viewItem.baseItem.slot)] = m_viewItem.baseItem.uid;
        m_dummy.SetRoleData(
            Hero.MyHero.RoleType,
            Hero.MyHero.Sex,
            nDressingItemModel);
    }

    /// <summary>
    /// Example: (10, 15) gives blue "+5", (15, 10) gives red "-5", and equal values give "+0".
    /// </summary>
    public static string StringCheck(int nOldValue, int nNewValue)
    {
        string sTemp = string.Empty;
        if (nNewValue >= nOldValue)
        {
            sTemp = ItemTipPanel.kBlue + "+" + (nNewValue - nOldValue);
        }
        else
        {
            sTemp = ItemTipPanel.kRed + "-" + (nOldValue - nNewValue);
        }
        return sTemp;
    }

    public void ShowDummy()
    {
        ButtonShowDummy.SetActive(false);
        ButtonShowAttributes.SetActive(true);
        // Turns the dummy by its current yaw so that it ends up facing 180 degrees.
        m_dummy.mDummyPosition.Rotate(0,-m_dummy.mDummyPosition.eulerAngles.y + 180 , 0);
        m_dummy.SetDummyHide(false);
        SetDummyActive(true);
        m_leftAttributesPanel.SetActive(false);
    }

    public void ShowAttributes()
    {
        // The dummy button is offered only when the viewed item is equipment.
        ButtonShowDummy.SetActive(nIsDress ? true :false);
        ButtonShowAttributes.SetActive(false);
        m_dummy.SetDummyHide(true);
        SetDummyActive(false);
        m_leftAttributesPanel.SetActive(true);
        if(m_viewItem == null)
        {
            SetDefaultText();
        }
        else
        {
            m_detailPanel.gameObject.SetActive(true);
        }
    }
    #endregion
    public void SetDefaultText()
    {
        m_contentTitle.text = GameConfig.GetString("SHOPTITLE");
        m_contentDesc.text = GameConfig.GetString("SHOPCONTENT");
        m_contentDesc.enabled = true;
        m_detailPanel.gameObject.SetActive(false);
    }

    public int GetCurSort()
    {
        return nCurSort;
    }


    /// <summary>
    /// The dummy is hidden by moving it far away instead of deactivating it, and shown again by
    /// restoring the recorded position.
    /// </summary>
    private void SetDummyActive(bool isActive)
    {
        if (isActive)
        {
            m_dummyRoot.transform.localPosition = m_dummyLocalPosition;
        }
        else
        {
            m_dummyRoot.transform.localPosition = new Vector3(10000, 10000, 10000);
        }
    }

}
