/*
 * Loads the quality-based enhance table into a static map, replacing its contents on each load.
 * Rows whose first column is not an integer are skipped, and the rest are keyed by their order
 * among kept rows (0, 1, 2, and so on), not by m_Quality. Each row needs four columns, and a later
 * column that fails to parse is stored as 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class EnhanceData_Q
{
	public int m_Quality;
	public int m_time;
	public int m_material1;
	public int m_NeedAmount1;
}

public class EnhanceConfig_Q : CsvLoader
{
    public static Dictionary<int, EnhanceData_Q> m_Enhance_Q = new Dictionary<int, EnhanceData_Q>();
    public override string GetCsvFileName()
    {
        return "EnhanceConfig_Q";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if(rows == null)
        {
            return;
        }

        m_Enhance_Q.Clear();

        int iNum = 0;

        int nTemp;
        foreach(CsvRow row in rows)
        {
            nTemp = 0;

            string[] values = row.ToArray();
			EnhanceData_Q	sn	= new EnhanceData_Q();

        	if(values.Length == 0)
            	continue;

            if (!Int32.TryParse(values[nTemp], out sn.m_Quality))
                continue;
			Int32.TryParse(values[nTemp], out sn.m_Quality);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_time);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_material1);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_NeedAmount1);

            m_Enhance_Q.Add(iNum++, sn);

		}
	}
}
