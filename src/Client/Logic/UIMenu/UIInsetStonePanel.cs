/*
 * Drives the gem workshop window, whose root object holds five sub-panels: inset, hole punching,
 * combine, pickup and upgrade. Showing the root through SetShow starts on the inset panel.
 * InsetStoneStatus first calls Initialize, which clears the three selected items, hides every
 * sub-panel and tip and disables the five buttons. It then shows the chosen panel, refreshes its
 * item grid and resets its left-hand panel. The three confirm methods take the dialog answer, read
 * kItem_equip and kItem_isnotequip, which must be set before they run, and send Game.RequestForge
 * with forge codes 17, 19 and 33.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宝石工坊：镶嵌、打孔、宝石合成、宝石摘除、宝石升级
/// </summary>
public class UIInsetStonePanel : MonoBehaviour
{
    public GameObject RootUI;
    public GameObject InsetStone_panel;      //宝石镶嵌面板
    public GameObject HitHole_panel;         //装备打孔面板
    public GameObject StoneCombine_panel;    //宝石合成面板
    public GameObject StonePickup_panel;     //宝石摘除面板
    public GameObject DiamondUpgrade_panel;  //宝石升级面板

    public GameObject ItemList_insetstone;
    public GameObject ItemList_hithole;
    public GameObject ItemList_stonecombine;
    public GameObject ItemList_stonepickup;
    public GameObject ItemList_diamondupgrade;

    public enum InsetStone_Status
    {
        stoneInset = 0,      //宝石镶嵌
        hitHole = 1,         //装备打孔
        stoneCombine = 2,    //宝石合成
        stonePickup = 3,     //宝石摘除
        quitPanel = 4,       //关闭窗口
        diamondUpgrade = 5,  //宝石升级
    }

    public InvGameItem kItme_temp { get; set; }        //格子里刚选中的物品
    public InvGameItem kItem_equip { get; set; }       //放入的装备（合成时为宝石）
    public InvGameItem kItem_isnotequip { get; set; }  //放入的宝石
    public int BtnType { get; set; }                   //1 镶嵌 2 打孔 3 合成 4 摘除 5 升级
    /// <summary>
    /// Set by InsetStoneStatus together with BtnType, except that quitPanel leaves BtnType
    /// unchanged.
    /// </summary>
    public InsetStone_Status panel_status { get; set; }

    public GameObject Btn_InsetStone;
    public GameObject Btn_Hithole;
    public GameObject Btn_stoneCombine;
    public GameObject Btn_stonePickup;
    public GameObject Btn_DiamondUpgrade;

    public GameObject Panel_1;
    public GameObject Panel_2;
    public GameObject Panel_4;
    public GameObject Panel_5;

    public GameObject HitHoleTip;
    public GameObject PickupTip;

    /// <summary>
    /// DisableUIInsetstoneSlot turns off each sprite this list holds.
    /// </summary>
    [HideInInspector]
    public List<UISprite> UIinsetstoneSlotcheck = new List<UISprite>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the panel wakes and after
    /// it is destroyed.
    /// </summary>
    public static UIInsetStonePanel mInstance = null;
    public static UIInsetStonePanel Instance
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

    void Start()
    {
        // Start closes the window, so the panel begins hidden whatever state the scene saved.
        SetShow(false);
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void SetShow(bool bValue)
    {
        // Nothing happens when the root already has the wanted state, so showing an open window
        // does not reset it to the inset panel.
        if (RootUI.activeSelf != bValue)
        {
            RootUI.SetActive(bValue);
            if (bValue)
            {
                InsetStoneStatus(InsetStone_Status.stoneInset);
            }
        }
    }

    public void DisableUIInsetstoneSlot()
    {
        foreach (UISprite usprite in UIinsetstoneSlotcheck)
        {
            usprite.enabled = false;
        }
    }

    public void InsetStoneStatus(InsetStone_Status type)
    {
        // Initialize runs first, so only the chosen sub-panel ends up active and no earlier
        // selection carries over.
        Initialize();
        switch (type)
        {
            case InsetStone_Status.stoneInset:
                panel_status = InsetStone_Status.stoneInset;
                BtnType = 1;
                InsetStone_panel.SetActive(true);
                // GetComponent results are used unchecked, so each list object must carry its
                // matching grid component.
                ItemList_insetstone.GetComponent<InsetStoneGrid>().RefreshGrid();
                if (UIInsetStoneLeftShowPanel.Instance != null)
                {
                    UIInsetStoneLeftShowPanel.Instance.Initialize();
                }
                break;
            case InsetStone_Status.hitHole:
                panel_status = InsetStone_Status.hitHole;
                BtnType = 2;
                HitHole_panel.SetActive(true);
                ItemList_hithole.GetComponent<HitHoleGrid>().RefreshGrid();
                if (UIHitHoleLeftShowPanel.Instance != null)
                {
                    UIHitHoleLeftShowPanel.Instance.Initialize();
                }
                break;
            case InsetStone_Status.stoneCombine:
                panel_status = InsetStone_Status.stoneCombine;
                BtnType = 3;
                StoneCombine_panel.SetActive(true);
                ItemList_stonecombine.GetComponent<UIStoneCombineGrid>().RefreshGrid();
                // Combine does not initialize its left panel; it hides the panel and shows the
                // explanation instead.
                if (UIStoneCombineLeftshow.Instance != null)
                {
                    UIStoneCombineLeftshow.Instance.leftshowpanel.SetActive(false);
                    UIStoneCombineLeftshow.Instance.Explain.SetActive(true);
                }
                break;
            case InsetStone_Status.stonePickup:
                panel_status = InsetStone_Status.stonePickup;
                BtnType = 4;
                StonePickup_panel.SetActive(true);
                ItemList_stonepickup.GetComponent<StonePickupGrid>().RefreshGrid();
                if (UIPickUpLeftShowPanel.Instance != null)
                {
                    UIPickUpLeftShowPanel.Instance.Initialize();
                }
                break;
            case InsetStone_Status.diamondUpgrade:
                panel_status = InsetStone_Status.diamondUpgrade;
                BtnType = 5;
                DiamondUpgrade_panel.SetActive(true);
                ItemList_diamondupgrade.GetComponent<DiamondUpgradeGrid>().RefreshGrid();
                if (UIDiamondUpgradeLeftShowPanel.Instance != null)
                {
                    UIDiamondUpgradeLeftShowPanel.Instance.Initialize();
                }
                break;
            case InsetStone_Status.quitPanel:
                panel_status = InsetStone_Status.quitPanel;
                // quitPanel leaves the inset sub-panel active but hides the root, closing the
                // window without going through SetShow.
                InsetStone_panel.SetActive(true);
                RootUI.SetActive(false);
                break;
        }
    }

    public void Initialize()
    {
        kItme_temp = null;
        kItem_equip = null;
        kItem_isnotequip = null;
        InsetStone_panel.SetActive(false);
        HitHole_panel.SetActive(false);
        StoneCombine_panel.SetActive(false);
        StonePickup_panel.SetActive(false);
        DiamondUpgrade_panel.SetActive(false);
        HitHoleTip.SetActive(false);
        PickupTip.SetActive(false);
        // Each of the five buttons must carry a Btn_InsetStoneTip, whose SetDisable(true) is
        // called on every panel switch.
        Btn_InsetStone.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
        Btn_Hithole.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
        Btn_stoneCombine.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
        Btn_stonePickup.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
        Btn_DiamondUpgrade.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
    }

    //镶嵌确认：宝石放入装备的第一个空孔
    public bool checkstoneinsettoequip(bool bYes)
    {
        if (bYes && kItem_equip != null && kItem_isnotequip != null)
        {
            // In m_HoleData, 1 marks an empty hole; for example, holes {0, 1, 1} give hole 1, and
            // hole stays -1 when no 1 is found.
            int hole = -1;
            for (int i = 0; i < kItem_equip.m_HoleData.Length; i++)
            {
                if (kItem_equip.m_HoleData[i] == 1)
                {
                    hole = i;
                    break;
                }
            }
            if (hole < 0)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_INSETFAIL"));
                // All three confirm methods return true on every path, whatever the answer.
                return true;
            }
            // Forge code 17 takes the equipment uid, the gem's baseItem.uid and the chosen hole
            // index.
            Game.Instance.RequestForge(17, kItem_equip.ItemUID, kItem_isnotequip.baseItem.uid, hole);
        }
        return true;
    }

    //摘除确认：摘下 PickUpTipControl 选中孔里的宝石
    public bool Pickupstonecomfirm(bool bYes)
    {
        if (bYes && kItem_equip != null)
        {
            // stoneNum counts from 1 here, so stoneNum 2 sends hole index 1;
            // PickUpTipControl.Instance must exist at this point.
            Game.Instance.RequestForge(19, kItem_equip.ItemUID, PickUpTipControl.Instance.stoneNum - 1);
            // The tip closes only when a request was sent; a No leaves it open.
            PickupTip.SetActive(false);
        }
        return true;
    }

    //宝石升级确认：升级装备上与所选宝石相同的那颗
    public bool checkdiamondupgradetoequip(bool bYes)
    {
        if (bYes && kItem_equip != null && kItem_isnotequip != null)
        {
            for (int i = 0; i < kItem_equip.m_HoleData.Length; i++)
            {
                // Hole values above 0 are compared with the gem's baseItem.uid, so only the first
                // hole holding that gem is upgraded. Example: holes {0, 3005, 3005} with uid 3005
                // send index 1; nothing is sent when no hole matches.
                if (kItem_equip.m_HoleData[i] > 0 && kItem_equip.m_HoleData[i] == kItem_isnotequip.baseItem.uid)
                {
                    Game.Instance.RequestForge(33, kItem_equip.ItemUID, kItem_isnotequip.baseItem.uid, i);
                    break;
                }
            }
        }
        return true;
    }
}
