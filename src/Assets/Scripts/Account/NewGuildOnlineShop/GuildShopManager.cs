/*
 * Keeps the guild shop item lists cached per category and builds them from server data. Each item
 * is placed in a category by dividing its shop ID by 100. RequestListBySort asks the server only
 * for categories not yet cached; a cached category just posts REQUEST_GUILDSHOPITEM_OK again.
 * SetData turns a server hashtable into InvGameItem entries and posts the same event, so the shop
 * UI reacts the same way in both cases.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 公会商店
/// </summary>
public class GuildShopManager
{
    public const int MIN_SHOPITEM_SORT = 1;
    /// <summary>
    /// Upper bound for sort numbers. SetData raises it to one more than any category it sees.
    /// </summary>
    public int MAX_SHOPITEM_SORT = 3;

    public static GuildShopManager mInstance;
    /// <summary>
    /// Maps category number to its items. A category only has a key after SetData has put data into
    /// it.
    /// </summary>
    private Dictionary<int, List<InvGameItem>> m_ItemList;

    public GuildShopManager()
    {
        m_ItemList = new Dictionary<int, List<InvGameItem>>();
    }

    #region 属性
    public static GuildShopManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Created the first time Instance is read. There is no locking around this.
                mInstance = new GuildShopManager();
            }
            return mInstance;
        }
    }
    #endregion

    /// <summary>
    /// 请求
    /// </summary>
    /// <param name="nSort"></param>
    public void RequestListBySort(int nSort)
    {
        if (!m_ItemList.ContainsKey(nSort))
        {
            byte buffer = 0;
            // Converts the sort to a byte for the request. A value outside 0 to 255 fails to parse
            // and is sent as 0.
            byte.TryParse(nSort.ToString(), out buffer);
            Game.Instance.RequestGuildShopList(buffer);
        }
        else
        {
            //ui显示的接口
            MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_GUILDSHOPITEM_OK);
        }
    }

    /// <summary>
    /// 设置排序物品
    /// </summary>
    /// <param name="ht"></param>
    public void SetData(Hashtable ht)
    {
        foreach (DictionaryEntry item in ht)
        {
            int nShopID = (int)item.Key;

            Hashtable info = (Hashtable)item.Value;

            // The category is the hundreds part of the shop ID. For example, ID 205 goes to
            // category 2.
            int nCategory = nShopID / 100;
            int nItemID = (int)info[(byte)0];
            InvGameItem newItem = InvGameItem.createNewItem(nItemID, 0, true);

            newItem.CountOfStack = (int)info[(byte)3];
            // One price value carries both currencies. For example, 1000500 becomes gold 500 and
            // VIP 0, while 300 becomes VIP 300 and gold 0.
            newItem.ShopGPrice = (int)info[(byte)4] > 1000000 ? (int)info[(byte)4] - 1000000 : 0;
            newItem.ShopVIPPrice = (int)info[(byte)4] > 1000000 ? 0 : (int)info[(byte)4];
            newItem.ShopGoodID = nShopID;
            newItem.ItemGuildLevel = (int)info[(byte)1];
            newItem.ItemReputationLevel = (int)info[(byte)2];

            if (!(m_ItemList.ContainsKey(nCategory)))
            {
                m_ItemList[nCategory] = new List<InvGameItem>();
            }

            //如果有同格子，的老物品，删除掉
            foreach (InvGameItem item1 in m_ItemList[nCategory])
            {
                // Replaces an older entry with the same shop ID. The break right after Remove ends
                // the loop before the changed list is enumerated again.
                if (item1.ShopGoodID == nShopID)
                {
                    m_ItemList[nCategory].Remove(item1);
                    break;
                }
            }
            //添加如新物品
            m_ItemList[nCategory].Add(newItem);

            //最大的页别为
            if (MAX_SHOPITEM_SORT <= nCategory)
            {
                MAX_SHOPITEM_SORT = nCategory + 1;
            }
        }

        MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_GUILDSHOPITEM_OK);
    }

    //取得格子的排序指数
    public InvGameItem GetItemByIndex(int nSort, int nIndex)
    {
        // The index is only checked against the list's upper end, not against negative values.
        if (nSort <= MAX_SHOPITEM_SORT && nSort >= MIN_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort) && nIndex < m_ItemList[nSort].Count)
        {
            return m_ItemList[nSort][nIndex];
        }

        return null;
    }

    public int GetCountBySort(int nSort)
    {
        // Returns 0 for a sort that is out of range or not yet loaded.
        if (nSort < MAX_SHOPITEM_SORT && nSort >= MIN_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort))
        {
            return m_ItemList[nSort].Count;
        }

        return 0;
    }

    /// <summary>
    /// 商品排序方法
    /// </summary>
    public void SortAllItem()
    {
        foreach (KeyValuePair<int, List<InvGameItem>> each in m_ItemList)
        {
            each.Value.Sort(SortItem);
        }
    }

    public static int SortItem(InvGameItem a, InvGameItem b)
    {
        // Sorts in ascending order of shop ID.
        return a.ShopGoodID - b.ShopGoodID;
    }
}
