/*
 * Loads map level ranges from the WildRoomConfiger CSV into a static table keyed by map ID. It
 * answers lookups either by map ID or by the first map whose inclusive level range contains a
 * given level.
 */
using UnityEngine;
using System.Collections.Generic;

public class WildRoomSet
{
    public int m_MapId;
    public int m_MinLvl;
    public int m_MaxLvl;
}

public class WildRoomConfiger : CSVHelper.CsvLoader
{
    private static Dictionary<int, WildRoomSet> m_datas = new Dictionary<int, WildRoomSet>();

    public override string GetCsvFileName()
    {
        return "WildRoomConfiger";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        //  get all datas
        if (rows == null)
        {
            return;
        }
        m_datas.Clear();

        foreach (CSVHelper.CsvRow data in rows)
        {
            string[] strs = data.ToArray();
            if (strs.Length < 1)
            {
                continue;
            }

            int key;
            if (!int.TryParse(strs[0], out key))
            {
                continue;
            }
            if (m_datas.ContainsKey(key))
            {
                continue;
            }

            WildRoomSet pData = new WildRoomSet();
            pData.m_MapId = key;
            // TryParse leaves 0 in a bound whose cell is not an integer, while a row with fewer
            // than three cells throws on the index.
            int.TryParse(strs[1], out pData.m_MinLvl);
            int.TryParse(strs[2], out pData.m_MaxLvl);

            m_datas.Add(key, pData);
        }
    }

    public WildRoomSet GetRoomSet(int nMapid)
    {
        if (m_datas.ContainsKey(nMapid))
        {
            return m_datas[nMapid];
        }

        return null;
    }

    public WildRoomSet GetRoomSetByLevel(int nlvl)
    {
        // Dictionary enumeration order is not defined, so with overlapping ranges the map returned
        // is not fixed; a level outside every range gives null.
        foreach (WildRoomSet ws in m_datas.Values)
        {
            if (nlvl >= ws.m_MinLvl && nlvl <= ws.m_MaxLvl)
            {
                return ws;
            }
        }

        return null;
    }
}
