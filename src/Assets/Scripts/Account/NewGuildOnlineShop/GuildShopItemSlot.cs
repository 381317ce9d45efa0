/*
 * Shows one guild-shop item with its price. A click hands that item to the shop and dresses the
 * shop's preview dummy in it. Each slot gets its item by asking the shop for the entry at its own
 * index and registers in a static map under that index on Start. The slot keeps a single selection
 * highlight across all registered slots, and dragging, dropping and tooltips are turned off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公会商店 格子， one slot
/// </summary>
public class GuildShopItemSlot : UIItemSlot
{

    //假人
    public static InGameDummy mDummy;

    //格子在商店的序号对应
    public int nIndexOfShop;

    //花费
    public UILabel m_lblPrice;
    public UISprite m_imgGold;
    //选中的标记
    public UISprite m_imgSelected;

    public static InvGameItem temp_item;

    //格子集合
    public static Dictionary<int, GuildShopItemSlot> ms_slots = new Dictionary<int, GuildShopItemSlot>();

    public static void ClearSelectedStatus()
    {
        foreach (var v in ms_slots)
        {
            v.Value.m_imgSelected.enabled = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        // A slot with the same index replaces the earlier entry, and the map is emptied whenever
        // any slot is destroyed.
        ms_slots[nIndexOfShop] = this;
        m_imgSelected.enabled = false;

        Refresh();
    }
    void OnDestroy()
    {
        ms_slots.Clear();
    }
    public void OnClick()
    {
        // Empty slots ignore clicks, so the highlight never lands on a slot without an item.
        if (mItem == null)
        {
            return;
        }

        ///设置商品
        GuildOnlineShop.Instance.DoBuyItem(mItem);

        // Every registered slot is unhighlighted before this one is set, so this is the only
        // highlighted slot among those registered.
        ClearSelectedStatus();
        m_imgSelected.enabled = true;
        ShopSwitchEquip(mItem);
    }
    /// <summary>
    /// 穿戴物品 ，左侧可放大的假人
    /// </summary>
    /// <param name="item"></param>
    public void ShopSwitchEquip(InvGameItem item)
    {
        if (item != null)
        {
            EquipPart part = ItemBase.ConvertFromSlot(item.baseItem.slot);
            // The dummy is dressed only when the item maps to a real equipment part (not EPartMax)
            // and the hero passes the item's role limit; anything else leaves the dummy unchanged.
            if (part != EquipPart.EPartMax && Hero.MyHero.TestRoleLimit(item.baseItem.limitrole))
            {
                if (item == null)
                {
                    GuildOnlineShop.Instance.m_dummy.CurrentDress.UnDressingPart(part);
                }
                else
                {
                    GuildOnlineShop.Instance.m_dummy.CurrentDress.ChangeDressingPart(part, item.baseItem.uid);
                }
            }
        }
    }
    public override void OnTooltip(bool show)
    {
        //不在展示，
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)UI_ITEM_TYPE.GUILDSHOP;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            // The item is read from the shop on each access instead of being stored, so what the
            // slot shows depends on the shop's state when it refreshes.
            return GuildOnlineShop.Instance.GetItemByIndex(nIndexOfShop);
        }
    }

    protected override bool DoPickup()
    {
        return false;
    }

    protected override bool DoDropdown()
    {
        return false;
    }

    /// <summary>
    /// 清除格子上的item图标
    /// </summary>
    public void Clean()
    {
        m_lblPrice.text = string.Empty;
        m_imgGold.enabled = false;
        m_imgSelected.enabled = false;
        label.text = string.Empty;
    }

    /// <summary>
    /// 设置格子物品的样式
    /// </summary>
    public void Refresh()
    {
        UpdateItem();
        if (mItem != null)
        {
            // If the hero's VIP level gives a positive rate, the shown price is that percentage of
            // the list price using integer division, so 199 at rate 80 shows 159. Otherwise the
            // list price is shown.
            int rate = 0;
            GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BUYFROMSHOP, out rate);
            // The VIP-currency price takes priority over the gold price when both are set; with
            // neither above zero the slot shows FREE and hides the currency icon.
            if (mItem.ShopVIPPrice > 0)
            {
                if (rate > 0)
                {
                    int price = mItem.ShopVIPPrice * rate / 100;
                    m_lblPrice.text = price.ToString();
                }
                else
                {
                    m_lblPrice.text = mItem.ShopVIPPrice.ToString();
                }

                m_imgGold.spriteName = "tipVipGold";
                m_imgGold.enabled = true;
            }
            else if (mItem.ShopGPrice > 0)
            {
                if (rate > 0)
                {
                    int price = mItem.ShopGPrice * rate / 100;
                    m_lblPrice.text = price.ToString();
                }
                else
                {
                    m_lblPrice.text = mItem.ShopGPrice.ToString();
                }

                m_imgGold.spriteName = "tipGold";
                m_imgGold.enabled = true;
            }
            else
            {
                m_lblPrice.text = "FREE";
                m_imgGold.enabled = false;
            }
            //任务物品得货币不用显示
            if (mItem.GetItemType() == (int)EItemType.EIT_TASK_ITEM)
            {
                label.enabled = false;
            }
        }
        else
        {
            // With no item at this index, the icon is hidden and Clean blanks the price, currency
            // icon, highlight and label.
            icon.enabled = false;
            Clean();
        }
    }
}
