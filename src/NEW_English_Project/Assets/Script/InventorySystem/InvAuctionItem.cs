/*
 * An auction item filled from a Hashtable keyed by ObjAttr bytes. LoadActionItem sets the base
 * item, stack count, remaining time, prices and auction id; LoadDealItem sets only the base item
 * and auction id. remainTime counts down in whole minutes measured from m_fRemainStartTime.
 */
using UnityEngine;
using System.Collections;

public class InvAuctionItem : InvGameItem
{
    public string owner_name;
    public float m_fRemainStartTime;
    private int m_remainTime;
    public int remainTime
    {
        get
        {
            // For example, a value of 30 set with a start of 100 s, read at 250 s, gives 30 -
            // (int)(150/60) = 28. The setter leaves m_fRemainStartTime unchanged.
            float passTime = (Time.time - m_fRemainStartTime);
            return (m_remainTime - (int)(passTime / 60));
        }

        set
        {
            m_remainTime = value;
        }
    }
	
    public bool isGold;
    public int bidPrice;
    public int fixPrice;
    public long auctionID;
    public int myLastPrice;

    public void LoadActionItem(Hashtable ht)
    {
        // Each unboxing cast throws if a key is missing or holds another type; P_AUCTION_ID must
        // hold a boxed long.
        int itemid = (int)ht[(byte)ObjAttr.P_ITEMID];
        baseItem = GameConfig.Instance.ItemDatabase.FindItemByID(itemid);
        CountOfStack = (int)ht[(byte)ObjAttr.P_COUNT];
        remainTime = (int)ht[(byte)ObjAttr.P_REMAIN_TIME];
        bidPrice = (int)ht[(byte)ObjAttr.P_BID_PRICE];
        fixPrice = (int)ht[(byte)ObjAttr.P_FIX_PRICE];
        auctionID = (long)ht[(byte)ObjAttr.P_AUCTION_ID];
    }
    public void LoadDealItem(Hashtable ht)
    {
        int itemid = (int)ht[(byte)ObjAttr.P_ITEMID];
        baseItem = GameConfig.Instance.ItemDatabase.FindItemByID(itemid);
        auctionID = (long)ht[(byte)ObjAttr.P_AUCTION_ID];
    }
}
