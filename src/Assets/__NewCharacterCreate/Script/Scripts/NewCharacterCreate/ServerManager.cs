/*
 * Holds the server data that arrives as Hashtables in three places: the full list keyed by server
 * index, a recommended list sorted by index, and the last-used server.
 * ServerItem.LoadFromHashTable turns one server's Hashtable into fields, and the three Load
 * methods apply it to each entry. GetServerItemByID and GetCurServerName search all three places,
 * so they also find a server known only as recommended or as last used. ServerManager is a single
 * instance, created lazily and reached through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ServerItem
{
    public int nIndex;
    public int nServerID;
    public string strServerName;
    public string strServerIP;
    public bool isNew;

    public int ZoneID;

    public void LoadFromHashTable(Hashtable ht)
    {
        // Each key except REAL_ZONEID is cast directly, so a missing key or a value of another
        // type throws. ZoneID stays 0 when REAL_ZONEID is absent.
        nServerID = (int)ht[(byte)SC_PROTOCAL_ACCOUNT.SERVERID];
        strServerIP = (string)ht[(byte)SC_PROTOCAL_ACCOUNT.GATE_IP];

        strServerName = (string)ht[(byte)SC_PROTOCAL_ACCOUNT.NAME];
        // A positive COMMENDATION value flags the server as new.
        isNew = ((int)ht[(byte)SC_PROTOCAL_ACCOUNT.COMMENDATION] > 0);  //º‰À˘ ∑˛Œ€ «∑Ò «’‘¡∫
        nIndex = (int)ht[(byte)SC_PROTOCAL_ACCOUNT.SERVARID];//  πÊŸ※   ˝◊È ˝æ›ºØœ¬¿˚”√ ∑˛ŒÒ∆˜À˜“˝∑Ω±„“ªœÓπÊ‘Ú
        
        if (ht.ContainsKey((byte)SC_PROTOCAL_ACCOUNT.REAL_ZONEID))
        {
            ZoneID = (int)ht[(byte)SC_PROTOCAL_ACCOUNT.REAL_ZONEID];
        }
    }
}

public class AccountItem
{
    //ID,sAccount,PASSWORD, LAST_TIME, ROLE_INFO
    public int LastServerID;            //…œ¥Œµ«¬ºµƒ∑˛ŒÒ∆˜◊”
    public int AccountID;               //’À∫≈ID
    public DateTime LastLoginTime;      //◊Ó∫Û¡¨Ω”ŒÔ¿Ì ±º‰
    public int RoleAmount;              //Ω«…´∂‘”¶◊” ˝¡ø
    Hashtable AccountRoles;

}

public class ServerManager
{
    public static ServerManager mInstance;
    /// <summary>
    /// Set once LoadServerListRecommand has run, and it stays true after Clear.
    /// </summary>
    public bool IsLoadRecommand = false;
    ServerItem m_lastServer;
    int ServerCount;
    public int QueueMemberCount;
    public int QueueLeftTime;

    /// <summary>
    /// Keyed by nIndex, not by server ID, so a second server with the same index overwrites the
    /// first.
    /// </summary>
    public Dictionary<int, ServerItem> m_serverList = new Dictionary<int, ServerItem>();
    List<ServerItem> m_recommend = new List<ServerItem>();

    public static ServerManager Instance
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
            mInstance = new ServerManager();
        }
    }

    public void Clear()
    {
        m_serverList.Clear();
        m_recommend.Clear();
    }

    public ServerItem GetServerByIndex(int nIndex)
    {
        if (m_serverList.ContainsKey(nIndex))
        {
            return m_serverList[nIndex];
        }
        return null;
    }

    public ServerItem GetServerItemByID(int nID)
    {
        // Searches the full list, then the recommended list, then the last server; the first match
        // wins.
        foreach (KeyValuePair<int, ServerItem> kvp in m_serverList)
        {
            if (kvp.Value.nServerID == nID)
            {
                return kvp.Value;
            }
        }

        for (int i = 0; i < m_recommend.Count; ++i)
        {
            if (m_recommend[i].nServerID == nID)
            {
                return m_recommend[i];
            }
        }

        if (m_lastServer != null && m_lastServer.nServerID == nID)
        {
            return m_lastServer;
        }
        return null;
    }

    public List<ServerItem> RecommendServerList
    {
        get
        {
            return m_recommend;
        }
    }

    public ServerItem GetRecommendItemByIndex(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_recommend.Count)
        {
            return m_recommend[nIndex];
        }
        return null;
    }

    public void LoadServerList(Hashtable htData)
    {
        // Counts every entry in the table, including the null entries skipped below.
        ServerCount = htData.Count;
        // The list is not cleared first, so repeated loads merge and an item replaces any earlier
        // one with the same index; call Clear to start over.
        foreach (DictionaryEntry v in htData)
        {
            Hashtable hServer = (Hashtable)v.Value;
            if (hServer != null)
            {
                ServerItem item = new ServerItem();
                item.LoadFromHashTable(hServer);
                m_serverList[item.nIndex] = item;
            }
        }
    }

    public void LoadServerListRecommand(Hashtable htData)
    {
        IsLoadRecommand = true;
        m_recommend.Clear();
        foreach (DictionaryEntry v in htData)
        {
            Hashtable hServer = (Hashtable)v.Value;
            if (hServer != null)
            {
                ServerItem item = new ServerItem();
                item.LoadFromHashTable(hServer);
                m_recommend.Add(item);
            }
        }
        // Sorts ascending by index; for example, indexes 5, 2, 9 end up as 2, 5, 9.
        m_recommend.Sort(recommend_sort);
    }

    private int recommend_sort(ServerItem a, ServerItem b)
    {
        return a.nIndex - b.nIndex;
    }

    public ServerItem GetLastServer()
    {
        return m_lastServer;
    }

    public void SetLastServer(ServerItem item)
    {
        m_lastServer = item;
    }

    public void LoadLastServer(Hashtable htData)
    {
        // The last server is built as a separate item. When the same ID is also in a list,
        // GetServerItemByID returns the list's item first.
        m_lastServer = new ServerItem();
        m_lastServer.LoadFromHashTable(htData);
    }

    public int GetMaxServerCount()
    {
        return ServerCount;
    }

    public int CurServerID
    {
        get;
        set;
    }

    public string GetCurServerName()
    {
        // Returns an empty string when CurServerID matches no known server.
        ServerItem item = GetServerItemByID(CurServerID);
        if (item != null)
        {
            return item.strServerName;
        }
        return string.Empty;
    }
}
