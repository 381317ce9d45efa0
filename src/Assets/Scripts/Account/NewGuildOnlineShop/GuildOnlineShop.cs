/*
 * Drives the guild shop screen: it opens and closes the view, shows the hero's gold and VIP gold,
 * pages through the items of the current sort six at a time, and previews or buys the item the
 * player picks. Item lists come from GuildShopManager, and the grid is redrawn when
 * MultiplayManager raises REQUEST_GUILDSHOPITEM_OK. The handlers for that event and for hero
 * attribute changes are added when the view opens and removed when it closes or is destroyed. A
 * purchase first goes through DoBuyItem, which sets m_viewItem. The confirm methods then read
 * m_viewItem and ask for a yes or no before sending the buy request.
 */
using UnityEngine;


/// <summary>
/// 公会商店主控
/// </summary>
public class GuildOnlineShop : MonoBehaviour
{
    //假人
    public InGameDummy m_dummy;
    //格子
    public GuildShopGrid m_grid;
    //loading
    public UILabel m_lblLoading;
    //gold
    public UILabel m_lblGold;
    public UILabel m_lblGoldVip;
    //UI
    public GameObject m_rootUI;
    //左侧属性UI
    public GameObject m_leftAttributesPanel;
    //右侧商品详情
    public ItemDetailPanel m_detailPanel;
    //描述
    public UILabel m_contentDesc;
    //内容
    public UILabel m_contentTitle;

    /// <summary>
    /// Sort (category) currently shown. SetShow sets it to 1, and SelectSort changes it.
    /// </summary>
    private int nCurSort;

    public UIDraggablePanel m_itemPanel;

    public GameObject m_btnPrevPage;
    public GameObject m_btnNextPage;

