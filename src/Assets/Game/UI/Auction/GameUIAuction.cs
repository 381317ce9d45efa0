/*
 * Runs a three-tab auction window: browse and buy search results, view your own bids, listings and
 * deal records, and list an item for sale. User actions check input locally, send a request
 * through Game.Instance and usually show a waiting box. Server replies arrive as multiplayer
 * events in HandleMPEvent, which reads the updated lists from Hero.MyHero and refreshes the grids.
 * The buy grid and the record tab's bid/sell view share m_showingList and its page index, and
 * GetItemByIndex and GetRecordByIndex map a slot on the current page to an entry. Event handlers
 * are subscribed when the window is shown and removed when it is hidden or destroyed.
 */
#region -using directives-

using System.Collections.Generic;
using UnityEngine;

#endregion

public class GameUIAuction : MonoBehaviour
{
    /// <summary>
    /// Which panel is active. HandleMPEvent uses it to decide how a reply is handled, because one
    /// event type can answer requests from different tabs.
    /// </summary>
    public enum TABSTATUS
    {
        BUYITEM,       
        RECORD,
        AUCTION,
    }

    /// <summary>
    /// Sort keys for SelectSort. ItemName orders by ItemLevel, highest first (see SortByItemName).
    /// </summary>
    public enum SORTTYPE
    {
        ItemName,
        RemainTime,
        BidPrice,
        FixPrice
    };

    /// <summary>
    /// Slots per page in the buy grid. GetItemByIndex uses a literal 8 as the same page stride.
    /// </summary>
    private const int PageSizeOfBuyList = 8;
    /// <summary>
    /// Records per local page, and records per server request. GetRecordServerPageIndex converts
    /// between the two; with both at 2, the server page index equals the local page index.
    /// </summary>
    private const int PageSizeOfRecords = 2;
    private const int PageSizeOfServerRecords = 2;

    /// <summary>
    /// Singleton reference, set in Awake and cleared in OnDestroy.
    /// </summary>
    private static GameUIAuction mInstance = null;

    public GameObject m_rootUI = null;
    public GameObject m_panelBuyItem = null;
    public GameObject m_panelRecord = null;
    public GameObject m_panelAuction = null;
    public GameObject m_panelListGrid = null;
    public UILabel m_lblGold = null;
    public UILabel m_lblGoldVip = null;
    public UIInput m_lblAuctionBid = null;
    public UIInput m_lblAuctionFix = null;
    public UICheckbox m_chkAuctionGold = null;
    public UICheckbox m_chkAuctionVipGold = null;
    public UIInput m_inputSearchMaxPrice = null;
    public UIInput m_inputSearchMinPrice = null;
    public UILabel m_lblListPage = null;
    public UICheckbox m_chkSearchGold = null;
    public UICheckbox m_chkSearchVipGold = null;
    public AuctionGrid m_gridBuy = null;
    public UIPopupList m_popupSort = null;
    public UIPopupList m_popupType = null;
    public UIPopupList m_popupQuality = null;
    public RecordGird m_recordGrid = null;
    public UILabel m_lblRecordPage = null;
    public UILabel m_lblMyInfoButton = null;
    public GameObject m_btnCancelAuction = null;
    public UICheckbox m_chkTabBuy = null;
    public GameObject m_btnAuctionBuyBid = null;
    public GameObject m_btnAuctionBuyFix = null;
    public AuctionButton m_btnRecordNext = null;
    public AuctionButton m_btnRecordPrev = null;
    public AuctionButton m_btnListNext = null;
    public AuctionButton m_btnListPrev = null;
    public UIInput m_inputLevelMin = null;
    public UIInput m_inputLevelMax = null;

    /// <summary>
    /// These map a localized display string to an enum value. Popup callbacks pass the selected
    /// string, and it is looked up here. If two values share a localized string, the later one
    /// overwrites the earlier.
    /// </summary>
    private Dictionary<string, int> m_sort = new Dictionary<string, int>();
    private Dictionary<string, int> m_type = new Dictionary<string, int>();
    private Dictionary<string, int> m_quality = new Dictionary<string, int>();
    private TABSTATUS m_curTabStatus = TABSTATUS.BUYITEM;
    /// <summary>
    /// Item type of the last search request. Results are read from Hero.MyHero.m_auctionItems under
    /// this key, not under the type currently selected in the popup.
    /// </summary>
    private int m_nWaitServerSearchType = (int)EItemType.EIT_Sword;
    /// <summary>
    /// These block duplicate requests while a reply is pending. Each is set from the return value
    /// of the request call and cleared when the matching event arrives.
    /// </summary>
    private bool m_isWaitServerSearch = false;
    private bool m_isWaitServerAuction = false;
    /// <summary>
    /// Set by OnAuctionType from the type popup, and sent by ConfirmSearch.
    /// </summary>
    private int m_nSearchItemType = 0;
    private int m_nSearchItemQuality = 0;

