/*
 * Loads the level-based enhance table into a static map, replacing its contents on each load. Rows
 * whose first column is not an integer are skipped, and the rest are keyed by their order among
 * kept rows (0, 1, 2, and so on), not by m_LV. Each row needs four columns, and a later column
 * that fails to parse is stored as 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class EnhanceData_L
{
	public int m_LV;
	public int m_time;
	public int m_material2;
	public int m_NeedAmount2;
}

public class EnhanceConfig_L : CsvLoader
{
    public static Dictionary<int, EnhanceData_L> m_Enhance_L = new Dictionary<int, EnhanceData_L>();
    public override string GetCsvFileName()
    {
        return "EnhanceConfig_L";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if(rows == null)
        {
            return;
        }

        m_Enhance_L.Clear();

        int iNum = 0;

        int nTemp;
        foreach(CsvRow row in rows)
        {
            nTemp = 0;

            string[] values = row.ToArray();
			EnhanceData_L	sn	= new EnhanceData_L();

        	if(values.Length == 0)
            	continue;

            if (!Int32.TryParse(values[nTemp], out sn.m_LV))
                continue;
			Int32.TryParse(values[nTemp], out sn.m_LV);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_time);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_material2);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_NeedAmount2);

            m_Enhance_L.Add(iNum++, sn);
		}
	}
}
