/*
 * Keeps the online shop's goods in memory as lists keyed by category number, plus a separate list
 * of hot goods. SetData turns the server's Hashtable reply into InvGameItem entries, replacing any
 * entry with the same good ID, then raises REQUEST_ITEM_OK. GetItemByIndex, GetCountBySort and
 * RefreshStock read from these lists, treating category HOT_ITEM_SORT as the hot list. SortAllItem
 * reorders every list in place. One shared instance is created lazily through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class OnlineShopManager
{
	public const int HOT_ITEM_SORT = 0;   //±Í◊Ï”√£¨º«¥˙µ±«∞Õ¯’æÃÓµΩ µº Œ™ ‰À˚…ÃµÍ

	public static OnlineShopManager mInstance;
    bool m_requested = false;
    List<InvGameItem> m_HotItemList;
	/// <summary>
	/// Goods per category number, filled by SetData; for category HOT_ITEM_SORT, the getters read
	/// m_HotItemList first.
	/// </summary>
	Dictionary<int,List<InvGameItem>> m_ItemList;

    /// <summary>
    /// Exclusive upper bound on the category numbers the getters accept; SetData raises it past the
    /// highest category it receives, e.g. category 12 makes it 13.
    /// </summary>
    public int MAX_SHOPITEM_SORT = 9;

    public OnlineShopManager()
	{
		m_ItemList = new Dictionary<int, List<InvGameItem>>();
        m_HotItemList = new List<InvGameItem>();
	}
    
    #region ‘≠π•ƒ‹
	public static OnlineShopManager Instance
    {
        get
        {
			CreateInstance ();
            return mInstance;
        }
    }
	
	public static void CreateInstance()
	{
		if ( mInstance == null )
		{
			mInstance = new OnlineShopManager ();
		}		
	}
    #endregion

    #region  «∑Ò√ª“ª“≥µƒ–°Õº∂º”Ú‘ÿ

    public void RequestListBySort(int nSort)
    {
			// The list is requested from Game only while m_requested is false.
			if(m_requested == false) //√ªœ¬π˝¡À
			{
				Game.Instance.RequestShopItemList();
			}
    }

	/// <summary>
	/// Fills categories 0 to 4 with nine items each and raises the same REQUEST_ITEM_OK event that
	/// SetData raises.
	/// </summary>
	public void Test()
	{
		for (int i=0; i<5; ++i)
		{
			m_ItemList[i] = new List<InvGameItem>();
			for (int j=1;j<10;++j)
			{
				m_ItemList[i].Add(InvGameItem.createNewItem(i+i*10,0,false));
			}
		}
		
		MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_ITEM_OK);
	}

    /// <summary>
    /// Each entry's key is a good ID, and its value is a Hashtable of fields keyed by
    /// SC_PROTOCAL_ITEM bytes; one REQUEST_ITEM_OK event follows all entries.
    /// </summary>
    public void SetData(Hashtable ht)
    {
        foreach (DictionaryEntry kvp in ht)
        {
            int nGoodID = (int)kvp.Key;
            Hashtable hTit = (Hashtable)kvp.Value;
            
            int nSort = (int)hTit[(byte)SC_PROTOCAL_ITEM.ST];
            int nItemID = (int)hTit[(byte)SC_PROTOCAL_ITEM.ITEM];

            InvGameItem a = InvGameItem.createNewItem(nItemID,0,true);
            a.CountOfStack = (int)hTit[(byte)SC_PROTOCAL_ITEM.COUNT];
            a.ShopGPrice = (int)hTit[(byte)SC_PROTOCAL_ITEM.G_PRICE];
            a.ShopVIPPrice = (int)hTit[(byte)SC_PROTOCAL_ITEM.VIP_PRICE];
            a.ShopGoodID = nGoodID;
            a.ItemLevel = (int)hTit[(byte)SC_PROTOCAL_ITEM.STR];

			a.ShopStock = (int)hTit[(byte)SC_PROTOCAL_ITEM.STOCK];
            a.ShopDiscount = (int)hTit[(byte)SC_PROTOCAL_ITEM.DISCOUNT];

            Debug.Log(a.ShopDiscount);

            if (m_ItemList.ContainsKey(nSort) == false)
            {
                m_ItemList[nSort] = new List<InvGameItem>();
            }
            // Removing the old entry with this good ID keeps one entry per good; the break is
            // required because continuing a foreach after Remove throws.
            foreach (InvGameItem itm in m_ItemList[nSort])
            {
                if (itm.ShopGoodID == nGoodID)
                {
                    m_ItemList[nSort].Remove(itm);
                    break;
                }
            }
            m_ItemList[nSort].Add(a);

            if (MAX_SHOPITEM_SORT <= nSort)
            {
                MAX_SHOPITEM_SORT = nSort + 1;
            }

            // HOT ITEM
            int nHot = (int)hTit[(byte)SC_PROTOCAL_ITEM.HOT];
            if (nHot > 0)
            {
                foreach (InvGameItem itm in m_HotItemList)
                {
                    if (itm.ShopGoodID == nGoodID)
                    {
                        m_HotItemList.Remove(itm);
                        break;
                    }
                }

                // The hot entry is the same object as the category entry, so a stock change made
                // through either list shows in both.
                m_HotItemList.Add(a);
            }
        }
        MultiplayManager.Instance.AddNewEvent(MPETypes.REQUEST_ITEM_OK);
    }
    #endregion

    #region ªÒ»°“ª¡–
	public InvGameItem GetItemByIndex( int nSort ,int nIndex )
    {
         // A hot index that is out of range falls through to the category lookup for key 0.
         if ( nSort == HOT_ITEM_SORT && m_HotItemList.Count > nIndex && nIndex >= 0 )              
         {
             return m_HotItemList[nIndex];
         }

		if( nSort < MAX_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort) && m_ItemList[nSort].Count > nIndex )
		{
            return m_ItemList[nSort][nIndex];
        }
        return null;
    }
    #endregion
    public int GetCountBySort( int nSort )
    {
        if (nSort == HOT_ITEM_SORT)
        {
            return m_HotItemList.Count;
        }

        if ( nSort < MAX_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort) )
         {
             return m_ItemList[nSort].Count;
         }
        return 0;
    }

	public void SortAllItem()
	{
		foreach( KeyValuePair< int,List<InvGameItem> > kvp in m_ItemList )
		{
			kvp.Value.Sort( SortItem );
		}

        m_HotItemList.Sort(SortItem);
	}

	/// <summary>
	/// Bags of gold score 0 and all other items score their baseItem.uid, so gold sorts first; e.g.
	/// uids 5 and 12 give -7, which places a before b.
	/// </summary>
	public static int SortItem( InvGameItem a , InvGameItem b )
	{
		int aScore = 0;
		int bScore = 0;

		if ( a.IsBagOfGold() )
			aScore = 0;
		else
			aScore += a.baseItem.uid;

		if ( b.IsBagOfGold() )
			bScore = 0;
		else 
			bScore += b.baseItem.uid;

		return aScore - bScore;
	}

	/// <summary>
	/// Sets the stock on the first item in that category with this good ID and returns it, or
	/// returns null when no item matches.
	/// </summary>
	public InvGameItem RefreshStock(int nSort,int nGoodID, int nStock)
	{
        if (nSort == HOT_ITEM_SORT)
        {
            for (int i = 0; i < m_HotItemList.Count; ++i)
            {
                if (m_HotItemList[i].ShopGoodID == nGoodID)
                {
                    m_HotItemList[i].ShopStock = nStock;
                    return m_HotItemList[i];
                }
            }
        }
        else if (nSort < MAX_SHOPITEM_SORT && m_ItemList.ContainsKey(nSort))
        {
            for (int i = 0; i < m_ItemList[nSort].Count; ++i)
            {
                if (m_ItemList[nSort][i].ShopGoodID == nGoodID)
                {
                    m_ItemList[nSort][i].ShopStock = nStock;
                    return m_ItemList[nSort][i];
                }
            }
        }

		return null;
	}
}