    /// <summary>
    /// Holds a reference to one of Hero.MyHero's lists, not a copy, so Sort, Reverse and Remove on
    /// it change the hero's data directly.
    /// </summary>
    private List<InvAuctionItem> m_showingList = new List<InvAuctionItem>();
    private SORTTYPE m_curSortType = SORTTYPE.ItemName;
    private int m_curPageIndexOfBuyList = 0;
    /// <summary>
    /// Item selected in the buy tab. The bid and fixed-price flows and their reply handlers all act
    /// on it.
    /// </summary>
    private InvAuctionItem m_wantBuyItem = null;

    private int m_curPageIndexOfRecordList = 0;
    /// <summary>
    /// Server page index of the last record request. CheckNeedRefresh compares against it to decide
    /// whether to re-request and trim the local records.
    /// </summary>
    private int m_oldServerIndex = 0;
    /// <summary>
    /// Record whose receive request is pending. It is removed from the list when AUCTION_RECEIVE
    /// reports success.
    /// </summary>
    private AuctionRecord m_tryReceiveRecord = null;
    public InvAuctionItem m_wantCancelItem = null;
    /// <summary>
    /// In the record tab, true shows my bids and false shows my listings. SwitchButton toggles it.
    /// </summary>
    private bool m_bMyBid = true;

    public static GameUIAuction Instance
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        string localTableString = string.Empty;

        //init type       
        {
            m_type.Clear();
            m_popupType.items.Clear();

            // Adds each ordinary item type from Sword to Necklace under its localized name.
            for (int i = (int)EItemType.EIT_Sword; i <= (int)EItemType.EIT_Necklace; i++)
            {
                EItemType type = (EItemType)i;
                localTableString = GameConfig.GetString(type.ToString());
                m_type[localTableString] = i;
            }
            // Auction sections 100..120 map through GetTypeAtAuctionSection. Entries that resolve
            // to an already-added name collapse into one key.
            for (int i = 100; i <= 120; i++)
            {
                EItemType type = (EItemType)ItemBase.GetTypeAtAuctionSection(i);
                localTableString = GameConfig.GetString(type.ToString());
                m_type[localTableString] = ItemBase.GetTypeAtAuctionSection(i);
            } 
        }

        //init sort
        {
            m_sort.Clear();
            m_popupSort.items.Clear();

            // Fills the category popup. m_type must already be filled, because OnAuctionSort
            // filters it to build the type popup.
            for (int i = (int)EItemSort.EIS_NONE; i < (int)EItemSort.EIS_MaxCount; i++)
            {
                EItemSort sortType = (EItemSort)i;
                localTableString = GameConfig.GetString(sortType.ToString());
                m_sort[localTableString] = i;

                m_popupSort.items.Add(localTableString);
            }
            m_popupSort.selection = m_popupSort.items[0];
            // Selecting the first category here also fills the type popup for the first time;
            // Start itself never adds to m_popupType.items.
            OnAuctionSort(m_popupSort.selection);
        }

        //init quality
        {
            m_quality.Clear();
            m_popupQuality.items.Clear();

            for (int i = (int)EQuality.EQ_ALL; i <= (int)EQuality.EQ_Orange; i++)
            {
                EQuality quality = (EQuality)i;
                localTableString = GameConfig.GetString(quality.ToString());
                m_quality[localTableString] = i;
                m_popupQuality.items.Add(localTableString);
            }
            // Defaults to the first entry, EQ_ALL in enum order.
            m_popupQuality.selection = m_popupQuality.items[0];
        }

