/*
 * Keeps a single shared catalogue of exchange shop items, built from server replies that arrive as
 * Hashtables. One SetData overload merges entries into lists keyed by sort number, replacing
 * entries with the same good ID and widening MAX_SHOPITEM_SORT. The other rebuilds the list for
 * one type from scratch. Both raise REQUEST_EXCHANGE_ITEM_OK through MultiplayManager after
 * parsing, so listeners can then read items through the count and index getters, which give 0 or
 * null when out of range.
 */
using System.Collections.Generic;
using System.Collections;

public class ExchangeManager
{
    private bool m_requested;

    /// <summary>
    /// Exclusive upper bound on sort numbers the sort getters accept; SetData only ever raises it.
    /// </summary>
    public int MAX_SHOPITEM_SORT = 5;

    public static ExchangeManager mInstance;
	/// <summary>
	/// Items per sort number, merged into by SetData(Hashtable) and never cleared.
	/// </summary>
	private Dictionary<int, List<InvGameItem>> m_ItemList;
    /// <summary>
    /// Items per type number; SetData(int, Hashtable) clears a type's list before refilling it.
    /// </summary>
    private Dictionary<int, List<InvGameItem>> m_TypeItems = new Dictionary<int, List<InvGameItem>>();

    public ExchangeManager()
	{
        m_ItemList = new Dictionary<int, List<InvGameItem>>();
	}
    public static ExchangeManager Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ExchangeManager();
        }
    }

    public void RequestListBySort(int nSort)
    {
        if (!m_requested)
        {
            Game.Instance.RequestExchangeItemList(0);
        }
    }
    /// <summary>
    /// Each value of ht is a Hashtable of int fields keyed by NET_EXCHANGE byte codes. Fields an
    /// entry lacks stay 0, so an entry without ITEM_SORT lands in sort 0.
    /// </summary>
    public void SetData(Hashtable ht)
    {
        foreach (DictionaryEntry entry in ht)
        {
            Hashtable hash = (Hashtable)entry.Value;
            if (hash != null)
            {
                int nGoodID = 0;
                int nSort = 0;
                int nItemBaseID = 0;
                int nItemAmount = 0;
                int nItemLevel = 0;
                int nTicketsCount = 0;
                foreach (DictionaryEntry field in hash)
                {
                    // Keys arrive boxed as byte, so they are unboxed as byte before the enum cast;
                    // codes not listed fall to default and are ignored.
                    switch ((NET_EXCHANGE)(byte)field.Key)
                    {
                        case NET_EXCHANGE.BASE_ITEM_ID:
                            {
                                nItemBaseID = (int)field.Value;
                                break;
                            }
                        case NET_EXCHANGE.EXCHANGE_TYPE:
                            {
                                break;
                            }
                        case NET_EXCHANGE.GOOD_ID:
                            {
                                nGoodID = (int)field.Value;
                                break;
                            }
                        case NET_EXCHANGE.ITEM_AMOUNT:
                            {
                                nItemAmount = (int)field.Value;
                                break;
                            }
                        case NET_EXCHANGE.ITEM_LEVEL:
                            {
                                nItemLevel = (int)field.Value;
                                break;
                            }
                        case NET_EXCHANGE.ITEM_SORT:
                            {
                                nSort = (int)field.Value;
                                break;
                            }
                        case NET_EXCHANGE.ITEM_TICKETCOUNT:
                            {
                                nTicketsCount = (int)field.Value;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                // The item is built only after the whole field loop, because the base ID can
                // appear at any position in the hashtable.
                InvGameItem item = InvGameItem.createNewItem(nItemBaseID, 0, true);
                item.CountOfStack = nItemAmount;
                item.ShopExchangePrice = nTicketsCount;
                item.ShopGoodID = nGoodID;
                item.ItemLevel = nItemLevel;

                if(!m_ItemList.ContainsKey(nSort))
                {
                    m_ItemList[nSort] = new List<InvGameItem>();
                }

                //去掉之前的服务器返回的有重复物品id
                foreach (var i in m_ItemList[nSort])
                {
                    if (i.ShopGoodID == nGoodID)
                    {
                        m_ItemList[nSort].Remove(i);
                        // The break is required: removing from the list while its foreach
                        // enumerator is live would throw on the next step. It also means at most
                        // one earlier copy of a good ID is removed per incoming entry.
                        break;
                    }
                }

                //将金砖排到第一个
                if (item.IsBagOfGold())
                {
                    // With several gold bags in one sort, the most recently received one ends up
                    // first.
                    m_ItemList[nSort].Insert(0, item);
                }
                else
                {
                    m_ItemList[nSort].Add(item);
                }
                // Example: with the bound at 5, an entry with sort 7 raises it to 8, so the
                // getters can reach sort 7.
                if (nSort >= MAX_SHOPITEM_SORT)
                {
                    MAX_SHOPITEM_SORT = nSort + 1;
                }
            }
        }
        MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_EXCHANGE_ITEM_OK);
    }
    public InvGameItem GetItemByIndex(int nSort,int nIndex)
    {
        // ContainsKey comes before indexing, so a sort below the bound that never arrived returns
        // null instead of throwing.
        if (nSort < MAX_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort) && nIndex < m_ItemList[nSort].Count && nIndex >= 0 && nSort >= 0)
        {
            return m_ItemList[nSort][nIndex];
        }
        return null;
    }
    public int GetCountBySort(int nSort)
    {
        if (nSort < MAX_SHOPITEM_SORT && nSort >= 0)
        {
            if (m_ItemList.ContainsKey(nSort))
            {
                return m_ItemList[nSort].Count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Each entry must hold all five fields as boxed ints, since a missing key yields null and the
    /// unboxing cast then throws. Unlike the other overload, duplicate good IDs are kept and gold
    /// bags get no special position.
    /// </summary>
    public void SetData(int nType, Hashtable ht)
    {
        if (!m_TypeItems.ContainsKey(nType))
        {
            m_TypeItems[nType] = new List<InvGameItem>();
        }
        else
        {
            m_TypeItems[nType].Clear();
        }
        // The typed foreach casts each value to Hashtable, so a value of another type throws
        // InvalidCastException while a null value passes to the null check.
        foreach (Hashtable entry in ht.Values)
        {
            Hashtable hash = (Hashtable)entry;
            if (hash != null)
            {
                int nGoodID = (int)hash[(byte)NET_EXCHANGE.GOOD_ID];
                int nItemBaseID = (int)hash[(byte)NET_EXCHANGE.BASE_ITEM_ID];
                int nItemAmount = (int)hash[(byte)NET_EXCHANGE.ITEM_AMOUNT];
                int nItemLevel = (int)hash[(byte)NET_EXCHANGE.ITEM_LEVEL];
                int nTickets = (int)hash[(byte)NET_EXCHANGE.ITEM_TICKETCOUNT];

                InvGameItem item = InvGameItem.createNewItem(nItemBaseID, 0, true);
                item.CountOfStack = nItemAmount;
                item.ShopExchangePrice = nTickets;
                item.ShopGoodID = nGoodID;
                item.ItemLevel = nItemLevel;

                m_TypeItems[nType].Add(item);
            }
        }

        MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_EXCHANGE_ITEM_OK);
    }
    public int GetCountByType(int nType)
    {
        if (m_TypeItems.ContainsKey(nType))
        {
            return m_TypeItems[nType].Count;
        }
        return 0;
    }
    public InvGameItem GetInvGameItemByType(int nType, int nIndex)
    {
        if (m_TypeItems.ContainsKey(nType))
        {
            if (nIndex < m_TypeItems[nType].Count && nIndex >= 0)
            {
                return m_TypeItems[nType][nIndex];
            }
            return null;
        }
        return null;
    }
}
