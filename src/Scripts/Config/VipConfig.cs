/*
 * Loads VIP rows from the VipConfig CSV into the static m_Datas table, keyed by the first column.
 * It then builds, for each level, a list of powers that adds up over the levels, so a lookup at
 * one level also sees effects granted at lower levels. LoadFromCSV parses the rows and calls
 * DoSort. DoSort orders the levels upward and passes each level's three effects through
 * ProcessData, on top of the previous level's list. GetVipPriceByLev reads from the raw table;
 * GetVipPow reads from the combined lists.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class VipConfig : CSVHelper.CsvLoader
{
    /// <summary>
    /// Static, so every instance shares it; keyed by the first CSV column, which need not equal
    /// m_Lvl.
    /// </summary>
    public static readonly Dictionary<int,VipConfigData> m_Datas = new Dictionary<int, VipConfigData>();
    /// <summary>
    /// Per-instance table of each level's combined power list, keyed by m_Lvl rather than by the
    /// row key.
    /// </summary>
    private Dictionary<int,List<CVipPow>> m_SortedDatas = new Dictionary<int, List<CVipPow>>();

    public override string GetCsvFileName()
    {
        return "VipConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        // A reload replaces the table rather than merging into it.
        m_Datas.Clear();

        foreach (CSVHelper.CsvRow r in rows)
        {
            int i = 0;
            string[] strs = r.ToArray();
            if (strs.Length < 1)
            {
                continue;
            }

            int key;
            // A row whose first cell is not an integer is skipped, and a repeated key keeps its
            // first row.
            if (!int.TryParse(strs[i], out key))
            {
                continue;
            }
            if (m_Datas.ContainsKey(key))
            {
                continue;
            }
            VipConfigData data = new VipConfigData();
            i++;    //1
            // Columns 1 to 11 go through int.Parse or direct indexing, so a short row or a
            // non-numeric cell throws and stops the rest of the load.
            data.m_Lvl = int.Parse(strs[i]);
            i++;    //2
            data.m_RechargeAmount = int.Parse(strs[i]);
            i++;    //3
            data.m_Effect1ID = int.Parse(strs[i]);
            i++;    //4
            data.m_Effect1Val = int.Parse(strs[i]);
            i++;    //5
            data.m_Effect1Text = strs[i];
            i++;    //6
            data.m_Effect2ID = int.Parse(strs[i]);
            i++;    //7
            data.m_Effect2Val = int.Parse(strs[i]);
            i++;    //8
            data.m_Effect2Text = strs[i];
            i++;    //9
            data.m_Effect3ID = int.Parse(strs[i]);
            i++;    //10
            data.m_Effect3Val = int.Parse(strs[i]);
            i++;    //11
            data.m_Effect3Text = strs[i];

            m_Datas[key] = data;
        }

        DoSort();
    }

    private void DoSort()
    {
        m_SortedDatas.Clear();
        List<VipConfigData> list = new List<VipConfigData>();
        foreach (VipConfigData d in m_Datas.Values)
        {
            list.Add(d);
        }
        // Ascending order matters because each level's list is built from the one before it, so
        // powers carry upward.
        list.Sort(SortByLvl);
        List<CVipPow> preList = new List<CVipPow>();
        for (int i = 0; i < list.Count; i++)
        {
            // Example: if level 1 has effect types 2, 3, 4 and level 2 has 2, 5, 6, level 2's list
            // holds type 2 with level 2's value, then 3, 4, 5, 6. Rows sharing an m_Lvl each build
            // on the one before in sorted order, and the last one processed owns the entry.
            List<CVipPow> newList = ProcessData(preList, list[i]);
            m_SortedDatas[list[i].m_Lvl] = newList;
            preList = newList;
        }
    }

    static private int SortByLvl(VipConfigData d1, VipConfigData d2)
    {
        // Negative when d1 has the lower level, giving ascending order.
        return d1.m_Lvl - d2.m_Lvl;
    }

    private List<CVipPow> ProcessData(List<CVipPow> preList, VipConfigData dt)
    {
        if (preList == null)
        {
            preList = new List<CVipPow>();
        }
        // Each inherited entry is copied into a new CVipPow, so setting values below leaves the
        // previous level's list untouched.
        List<CVipPow> tlist = new List<CVipPow>();
        if (preList.Count > 0)
        {
            for (int i = 0; i < preList.Count; i++)
            {
                CVipPow v = new CVipPow();
                v.m_Index = preList[i].m_Index;
                v.m_PowType = preList[i].m_PowType;
                v.m_PowValue = preList[i].m_PowValue;

                tlist.Add(v);
            }
        }
        bool bEop1 = false;
        bool bEop2 = false;
        bool bEop3 = false;
        // An inherited entry whose type matches one of this level's effect IDs takes this level's
        // value, replacing it rather than adding to it; the flags record which effects were
        // already present.
        for (int ii = 0; ii < tlist.Count; ii++)
        {
            if (tlist[ii].m_PowType == dt.m_Effect1ID)
            {
                tlist[ii].m_PowValue = dt.m_Effect1Val;
                bEop1 = true;
            }
            else if (tlist[ii].m_PowType == dt.m_Effect2ID)
            {
                tlist[ii].m_PowValue = dt.m_Effect2Val;
                bEop2 = true;
            }
            else if (tlist[ii].m_PowType == dt.m_Effect3ID)
            {
                tlist[ii].m_PowValue = dt.m_Effect3Val;
                bEop3 = true;
            }
        }
        // Effects not yet present are appended with m_Index 0. An effect column holding 0 still
        // becomes an entry of type 0, and an effect whose ID repeats an earlier column of the same
        // row is appended again.
        if (!bEop1)
        {
            CVipPow c = new CVipPow();
            c.m_Index = 0;
            c.m_PowType = dt.m_Effect1ID;
            c.m_PowValue = dt.m_Effect1Val;
            tlist.Add(c);
        }
        if (!bEop2)
        {
            CVipPow c = new CVipPow();
            c.m_Index = 0;
            c.m_PowType = dt.m_Effect2ID;
            c.m_PowValue = dt.m_Effect2Val;
            tlist.Add(c);
        }
        if (!bEop3)
        {
            CVipPow c = new CVipPow();
            c.m_Index = 0;
            c.m_PowType = dt.m_Effect3ID;
            c.m_PowValue = dt.m_Effect3Val;
            tlist.Add(c);
        }
        return tlist;
    }

    public int GetVipPriceByLev(int nLv)
    {
        // Looks up by the CSV row key, not by m_Lvl, and returns 0 when the key is missing.
        if (m_Datas != null)
        {
            VipConfigData t = null;
            if (m_Datas.TryGetValue(nLv, out t))
            {
                return t.m_RechargeAmount;
            }
        }
        return 0;
    }

    /// <summary>
    /// nVal is 0 and the result false when the level has no list or its list lacks etype; otherwise
    /// the first matching entry wins.
    /// </summary>
    public bool GetVipPow(int nLvl, EVipPowType etype, out int nVal)
    {
        nVal = 0;
        if (!m_SortedDatas.ContainsKey(nLvl))
        {
            return false;
        }
        List<CVipPow> list = m_SortedDatas[nLvl];
        foreach (CVipPow p in list)
        {
            if (p.m_PowType == (int)etype)
            {
                nVal = p.m_PowValue;
                return true;
            }
        }

        return false;
    }
}
