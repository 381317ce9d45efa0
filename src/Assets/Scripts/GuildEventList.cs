/*
 * Holds the guild event log received from the server as a dictionary keyed by integer row ID, and
 * serves it one page at a time. LoadList replaces the whole list from a server message.
 * UpdateClient puts one new comma-separated row in front and trims the list. GetDataTable filters
 * the current list down to the IDs that FormCommonDatas reports for a page. GetList and GetInfo do
 * the parsing shared by both load paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildEventList : MonoBehaviour
{
    /// <summary>
    /// Rows per page, passed to the page-ID lookup.
    /// </summary>
    private const int GuildEventPageRowsCount = 5;
    /// <summary>
    /// Cap applied only when UpdateClient adds an event; LoadList keeps every row the server sends.
    /// </summary>
    private const int MaxRowCount = 20;
    /// <summary>
    /// Null until LoadList or UpdateClient first runs; the paging path treats null as empty.
    /// </summary>
    public Dictionary<int, GuildEventInfo> CurrentList;

    #region Client
    public void LoadList(MessageEventInfo info)
    {
        Dictionary<int, GuildEventInfo> tempGuildEventList = GetList(info.dict);
        CurrentList = tempGuildEventList;
    }

    /// <summary>
    /// Builds a new dictionary with the new event first, keyed CurrentList.Count + 1, then copies
    /// old entries in enumeration order until 20 are held. With 20 old entries the new key is 21
    /// and 19 old ones survive. Unlike GetList, this path leaves the event's ID field unset.
    /// </summary>
    public void UpdateClient(string row)
    {
        GuildEventInfo newEvent = GetInfo(row);
        Dictionary<int, GuildEventInfo> newList = new Dictionary<int, GuildEventInfo>();
        if (CurrentList != null && CurrentList.Count > 0)
        {
            newList.Add(CurrentList.Count + 1, newEvent);
            foreach (KeyValuePair<int, GuildEventInfo> pair in CurrentList)
            {
                if (newList.Count < MaxRowCount)
                {
                    newList.Add(pair.Key, pair.Value);
                }
            }
        }
        else
        {
            newList.Add(1, newEvent);
        }

        CurrentList = newList;
    }

    #endregion

    #region LogicMethod

    /// <summary>
    /// Get Current GuildEventList
    /// </summary>
    /// <returns></returns>
    Dictionary<int, GuildEventInfo> Get_CurrentList()
    {
        Dictionary<int, GuildEventInfo> tempGuildEventList = new Dictionary<int, GuildEventInfo>();

        // Returns CurrentList itself rather than a copy, so callers work on the live list; a fresh
        // empty dictionary stands in when it is null.
        if (CurrentList != null)
        {
            tempGuildEventList = CurrentList;
        }

        return tempGuildEventList;
    }
    #endregion

    #region DataGridView
    public Dictionary<int, GuildEventInfo> GetDataTable(int currentPage)
    {

        // The page's IDs come from FormCommonDatas, and an entry is kept only when its key is in
        // that list, so pages depend on the keys the server assigned.
        List<int> lstID = FormCommonDatas.Instance.GetCurrentPageIDList(currentPage, GuildEventPageRowsCount);
        Dictionary<int, GuildEventInfo> pageDict = GetPagingDict(Get_CurrentList(), lstID);//For Paging
        return pageDict;
    }

    /// <summary>
    /// 分页的数据
    /// </summary>
    /// <param name="pOriginalDict"></param>
    /// <param name="lst"></param>
    /// <returns></returns>
    Dictionary<int, GuildEventInfo> GetPagingDict(Dictionary<int, GuildEventInfo> pOriginalDict, List<int> lst)
    {
        Dictionary<int, GuildEventInfo> pagingDict = new Dictionary<int, GuildEventInfo>();
        // Entries keep their original keys; an empty source gives an empty page.
        if (pOriginalDict.Count > 0)
        {
            foreach (KeyValuePair<int, GuildEventInfo> pair in pOriginalDict)
            {
                if (lst.Contains(pair.Key))
                {
                    pagingDict.Add(pair.Key, pair.Value);
                }
            }
        }
        return pagingDict;
    }


    #endregion

    /// <summary>
    /// 得到服务器发过来的分会事件记录列表
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public Dictionary<int, GuildEventInfo> GetList(Dictionary<int, object> dict)
    {
        Dictionary<int, GuildEventInfo> GuildBranchEventList = new Dictionary<int, GuildEventInfo>();

        if (dict.Count > 0)
        {
            // Each value is turned into text and parsed, and the server's key becomes both the
            // dictionary key and the event's ID.
            foreach (KeyValuePair<int, object> pair in dict)
            {
                GuildEventInfo info = GetInfo(pair.Value.ToString());
                info.ID = pair.Key;
                GuildBranchEventList.Add(pair.Key, info);
            }
        }
        return GuildBranchEventList;
    }

    public GuildEventInfo GetInfo(string txt)
    {
        GuildEventInfo info = new GuildEventInfo();
        // Columns used are 2 for event ID, 3 for insert time, 4 for name and 5 for parameter;
        // columns 0 and 1 are not read. TryParse leaves 0 for a non-numeric event ID or parameter.
        string[] colArray = txt.Split(',');//split
        if (colArray.Length > 0)
        {
            info.Name = colArray[4];
            int eventid = 0;
            int.TryParse(colArray[2], out eventid);
            info.EventID = eventid;
            info.InsertTime = colArray[3];
            int eventparameter = 0;
            int.TryParse(colArray[5], out eventparameter);
            info.EventParameter = eventparameter;
        }
        return info;
    }
}
