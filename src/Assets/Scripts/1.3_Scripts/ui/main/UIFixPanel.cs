/*
 * Controls the blacksmith window's five tabs: repair, combine, decompose, quality update and level
 * update. SetStatus switches tabs: it first resets everything through Inintialize, then shows one
 * sub-panel, refreshes its grid, records panel_status and Slot_type, and sets the tab's help
 * state. Button handlers send a repair, forge or item request through Game.Instance and re-enter
 * the current tab at once. Inventory events from MultiplayManager re-enter it again while the main
 * menu is in the blacksmith state, so the lists follow server changes. Gold and VipGold changes
 * refresh the currency labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFixPanel : MonoBehaviour
{
    public GameObject RootUI;
    public GameObject Fix_panel;           //装备修理面板           
    public GameObject Dispart_panel;       //装备分解面板
    public GameObject Combine_panel;       //材料合成面板
    public GameObject Qupdate_panel;       //品阶转换
    public GameObject Lupdate_panel;       //等级转换

    public GameObject ItemList_fix;
    public GameObject ItemList_dispart;
    public GameObject ItemList_combine;
    public GameObject ItemList_Qupdate;
    public GameObject ItemList_Lupdate;

    public enum UIFix_Status
    {
        fix = 0,             //装备修复
        combine = 1,         //材料合成
        dispart = 2,         //装备分解
		Qupdate=3,           //品阶转换
        Lupdate = 4,         //等级转换
        Quit = 5,            //关闭窗口
    }

    /// <summary>
    /// Item currently selected in the window. Every SetStatus call clears it, so a handler must
    /// read it before re-entering a tab.
    /// </summary>
    public InvGameItem kItem { get; set; }
    /// <summary>
    /// Numeric copy of the active tab: 1 to 5 for repair, decompose, combine, quality update and
    /// level update.
    /// </summary>
    public int Slot_type { get; set; }
    public UIFix_Status panel_status { get; set; }

    public UISprite HoleItem;
    public UIWidget backcolor;
    public GameObject Btn_Fix_one;
    public GameObject Btn_Fix_all;
    public GameObject Btn_Dispart;
    public GameObject Btn_Combine;
    public GameObject Btn_Qupdate;
    public GameObject Btn_Lupdate;

    public UILabel lbl_Diamond;
    public UILabel lbl_Coins;
    public GameObject panel_1;
    public GameObject panel_2;

    [HideInInspector]
    public List<UISprite> UIfixSlotcheck = new List<UISprite>();
    public UIDispartShowPanel m_DispartShow_Left;


    public static UIFixPanel mInstance = null;
    public static UIFixPanel Instance
    {
        get
        {
            return mInstance;
        }
    }

	// Use this for initialization
	void Awake () 
    {
	    mInstance = this;
	}

	void Start () 
    {
	    // Hides the window at startup; SetShow acts only on a change, so this does nothing if
	    // RootUI is already inactive.
	    SetShow(false);
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
    void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }


    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Only currency changes refresh the labels; other attribute changes are ignored.
        if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
        {
            refreshcoins();
        }
    }
    #region NetWork
    private void OnMPEventHandler(MPEventArgs args)
    {
        MPETypes type = args.Type;

        switch (type)
        {
            case MPETypes.AWARD_ITEM:
                {
                    // Re-running SetStatus with the current tab rebuilds its list and resets the
                    // selection and buttons after an item change. It is skipped while another
                    // main-menu screen is open.
                    if (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_BLACKSMITH)
                    {
                        SetStatus(panel_status);
                    }
                    break;
                }
            case MPETypes.REMOVE_ITEM:
                {
                    if (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_BLACKSMITH)
                    {
                        SetStatus(panel_status);
                    }
                }
                break;
            case MPETypes.UPDATE_AMOUNT:
                {
                    if (GameUIMainMenu.Instance.mCurStatus == GameUIMainMenu.E_UISTATUS.E_BLACKSMITH)
                    {
                        SetStatus(panel_status);
                        
                    }

                }
                break;
        }
    }
    #endregion
    public void refreshcoins()
    {
        // The diamond label shows VipGold and the coin label shows Gold.
        lbl_Diamond.text = Hero.MyHero.VipGold.ToString();
        lbl_Coins.text = Hero.MyHero.Gold.ToString();
    }
    #region Set_Panel
    public void SetShow(bool bValue)
    {
        // Acts only when visibility changes; opening the window always lands on the repair tab.
        if ( RootUI.activeSelf != bValue )
        {
            RootUI.SetActive( bValue );
            if (bValue)
            {
                SetStatus(UIFix_Status.fix);
            }
        }
    }
    public void DisableUIfixSlot()
    {
        foreach (UISprite usprite in UIfixSlotcheck)
        {
            usprite.enabled=false;
        }
    }
    public void SetStatus(UIFix_Status type)
    {
        // Resets through Inintialize first, so each case only turns on what its own tab needs.
        Inintialize();
        switch (type)
        {
            case UIFix_Status.fix:         //装备修理
                panel_status = UIFix_Status.fix;
                Slot_type = 1;
                Fix_panel.SetActive(true);
                // Refreshing the grid also refills ItemListTemp with repairable items, which the
                // fix-all check below iterates.
                ItemList_fix.GetComponent<UIFixGrid>().RefreshGrid();           
                if (UIFixLeftShowPanel.Instance != null)
                {
                    UIFixLeftShowPanel.Instance.LeftShow_Fix.SetActive(false);
                    UIFixLeftShowPanel.Instance.LeftShow_explain.SetActive(true);
                }
                bool bIsEquipOn=false;
                // Fix-all is enabled only when Gold covers the total for worn equipment and at
                // least one listed item is equipped; with only backpack items damaged, the button
                // stays disabled.
                if (Hero.MyHero.Gold >= UIFixCalculate.GetFixAllPrice() && ItemListTemp.Instance.ItemList.Count > 0)
                {
                    foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
                    {
                        if (item.IsOnEquip)
                        {
                            bIsEquipOn = true;
                        }
                    }
                } 
                if (bIsEquipOn)
                {
                    Btn_Fix_all.GetComponent<Btn_FixTip>().SetDisable(false);
                }
                else
                {
                    Btn_Fix_all.GetComponent<Btn_FixTip>().SetDisable(true);
                }
                Instance.kItem = null;
                if (RootUI.activeSelf)
                {                    
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Smithy_Repair, false);
                }
                break;
            case UIFix_Status.dispart:    //装备分解         
                panel_status = UIFix_Status.dispart;
                Slot_type = 2;
                Dispart_panel.SetActive(true);
                ItemList_dispart.GetComponent<UIDispartGrid>().RefreshGrid();
                m_DispartShow_Left.LeftShow_explain.SetActive(true);
                m_DispartShow_Left.LeftShow_Dispart.SetActive(false);
                Instance.kItem = null;
                if (RootUI.activeSelf)
                {                    
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Smithy_Split, false);
                }
                break;
            case UIFix_Status.combine:    //材料合成
                panel_status = UIFix_Status.combine;
                Slot_type   = 3;
                Combine_panel.SetActive(true);
                ItemList_combine.GetComponent<UICombineGrid>().RefreshGrid();
                UICombineShowPanel.Instance.leftshowpanel.SetActive(false);
                UICombineShowPanel.Instance.Explain.SetActive(true);
                Instance.kItem = null;
                if (RootUI.activeSelf)
                {                    
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Smithy_Synthetic, false);
                }
                break;
            case UIFix_Status.Qupdate:
                panel_status = UIFix_Status.Qupdate;
                Slot_type = 4;
                Qupdate_panel.SetActive(true);
                ItemList_Qupdate.GetComponent<UIQupdateGrid>().RefreshGrid();
                UIQupdateShowPanel.Instance.leftshowpanel.SetActive(false);
                UIQupdateShowPanel.Instance.Explain.SetActive(true);
                Instance.kItem = null;
                if (RootUI.activeSelf)
                {                    
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Smithy_Synthetic, false);
                }
                break;
            case UIFix_Status.Lupdate:
                panel_status = UIFix_Status.Lupdate;
                Slot_type = 5;
                Lupdate_panel.SetActive(true);
                ItemList_Lupdate.GetComponent<UILupdateGrid>().RefreshGrid();
                UILupdateShowPanel.Instance.leftshowpanel.SetActive(false);
                UILupdateShowPanel.Instance.Explain.SetActive(true);
                Instance.kItem = null;
                if (RootUI.activeSelf)
                {                    
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Smithy_Synthetic, false);
                }
                break;
            case UIFix_Status.Quit:       //关闭窗口
                panel_status = UIFix_Status.Quit;
                // Fix_panel is left active under the hidden root, and the selection is cleared.
                Fix_panel.SetActive(true);
                RootUI.SetActive(false);
                Instance.kItem = null;
                break;
        }
    }
    public void Inintialize()
    {
        // Shared reset for SetStatus: refreshes the currency labels, clears the selection and the
        // item hole, hides every sub-panel and disables every action button.
        refreshcoins();
        kItem = null;
        Fix_panel.SetActive(false);
        Dispart_panel.SetActive(false);
        Combine_panel.SetActive(false);
        Qupdate_panel.SetActive(false);
        Lupdate_panel.SetActive(false);
        AddEnhanceItemToHole(null);
        Btn_Fix_one.GetComponent<Btn_FixTip>().SetDisable(true);
        Btn_Fix_all.GetComponent<Btn_FixTip>().SetDisable(true);
        Btn_Dispart.GetComponent<Btn_FixTip>().SetDisable(true);
        Btn_Combine.GetComponent<Btn_FixTip>().SetDisable(true);
        Btn_Qupdate.GetComponent<Btn_FixTip>().SetDisable(true);
        Btn_Lupdate.GetComponent<Btn_FixTip>().SetDisable(true);
    }
    #endregion
    #region TOOL
    //注册物品        
    public void AddEnhanceItemToHole(InvGameItem item)
    {
        // Shows the item's icon and quality color in the item hole; null hides both widgets.
        if (item != null)
        {
            HoleItem.atlas = item.baseItem.iconAtlas;
            HoleItem.spriteName = item.baseItem.iconName;
            HoleItem.MakePixelPerfect();
            backcolor.color = item != null ? item.ItemColor : Color.white;
            backcolor.enabled = true;
            HoleItem.enabled = true;           
        }
        else
        {
            backcolor.enabled = false;
            HoleItem.enabled=false;
        }

    }
    #endregion
    #region NGUI CALLBACK

    //分解装备确认
    public bool On_DispartYes_Click()
    {
        // Switches to the decompose tab and returns true; the other click handlers return false.
        SetStatus(UIFix_Status.dispart);
        return true;
    }
    //修理一件装备
    public bool On_Fixone_Click(bool b)
    {
        // b carries the confirmation result, and declining does nothing. Repairs the selected item
        // by its ItemUID, so kItem must already be set.
        if (b)
        {
            Game.Instance.RequestRepair(Instance.kItem.ItemUID);
        }
        else 
        {
        
        }
        return false;
    }
    //修理所有装备
    public bool On_Fixall_Click(bool b)
    {
        if (b)
        {
            // Passes 0 as the item uid for the repair-all request.
            Game.Instance.RequestRepair(0);
        }
        else 
        { 

        }
        return false;
    }
    //和成材料
    public bool On_Combine_Click(bool b)
    { 
        if (b)
        {
            if (Instance.kItem != null)
            {
                // The request depends on the item type: type 102 sends a forge request with the
                // item's ItemUID, while 114 and 115 send item requests with the base uid, using
                // OP_INSERT and OP_REMOVE respectively.
                if (Instance.kItem.GetItemType() == 102)
                {
                    Game.Instance.RequestForge((byte)eForgeType.eConvChip2Equ, Instance.kItem.ItemUID, 0, 0, 0);//碎片合成装备
                }
                if (Instance.kItem.GetItemType() == 114)//合成羽毛翅膀
                {
                    Game.Instance.RequestItem(ITEM_OP_CODE.OP_INSERT, Instance.kItem.baseItem.uid);
                }
                if (Instance.kItem.GetItemType() == 115)//合成水晶翅膀
                {
                    Game.Instance.RequestItem(ITEM_OP_CODE.OP_REMOVE, Instance.kItem.baseItem.uid);
                }               
            }            
            // The tab is rebuilt at once, before any reply arrives; the inventory events handled
            // above rebuild it again when the server's changes come in.
            Instance.SetStatus(UIFix_Status.combine);
        }
        else
        {
        
        }
        return false;
    }
    //品阶转换
    public bool On_Qupdate_Click(bool b)
    {
        if (b)
        {
            if (Instance.kItem != null)
            {
                // Quality and level updates send the base uid, while decompose and the type 102
                // combine send the item's ItemUID.
                Game.Instance.RequestForge((byte)eForgeType.eQualityResh, Instance.kItem.baseItem.uid, 0, 0, 0);//品阶转换
            }
            Instance.SetStatus(UIFix_Status.Qupdate);            
        }
        else
        {

        }
        return false;
    }
    //等级转换
    public bool On_Lupdate_Click(bool b)
    {
        if (b)
        {
            if (Instance.kItem != null)
            {
                Game.Instance.RequestForge((byte)eForgeType.eEquipResh, Instance.kItem.baseItem.uid, 0, 0, 0);//装备转换
            }
            Instance.SetStatus(UIFix_Status.Lupdate);
        }
        else
        {

        }
        return false;
    }

    //分解装备
    public bool On_Dispart_Click(bool b)
    {
        if (b)
        {
            if (Instance.kItem != null)
            {
                Game.Instance.RequestForge((byte)eForgeType.eDecompose, Instance.kItem.ItemUID, 0, 0, 0);//分解装备
            }
            // The left view is reset before SetStatus rebuilds the decompose tab.
            m_DispartShow_Left.Initialize();
            Instance.SetStatus(UIFix_Status.dispart);
        }
        else
        {

        }
        return false;
    }
    public void OnDispartPanelSelect(InvGameItem item)
    {
            // Fills in the chosen item's properties on the decompose tab's left side and swaps the
            // explanation for the decompose view.
            m_DispartShow_Left.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item , false) ;  //物品属性
            m_DispartShow_Left.Data_NorDetail.SetActive(true);
	        m_DispartShow_Left.LeftShow_explain.SetActive(false);
	        m_DispartShow_Left.LeftShow_Dispart.SetActive(true);
    }
    #endregion
}
