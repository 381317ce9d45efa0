/*
 * Draws one auction listing for slot nIndex and lets the player choose it as the item to buy. Each
 * row registers itself in the static ms_slots map at Start, so a click can clear the highlight on
 * every row before marking itself. Refresh reads the listing from GameUIAuction and formats the
 * stack count, bid and fixed prices, and remaining time. A click shows the item's properties and
 * hands it to GameUIAuction.SetTryBuyItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAuctionItem : MonoBehaviour
{
    public int nIndex;
    public UILabel m_itemName;
    public UILabel m_remainTime;
    public UILabel m_bidPrice;
    public UILabel m_fixPirce;

    public UISprite m_imgSelected;
    public UISprite m_imgMoneyType;

    public InvAuctionItem m_item;
    public static Dictionary<int, UIAuctionItem> ms_slots = new Dictionary<int, UIAuctionItem>();

    private void Start()
    {
        Clean();

        ms_slots[nIndex] = this;
        Refresh();
    }

    private void OnDestroy()
    {
        ms_slots.Clear();
    }

    static public void ClearSelectedStatus()
    {
        foreach (KeyValuePair<int, UIAuctionItem> data in ms_slots)
        {
            data.Value.SetSelected(false);
        }
    }
	
    public void Clean()
    {
        m_item = null;
        m_itemName.text = m_fixPirce.text = m_bidPrice.text = m_remainTime.text = string.Empty;
        m_imgMoneyType.enabled = false;

        SetSelected(false);
    }

    public void Refresh()
    {
        m_item = GameUIAuction.Instance.GetItemByIndex(nIndex);
        if (m_item == null)
        {
            Clean();
            return;
        }

        if (m_item.IsStackable())
        {
            string strName = GameConfig.GetString("LBL_TIME") + m_item.CountOfStack.ToString();
            m_itemName.text = m_item.name + strName;
        }
        else
        {
            m_itemName.text = m_item.name;
        }
        // A zero price is shown as N/A rather than 0.
        if (m_item.bidPrice == 0)
        {
            m_bidPrice.text = "N/A";
        }
        else
        {
            m_bidPrice.text = m_item.bidPrice.ToString();
        }
        if (m_item.fixPrice == 0)
        {
            m_fixPirce.text = "N/A";
        }
        else
        {
            m_fixPirce.text = m_item.fixPrice.ToString();
        }
        // remainTime is read as minutes and shown in its largest whole unit. For example, 3000
        // gives 2 days, 150 gives 2 hours, 45 gives 45 minutes, and 0 or less shows AU_ENDING.
        int nDayTime = m_item.remainTime / 60 / 24;
        if (nDayTime > 0)
        {
            m_remainTime.text = string.Format(GameConfig.GetString("AU_DAY"), nDayTime.ToString());
        }
        else
        {
            int nHour = m_item.remainTime / 60;
            if (nHour > 0)
            {
                m_remainTime.text = string.Format(GameConfig.GetString("AU_HOUR"), nHour.ToString());
            }
            else if (m_item.remainTime > 0)
            {
                m_remainTime.text = string.Format(GameConfig.GetString("AU_MIN"), m_item.remainTime.ToString());
            }
            else
            {
                m_remainTime.text = GameConfig.GetString("AU_ENDING");
            }
        }
        m_imgMoneyType.enabled = true;
        if (m_item.isGold)
        {
            m_imgMoneyType.spriteName = "bigGold";
        }
        else
        {
            m_imgMoneyType.spriteName = "bigVipGold";
        }
    }
    private void SetSelected(bool bPress)
    {
        m_imgSelected.enabled = bPress;
    }

    private void OnClick()
    {
        // Clears every registered row first so only the clicked row stays highlighted. An empty
        // row clears the selection without selecting itself.
        ClearSelectedStatus();
        if (m_item != null)
        {
            GameUIEquipProperty.Instance.showitem(m_item, false, false, GameUIEquipProperty.E_WHERE.E_NONE);
            GameUIAuction.Instance.SetTryBuyItem(m_item);
            SetSelected(true);
        }
    }
}
