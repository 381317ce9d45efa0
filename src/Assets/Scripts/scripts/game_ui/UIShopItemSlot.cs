/*
 * Draws one cell of the shop grid on top of UIItemSlot. The cell's item comes from GameUIShop by
 * shop index, and Refresh pulls it in through UpdateItem before filling the price label and
 * currency icon. The price combines the item's shop discount, its VIP or gold price and the hero's
 * VIP buy discount. Each cell registers in a static dictionary keyed by shop index, so a click can
 * clear every cell's highlight before marking itself. Dragging, dropping and tooltips are all
 * switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopItemSlot : UIItemSlot
{
    public GameObject discountIcon;
    public UILabel discountLabel;
    public static InGameDummy mDummy;
    public int nIndexOfShop;
    public UILabel m_lblPrice;
    public UISprite m_imgGold;
    public UISprite m_imgSelected;
    /// <summary>
    /// Registry of live cells by shop index, used only to clear selection highlights across the
    /// grid.
    /// </summary>
    public static Dictionary<int, UIShopItemSlot> ms_slots = new Dictionary<int, UIShopItemSlot>();

    public static void ClearSelectedStatus()
    {
        foreach (KeyValuePair<int, UIShopItemSlot> kp in ms_slots)
        {
            kp.Value.m_imgSelected.enabled = false;
        }
    }

    void Start()
    {
        // The cell registers first and then draws its price and icon at once.
        ms_slots[nIndexOfShop] = this;
        m_imgSelected.enabled = false;
        discountIcon.SetActive(false);
        discountLabel.gameObject.SetActive(false);
        Refresh();
    }

    void OnDestroy()
    {
        ms_slots.Clear();
    }

    public void OnClick()
    {
        if (mItem == null)
        {
            return;
        }
        // The buy request goes first, then every highlight is cleared, so only this cell ends up
        // marked.
        GameUIShop.Instance.DoBuyItem(mItem);
        ClearSelectedStatus();
        m_imgSelected.enabled = true;
    }
    public static InvGameItem temp_item;
    public void ShopSwitchEquip(InvGameItem item)
    {
        if (item != null)
        {
            // An item whose slot converts to EPartMax, or whose role limit the hero fails, leaves
            // the preview dummy unchanged.
            EquipPart part = ItemBase.ConvertFromSlot(item.baseItem.slot);
            if (part != EquipPart.EPartMax && Hero.MyHero.TestRoleLimit(item.baseItem.limitrole))
            {
                if (item == null)
                {
                    GameUIShop.Instance.m_dummy.CurrentDress.UnDressingPart(part);
                }
                else
                {
                    GameUIShop.Instance.m_dummy.CurrentDress.ChangeDressingPart(part, item.baseItem.uid);
                }
            }
        }
    }

    public override void OnTooltip(bool show)
    {
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ItemSlotType.SHOP;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            // The shop is asked on every read, using this cell's shop index.
            return GameUIShop.Instance.GetItemByIndex(nIndexOfShop);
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

    public void Clean()
    {
        m_lblPrice.text = string.Empty;
        // Clean does not touch the icon; Refresh hides the icon itself before calling Clean.
        m_imgGold.enabled = false;
        m_imgSelected.enabled = false;
        label.text = string.Empty;
        discountIcon.SetActive(false);
        discountLabel.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        UpdateItem();
        if (mItem != null)
        {
            float dis = 1;
            discountIcon.SetActive(mItem.ShopDiscount!=0);
            discountLabel.gameObject.SetActive(mItem.ShopDiscount != 0);
            if (mItem.ShopDiscount != 0)
            {
                // ShopDiscount is a percent taken off, and 100f keeps the division in floating
                // point. For example, a discount of 20 gives dis = 0.8.
                dis = 1 - mItem.ShopDiscount/100f;
            }
            else 
            {
                dis = 1;
            }
            if (mItem.ShopDiscount != 0)
            {
                discountLabel.text = "-";
            }

            int vipDiscount = 0;
            // vipDiscount is the percent of the listed price to charge; a value of 0 or less means
            // no VIP reduction.
            GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_BUYFROMSHOP, out vipDiscount);
            // The VIP price wins when both prices are positive, and when neither is positive the
            // item shows FREE.
            if (mItem.ShopVIPPrice > 0)
            {
                if (vipDiscount > 0)
                {
                    // The integer percent is taken first, then the shop discount, and each step
                    // truncates. For example, price 200, vipDiscount 90 and ShopDiscount 20 give
                    // 180 and then 144.
                    int newprice = mItem.ShopVIPPrice * vipDiscount / 100;
                    int realprice = ((int)(newprice * dis));
                    m_lblPrice.text = realprice.ToString();
                }
                else
                {
                    m_lblPrice.text = ((int)(mItem.ShopVIPPrice*dis)).ToString();
                }
                m_imgGold.spriteName = "tipVipGold";
                m_imgGold.enabled = true;
            }
            else if (mItem.ShopGPrice > 0)
            {
                if (vipDiscount > 0)
                {
                    int newprice = mItem.ShopGPrice * vipDiscount / 100;
                    int realprice = ((int)(newprice * dis));
                    m_lblPrice.text = realprice.ToString();
                }
                else
                {
                    m_lblPrice.text = ((int)(mItem.ShopGPrice * dis)).ToString();
                }
                m_imgGold.spriteName = "tipGold";
                m_imgGold.enabled = true;
            }
            else
            {
                m_lblPrice.text = "FREE";
                m_imgGold.enabled = false;
            }

            // Bottles hide the name label, and nothing here turns it back on for later items.
            if (mItem.GetItemType() == ItemType.ITEM_TYPE_BOTTLE)
            {
                label.enabled = false;
            }
        }
        else
        {
            icon.enabled = false;
            Clean();
        }
    }
}
