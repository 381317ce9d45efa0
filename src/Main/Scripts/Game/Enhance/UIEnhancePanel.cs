/*
 * Drives an item-upgrade window with three modes: enhancing an item with optional stone bonuses,
 * identifying an item, and a bless upgrade that uses two configured materials and gold. The static
 * instance, the selected item kItem and uiStatus are shared state. SetStatus resets every
 * sub-panel through Inintialize before a mode's refresh; a list click stores the item through
 * SelectSlot, and a separate add button then copies it into the slot and enables the action
 * button. Actions become requests through Game.Instance, and server replies come back through
 * MPEventFunction. Buying material runs as a price request, a confirm box, a buy request and a
 * result refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEnhancePanel : MonoBehaviour {
    /// <summary>
    /// Parent of the whole window. SetShow compares its activeSelf to decide whether anything needs
    /// to change, and the Quit status hides it directly.
    /// </summary>
    public GameObject RootUI;
    public GameObject Enhance_panel;
    public GameObject Identify_panel;
    public GameObject GodBless_panel;
    public GameObject IdentifyStoneTip;
    public GameObject IdentifyTip;
    /// <summary>
    /// Left-side item lists, one per mode. Each mode's refresh method rebuilds its own grid.
    /// </summary>
    public UIEnhanceGrid ItemList_enhance;
    public UIIdentifyGrid ItemList_identify;
    public UIGodblessGrid ItemList_godbless;
    public GameObject ItemList_wash;
    public GameObject Btn_AddToHole_identify;

    public UILabel lbl_Diamond;
    public UILabel lbl_Coins;
    /// <summary>
    /// Slot 1 shows the item placed for enhancing, slot 2 the item for identifying and slot 3 the
    /// item for blessing. Each sprite is paired with a background tinted by the item colour.
    /// </summary>
    public UISprite SlotItem1;
    public UIWidget background1;
    public UISprite SlotItem2;
    public UIWidget background2;
    public UISprite SlotItem3;
    public UIWidget background3;

    /// <summary>
    /// Protect stone row. When its checkbox is ticked, the shown drop rate becomes 0. SetStatus
    /// fills it from base id 470001.
    /// </summary>
    public UISprite ProtectItem;
    public UIWidget ProtectItemBg;
    public UILabel ProtectStone;
    public UILabel ProtectStoneNum;
    public UICheckbox ProtectCB;
    /// <summary>
    /// Metal stone row. When its checkbox is ticked, the final success rate shows 100% and the
    /// stone bonus shows +100%. SetStatus fills it from base id 440001.
    /// </summary>
    public UISprite MetalItem;
    public UIWidget MetalItemBg;
    public UILabel MetalStone;
    public UILabel MetalStoneNum;
    public UICheckbox MetalCB;

    /// <summary>
    /// Two material rows for the bless mode. RefreshMaterial fills them from columns 1 to 4 of the
    /// current bless level's row.
    /// </summary>
    public UISprite BlessMaterial1;
    public UIWidget BlessMaterial1Bg;
    public UILabel BlessMaterial1Name;
    public UILabel BlessMaterial1Num;
    public UISprite BlessMaterial2;
    public UIWidget BlessMaterial2Bg;
    public UILabel BlessMaterial2Name;
    public UILabel BlessMaterial2Num;

    /// <summary>
    /// RefreshSuccessRate rebuilds the rate labels. The Add* labels list the bonus sources and are
    /// rebuilt by RefreshAddValue.
    /// </summary>
    public UILabel BaseSuccessRate;
    public UILabel FinalSuccessRate;
    public UILabel DownRate;
    public UILabel AddTitle;
    public UILabel AddStone;
    public UILabel AddVip;
    public UILabel AddGuild;
    public GameObject WashStoneTip;
    public GameObject WashTip;

    public UILabel lblGodblessPrice;
    public GameObject discountIcon;
    public UILabel discountLabel;
    /// <summary>
    /// Price multiplier, read once when the component is created. A discount of 20 gives 1 - 20/100
    /// = 0.8, and a discount of 0 gives 1.0. Only ButtonAddPercent applies it.
    /// </summary>
    private float discount = Hero.MyHero.EnhanceDiscount == 0 ? 1.0f : 1.0f - Hero.MyHero.EnhanceDiscount / 100.0f;

    /// <summary>
    /// The item the player last picked in the current mode. SelectSlot sets it, and every list
    /// refresh and the Quit status clear it. ButtonAddToIcon and ButtonGodbless return early when
    /// it is null; the enhance requests expect it to be set.
    /// </summary>
    public InvGameItem kItem { get; set; }

    /// <summary>
    /// Current mode. Only the three list refresh methods set it; SelectSlot and the add buttons
    /// read it to decide which slot and panel to touch.
    /// </summary>
    public UIState uiStatus { get; set; }

    /// <summary>
    /// Returns the component stored in Awake. Other scripts, and this class's own callbacks, reach
    /// the panel this way.
    /// </summary>
    public static UIEnhancePanel Instance
    {
        get { return mInstance; }
    }

    public Btn_EnhanceTip Btn_Identify;
    public Btn_EnhanceTip Btn_Enhance;
    public Btn_EnhanceTip Btn_BuyMaterial;
    public Btn_EnhanceTip Btn_Godbless;

    public UIGodblessLeftShowPanel m_godblessLeftPanel;
    public GodblessEffectGrid m_girdEffect;
    public GodblessEffectGrid m_girdSuccessEffect;
    public GameObject m_godblessSuccessPanel;
    public UISprite m_godblessSuccessPanelIcon;
    public UISprite m_godblessSuccessPanelIconQuality;

    public static UIEnhancePanel mInstance;

    /// <summary>
    /// Mode values stored in uiStatus.
    /// </summary>
    public enum UIState
    {
        E_Enhance = 0,
        E_Identify = 1,
        E_Godbless = 2
    };

    /// <summary>
    /// Actions passed to SetStatus. Wash and Quit have no matching UIState value.
    /// </summary>
    public enum UIEnhance_Status
    {
        Enhance = 0,
        Identify = 1,
        Wash = 2,
        Quit = 3,
        GodBless = 4
    }


    /// <summary>
    /// Sprites that DisableUIfixSlot hides together. Nothing in this class adds to the list.
    /// </summary>
    public List<UISprite> UIenhanceSlotcheck = new List<UISprite>();
    private int m_godblessprice;

    void Awake()
    {
        // Set in Awake so the instance exists before any Start runs, including this component's
        // own Start.
        mInstance = this;
    }

    void Start()
    {
        
        // The discount markers start hidden. SetShow turns them on only when the window opens with
        // a nonzero discount.
        discountIcon.SetActive(false);
        discountLabel.gameObject.SetActive(false);
        // Closes the window if it starts active. If it is already inactive, this call does
        // nothing.
        SetShow(false);
        // OnDestroy removes both subscriptions, so the handlers stop running once the component is
        // destroyed.
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent += MPEventFunction;
    }
   
    void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
        MultiplayManager.Instance.onMPEvent -= MPEventFunction;	
    }

    public void SetShow(bool bValue)
    {
        // Acts only when the state really changes, so calling SetShow(true) on an open window
        // keeps the current mode and item.
        if (RootUI.activeSelf != bValue)
        {
            RootUI.SetActive(bValue);
            if (bValue)
            {
                discountIcon.SetActive(Hero.MyHero.EnhanceDiscount != 0);
                discountLabel.gameObject.SetActive(Hero.MyHero.EnhanceDiscount != 0);
                if (Hero.MyHero.EnhanceDiscount != 0)
                {
                    discountLabel.text = string.Empty;
                }
                // Opening always lands in enhance mode with no item selected.
                SetStatus(UIEnhance_Status.Enhance);
            }
        }
    }

    /// <summary>
    /// Callback for the price confirm box. On yes it sends the buy request with the same buyGoods
    /// entries that produced the price, and the reply comes back as STOREBYBASEID_BUYRESULT. It
    /// returns false in both cases.
    /// </summary>
    bool buyGoodsByBaseID(bool b)
    {
        if (b)
        {
            Dictionary<byte, object> send = new Dictionary<byte, object>();
            send.Add((byte)0, STOREBYBASEID_CODE.OP_BUY_RESULT);
            send.Add((byte)1, StoreByBaseIDData.buyGoods);
            Game.Instance.SendToServer((byte)E_OP_TYPE.OP_STOREBUYBYBASEID, send);
        }
        else
        {
           
        }
        return false;
    }

    /// <summary>
    /// Handles server replies. A price reply opens a confirm box, a buy reply refreshes the enhance
    /// buttons, and a bless success shows the result panel and rebuilds the bless list.
    /// </summary>
    void MPEventFunction(MPEventArgs args)
    {
        if (args.Type == MPETypes.STOREBYBASEID_PRICEINFO)
        {
            if (StoreByBaseIDData.errorID == 0)
            {
                string msg;
                string s = string.Empty;
                // Builds the cost text from the two currencies. With 10 VIP gold and 500 gold,
                // both parts are joined by a comma; with only one nonzero, just that part appears;
                // with both 0, the string stays empty.
                if (StoreByBaseIDData.vipGoldNum > 0)
                {
                    s = string.Format(GameConfig.GetString("AU_VIPGOLD"), StoreByBaseIDData.vipGoldNum);
                }
                if (StoreByBaseIDData.GoldNum > 0)
                {
                    string s1 = string.Format(GameConfig.GetString("AU_GOLD"), StoreByBaseIDData.GoldNum);
                    if (StoreByBaseIDData.vipGoldNum > 0)
                    {
                        s = s + "," + s1;
                    }
                    else
                    {
                        s = s1;
                    }
                }
                msg = string.Format(GameConfig.GetString("BUY_INTENSIFY_MATERIAL"), s);
                // The player's answer goes to buyGoodsByBaseID.
                GameUIMessageBox.DoMessageBox(msg, buyGoodsByBaseID, false);
            }
            else
            {
                //购买的物品因错误ID没购买成功
                StoreByBaseIDData.BuyGoodsError(StoreByBaseIDData.errorID);
            }
        }
        else if (args.Type == MPETypes.STOREBYBASEID_BUYRESULT)
        {
            if (StoreByBaseIDData.errorID == 0)
            {
                // The buttons are refreshed before the success box appears, so they already match
                // the new material count.
                BuyGoodsSuccess();
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGSHOPBUYOK"), null);
            }
            else
            {
                //购买的物品因错误ID没购买成功
                StoreByBaseIDData.BuyGoodsError(StoreByBaseIDData.errorID);
            }
        }
        else if (args.Type == MPETypes.GODBLESS_SUCCESS)
        {
            // ButtonGodbless filled this panel's icon and effect list before the request was sent.
            // RefreshItemList_godbless does not hide the panel, so it stays visible over the
            // rebuilt list.
            m_godblessSuccessPanel.SetActive(true);
            RefreshItemList_godbless();
        }
    }

   

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Only currency changes affect this panel's labels.
        if (type == Hero.E_ATTR_DATA.GOLD || type == Hero.E_ATTR_DATA.VIPGOLD)
        {
            refreshCoins();
        }
    }

    /// <summary>
    /// Hides every sprite in UIenhanceSlotcheck without clearing the list.
    /// </summary>
    public void DisableUIfixSlot()
    {
        foreach (UISprite obj in UIenhanceSlotcheck)
        {
            obj.enabled = false;
        }
    }

    /// <summary>
    /// Every status first runs Inintialize, which hides all sub-panels and disables the action
    /// buttons, so each case only turns on what it needs.
    /// </summary>
    public void SetStatus(UIEnhance_Status type)
    {
        Inintialize();
        switch (type)
        {
            case UIEnhance_Status.Enhance:
                RefreshItemList_enhance();
                // These two ids are the protect and metal stones that ConfirmEnhance_click also
                // sends.
                RefreshEnhancePanel(470001, ref ProtectItem, ref ProtectItemBg, ref ProtectCB, ref ProtectStone, ref ProtectStoneNum);
                RefreshEnhancePanel(440001, ref MetalItem, ref MetalItemBg, ref MetalCB, ref MetalStone, ref MetalStoneNum);
                RefreshAddValue();
                // Passing null shows the rate captions without numbers, because no item is in the
                // slot yet.
                RefreshSuccessRate(null);
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Enchanter_Intensify, false);
                break;
            case UIEnhance_Status.Identify:
                RefreshItemList_dispart();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Enchanter_Identify, false);
                break;
            case UIEnhance_Status.Wash:
                // Wash only gets the reset from Inintialize.
                break;
            case UIEnhance_Status.Quit:
                kItem = null;
                // The enhance panel is re-activated so it is already visible the next time the
                // window opens. RootUI is hidden directly rather than through SetShow; SetShow
                // still sees the change next time because it compares activeSelf.
                Enhance_panel.SetActive(true);
                RootUI.SetActive(false);
                // Clearing both checkboxes keeps a stone choice from carrying over into the next
                // session.
                ProtectCB.isChecked = false;
                MetalCB.isChecked = false;
                break;
            case UIEnhance_Status.GodBless:
                GodBless_panel.SetActive(true);    //"祝福大厅界面";
                RefreshItemList_godbless();
                break;
        }
    }


    /// <summary>
    /// Resets the shared widgets and refreshes the currency labels. It leaves kItem and uiStatus
    /// alone, because each mode's refresh sets them itself.
    /// </summary>
    void Inintialize()
    {
        this.refreshCoins();
        //重铸
        this.Enhance_panel.SetActive(false);
        this.Btn_Enhance.SetDisable(true);
        this.Btn_BuyMaterial.SetDisable(true);

        //鉴定
        this.Btn_Identify.SetDisable(true);
        this.Identify_panel.SetActive(false);
        this.IdentifyTip.SetActive(false);
        this.Btn_AddToHole_identify.SetActive(false);
        
        this.IdentifyStoneTip.SetActive(false);
        this.WashStoneTip.SetActive(false);
        this.WashTip.SetActive(false);

        this.GodBless_panel.SetActive(false);
        // Also hides the bless result panel, so switching modes closes it.
        this.m_godblessSuccessPanel.SetActive(false);
    }

    /// <summary>
    /// 计算碎片是多少颗颗星星
    /// </summary>
    public int GetStarNum(int id, int CurNum, InvGameItem item)
    {
        // Returns a star count clamped to 1..10 from the current amount and the id's property row.
        // Column 2 is the divisor, and a 1 in column 3 adds a further division by the item's
        // internal level. All division is integer: CurNum 25 with column 2 = 50 gives 250/50 = 5,
        // and with column 3 = 1 and internal level 2 it gives 5/2 = 2. An unknown id gives 1.
        if (!DropRuleManager.m_EquipProperty.ContainsKey(id))
        {
            return 1;
        }
        else
        {
            int starNum = 1;
            // The id is already known to be present, and the match returns inside the loop, so the
            // final return 1 is reached only if no key matches.
            foreach (int num in DropRuleManager.m_EquipProperty.Keys)
            {
                if (num == id)
                {
                    if (DropRuleManager.m_EquipProperty[num][3] == 1)
                    {
                        starNum = CurNum * 10 / DropRuleManager.m_EquipProperty[num][2] / item.ItemInternalLevel;
                        if (starNum <= 0)
                        {
                            return 1;
                        }
                        else if (starNum >= 10)
                        {
                            return 10;
                        }
                        else
                        {
                            return starNum;
                        }
                    }
                    else
                    {
                        starNum = CurNum * 10 / DropRuleManager.m_EquipProperty[num][2];
                        if (starNum <= 0)
                        {
                            return 1;
                        }
                        else if (starNum >= 10)
                        {
                            return 10;
                        }
                        else
                        {
                            return starNum;
                        }
                    }
                }
            }
            return 1;
        }
    }

    /// <summary>
    /// 刷新钻石和金币的显示
    /// </summary>
    public void refreshCoins()
    {
        lbl_Diamond.text = Hero.MyHero.VipGold.ToString();
        lbl_Coins.text = Hero.MyHero.Gold.ToString();
    }
    /// <summary>
    /// 刷新装备左侧列表（新）
    /// </summary>
    public void RefreshItemList_enhance()
    {
        // Enters enhance mode with no selected item, rebuilds the grid and empties the slots. The
        // left panel shows the explanation text instead of item data.
        uiStatus = UIState.E_Enhance;
        kItem = null;
        Enhance_panel.SetActive(true);
        ItemList_enhance.RefreshGrid();

        AddEnhanceItemToHole(null);
        UIEnhanceLeftShowPanel.Instance.Explain.SetActive(true);
        UIEnhanceLeftShowPanel.Instance.Data_Normal.SetActive(false);
        UIEnhanceLeftShowPanel.Instance.Data_Enhance.SetActive(false);
    }

    public void RefreshEnhancePanel(int nItemBaseID, ref UISprite ItemSlot, ref UIWidget ItemBg, ref UICheckbox CheckBox, ref UILabel ItemName, ref UILabel ItemNum)
    {
        // Fills one stone row: icon and quality colour from the item database, then the owned
        // count against the one stone an enhance uses. With none owned, the count shows red as 0/1
        // and the checkbox is disabled so it cannot be ticked. The tick is cleared in every case.
        ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(nItemBaseID);
        if (item == null || item.iconAtlas == null)
        {
            ItemBg.enabled = false;
            ItemSlot.enabled = false;
        }
        else
        {
            ItemBg.color = Tools.GetColorByQuality(item.quality);
            ItemBg.enabled = true;
            ItemSlot.atlas = item.iconAtlas;
            ItemSlot.spriteName = item.iconName;
            ItemSlot.enabled = true;
            ItemSlot.MakePixelPerfect();
        }
        CheckBox.isChecked = false;
        int iHaveNum = Hero.MyHero.HeroBackpack.GetItemAmount(nItemBaseID);
        if (iHaveNum >= 1)
        {
            ItemNum.text = iHaveNum.ToString() + "/1";
            CheckBox.enabled = true;
        }
        else
        {
            ItemNum.text = "[ff0000]0/1";
            CheckBox.enabled = false;
        }
        ItemName.text = item.name;
    }

    public void RefreshSuccessRate(InvGameItem item)
    {
        // Rates are for the next level, so an item at +3 reads the table entry for 4. With no item
        // or no table entry, only the captions are shown.
        if (item != null)
        {
            EnhancePercentData enhancePercent = EnhancePercent.GetEnhancePercent(item.EnhancedLevel + 1);

            if (enhancePercent != null)
            {
                BaseSuccessRate.text = GameConfig.GetString("LBL_BASESUCCESS") + "     [0ac80a]" + enhancePercent.m_SuccessPercent.ToString() + "%";
                // A ticked metal stone shows 100% and skips the bonus sums.
                if (MetalCB.isChecked)
                {
                    FinalSuccessRate.text = GameConfig.GetString("LBL_FINALSUCCESS") + "     [0ac80a]" + "100%";
                }
                else
                {
                    // Example: base 60, VIP level 8 with a level-7 table bonus of 5, and a guild
                    // bonus of 3 gives 68%. Sums above 100 are shown as 100. VIP levels 7 to 9 all
                    // use the level-7 entry, level 10 uses its own, and other levels get no bonus.
                    int SuccessPercent = enhancePercent.m_SuccessPercent;
                    //Vip等级加成
                    if (Hero.MyHero.VipLevel >= 7 && Hero.MyHero.VipLevel < 10 && VipConfig.m_Datas.ContainsKey(7))
                    {
                        SuccessPercent += VipConfig.m_Datas[7].m_Effect2Val;
                    }
                    else if (Hero.MyHero.VipLevel == 10 && VipConfig.m_Datas.ContainsKey(10))
                    {
                        SuccessPercent += VipConfig.m_Datas[10].m_Effect2Val;
                    }
                    
                    //公会技能（强化成功）影响成功率
                    SuccessPercent += Hero.WaterRule(0, Hero.MyHero.GetGuildSkillValue((int)Hero.iGuildSkillsType.ADD_QIANGHUA_SUCCPER));
                    FinalSuccessRate.text = GameConfig.GetString("LBL_FINALSUCCESS") + "     [0ac80a]" + Mathf.Min(SuccessPercent, 100).ToString() + "%";

                }
                // The drop rate is 0 whenever the protect checkbox is ticked; otherwise it is the
                // table's down percent.
                DownRate.text = GameConfig.GetString("LBL_DOWNPERCENT") + "     [ff0000]" + (ProtectCB.isChecked ? "0" : enhancePercent.m_DownPercent.ToString()) + "%";
            }
            else
            {
                BaseSuccessRate.text = GameConfig.GetString("LBL_BASESUCCESS");
                FinalSuccessRate.text = GameConfig.GetString("LBL_FINALSUCCESS");
                DownRate.text = GameConfig.GetString("LBL_DOWNPERCENT");
            }
        }
        else
        {
            BaseSuccessRate.text = GameConfig.GetString("LBL_BASESUCCESS");
            FinalSuccessRate.text = GameConfig.GetString("LBL_FINALSUCCESS");
            DownRate.text = GameConfig.GetString("LBL_DOWNPERCENT");
        }

    }

    /// <summary>
    /// Writes the bonus breakdown with the same VIP and guild rules as RefreshSuccessRate. Change
    /// both together so the breakdown and the final rate agree.
    /// </summary>
    public void RefreshAddValue()
    {
        AddTitle.text = GameConfig.GetString("LBL_ADDPERCENT");
        RefreshAddStone();
        if (Hero.MyHero.VipLevel >= 7 && Hero.MyHero.VipLevel < 10 && VipConfig.m_Datas.ContainsKey(7))
        {
            AddVip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT") + " :  +" + VipConfig.m_Datas[7].m_Effect2Val + "%";
        }
        else if (Hero.MyHero.VipLevel == 10 && VipConfig.m_Datas.ContainsKey(10))
        {
            AddVip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT") + " :  +" + VipConfig.m_Datas[10].m_Effect2Val + "%";
        }
        else
        {
            AddVip.text = GameConfig.GetString("LBL_VIPENHANCEPERCENT") + " :  +0%";
        }
        int guildSkillPercent = Hero.WaterRule(0, Hero.MyHero.GetGuildSkillValue((int)Hero.iGuildSkillsType.ADD_QIANGHUA_SUCCPER));
        AddGuild.text = GameConfig.GetString("LBL_GUILDSKILLPERCENT") + " :  +" + guildSkillPercent.ToString() + "%";

    }

    /// <summary>
    /// The stone bonus is all or nothing: +100% when metal is ticked and +0% otherwise, matching
    /// the 100% final rate.
    /// </summary>
    public void RefreshAddStone()
    {
        AddStone.text = GameConfig.GetString("EIS_SMELT_STONE") + " :  ";
        if (MetalCB.isChecked)
        {
            AddStone.text += "+100%";
        }
        else
        {
            AddStone.text += "+0%";
        }
    }
    /// <summary>
    /// 刷新装备左侧列表（旧）
    /// </summary>
    public void RefreshItemList_dispart()
    {
        // Same reset as the enhance list, but for identify mode. AddEnhanceItemToHole(null) clears
        // both slot 1 and slot 2.
        uiStatus = UIState.E_Identify;
        kItem = null;
        Identify_panel.SetActive(true);
        ItemList_identify.RefreshGrid();

        AddEnhanceItemToHole(null);

        Btn_Identify.SetDisable(true);

        IdentifyLeftShowPanel.Instace.Initialize();//初始化显示
    }

    public void RefreshItemList_wash()
    {
    }

    /// <summary>
    /// 强化栏
    /// </summary>
    public void AddEnhanceItemToHole(InvGameItem item)
    {
        // A non-null item fills slot 1 and updates the rates but leaves the buttons alone;
        // ButtonAddToIcon enables them. Null clears slots 1 and 2 and disables the enhance, buy
        // and identify buttons.
        if (item != null)
        {
            SlotItem1.atlas = item.baseItem.iconAtlas;
            SlotItem1.spriteName = item.baseItem.iconName;
            SlotItem1.MakePixelPerfect();
            background1.color = item != null ? item.ItemColor : Color.white;
            background1.enabled = true;
            SlotItem1.enabled = true;
            RefreshSuccessRate(item);
        }
        else
        {
            background1.enabled = false;
            SlotItem1.enabled = false;

            Btn_Enhance.SetDisable(true);
            Btn_BuyMaterial.SetDisable(true);

            background2.enabled = false;
            SlotItem2.enabled = false;
            Btn_Identify.SetDisable(true);
        }
    }
    /// <summary>
    /// 鉴定栏
    /// </summary>
    public void AddIdentifyItemToHole(InvGameItem item)
    {
        // Fills slot 2 only. The null branch clears the same widgets and buttons as
        // AddEnhanceItemToHole(null).
        if (item != null)
        {
            SlotItem2.atlas = item.baseItem.iconAtlas;
            SlotItem2.spriteName = item.baseItem.iconName;
            SlotItem2.MakePixelPerfect();
            background2.color = item != null ? item.ItemColor : Color.white;
            background2.enabled = true;
            SlotItem2.enabled = true;
        }
        else
        {
            this.background1.enabled = false;
            this.SlotItem1.enabled = false;

            this.Btn_Enhance.SetDisable(true);
            this.Btn_BuyMaterial.SetDisable(true);

            this.background2.enabled = false;
            this.SlotItem2.enabled = false;
            this.Btn_Identify.SetDisable(true);
        }
    }



    /// <summary>
    /// Confirm-box callback for ButtonEnhance. The ticks read from StonePercentTip_Detail map to
    /// stone base ids, 440001 for the first and 470001 for the second, with 0 meaning not used. It
    /// always returns true, and on yes it resets the enhance list whichever branch ran.
    /// </summary>
    public bool ConfirmEnhance_click(bool b)
    {
        if (b)
        {
            int iMetalID = 0;
            int iProtectID = 0;
            if (StonePercentTip_Detail.Instance.CheckUseIcon1)
            {
                iMetalID = 440001;

            }
            else
            {
                iMetalID = 0;
            }
            if (StonePercentTip_Detail.Instance.CheckUseIcon2)
            {
                iProtectID = 470001;
            }
            else
            {
                iProtectID = 0;
            }

            // With the second stone ticked, the request is sent without a price check. Otherwise
            // enoughtprice decides, and the failure box depends on whether the price is in coins
            // or VIP gold.
            if (StonePercentTip_Detail.Instance.CheckUseIcon2)//使用幸运星
                Game.Instance.RequestForge((byte)ITEM_OP_CODE.EQUIP_ENHANCE, UIEnhancePanel.Instance.kItem.ItemUID, iMetalID, iProtectID);
            else if (StonePercentTip_Detail.Instance.iscoins)//使用金币
            {
                if (StonePercentTip_Detail.Instance.enoughtprice)
                {
                    Game.Instance.RequestForge((byte)ITEM_OP_CODE.EQUIP_ENHANCE, UIEnhancePanel.Instance.kItem.ItemUID, iMetalID, iProtectID);
                }
                else
                {
                    GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
                }
            }
            else if (StonePercentTip_Detail.Instance.enoughtprice)
            {
                Game.Instance.RequestForge((byte)ITEM_OP_CODE.EQUIP_ENHANCE, UIEnhancePanel.Instance.kItem.ItemUID, iMetalID, iProtectID);
            }
            else
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
            }
            // Runs even after a failure box, so the selection is cleared either way. The reply to
            // a sent request is not waited for here.
            RefreshItemList_enhance();
        }
        else
        {
        }
        return true;
    }

    /// <summary>
    /// Re-reads both checkboxes through RefreshAddValue and RefreshSuccessRate for the current
    /// item.
    /// </summary>
    void OnStone()
    {
        RefreshAddValue();
        RefreshSuccessRate(kItem);
    }

    /// <summary>
    /// Only acts in enhance mode. The enhance button is enabled when the calculation reports the
    /// requirements met and is never disabled here. The buy button is enabled while materials are
    /// short and disabled once they are enough.
    /// </summary>
    public void BuyGoodsSuccess()
    {
        if (uiStatus == UIState.E_Enhance)
        {
            UIEnhanceLeftShowPanel.Instance.Data_EnhDetail.GetComponent<Data_Enhance_Detail>().refresh(UIEnhancePanel.Instance.kItem);
            if (EnhanceCalculate.Instance.enhance_IsFullfill)
            {
                Btn_Enhance.SetDisable(false);
            }
            if (!EnhanceCalculate.Instance.enhance_IsEnoughMaterial)
            {
                Btn_BuyMaterial.SetDisable(false);
            }
            else
            {
                Btn_BuyMaterial.SetDisable(true);
            }
        }
    }

    /// <summary>
    /// Builds the confirmation text with the price in coins or diamonds, hides the explanation text
    /// and passes the answer to ConfirmEnhance_click.
    /// </summary>
    public void ButtonEnhance()
    {
        string strContent = string.Empty;
        if (EnhanceCalculate.Instance.isCoins)
        {
            strContent = string.Format(GameConfig.GetString("LBL_CONFIRMTHISEQUIP"), "[f000ff]" + EnhanceCalculate.Instance.coins_price.ToString() + GameConfig.GetString("LBL_MONEY")) + "[-]" + "\n" + GameConfig.GetString("CONFIRMENHANCE");
        }
        else
        {
            strContent = string.Format(GameConfig.GetString("LBL_CONFIRMTHISEQUIP"), "[f000ff]" + EnhanceCalculate.Instance.Diamond_price.ToString() + GameConfig.GetString("LBL_DIAMOND")) + "[-]" + "\n" + GameConfig.GetString("CONFIRMENHANCE");
        }
        UIEnhanceLeftShowPanel.Instance.Explain.SetActive(false);
        GameUIMessageBox.DoMessageBox(strContent, ConfirmEnhance_click, false);
    }

    /// <summary>
    /// Compares the discounted coin price with gold: a price of 1000 at 0.8 needs 800 gold. The
    /// request sends 1 or 0 for each checkbox, in the positions where ConfirmEnhance_click sends
    /// stone ids.
    /// </summary>
    public void ButtonAddPercent()
    {
        if (EnhanceCalculate.Instance.coins_price * discount <= Hero.MyHero.Gold)
        {
            Game.Instance.RequestForge((byte)ITEM_OP_CODE.EQUIP_ENHANCE, kItem.ItemUID, (MetalCB.isChecked ? 1 : 0), (ProtectCB.isChecked ? 1 : 0));
        }
        else
        {
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox();
        }

    }

    /// <summary>
    /// Moves the selected item into the enhance slot. With nothing selected it shows a hint and
    /// returns before the teaching step. The buy button is only ever enabled here, because
    /// SelectSlot has already disabled it.
    /// </summary>
    public void ButtonAddToIcon()
    {
        if (uiStatus == UIState.E_Enhance)
        {
            if (kItem == null)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ENHANCEADDDIALOG"), null);
                return;
            }

            UIEnhanceLeftShowPanel.Instance.SetShow(UIEnhanceLeftShowPanel.LeftPanelType.enhance);
            AddEnhanceItemToHole(UIEnhancePanel.Instance.kItem);
            UIEnhanceLeftShowPanel.Instance.Data_EnhDetail.GetComponent<Data_Enhance_Detail>().refresh(UIEnhancePanel.Instance.kItem);
            if (EnhanceCalculate.Instance.enhance_IsFullfill)
            {
                Btn_Enhance.SetDisable(false);
            }
            if (!EnhanceCalculate.Instance.enhance_IsEnoughMaterial)
            {
                Btn_BuyMaterial.SetDisable(false);
            }
        }
        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpStrengthenStart();
        }
    }

    /// <summary>
    /// In identify mode, places kItem in slot 2 and enables the identify button. The teaching step
    /// runs in any mode.
    /// </summary>
    public void ButtonAddToIconIdentify()
    {
        if (uiStatus == UIState.E_Identify)
        {
            AddIdentifyItemToHole(UIEnhancePanel.Instance.kItem);
            Btn_Identify.SetDisable(false);
        }
        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpStrengthenStart();
        }
    }

    /// <summary>
    /// Starts the purchase flow for missing enhance material.
    /// </summary>
    public void ButtonBuyMaterial()
    {
        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpStrengthenDone();
        }

        // buyGoods is shared with buyGoodsByBaseID, which sends it again on confirm, so it is
        // cleared first to drop entries from an earlier purchase.
        StoreByBaseIDData.buyGoods.Clear();//先置空
        if (EnhanceCalculate.Instance.Cur_matial1_count < EnhanceCalculate.Instance.Need_matial1_count)//如果不足
        {
            Hashtable nums = new Hashtable();
            // One entry under key 1: key 2 holds the base item uid and key 3 the shortfall.
            // Needing 5 and owning 2 gives 3.
            nums.Add((byte)2, EnhanceCalculate.Instance.material_1.baseItem.uid);//baseitemUID
            nums.Add((byte)3, EnhanceCalculate.Instance.Need_matial1_count - EnhanceCalculate.Instance.Cur_matial1_count);//数量
            StoreByBaseIDData.buyGoods.Add((byte)1, nums);
        }

        // IsEmpty returning true means the backpack has room, so the empty branch falls through to
        // the request. False shows the full-backpack message and stops.
        if (IsEmpty(StoreByBaseIDData.buyGoods))
        {

        }
        else
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("FirstPayPackFull"), null);
            return;
        }

        {
            Dictionary<byte, object> send = new Dictionary<byte, object>();
            send.Add((byte)0, STOREBYBASEID_CODE.OP_PRICE_INFO);
            send.Add((byte)1, StoreByBaseIDData.buyGoods);
            Game.Instance.SendToServer((byte)E_OP_TYPE.OP_STOREBUYBYBASEID, send);
        }
    }
    //根据服务器发送的信息判断是否可以购买
    private bool IsEmpty(Dictionary<byte, object> dirt)
    {
        // Counts one backpack slot per entry, then subtracts entries that need none: base uid
        // 777777, and stackable items whose existing stack has room for the amount. Example: two
        // entries, one stackable with 10 left in its stack for 3, need one slot; with one empty
        // slot the result is true. The casts expect int values under keys 2 and 3.
        int used = 0;
        int num = Hero.MyHero.HeroBackpack.GridEmptyNum();
        foreach (KeyValuePair<byte, object> key in dirt)
        {
            used++;
            Hashtable table = (System.Collections.Hashtable)key.Value;
            int index = (int)table[(byte)2];//baseitemuid
            int nums = (int)table[(byte)3];//数量
            InvGameItem temp;
            if (index == 777777)
            {
                used--;
                continue;
            }
            else
            {
                temp = Hero.MyHero.HeroBackpack.GetItemByBaseUID((int)index, 1);
            }

            if (temp != null && temp.baseItem.maxOfStack > 1 && temp.LeftCountOfStack >= nums)//叠加物品且有足够数量的不用购买格子
            {
                used--;
            }
            else
            {
                continue;
            }

        }
        if (num >= used)
        {
            return true;
        }
        else
        {
            return false;
        }

    }


    public void ButtonClosePercentTip()
    {
    }

    /// <summary>
    /// Picking an item in a list only stores it and shows its details. The slot stays empty and the
    /// action button disabled until the matching add button moves the item in.
    /// </summary>
    public void SelectSlot(InvGameItem item_temp)
    {
        if (uiStatus == UIState.E_Enhance)
        {
            kItem = item_temp;
            AddEnhanceItemToHole(null);
            UIEnhanceLeftShowPanel.Instance.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item_temp, false);
            UIEnhanceLeftShowPanel.Instance.SetShow(UIEnhanceLeftShowPanel.LeftPanelType.normal);
            UIEnhanceLeftShowPanel.Instance.Explain.SetActive(false);
            Btn_Enhance.SetDisable(true);
            Btn_BuyMaterial.SetDisable(true);

        }
        else if (uiStatus == UIState.E_Identify)
        {
            kItem = item_temp;
            AddEnhanceItemToHole(null);
            // Identify mode shows the add button that the reset hid, so ButtonAddToIconIdentify
            // can place the item.
            IdentifyLeftShowPanel.Instace.explain.SetActive(false);
            Btn_AddToHole_identify.SetActive(true);
            IdentifyLeftShowPanel.Instace.SetShow(IdentifyLeftShowPanel.LeftPanelType.normal);
            Btn_Identify.SetDisable(true);
        }
        else if (uiStatus == UIState.E_Godbless)
        {
            kItem = item_temp;
            AddGodblessItemToHole(null);
            m_godblessLeftPanel.AllData.ShowItemDetails(item_temp, false);
            m_godblessLeftPanel.SetShow(UIGodblessLeftShowPanel.LeftPanelType.normal);

            Btn_Godbless.SetDisable(true);
           
        }

        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpStrengthenAddMaterial();
        }
    }



    /// <summary>
    /// Places the selected item in the bless slot, which also fills the materials, effects and
    /// price.
    /// </summary>
    public void ButtonAddToIconGodbless()
    {
        if (uiStatus == UIState.E_Godbless)
        {
            AddGodblessItemToHole(kItem);
        }

        if (UITeachingMain.instance != null)
        {
            UITeachingMain.instance.ShowHelpStrengthenStart();
        }
    }
    /// <summary>
    /// Order matters for a non-null item: the bless button is enabled before RefreshMaterial, which
    /// disables it again if materials are short. Null clears the slot, the effect list and the
    /// material rows, and shows a price of 0.
    /// </summary>
    public void AddGodblessItemToHole(InvGameItem item)
    {
        if (item != null)
        {
            SlotItem3.atlas = item.baseItem.iconAtlas;
            SlotItem3.spriteName = item.baseItem.iconName;
            SlotItem3.MakePixelPerfect();
            background3.color = item != null ? item.ItemColor : Color.white;
            background3.enabled = true;
            SlotItem3.enabled = true;

            Btn_Godbless.SetDisable(false);
            RefreshMaterial(item);
            RefreshGodblessEffect(item);
            RefreshPrice(item);
        }
        else
        {
            RefreshPrice(null);
            background3.enabled = false;
            SlotItem3.enabled = false;
            m_girdEffect.ClearAll();
            BlessMaterial1.enabled = BlessMaterial2.enabled = false;
            BlessMaterial1Bg.enabled = BlessMaterial2Bg.enabled = false;
            BlessMaterial1Name.text = BlessMaterial2Name.text = string.Empty;
            BlessMaterial1Num.text = BlessMaterial2Num.text = string.Empty;
        }
    }

    /// <summary>
    /// Enters bless mode and rebuilds the candidate list from backpack and equipped items below
    /// bless level 4 that upgradeItemConfig.IsAdvancedItem accepts. Backpack items also need
    /// HideEquipProperty set. Items are keyed by ItemUID in ItemListTemp, which is cleared first,
    /// and the count sizes the grid.
    /// </summary>
    public void RefreshItemList_godbless()
    {
        uiStatus = UIState.E_Godbless;
        kItem = null;
        GodBless_panel.SetActive(true);
        AddGodblessItemToHole(null);
        Btn_Godbless.SetDisable(true);

        int iTotalItem = 0;
        ItemListTemp.Instance.ClearData();
        //备用物品栏
        for (int i = 0, imax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < imax; ++i)
        {
            InvGameItem tempitem = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
            if (tempitem != null && tempitem.HideEquipProperty != null && tempitem.m_GodBlessLevel < 4 && upgradeItemConfig.IsAdvancedItem(tempitem.baseItem.uid))
            {
                ItemListTemp.Instance.ItemList.Add(tempitem.ItemUID, tempitem);
                iTotalItem++;
            }
        }
        //已装备
        for (int i = 0, imax = Hero.MyHero.myRoleData.Equipments.Length; i < imax; ++i)
        {
            InvGameItem tempitem = Hero.MyHero.myRoleData.Equipments[i];
            if (tempitem != null && tempitem.m_GodBlessLevel < 4 && upgradeItemConfig.IsAdvancedItem(tempitem.baseItem.uid))
            {
                ItemListTemp.Instance.ItemList.Add(tempitem.ItemUID, tempitem);
                iTotalItem++;
            }
        }
        ItemList_godbless.RefreshGrid(iTotalItem);

        m_godblessLeftPanel.SetShow(UIGodblessLeftShowPanel.LeftPanelType.godbless);

    }

    /// <summary>
    /// Row iLevel of m_GodBlessList holds material ids in columns 1 and 3 and counts in columns 2
    /// and 4. The labels read owned/needed, e.g. 3/5. At level 4 or above nothing changes.
    /// </summary>
    public void RefreshMaterial(InvGameItem item)
    {
        if (item != null)
        {
            int iLevel = item.m_GodBlessLevel;
            //升级材料
            if (iLevel < 4)
            {
                int itemid1=GodBlessConfig.m_GodBlessList[iLevel, 1];
                int itemnum1=GodBlessConfig.m_GodBlessList[iLevel, 2];
                int itemid2=GodBlessConfig.m_GodBlessList[iLevel, 3];
                int itemnum2=GodBlessConfig.m_GodBlessList[iLevel, 4];
                ItemBase temp = GameConfig.Instance.ItemDatabase.FindItemByID(itemid1);
                if (temp != null)
                {
                    BlessMaterial1.atlas = temp.iconAtlas;
                    BlessMaterial1.spriteName = temp.iconName;
                    BlessMaterial1.MakePixelPerfect();
                    BlessMaterial1.enabled = true;
                    BlessMaterial1Bg.color = temp.iconColor;
                    BlessMaterial1Bg.enabled = true;
                    BlessMaterial1Name.text = temp.name;
                    int iNum = Hero.MyHero.HeroBackpack.GetItemAmount(itemid1);
                    BlessMaterial1Num.text = iNum.ToString() + "/" + itemnum1.ToString();
                }
                ItemBase temp2 = GameConfig.Instance.ItemDatabase.FindItemByID(itemid2);
                if (temp2 != null)
                {
                    BlessMaterial2.atlas = temp2.iconAtlas;
                    BlessMaterial2.spriteName = temp2.iconName;
                    BlessMaterial2.MakePixelPerfect();
                    BlessMaterial2.enabled = true;
                    BlessMaterial2Bg.color = temp2.iconColor;
                    BlessMaterial2Bg.enabled = true;
                    BlessMaterial2Name.text = temp2.name;
                    int iNum = Hero.MyHero.HeroBackpack.GetItemAmount(itemid2);
                    BlessMaterial2Num.text = iNum.ToString() + "/" + itemnum2.ToString();
                }
                //材料不够
                if (Hero.MyHero.GetItemCountByBaseItemUID(itemid1) < itemnum1 ||
                     Hero.MyHero.GetItemCountByBaseItemUID(itemid2) < itemnum2)
                {
                    // Disables the button that AddGodblessItemToHole enabled when either material
                    // is short. This method never enables it.
                    Btn_Godbless.SetDisable(true);
                   
                }
            }
        }
        else
        {
            BlessMaterial1.enabled = BlessMaterial2.enabled = false;
            BlessMaterial1Bg.enabled = BlessMaterial2Bg.enabled = false;
            BlessMaterial1Name.text = BlessMaterial2Name.text = string.Empty;
            BlessMaterial1Num.text = BlessMaterial2Num.text = string.Empty;
           
        }
    }

    public void RefreshGodblessEffect(InvGameItem item)
    {
        // Lists the next-level bonuses. Columns 7 to 31 map to property keys 1 to 25 (column minus
        // 6, so column 7 is key 1), shown only for properties the item has; strings containing {0}
        // get the value. One extra column follows by item type: 32 for head or leg, 33 for
        // necklace or ring, 34 for shoe or hand, 35 for the weapon or body slot, each shown only
        // when above zero.
        m_girdEffect.ClearAll();
        if (item != null)
        {
            int iLevel = item.m_GodBlessLevel;
            //升级材料
            if (iLevel < 4)
            {
                int number = 6;
                for (int i = 7; i < 32; ++i)
                {
                    int key = i-number;
                    EQUIP_PROPERTY type = (EQUIP_PROPERTY)key;
                    if (item.EquipProperty.ContainsKey(key))//有的属性才显示
                    {
                        int value=GodBlessConfig.m_GodBlessList[iLevel, i];
                        string sValue = GameConfig.GetString(type.ToString());
                        if (sValue.Contains("{0}"))
                        {
                            m_girdEffect.AddContent(string.Format(sValue, value), string.Empty);
                        }
                        else
                        {
                            m_girdEffect.AddContent(sValue, string.Empty);
                        }
                    }
                }
                int iValue = 0;
                if (item.GetItemType() == (int)EItemType.EIT_Head || item.GetItemType() == (int)EItemType.EIT_Leg)//头盔
                {
                    if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 32]) > 0)//不为零显示
                        m_girdEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_HELMET"), iValue), string.Empty);
                }
                else if (item.GetItemType() == (int)EItemType.EIT_Necklace || item.GetItemType() == (int)EItemType.EIT_Ring)//项链或者戒指
                {
                    if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 33]) > 0)//不为零显示
                        m_girdEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_NECKLACE"), iValue), string.Empty);
                }
                else if (item.GetItemType() == (int)EItemType.EIT_Shoe || item.GetItemType() == (int)EItemType.EIT_Hand)//靴子
                {
                    if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 34]) > 0)//不为零显示
                        m_girdEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_SHOE"), iValue), string.Empty);
                }
                else if (item.baseItem.slot == EQUIP_PART.EPART_WEAPON || item.baseItem.slot == EQUIP_PART.EPART_BODY)//武器或者衣服
                {
                    if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 35]) > 0)//不为零显示
                        m_girdEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_WEAPON"), iValue), string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Shows the item's bless price, or 0 when no item is in the slot.
    /// </summary>
    public void RefreshPrice(InvGameItem item)
    {
        if (item != null)
        {
            lblGodblessPrice.text = item.GodblessPrice.ToString();
        }
        else
        { 
            lblGodblessPrice.text="0";
        }
    }

    public void ButtonGodbless()
    {
        // Returns silently when no item is selected or materials are short. When gold is below the
        // price it shows the shortfall: a price of 5000 with 3000 gold passes 2000.
        if (kItem == null)
            return;
        int iLevel = kItem.m_GodBlessLevel;
        int itemid1 = GodBlessConfig.m_GodBlessList[iLevel, 1];
        int itemnum1 = GodBlessConfig.m_GodBlessList[iLevel, 2];
        int itemid2 = GodBlessConfig.m_GodBlessList[iLevel, 3];
        int itemnum2 = GodBlessConfig.m_GodBlessList[iLevel, 4];
        //材料不够
        if (Hero.MyHero.GetItemCountByBaseItemUID(itemid1) < itemnum1 ||
            Hero.MyHero.GetItemCountByBaseItemUID(itemid2) < itemnum2)
        {
            return;
        }
        if (Hero.MyHero.Gold >= kItem.GodblessPrice)
        {
            // The lambda reads kItem when the player answers, not when the box opens. It fills the
            // result panel with the same effect rows as RefreshGodblessEffect for the current
            // level, then sends the request; MPEventFunction shows the panel on GODBLESS_SUCCESS.
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("GODBLESS_CONFIRM"),
                (bool bYes) =>
                {
                    if (bYes)
                    {
                        m_godblessSuccessPanelIcon.atlas = kItem.baseItem.iconAtlas;
                        m_godblessSuccessPanelIcon.spriteName = kItem.baseItem.iconName;
                        m_godblessSuccessPanelIconQuality.color = kItem != null ? kItem.ItemColor : Color.white;
                        m_girdSuccessEffect.ClearAll();
                        iLevel = kItem.m_GodBlessLevel;
                        int number = 6;
                        for (int i = 7; i < 32; ++i)
                        {
                            int key = i - number;
                            EQUIP_PROPERTY type = (EQUIP_PROPERTY)key;
                            if (kItem.EquipProperty.ContainsKey(key))//有的属性才显示
                            {
                                int value = GodBlessConfig.m_GodBlessList[iLevel, i];
                                string sValue = GameConfig.GetString(type.ToString());
                                if (sValue.Contains("{0}"))
                                {
                                    m_girdSuccessEffect.AddContent(string.Format(sValue, value), string.Empty);
                                }
                                else
                                {
                                    m_girdSuccessEffect.AddContent(sValue, string.Empty);
                                }
                            }
                        }
                        int iValue = 0;
                        if (kItem.GetItemType() == (int)EItemType.EIT_Head || kItem.GetItemType() == (int)EItemType.EIT_Leg)//头盔
                        {
                            if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 32]) > 0)//不为零显示
                                m_girdSuccessEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_HELMET"), iValue), string.Empty);
                        }
                        else if (kItem.GetItemType() == (int)EItemType.EIT_Necklace || kItem.GetItemType() == (int)EItemType.EIT_Ring)//项链或者戒指
                        {
                            if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 33]) > 0)//不为零显示
                                m_girdSuccessEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_NECKLACE"), iValue), string.Empty);
                        }
                        else if (kItem.GetItemType() == (int)EItemType.EIT_Shoe || kItem.GetItemType() == (int)EItemType.EIT_Hand)//靴子
                        {
                            if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 34]) > 0)//不为零显示
                                m_girdSuccessEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_SHOE"), iValue), string.Empty);
                        }
                        else if (kItem.baseItem.slot == EQUIP_PART.EPART_WEAPON || kItem.baseItem.slot == EQUIP_PART.EPART_BODY)//武器或者衣服
                        {
                            if ((iValue = GodBlessConfig.m_GodBlessList[iLevel, 35]) > 0)//不为零显示
                                m_girdSuccessEffect.AddContent(string.Format(GameConfig.GetString("GODBLESS_ATTR_WEAPON"), iValue), string.Empty);
                        }
                        Game.Instance.RequestForge((byte)ITEM_OP_CODE.EQUIP_GODBLESS, kItem.ItemUID, (int)0, 0);
                    }
                    // Returns true for both answers.
                    return true;
                }, false);
        }
        else
        {
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox(kItem.GodblessPrice- Hero.MyHero.Gold);
        }
    }

    /// <summary>
    /// Hides the result panel that GODBLESS_SUCCESS showed.
    /// </summary>
    public void ButtonGodblessSuccessClose()
    {
        m_godblessSuccessPanel.SetActive(false);
    }
}
