/*
 * Loads guild map settings, one row per map, and serves them by map id or by position in table
 * order. Each map is stored in both a dictionary and a list. This lets GetSetByMapID look maps up
 * directly, while GetDataCount and GetSetByIndex walk them in file order.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

public class GuildMapSet
{
    public int      m_GameMapId; //地图基本ID
    public int      m_WaitingMapId; //候车室地图ID
    public int      m_MinLevel; //所要求的最低等级
    public int      m_MaxNum; //最大人数限制
    public int      m_Hard; //难度
    public string   m_Name; //地图名
    public int      m_CD; //CD时间
    public string   m_Desc; //说明
};
public class GuildMapConfig : CsvLoader
{
    private Dictionary<int, GuildMapSet> m_Datas = new Dictionary<int, GuildMapSet>();
    private List<GuildMapSet> m_DataLists = new List<GuildMapSet>();
    public override string GetCsvFileName()
    {
        return "GuildMapConfig";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }
        m_Datas.Clear();
        m_DataLists.Clear();

        int iMapID = 0;
        int index;
        foreach (CsvRow row in rows)
        {
            index = 0;

            string[] values = row.ToArray();
            if (values.Length == 0)
            {
                continue;
            }

            if (int.TryParse(values[index], out iMapID) == false)
            {
                continue;
            }

            // Only the first row for a map id is kept; later ones are skipped and never reach the
            // list.
            if (true == m_Datas.ContainsKey(iMapID))
            {
                continue;
            }

            GuildMapSet newMaPSet = new GuildMapSet();

            newMaPSet.m_GameMapId = iMapID;
            ++index;
            // int.Parse throws on a blank or non-numeric cell, ending the load with the maps read
            // so far kept.
            newMaPSet.m_WaitingMapId = int.Parse(values[index]);
            ++index;
            newMaPSet.m_MinLevel = int.Parse(values[index]);
            ++index;
            newMaPSet.m_MaxNum = int.Parse(values[index]);
            ++index;
            newMaPSet.m_Hard = int.Parse(values[index]);
            ++index;
            newMaPSet.m_Name = values[index];
            ++index;
            newMaPSet.m_CD = int.Parse(values[index]);
            ++index;
            newMaPSet.m_Desc = values[index];

            m_Datas[iMapID] = newMaPSet;
            m_DataLists.Add(newMaPSet);
        }
    }

    /// <summary>
    /// Returns null for a map id that was not loaded.
    /// </summary>
    public GuildMapSet GetSetByMapID(int nID)
    {
        if (true == m_Datas.ContainsKey(nID))
        {
            return m_Datas[nID];
        }

        return null;
    }

    public int GetDataCount()
    {
        return m_DataLists.Count;
    }

    /// <summary>
    /// Returns null for any index outside 0 to GetDataCount() - 1.
    /// </summary>
    public GuildMapSet GetSetByIndex(int nIdx)
    {
        if (nIdx < 0 || nIdx >= m_DataLists.Count)
        {
            return null;
        }

        return m_DataLists[nIdx];
    }
}
