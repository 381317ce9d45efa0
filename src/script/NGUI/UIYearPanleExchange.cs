/*
 * Shows the New Year exchange shop as a paged grid and buys goods with the event currency item
 * 520002. The grid gets this object as its item source, and GetItemByIndex maps each slot on the
 * current page to an entry of ExchangeManager's list for exchange type 1. The item list is
 * requested from the server once per instance. The grid, counter and buttons refresh when
 * multiplayer events report the list or a purchase result, with the listener attached in OnEnable
 * and removed in OnDisable.
 */
using UnityEngine;
using Engine;
using Engine.Utility;

public class UIYearPanelExchange : UIItemSetBase
{
    static UIYearPanelExchange mInstance = null;
    public static UIYearPanelExchange Instance { get { return mInstance; } }

    public UILabel m_ItemNum;
    public ExchangeGrid m_grid;

    public GameObject m_btnPrevPage;
    public GameObject m_btnNextPage;

    InvGameItem m_viewItem;

    public int m_curPage = 0;

    /// <summary>
    /// Set after the first list request and never cleared, so later enables reuse the list
    /// ExchangeManager already holds.
    /// </summary>
    bool m_bRequestList = false;
    int m_ExchangeType = 1;//年兑换
    int m_ExchangeItemID = 520002;
    int PageOfShown = 6;

    void Start()
    {
        m_grid.ItemSets = this;
        mInstance = this;
    }

    void OnEnable()
    {
        RefreshExchangeNum();
        if(m_bRequestList == false)
        {
            Game.Instance.RequestExchangeItemList(m_ExchangeType);
            m_bRequestList = true;
        }
        MultiplayManager.Instance.onMPEvent += HandleExchangeManagerInstanceonRequestSuccess;

        m_grid.gameObject.SetActive(true);
        RefreshGrid();
    }

    void OnDisable()
    {
        MultiplayManager.Instance.onMPEvent -= HandleExchangeManagerInstanceonRequestSuccess;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void RefreshGrid()
    {
        m_grid.RefreshSlots(PageOfShown);

        m_btnPrevPage.SetActive(m_curPage > 0);
        // Both paging buttons follow the page bounds, so with a single page neither is visible.
        m_btnNextPage.SetActive(m_curPage < GetMaxPage() - 1);
    }

    void HandleExchangeManagerInstanceonRequestSuccess(MPEventArgs args)
    {
        if (args.Type == MPETypes.REQUEST_EXCHANGE_ITEM_OK)
        {
            RefreshGrid();
        }
        else if (args.Type == MPETypes.EXCHANGEBUY_ITEM_OK)
        {
            RefreshExchangeNum();
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYOK"));
        }
        else if (args.Type == MPETypes.EXCHANGEBUY_ITEM_FAIL)
        {
            RefreshExchangeNum();
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGEXCHANGEBUYFAIL"));
        }
    }

    void RefreshExchangeNum()
    {
        if (m_ItemNum != null)
        {
            int num = Hero.MyHero.HeroBackpack.GetItemAmount(m_ExchangeItemID);
            m_ItemNum.text = num.ToString();
        }
    }
    public override InvGameItem GetItemByIndex(int nIndex)
    {
        // Slots index within the page: with six per page, slot 3 on page 2 reads entry 15.
        int nRealIndex = m_curPage * PageOfShown + nIndex;
        return ExchangeManager.Instance.GetInvGameItemByType(m_ExchangeType, nRealIndex);
    }

    public override void OnClickItem(InvGameItem item)
    {
        m_viewItem = item;
    }

    int GetMaxPage()
    {
        // Ceiling division with a minimum of one: 13 entries give (13 - 1 + 6) / 6 = 3 pages, and
        // 0 entries give 5 / 6 = 0, raised to 1.
        int nMaxPage = (GetCountBySort() - 1 + PageOfShown) / PageOfShown;
        return Mathf.Max(1, nMaxPage);
    }

    public int GetCountBySort()
    {
        return ExchangeManager.Instance.GetCountByType(m_ExchangeType);
    }

    public void OnBtnPre()
    {
        if (m_curPage > 0)
        {
            m_curPage--;

            RefreshGrid();
        }
    }

    public void OnBtnNext()
    {
        if (m_curPage < GetMaxPage() - 1)
        {
            m_curPage++;

            RefreshGrid();
        }
    }
    public void OnBtnExchange()
    {
        // A purchase needs a selected item with a non-zero ShopGoodID, enough currency items for
        // its ShopExchangePrice and a free backpack slot; only then is the confirmation box shown.
        if (m_viewItem == null || m_viewItem.ShopGoodID == 0)
        {
            return;
        }

		int num = Hero.MyHero.HeroBackpack.GetItemAmount(m_ExchangeItemID);
        if (m_viewItem.ShopExchangePrice > num)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_EXCHANGE"));
        }
        else if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
        }
        else
        {
			GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGEXCHANGEBUY"), HandlerMsgBox);
        }

    }
    public bool HandlerMsgBox(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestBuyExchangeGoodID(m_viewItem.ShopGoodID, m_ExchangeItemID, m_ExchangeType);
        }
        return true;
    }
}