        // Hides the window. SetShow only acts when the active state changes, so if the root is
        // already inactive this does nothing and no handlers are subscribed.
        SetShow(false);
    }

    /// <summary>
    /// Unsubscribing a handler that was never added is a no-op for C# events, so this is valid
    /// whether or not the window was ever shown.
    /// </summary>
    private void OnDestroy()
    {
        mInstance = null;
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
    }

    public void SetShow(bool bShow)
    {
        // Acting only on a state change keeps handlers from being subscribed twice.
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);

            if (bShow)
            {
                Hero.MyHero.onAttrDataChanged +=HandleHeroMyHeroonAttrDataChanged;
                MultiplayManager.Instance.onMPEvent += HandleMPEvent;

                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
                // Default search filters: levels 0..99 and prices 0..9999999.
                m_inputLevelMax.text = "99";
                m_inputLevelMin.text = "0";
                m_inputSearchMaxPrice.text = "9999999";
                m_inputSearchMinPrice.text = "0";

                m_chkTabBuy.isChecked = true;
                m_isWaitServerSearch = false;
                // Switching to the buy tab shows any cached results for the last searched type.
                // The two requests below refresh the hero's own bid and sell lists.
                SelectTabBuyItem(true);
                Game.Instance.RequestMyBidInfo();
                Game.Instance.RequestMySellInfo();
            }
            else
            {
                Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
                MultiplayManager.Instance.onMPEvent -= HandleMPEvent;

               
                 // Takes back any item left in the auction slot and returns it to the hero, so
                 // closing the window never strands it.
                 InvGameItem item = Hero.MyHero.ReplaceAuctionItem(null);

                if (null != item)
                {
                    Hero.MyHero.PickupDropItem(item);
                    UIAuctionSlot.ms_slot.UpdateItem();
                }
            }
        }
    }

    /// <summary>
    /// Only gold and VIP gold changes update the labels; other attribute changes are ignored.
    /// </summary>
    private void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
        {
            m_lblGold.text = Hero.MyHero.Gold.ToString();
            m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();
        }
    }

    /// <summary>
    /// Dispatches server replies by args.Type. args.UID carries the result code, and 1 means
    /// success in the branches that check it.
    /// </summary>
    private void HandleMPEvent(MPEventArgs args)
    {
        // AUCTION_SELL answers both a new listing (auction tab) and a cancel (record tab), so the
        // current tab decides which one this is.
        if (args.Type == MPETypes.AUCTION_SELL)
        {
            if (m_curTabStatus == TABSTATUS.AUCTION)
            {
                if (1 == args.UID)
                {
                    Hero.MyHero.FinishAuctionItem();
                    Game.Instance.RequestMySellInfo();
                }

                // The wait flag and the panel are reset whether the listing succeeded or not, so
                // the user can retry.
                m_isWaitServerAuction = false;
                ResetAuctionPanel();
            }
            else if (m_curTabStatus == TABSTATUS.RECORD)
            {
                // In the record tab, a UID of 2 means the cancel failed. Any other value reloads
                // the sell list and the current record page.
                if (2 == args.UID)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_CANCEL_FAIL"));
                }
                else
                {
                    Game.Instance.RequestMySellInfo();
                    Game.Instance.RequestMyAuctionRecord(m_curPageIndexOfRecordList);
                }
            }
            
            GameUIMessageBox.HideWaitingBox();
        }
        //搜索界面
        else if (args.Type == MPETypes.AUCTION_BUYLIST_OK)
        {
            // Search results arrive in m_auctionItems under the type that was requested, so the
            // stored m_nWaitServerSearchType is used as the key.
            m_isWaitServerSearch = false;
            m_curPageIndexOfBuyList = 0;

            m_showingList = Hero.MyHero.m_auctionItems[m_nWaitServerSearchType];

            // Each item's countdown is measured from the moment the reply arrived.
            float fCurTime = Time.time;
            foreach (InvAuctionItem item in m_showingList)
            {
                item.m_fRemainStartTime = fCurTime;
            }

            if (TABSTATUS.BUYITEM == m_curTabStatus)
            {
                // SelectSort reverses instead of sorting when the key is unchanged. With ItemName
                // already current, which is the initial value, a fresh result set is reversed
                // rather than re-sorted.
                SelectSort(SORTTYPE.ItemName);
            }
        }
        else if (args.Type == MPETypes.BUY_AUCTION)
        {
            if (1 == args.UID)
            {
                // The bought item is removed from the shared list, which is the hero's cached
                // search bucket. The list then goes back to page 0.
                m_showingList.Remove(m_wantBuyItem);
                m_wantBuyItem = null;
                m_curPageIndexOfBuyList = 0;
                RefreshBuyList();
            }   
            
            GameUIMessageBox.HideWaitingBox();
        }
        else if (args.Type == MPETypes.AUCTION_DEALINFO)
        {
            if (m_curTabStatus == TABSTATUS.RECORD)
            {
                RefreshRecord();
            }
        }
        else if (args.Type == MPETypes.AUCTION_RECEIVE)
        {
            if (1 == args.UID)
            {
                // A successful receive drops the record locally and decrements DealCount, which
                // sets the page count. Example: DealCount 5→4 gives (4-1)/2+1 = 2 pages, so page
                // index 2 clamps to 1.
                Hero.MyHero.GetAuctionRecordList().Remove(m_tryReceiveRecord);
                --Hero.MyHero.DealCount;
                m_tryReceiveRecord = null;

                GameUIMessageBox.HideWaitingBox();

                int nMaxPageIndex = GetMaxPageOfRecordList() - 1;
                m_curPageIndexOfRecordList = Mathf.Min(m_curPageIndexOfRecordList, nMaxPageIndex);

                // Forces the current server page to be re-requested, even if its index is
                // unchanged, because removing a record shifts the later ones.
                CheckNeedRefresh(true);
                RefreshRecord();
             
            }
            else
            {
                GameUIMessageBox.HideWaitingBox(); 
            }
        }
        else if (args.Type == MPETypes.BID_AUCTION)
        {
            if (1 == args.UID)
            {
                m_wantBuyItem = null;
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_BID_OK"));             

                Game.Instance.RequestMyBidInfo();
                // Repeats the search so the new bid price shows. ConfirmSearch returns early if a
                // search is already pending.
                ConfirmSearch();
            }

            GameUIMessageBox.HideWaitingBox();
        }
        else if (args.Type == MPETypes.AUCTION_MYBIDINFO)
        {
            float fCurTime = Time.time;
            foreach (InvAuctionItem item in Hero.MyHero.m_myBidItems)
            {
                item.m_fRemainStartTime = fCurTime;
            }

            // The shown list is replaced only if the record tab is showing this side. The
            // timestamps above are refreshed in every case.
            if (m_curTabStatus == TABSTATUS.RECORD && m_bMyBid)
            {
                m_showingList = Hero.MyHero.m_myBidItems;
                m_curPageIndexOfBuyList = 0;
                RefreshBuyList();
            }
        }
        else if (args.Type == MPETypes.AUCTION_MYSELLINFO)
        {
            float fCurTime = Time.time;
            foreach (InvAuctionItem item in Hero.MyHero.m_mySellItems)
            {
                item.m_fRemainStartTime = fCurTime;
            }

            if (m_curTabStatus == TABSTATUS.RECORD && !m_bMyBid)
            {
                m_showingList = Hero.MyHero.m_mySellItems;
                m_curPageIndexOfBuyList = 0;
                RefreshBuyList();
            }
        }
         
    }

    /// <summary>
    /// Toggle callbacks also fire with false when a tab is deselected; only selection is handled.
    /// </summary>
    public void SelectTabBuyItem(bool state)
    {
        if (!state)
        {
            return;
        }
		
        m_curTabStatus = TABSTATUS.BUYITEM;
        m_panelBuyItem.SetActive(true);
        m_panelListGrid.SetActive(true);
        m_panelAuction.SetActive(false);
        m_panelRecord.SetActive(false);

        m_btnAuctionBuyBid.SetActive(false);
        m_btnAuctionBuyFix.SetActive(false);
        m_wantBuyItem = null;
        UIAuctionItem.ClearSelectedStatus();

        // With no cached results for the last searched type, an empty list is shown. This early
        // return also skips the help-button call at the end.
        if (!Hero.MyHero.m_auctionItems.ContainsKey(m_nWaitServerSearchType))
        {
            m_showingList = new List<InvAuctionItem>();
            RefreshBuyList();
            return;
        }
        else
        {
            m_showingList = Hero.MyHero.m_auctionItems[m_nWaitServerSearchType];
            m_curPageIndexOfBuyList = 0;
            RefreshBuyList();
        }

        UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Auction_BuyGoods, false);
    }


    public void SelectTabRecord(bool state)
    {
        // Leaving the record tab takes back any item in the auction slot and returns it to the
        // hero.
        if (!state)
        {
            InvGameItem item = Hero.MyHero.ReplaceAuctionItem(null);

            if (null != item)
            {
                Hero.MyHero.PickupDropItem(item);
                UIAuctionSlot.ms_slot.UpdateItem();
            }
            return;
        }

        m_curTabStatus = TABSTATUS.RECORD;
        m_panelRecord.SetActive(true);
        m_panelListGrid.SetActive(true);
        m_panelBuyItem.SetActive(false);
        m_panelAuction.SetActive(false);

        m_curPageIndexOfRecordList = 0;
        // Records are cleared and re-requested from page 0. SwitchRefresh points the shared list
        // at the current bid or sell side.
        Hero.MyHero.GetAuctionRecordList().Clear();
        SwitchRefresh();

        Game.Instance.RequestMyAuctionRecord(m_curPageIndexOfRecordList);
        Game.Instance.RequestMyBidInfo();
        Game.Instance.RequestMySellInfo();

        UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Auction_Record, false);
    }

    public void SelectTabAuction(bool state)
    {
        if (!state)
        {
            return;
        }

        m_curTabStatus = TABSTATUS.AUCTION;
        m_panelAuction.SetActive(true);
        m_panelBuyItem.SetActive(false);
        m_panelRecord.SetActive(false);
        m_panelListGrid.SetActive(false);

        // Resets the slot display and the price fields to their defaults.
        ResetAuctionPanel();

        UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Auction_SaleGoods, false);
    }

    //自己寄卖物品
    public void ConfirmAuction()
    {
        // Ignored while a listing reply is pending or while no item has been placed for auction.
        if (m_isWaitServerAuction)
        {
            return;
        }

        if (null == Hero.MyHero.GetTryAuctionItem())
        {
            return;
        }

        // At most 10 active listings are allowed before the request is refused locally.
        if (Hero.MyHero.m_mySellItems.Count >= 10)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_SELLMAX"));
            return;
        }

        // isGold is never changed here, so every listing request passes false.
        bool isGold = false;
        int  nBid  = 0,
             nFix  = 0;
        // Both fields must parse and at least one price must be positive. If both are positive,
        // the bid may not exceed the fixed price. Example: bid 100 with fix 0 passes; bid 0 with
        // fix 0 fails; bid 200 with fix 150 fails.
        if (!int.TryParse(m_lblAuctionBid.text, out nBid) || 
            !int.TryParse(m_lblAuctionFix.text, out nFix) ||
            (nBid <= 0 && nFix <= 0) ||
            (nBid > 0 && nFix > 0 && nBid > nFix))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_SETPRICE"));
        }
        else
        {
            // The wait flag takes the request's return value. The waiting box is shown either way
            // and is hidden by the AUCTION_SELL reply.
            m_isWaitServerAuction = Game.Instance.TryAuctionItem(Hero.MyHero.GetTryAuctionItem(), isGold, nFix, nBid, Hero.MyHero.m_tryAuctionItemAmont);
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("AU_TRYAUCTION"));
        }
    }

    /// <summary>
    /// Defaults are a starting bid of 100 and a fixed price of 0.
    /// </summary>
    public void ResetAuctionPanel()
    {
        UIAuctionSlot.ms_slot.UpdateItem();
        m_lblAuctionBid.text = "100";
        m_lblAuctionFix.text = "0";
    }

    //click event
    //重置搜索框
    public void DefaultSearchType()
    {
        m_nSearchItemType = (int)EItemType.EIT_Sword;
    }

    //搜索指定类型拍卖物品
    public void ConfirmSearch()
    {
        // A search in progress blocks new ones until AUCTION_BUYLIST_OK clears the flag.
        if (m_isWaitServerSearch)
        {
            return;
        }

        bool isGold = false;
        int  nMin = 0, nMax = 0,nLevelMin = 0, nLevelMax = 0;
        // If any field fails to parse, the search is silently skipped.
        if (!int.TryParse(m_inputSearchMinPrice.text, out nMin) ||
            !int.TryParse(m_inputSearchMaxPrice.text, out nMax) ||
            !int.TryParse(m_inputLevelMin.text, out nLevelMin) ||
            !int.TryParse(m_inputLevelMax.text, out nLevelMax))
        {
            return;
        }

        // Only negative prices are rejected here; OnSubmitPrice keeps min ≤ max when the price
        // fields are submitted.
        if (nMin < 0 || nMax < 0)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_PRICE"));
            return;
        }

        // Remembers the requested type, so the reply is read from the right bucket even if the
        // popup changes in the meantime.
        m_nWaitServerSearchType = m_nSearchItemType;
        Hero.MyHero.InitSearchAuctionByType(m_nSearchItemType);
        m_isWaitServerSearch = Game.Instance.SearchAuctionItem(m_nSearchItemType, isGold, nMin, nMax, m_nSearchItemQuality, nLevelMin, nLevelMax);
    }

    /// <summary>
    /// All four comparers return b - a, so Sort orders by the field from highest to lowest.
    /// </summary>
    static int SortByItemName(InvAuctionItem a, InvAuctionItem b)
    {
        return b.ItemLevel - a.ItemLevel;		
    }

    static int SortByRemainTime(InvAuctionItem a, InvAuctionItem b)
    {
        return b.remainTime - a.remainTime;
    }
    static int SortByBidPrice(InvAuctionItem a, InvAuctionItem b)
    {
        return b.bidPrice - a.bidPrice;
    }
    static int SortByFixPrice(InvAuctionItem a, InvAuctionItem b)
    {
        return b.fixPrice - a.fixPrice;
    }

    /// <summary>
    /// Choosing the same key again reverses the current order. A different key sorts descending.
    /// Example: choosing BidPrice twice gives highest first, then lowest first.
    /// </summary>
    public void SelectSort(SORTTYPE type)
    {
        if (null == m_showingList)	
        {
            return;    
        }		

        if (m_curSortType == type)
        {
            m_showingList.Reverse();
        }
        else if (type == SORTTYPE.BidPrice)
        {
            m_showingList.Sort(SortByBidPrice);	
        }
        else if (type == SORTTYPE.FixPrice)
        {
            m_showingList.Sort(SortByFixPrice);	
        }
        else if (type == SORTTYPE.ItemName)
        {
            m_showingList.Sort(SortByItemName);
        }
        else if (type == SORTTYPE.RemainTime)
        {
            m_showingList.Sort(SortByRemainTime);
        }

        m_curSortType = type;
        RefreshBuyList();
    }

    //下一页
    private int GetMaxPageOfBuyList()
    {
        if (null == m_showingList)	
        {
            return 1;    
        }			

        // Rounds up and never returns less than 1. With 0 items, (-1)/8 truncates to 0, giving 1
        // page; with 8 items, 7/8+1 = 1; with 9 items, 8/8+1 = 2.
        return (m_showingList.Count - 1) / PageSizeOfBuyList + 1;
    }

    public void NextPageOfBuyList()
    {
        // Clamped to the last page, so Next on the final page only redraws.
        m_curPageIndexOfBuyList = Mathf.Min(m_curPageIndexOfBuyList + 1, GetMaxPageOfBuyList() - 1);
        RefreshBuyList();
    }

    //上一页
    public void PrevPageOfBuyList()
    {
        m_curPageIndexOfBuyList = Mathf.Max(m_curPageIndexOfBuyList - 1, 0);
        RefreshBuyList();
    }

    public InvAuctionItem GetItemByIndex(int nIndex)
    {
        if (null == m_showingList)	
        {
            return null;    
        }	

        // Example: page 1, slot 3 → item 11. Slots past the end of the list get null.
        int item_index = m_curPageIndexOfBuyList * 8 + nIndex;
        if (item_index < m_showingList.Count)
        {
            return m_showingList[item_index];
        }
        return null;
    }

    public void RefreshBuyList()
    {
        m_gridBuy.RefreshSlots(PageSizeOfBuyList);
        m_lblListPage.text = string.Format("{0}/{1}", m_curPageIndexOfBuyList + 1, GetMaxPageOfBuyList());
        // Each button is disabled at its end of the list, and both are disabled when there is a
        // single page.
        m_btnListPrev.SetDisable(0 == m_curPageIndexOfBuyList || 1 == GetMaxPageOfBuyList());
        m_btnListNext.SetDisable(m_curPageIndexOfBuyList + 1 == GetMaxPageOfBuyList() || 1 == GetMaxPageOfBuyList());
    }

    //选择某个拍卖物品
    public void SelectBuyItem(InvAuctionItem item)
    {
        m_wantBuyItem = item;
    }

    // 随着下拉菜单滚动而改变
    void OnAuctionSort(string val)
    {
        // Unknown strings are ignored.
        if (!m_sort.ContainsKey(val))
        {
            return;
        }
                      
        EItemSort type = (EItemSort)m_sort[val];

        // Rebuilds the type popup with only the types whose sort category matches the chosen one.
        m_popupType.items.Clear();
        foreach (KeyValuePair<string, int> item in m_type)
        {           
            if (type == ItemBase.CovertSortFormType(item.Value))
            {
                m_popupType.items.Add(item.Key);
            }       
        }

        // Needs at least one matching type; if none match, indexing the empty list throws.
        m_popupType.selection = m_popupType.items[0];
    }

    void OnAuctionType(string val)
    {
        if (!m_type.ContainsKey(val))
        {
            return;
        }

        m_nSearchItemType = m_type[val];
    }

    void OnAuctionQuality(string val)
    {
        if (!m_quality.ContainsKey(val))
        {
            return;
        }

        m_nSearchItemQuality = m_quality[val];
    }

    //点击 拍卖页面 一口价 按钮
    public void BuyFix()
    {
        // Checks run in this order: a selection exists, it is not the user's own listing, and the
        // user can afford it in the item's currency.
        if (null == m_wantBuyItem)
        {
            return;
        }
        if (null != Hero.MyHero.GetMySellItem(m_wantBuyItem.auctionID))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_SELFITEM"));
            return;
        }
        if (m_wantBuyItem.isGold && m_wantBuyItem.fixPrice > Hero.MyHero.Gold)
        {
            // The shortfall is passed along. Example: price 500 with 320 gold passes 180.
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_wantBuyItem.fixPrice - Hero.MyHero.Gold);
        }
        else if (!m_wantBuyItem.isGold && m_wantBuyItem.fixPrice > Hero.MyHero.VipGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
        }
        else
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("AU_CONFIRM_FIXPRICE"), BuyFixMsgBox, false);
        }
    }

    /// <summary>
    /// Acts on m_wantBuyItem as it is when the user confirms. The result arrives as BUY_AUCTION.
    /// </summary>
    public bool BuyFixMsgBox(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestBuyFixAuction(m_wantBuyItem.auctionID);
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        }

        return true;
    }

    //点击 拍卖页面 竞价 按钮
    public void BuyBid()
    {
        if (null == m_wantBuyItem)
        {
            return;
        }

        if (null != Hero.MyHero.GetMySellItem(m_wantBuyItem.auctionID))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_SELFITEM"));
            return;
        }

        // If the user's last bid on this item already equals the current bid price, they already
        // hold the top bid and are refused.
        InvAuctionItem desItem = Hero.MyHero.GetMyBidItem(m_wantBuyItem.auctionID);
        if (desItem != null && desItem.myLastPrice == m_wantBuyItem.bidPrice)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_BIDDED"));
            return;
        }

        // Affordability is checked against the current bid. The new, higher amount is checked
        // again in InputPriceHandler.
        if (m_wantBuyItem.isGold && m_wantBuyItem.bidPrice > Hero.MyHero.Gold)
        {
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_wantBuyItem.bidPrice - Hero.MyHero.Gold);
        }
        else if (!m_wantBuyItem.isGold && m_wantBuyItem.bidPrice > Hero.MyHero.VipGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
        }
        else
        {
            // The input box is prefilled with the current bid price.
            GameUIMessageBox.DoInputBox(GameConfig.GetString("AU_INPUT_PRICE"), InputPriceHandler, GameConfig.GetString("UICONFIRM"), m_wantBuyItem.bidPrice.ToString());
        }
    }

    public bool InputPriceHandler(bool bYes, string content)
    {
        if (!bYes)
        {
            return true;
        }

        int nPrice = 0;
        // A new bid must be strictly higher than the current one. Example: current 100, so
        // entering 100 is rejected and 101 goes on to the funds check.
        if (!int.TryParse(content, out nPrice) || nPrice <= m_wantBuyItem.bidPrice)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_LOWPRICE"));
            return true;
        }

        // The amount is compared with the currency the item is priced in, gold or VIP gold.
        if (m_wantBuyItem.isGold ? nPrice <= Hero.MyHero.Gold : nPrice <= Hero.MyHero.VipGold)
        {
            Game.Instance.RequestBuyBidAuction(m_wantBuyItem.auctionID, nPrice);
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        }
        else if (m_wantBuyItem.isGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox(nPrice - Hero.MyHero.Gold);
        }
        else
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
        }

        return true;
    }

    //单击某格
    public void SetTryBuyItem(InvAuctionItem item)
    {
        // In the buy tab, each buy button shows only if that price is non-zero. A bid-only listing
        // hides Fix, and a fixed-price-only listing hides Bid.
        if (TABSTATUS.BUYITEM == m_curTabStatus)
        {
            m_wantBuyItem = item;
            m_btnAuctionBuyBid.SetActive(!(0 == m_wantBuyItem.bidPrice));
            m_btnAuctionBuyFix.SetActive(!(0 == m_wantBuyItem.fixPrice));
        }
        else if (m_curTabStatus == TABSTATUS.RECORD)
        {
            // In the record tab, the click selects the item for cancel. The cancel button appears
            // only for the user's own listings.
            m_wantCancelItem = item;
            if (Hero.MyHero.m_mySellItems.Contains(m_wantCancelItem))
            {
                m_btnCancelAuction.SetActive(true);
            }
            else
            {
                m_btnCancelAuction.SetActive(false);
            }
        }
    }

    public void RefreshRecord()
    {
        // Page buttons follow the same rules as RefreshBuyList.
        m_recordGrid.RefreshSlots(PageSizeOfRecords);
        m_lblRecordPage.text = string.Format("{0}/{1}", m_curPageIndexOfRecordList + 1, GetMaxPageOfRecordList());
        m_btnRecordPrev.SetDisable(0 == m_curPageIndexOfRecordList || 1 == GetMaxPageOfRecordList());
        m_btnRecordNext.SetDisable(m_curPageIndexOfRecordList + 1 == GetMaxPageOfRecordList() || 1 == GetMaxPageOfRecordList());
    }

    public AuctionRecord GetRecordByIndex(int nIndex)
    {
        // Example: page 2, slot 1 → record 5. Records not yet loaded from the server return null.
        int item_index = nIndex + m_curPageIndexOfRecordList * PageSizeOfRecords;
        if (item_index < Hero.MyHero.GetAuctionRecordList().Count)
        {
            return Hero.MyHero.GetAuctionRecordList()[item_index];
        }
        return null;
    }

    public int GetMaxPageOfRecordList()
    {
        // Page count comes from DealCount, the total reported for the user, not from the loaded
        // list, so the last pages can exist before their records arrive. With a DealCount of 0
        // this gives 1 page.
        return (Hero.MyHero.DealCount - 1) / PageSizeOfRecords + 1;
    }

    public void NextPageOfRecordList()
    {
        // After paging, CheckNeedRefresh requests the matching server page if it changed.
        m_curPageIndexOfRecordList = Mathf.Min(m_curPageIndexOfRecordList + 1, GetMaxPageOfRecordList() - 1);
        RefreshRecord();
        CheckNeedRefresh();
    }

    public void PrevPageOfRecordList()
    {
        m_curPageIndexOfRecordList = Mathf.Max(m_curPageIndexOfRecordList - 1, 0);
        RefreshRecord();
        CheckNeedRefresh();
    }

    private int GetRecordServerPageIndex()
    {
        // Converts the local page to the server page that holds its first record. With both sizes
        // at 2, page 3 maps to 3 * 2 / 2 = 3.
        int tempIndex = m_curPageIndexOfRecordList* PageSizeOfRecords / PageSizeOfServerRecords;
        tempIndex = Mathf.Max(tempIndex, 0);

        return tempIndex;
    }

    public void CheckNeedRefresh(bool bFocusRefresh = false)
    {
        int nTempIndex = GetRecordServerPageIndex();
        // A request goes out when the server page changes, or when forced.
        if (m_oldServerIndex != nTempIndex || bFocusRefresh)
        {
            Game.Instance.RequestMyAuctionRecord(nTempIndex);
         

            // oldIndex大是删除， 小是新增
            if (nTempIndex <= m_oldServerIndex)
            {
                // When moving back or re-requesting, local records from that page onward are
                // dropped so the reply replaces them. Example: old page 3, new page 2 removes
                // everything from index 4.
                Hero.MyHero.GetAuctionRecordList().RemoveRange(nTempIndex * PageSizeOfRecords, Hero.MyHero.GetAuctionRecordList().Count - nTempIndex * PageSizeOfRecords);
            }
            m_oldServerIndex = nTempIndex;
        }
    }

    public void TryReceiveItem(AuctionRecord item)
    {
        // Refuses before any request when the backpack is full.
        if (Hero.MyHero.HeroBackpack.IsFull())
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
            return;
        }

        // The record is kept so the AUCTION_RECEIVE handler can remove it on success.
        m_tryReceiveRecord = item;
        Game.Instance.RequestReceiveItem(item.m_dealItem.auctionID, item.m_dealType);
        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
    }

    public void SwitchButton()
    {
        m_bMyBid = !m_bMyBid;

        SwitchRefresh();
    }

    /// <summary>
    /// Both branches hide the cancel button, because the previous selection no longer applies to
    /// the new list.
    /// </summary>
    private void SwitchRefresh()
    {
        if (m_bMyBid)
        {
            m_lblMyInfoButton.text = GameConfig.GetString("AU_MY_BID");
            m_btnCancelAuction.SetActive(false);
            m_showingList = Hero.MyHero.m_myBidItems;
        }
        else
        {
            m_lblMyInfoButton.text = GameConfig.GetString("AU_MY_SELL");
            m_btnCancelAuction.SetActive(false);
            m_showingList = Hero.MyHero.m_mySellItems;
        }
        m_curPageIndexOfBuyList = 0;
        RefreshBuyList();
    }

    /// <summary>
    /// 规则:如果比一口价高,那么自动下降一个价格，如果比竞价低,那么自动上涨一口价．
    /// </summary>
    public void OnSubmitBid()
    {
        int nBid = 0;
        // If the bid does not parse, the field is reset to 100, but nBid stays 0 for the check
        // below.
        if (!int.TryParse(m_lblAuctionBid.text, out nBid))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_PRICE"));
            m_lblAuctionBid.text = "100";
        }
        int nFix = int.Parse(m_lblAuctionFix.text);
        // Example: bid 500 with fix 300 raises fix to 500. A fix of 0 means no fixed price and is
        // left alone.
        if (nFix != 0 && nFix < nBid)
        {
            m_lblAuctionFix.text = nBid.ToString();
        }
    }

    public void OnSubmitFix()
    {
        int nFix = 0;
        if (!int.TryParse(m_lblAuctionFix.text, out nFix))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_PRICE"));
            m_lblAuctionFix.text = "0";
        }
        int nBid = int.Parse(m_lblAuctionBid.text);
        // Example: fix 80 with bid 100 lowers the bid to 80.
        if (nFix != 0 && nFix < nBid)
        {
            m_lblAuctionBid.text = nFix.ToString();
        }
    }

    /// <summary>
    /// Unparsable fields fall back to 99 and 0. The two values are then written back so that max ≥
    /// min. Example: max 10 and min 30 become max 30 and min 10.
    /// </summary>
    public void OnSubmitLevel()
    {
        int nMax = 99;
        if (!int.TryParse(m_inputLevelMax.text, out nMax))
        {
            nMax = 99;
            m_inputLevelMax.text = "99";
        }
        int nMin = 0;
        if (!int.TryParse(m_inputLevelMin.text, out nMin))
        {
            m_inputLevelMin.text = "0";
        }
        m_inputLevelMax.text = Mathf.Max(nMax, nMin).ToString();
        m_inputLevelMin.text = Mathf.Min(nMax, nMin).ToString();
    }

    /// <summary>
    /// Same rule as OnSubmitLevel, for prices. Note that the fallback maximum here is 99, not the
    /// 9999999 set by SetShow.
    /// </summary>
    public void OnSubmitPrice()
    {
        int nMax = 99;
        if (!int.TryParse(m_inputSearchMaxPrice.text, out nMax))
        {
            nMax = 99;
            m_inputSearchMaxPrice.text = "99";
        }
        int nMin = 0;
        if (!int.TryParse(m_inputSearchMinPrice.text, out nMin))
        {
            m_inputSearchMinPrice.text = "0";
        }
        m_inputSearchMaxPrice.text = Mathf.Max(nMax, nMin).ToString();
        m_inputSearchMinPrice.text = Mathf.Min(nMax, nMin).ToString();
    }

    public void CancelAuctionItem()
    {
        // Only the user's own listings can be cancelled. The confirmation names the item.
        if (!Hero.MyHero.m_mySellItems.Contains(m_wantCancelItem))
        {
            return;
        }
        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("AU_CANCEL_CONFIRM"), m_wantCancelItem.name), HandleCancelAuctionItem, false);
    }

    public bool HandleCancelAuctionItem(bool bYes)
    {
        // Checks again at confirm time, since the sell list may have been refreshed while the box
        // was open. The reply arrives as AUCTION_SELL while in the record tab.
        if (bYes && Hero.MyHero.m_mySellItems.Contains(m_wantCancelItem))
        {
            Game.Instance.RequestAuctionCancel(m_wantCancelItem.auctionID);
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        }
        return true;
    }
}
