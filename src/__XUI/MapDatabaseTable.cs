/*
 * Loads map configuration rows into an ID-keyed dictionary and into a list sorted by mapIndex. The
 * lookup methods scan the sorted list linearly and return -1 or an empty string when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapBase
{
    public int uid;
    public string mapTitle;
    public string mapDescription;
    public string mapIcon;
    public int mapIndex;

    public void Set(MapBase database)
    {
        uid = database.uid;
        mapTitle = database.mapTitle;
        mapDescription = database.mapDescription;
        mapIcon = database.mapIcon;
        mapIndex = database.mapIndex; 
    }
}

public class MapDatabase : CSVHelper.CsvLoader
{
    Dictionary<int, MapBase> m_dicMap = new Dictionary<int, MapBase>();
    List<MapBase> m_PassList = new List<MapBase>();

    public Dictionary<int, MapBase> DicMap
    {
        get { return m_dicMap; }
    }

    public List<MapBase> PassList
    {
        get { return m_PassList; }
    }

    public override string GetCsvFileName()
    {
        return "mapconfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null) return;
        m_dicMap.Clear();
        m_PassList.Clear();
        foreach (var row in rows)
        {
            string[] Rows = row.ToArray();
            if (Rows.Length == 0) { continue; }

            MapBase mapInfo = new MapBase();
            // A non-numeric first column, such as a header, skips the row; an unparsable index
            // column leaves mapIndex at 0.
            if (!int.TryParse(Rows[0], out mapInfo.uid)) { continue; }
            mapInfo.mapTitle = Rows[1];
            mapInfo.mapDescription = Rows[2];
            mapInfo.mapIcon = Rows[3];
            int.TryParse(Rows[4], out mapInfo.mapIndex);
           
            // Add throws ArgumentException on a repeated uid, so each uid must appear only once in
            // the file.
            m_dicMap.Add(mapInfo.uid, mapInfo);
            m_PassList.Add(mapInfo);
        }

        // Exchange sort into ascending mapIndex: for indices 3, 1, 2 the first pass gives 1, 3, 2
        // and the second gives 1, 2, 3. Equal indices are not guaranteed to keep their file order.
        for (int i = 0; i < m_PassList.Count; i++)
        {
            for (int j = i + 1; j < m_PassList.Count; j++)
            {
                if (m_PassList[i].mapIndex > m_PassList[j].mapIndex)
                {
                    MapBase mpbs = m_PassList[i];
                    m_PassList[i] = m_PassList[j];
                    m_PassList[j] = mpbs;
                }
            }
        }
        // Empties the caller's row list once loading finishes.
        rows.Clear();
    }

    public int GetMapIdByPassName(string passName)
    {
        // The title comparison is exact and case-sensitive; if titles repeat, the map with the
        // lowest mapIndex wins.
        foreach (MapBase map in m_PassList)
        {
            if (map != null && map.mapTitle.Equals(passName))
            {
                return map.uid;
            }
        }
        return -1;
    }

    public string GetPassNameByMapId(int mapID)
    {
        foreach (MapBase map in m_PassList)
        {
            if (map != null && map.uid == mapID)
            {
                return map.mapTitle;
            }
        }
        return string.Empty;
    }

    public int GetIndexByMapId(int mapID)
    {
        foreach(MapBase map in m_PassList)
        {
            if (map != null && map.uid == mapID)
            {
                return map.mapIndex;
            }
        }
        return -1;
    }
}
