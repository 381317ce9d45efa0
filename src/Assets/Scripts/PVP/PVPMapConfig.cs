/*
 * Loads PVP map rows from the "PVPMapConfig" CSV into one shared instance and serves them by map
 * ID or by load order. LoadFromCSV fills a dictionary and a list from the same records, so the two
 * always agree. GetSetByMapID reads the dictionary, while GetDataCount and GetSetByIndex walk the
 * list in row order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPMapSet
{
    public int m_GameMapId;	  // ÆÂ∑˛…Ã◊È
    public int m_WaitingMapId;	// ≤Œ»Ù∑˛Œ€(◊¥Ã¨∑˛Œ€)
    public int m_MaxNum;        //◊Ó¥Û»À ˝
    public string m_Name;
    public string m_Desc;
}

public class PVPMapConfig : CSVHelper.CsvLoader
{
    Dictionary<int, PVPMapSet> m_Datas = new Dictionary<int, PVPMapSet>();
    List<PVPMapSet> m_DataLists = new List<PVPMapSet>();

    /// <summary>
    /// Single shared loader; its collections start empty, so lookups return null until LoadFromCSV
    /// has filled them.
    /// </summary>
    public static PVPMapConfig Instance = new PVPMapConfig();

    public override string GetCsvFileName()
    {
        return "PVPMapConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        // A reload replaces the earlier data, but a null row list returns above and keeps it.
        m_Datas.Clear();
        m_DataLists.Clear();

        int nID;

        int index = 0;
        foreach (var v in rows)
        {
            index = 0;
            string[] values = v.ToArray();
            if (values.Length == 0)
            {
                continue;
            }

            // Rows whose first cell is not an integer, such as a header row, are skipped, and a
            // repeated ID keeps the first row's record.
            if (!int.TryParse(values[index], out nID))
            {
                continue;
            }

            if (m_Datas.ContainsKey(nID))
            {
                continue;
            }

            var data = new PVPMapSet();
            data.m_GameMapId = nID;

            // After the ID, the columns are read in a fixed order: waiting map ID, maximum count,
            // name, description.
            ++index;
            data.m_WaitingMapId = int.Parse(values[index]);

            ++index;
            data.m_MaxNum = int.Parse(values[index]);

            ++index;
            data.m_Name = values[index];

            ++index;
            data.m_Desc = values[index];

            m_Datas[data.m_GameMapId] = data;
            m_DataLists.Add(data);
        }
    }

    public PVPMapSet GetSetByMapID(int nID)
    {
        if (m_Datas.ContainsKey(nID))
        {
            return m_Datas[nID];
        }

        return null;
    }

    public int GetDataCount()
    {
        return m_DataLists.Count;
    }

    public PVPMapSet GetSetByIndex(int nIdx)
    {
        if (nIdx < 0 || nIdx >= m_DataLists.Count)
            return null;
        return m_DataLists[nIdx];
    }
}
