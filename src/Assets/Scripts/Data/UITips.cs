/*
 * Loads one tip per non-empty CSV row, taking only the first cell, into a static list that
 * UIShowTips draws from; each load replaces the previous tips.
 */
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;
//----------------------
//提示
//-----------------------
public class UITIPS : CsvLoader
{

	public static List<string> m_Tips = new List<string>();

    public override string GetCsvFileName()
    {
        return "Tips";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;
		
		m_Tips.Clear();

        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            int len = values.Length;
			if (len == 0)
				continue;
			else
			{
				m_Tips.Add(values[0]);
			}
		}
	}
	
}