    //假人（打对勾的时候控制）
    public GameObject m_dummyRoot;
    /// <summary>
    /// Start position of the dummy root, recorded the first time the view opens. SetDummyActive
    /// restores it when the dummy is shown.
    /// </summary>
    private Vector3 m_dummyLocalPosition;
    //nIsDress  0:只是展示属性   1：可以 切换到人体模型
    private bool nIsDress = false;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code sees null once the object is gone.
    /// </summary>
    private static GuildOnlineShop mInstance;
    public static GuildOnlineShop Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Zero-based page index inside the current sort. Page n starts at item n * PageOfShown.
    /// </summary>
    public int m_curPageForShown = 0;
    //展示页
    private int PageOfShown = 6;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        // Removes the same handlers SetShow adds, so a destroyed shop is not called by events that
        // fire later.
        MultiplayManager.Instance.onMPEvent -= HandleGuildShopManagerInstanceonRequestSuccess;
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        mInstance = null; 
    }

    void Start()
    {
        SetShow(false);
    }

    #region Left UI panel show

    //左侧UI按钮
    public GameObject ButtonShowDummy;
    public GameObject ButtonShowAttributes;

    #endregion

    /// <summary>
    /// 设置页面的可见性
    /// </summary>
    /// <param name="bShow"></param>
    public void SetShow(bool bShow)
    {
        // Showing an already visible view would add the event handlers a second time, so nothing
        // runs unless the state really changes.
        if (m_rootUI.activeSelf != bShow)//避免重复操作
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                //默认显示人物属性
                nIsDress = false;
                //我们的商店默认顺序
                nCurSort = 1;

                m_curPageForShown = 0;

                //选中默认的page 商品
                GuildShopChoose.SetFoucs(nCurSort);
                //设置默认的物品图片
                GuildShopItemSlot.ClearSelectedStatus();

                Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
                m_lblGold.text = Hero.MyHero.Gold.ToString();
                m_lblGoldVip.text = Hero.MyHero.VipGold.ToString();

                // Record the dummy's position only while the stored value is still zero. Once
                // SetDummyActive has moved the dummy far away, reading it again would store the
                // hidden position.
                if (m_dummyLocalPosition.Equals(Vector3.zero))
                    m_dummyLocalPosition = m_dummyRoot.transform.localPosition;

                if (m_dummy != null)
                    m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);

                //显示属性
                ShowAttributes();

                //将 右侧的内容设置为 商店公告
                SetDefaultText();

                // The handler is added before the list request. When the list is already cached,
                // RequestListBySort posts the OK event at once, and the handler must already be in
                // place to get it.
                MultiplayManager.Instance.onMPEvent += HandleGuildShopManagerInstanceonRequestSuccess;
                m_lblLoading.enabled = true;
                m_grid.RefreshSlots(nCurSort);
                GuildShopManager.Instance.RequestListBySort(nCurSort);
              
            }
            else
            {
                Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
                MultiplayManager.Instance.onMPEvent -= HandleGuildShopManagerInstanceonRequestSuccess;
            }
        }
    }

    /// <summary>
    /// Refreshes both currency labels whenever gold or VIP gold changes. Other attribute changes
    /// are ignored.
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
    /// 选择物品类型
    /// </summary>
    /// <param name="nSort"></param>
    public void SelectSort(int nSort)
    {
        // Requests the list on every call. A cached sort only posts REQUEST_GUILDSHOPITEM_OK
        // again, which redraws the grid.
        GuildShopManager.Instance.RequestListBySort(nSort);

        // Switching to another sort drops the dressed preview. It keeps m_curPageForShown, which
        // the paging methods have just set.
        if (nCurSort != nSort)
        {
            nIsDress = false;
            ShowAttributes();
            nCurSort = nSort;
        }

        ButtonShowAttributes.SetActive(false);
        ButtonShowDummy.SetActive(false);

        m_grid.SetClean();
        m_grid.RefreshSlots(PageOfShown);

        m_viewItem = null;
        m_detailPanel.Clear();
        SetDefaultText();
        m_itemPanel.ResetPosition();

        // The previous button is hidden on page 0, and the next button is hidden on the last page
        // from GetMaxIndexPage.
        m_btnPrevPage.SetActive(m_curPageForShown != 0);
        m_btnNextPage.SetActive(m_curPageForShown != GetMaxIndexPage());
    }

    private void HandleGuildShopManagerInstanceonRequestSuccess(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.REQUEST_GUILDSHOPITEM_OK:
                // The list is sorted by ShopGoodID only after the grid is redrawn, so the new
                // order shows on the next refresh.
                m_grid.RefreshSlots(PageOfShown);
                m_lblLoading.enabled = false;
                m_btnPrevPage.SetActive(m_curPageForShown != 0);
                m_btnNextPage.SetActive(m_curPageForShown != GetMaxIndexPage());
                GuildShopManager.Instance.SortAllItem();
                break;

            case MPETypes.SHOPBUY_ITEM_OK:
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYOK"));
                }
                break;
            case MPETypes.SHOPBUY_ITEM_FAIL:
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYFAIL"));
                }
                break;

            case MPETypes.YYY_PAY:
                {
                    GameUIMessageBox.HideWaitingBox();
                }
                break;
        }
    }


    public void YYYPay()
    {
        AppServerController.Instance.Pay();
    }

    #region 商品详情
    /// <summary>
    /// Item shown in the detail panel. DoBuyItem sets it, SelectSort clears it, and the confirm and
    /// dress methods read it.
    /// </summary>
    public InvGameItem m_viewItem { get; set; }

    ///<summary>
    ///得到选择后的道具
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public InvGameItem GetItemByIndex(int nIndex)
    {
        // Turns a slot in the visible page into an index in the whole sort. For example, page 2,
        // slot 3 gives 2 * 6 + 3 = 15.
        int count = m_curPageForShown * PageOfShown + nIndex;
        return GuildShopManager.Instance.GetItemByIndex(nCurSort, count);
    }

    //获得目前最大的分页Index
    private int GetMaxIndexPage()
    {
        // Index of the last page. For example, 13 items give (13 - 1) / 6 = 2, and 0 items give 0,
        // so an empty sort still has page 0.
        return (Mathf.Max(GetCountBySort() - 1, 0)) / PageOfShown;
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void NextPageOfShown()
    {
        int nMaxIndex = GetMaxIndexPage();
        // Moving forward never goes past the last page. If the next page would be the last one or
        // beyond, the index is set to the last page.
        if (m_curPageForShown + 1 >= nMaxIndex)
        {
            m_curPageForShown = nMaxIndex;
        }
        else
        {
            m_curPageForShown++;
        }

        SelectSort(nCurSort);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void PrevPageOfShown()
    {
        // Moving back is clamped at page 0.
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
        return GuildShopManager.Instance.GetCountBySort(nCurSort);
    }

    /// <summary>
    /// 做购买按钮的处理
    /// </summary>
    /// <param name="item"></param>
    public void DoBuyItem(InvGameItem item)
    {
        m_viewItem = item;
        m_contentDesc.enabled = false;
        m_detailPanel.gameObject.SetActive(true);

        // The detail panel is filled before the preview is chosen. Afterwards nIsDress and the two
        // toggle buttons are set.
        ItemTipPanel.ItemContentDesctiption(m_viewItem, m_detailPanel);

        // The outfit preview only happens when the item is a dress item and the hero can equip it.
        // Otherwise the dummy is reset to the hero's current outfit.
        if (item.IsDressItem() && Hero.MyHero.TestToEquip(item, false))
        {
            TryDressItem();
        }
        else
        {
            m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
        }

        if (item.IsEquip())//如果是装备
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

    /// <summary>
    /// 购买 数量
    /// </summary>
    public void ConfirmBuyItem()
    {
        // Quits quietly when nothing is selected or the item has no shop ID.
        if (m_viewItem == null || m_viewItem.ShopGoodID == 0)
            return;

        // Each failed check shows its own message and stops the purchase. The checks run in this
        // order: VIP gold, gold, guild grade, reputation, then backpack space.
        if (m_viewItem.ShopVIPPrice > Hero.MyHero.VipGold)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"));
            return;
        }

        if (m_viewItem.ShopGPrice > Hero.MyHero.Gold)
        {
            GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("NOT_ENOUGH_MONEY"), 100));
            return;
        }

        if (m_viewItem.ItemGuildLevel > GuildlMsgHandler.Instance.GuildInfo.Grade)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Skill_1"));
            return;
        }

        // Allows items up to one level above the guild's prestige. For example, prestige 2 allows
        // reputation level 3 but not 4.
        if (m_viewItem.ItemReputationLevel > (GuildlMsgHandler.Instance.GuildInfo.Prestige + 1))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Skill_4"));
            return;
        }

        // Task items skip the backpack space check. Other items need at least one empty slot.
        if (m_viewItem.baseItem.type == (int)EItemType.EIT_TASK_ITEM)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox);
        }
        else
        {
            if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
            }
            else
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox);
            }
        }
    }
    public void ConfirmBuyItem2(int amount)
    {
        if (m_viewItem == null || m_viewItem.ShopGoodID == 0)
            return;

        // Works out how many backpack slots the amount needs, rounding up. For example, amount 25
        // with a stack size of 10 gives 25 % 10 = 5 and count 2 + 1 = 3.
        int rim = amount % m_viewItem.baseItem.maxOfStack;
        int count = 0;
        if (rim == 0)
            count = amount / m_viewItem.baseItem.maxOfStack;
        else
            count = (amount / m_viewItem.baseItem.maxOfStack) + 1;

        // The prices are multiplied by the amount, so the total cost is checked against the hero's
        // currency.
        if (m_viewItem.ShopVIPPrice * amount > Hero.MyHero.VipGold)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"));
            return;
        }

        if (m_viewItem.ShopGPrice * amount > Hero.MyHero.Gold)
        {
            GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("NOT_ENOUGH_MONEY"), 100));
            return;
        }

        if (m_viewItem.ItemGuildLevel > GuildlMsgHandler.Instance.GuildInfo.Grade)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Skill_1"));
            return;
        }

        if (m_viewItem.ItemReputationLevel > (GuildlMsgHandler.Instance.GuildInfo.Prestige + 1))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Skill_4"));
            return;
        }

        if (m_viewItem.baseItem.type == (int)EItemType.EIT_TASK_ITEM)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox2);
        }
        else
        {
            if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < count)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
            }
            else
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("MSGSHOPBUY"), HandlerMsgBox2);
            }
        }
    }

    /// <summary>
    /// Static quantity that HandlerMsgBox2 sends with the buy request. It is not set from the
    /// amount parameter of ConfirmBuyItem2.
    /// </summary>
    public static int amount
    {
        get;
        set;
    }

    /// <summary>
    /// 购买数量
    /// </summary>
    /// <param name="bYes"></param>
    /// <returns></returns>
    public bool HandlerMsgBox2(bool bYes)
    {
        if (bYes)
        {
            // Sends the static amount property as the quantity.
            Game.Instance.RequestBuyGuildItem(m_viewItem.ShopGoodID, amount);
        }

        return true;
    }


    /// <summary>
    /// 弹出对话框 回调
    /// </summary>
    /// <param name="bYes"></param>
    /// <returns></returns>
    public bool HandlerMsgBox(bool bYes)
    {
        if (bYes)
        {
            // The single-item path always buys a quantity of 1.
            Game.Instance.RequestBuyGuildItem(m_viewItem.ShopGoodID, 1);
        }

        return true;
    }
    /// <summary>
    /// 装备预览
    /// </summary>
    public void TryDressItem()
    {
        // A weapon is not previewed; the dummy keeps the hero's current outfit.
        if (m_viewItem.baseItem.slot == EQUIP_PART.EPART_WEAPON)
        {
            //对武器的判断
            m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
        }
        else
        {
            // Works on a copy, so writing the previewed item into its slot does not change the
            // hero's own DressingModels array.
            int[] dressingModels = (int[])Hero.MyHero.DressingModels.Clone();
            dressingModels[(int)ItemBase.ConvertFromSlot(m_viewItem.baseItem.slot)] = m_viewItem.baseItem.uid;
            m_dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, dressingModels);
        }
    }

    /// <summary>
    /// Builds a colored difference string. For example, old 10 and new 15 give kBlue + "+5", old 15
    /// and new 10 give kRed + "-5", and equal values give "+0" in blue.
    /// </summary>
    public static string StringCheck(int nOldValue, int nNewValue)
    {
        string nValue = string.Empty;

        if (nNewValue >= nOldValue)
        {
            nValue = ItemTipPanel.kBlue + "+" + (nNewValue - nOldValue);
        }
        else
        {
            nValue = ItemTipPanel.kRed + "-" + (nOldValue - nNewValue);
        }

        return nValue;
    }

    /// <summary>
    /// 切换到展示物品
    /// </summary>
    public void ShowDummy()
    {
        ButtonShowDummy.SetActive(false);
        ButtonShowAttributes.SetActive(true);
        // Rotates the model around Y by (180 - current yaw), so it faces the same way each time it
        // is shown.
        m_dummy.mDummyPosition.Rotate(0, -m_dummy.mDummyPosition.eulerAngles.y + 180, 0);
        m_dummy.SetDummyHide(false);

        SetDummyActive(true);
        m_leftAttributesPanel.SetActive(false);
    }

    /// <summary>
    ///  切换到属性
    /// </summary>
    public void ShowAttributes()
    {
        // The button to go back to the dummy is only offered while an equipment item is being
        // previewed.
        ButtonShowDummy.SetActive(nIsDress == true);
        ButtonShowAttributes.SetActive(false);
        m_dummy.SetDummyHide(true);

        SetDummyActive(false);
        m_leftAttributesPanel.SetActive(true);

        if (m_viewItem == null)
        {
            SetDefaultText();
        }
        else
        {    //切换到详细界面
            m_detailPanel.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 设置默认文本
    /// </summary>
    public void SetDefaultText()
    {
        // Shows the shop title and notice, and hides the detail panel, so the notice takes its
        // place.
        m_contentTitle.text = GameConfig.GetString("GUILDSHOPTITLE");
        m_contentDesc.text = GameConfig.GetString("GUILDSHOPCONTENT");
        m_contentDesc.enabled = true;
        m_detailPanel.gameObject.SetActive(false);
    }
    public int GetCurSort()
    {
        return nCurSort;
    }

    private void SetDummyActive(bool isActive)
    {
        if (isActive)
        {
            m_dummyRoot.transform.localPosition = m_dummyLocalPosition;
        }
        else
        {
            // Hiding moves the dummy far from its stored position instead of deactivating the
            // object. ShowDummy also calls SetDummyHide separately.
            m_dummyRoot.transform.localPosition = new Vector3(10000, 10000, 10000);
        }
    }

    #endregion


}
