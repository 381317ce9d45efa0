/*
 * Reads the equip soul property CSV directly in Init and keeps one ESoulData per uid in a static
 * map, which GetSoulDataValue looks up. Init does not clear the map, so only the first row for
 * each uid is kept, including across repeated calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class ESoulData
{
	public int nUID;
	public int nProType;
	public int nMinLevel;
	public int nMaxLevel;
	public int nValue;
}

public class EquipSoulDataManager
{
	public static Dictionary< int, ESoulData > m_ESoulData	= new Dictionary< int, ESoulData >();
	public const int FAIL_SOUL_SLOT	= 0;

	public void Init()
	{
		List<CsvRow> rows = new List<CsvRow>();
        if(rows == null)
            return;

        rows = CsvHelper.ParseCSV("EquipSoulProperty");
        if(rows == null)
            return;
		
		int len;
        foreach(CsvRow row in rows)
        {
            string[] values = row.ToArray();
        	if(values.Length == 0)
            	continue;
            if(Int32.TryParse(values[0], out len) == false)
				continue;
			if(m_ESoulData.ContainsKey(len))
				continue;
			
			ESoulData	stSoulData	= new ESoulData();
			// Rows need five columns, and columns that fail to parse are stored as 0.
			Int32.TryParse(values[0], out stSoulData.nUID);
			Int32.TryParse(values[1], out stSoulData.nProType);	
			Int32.TryParse(values[2], out stSoulData.nMinLevel);
			Int32.TryParse(values[3], out stSoulData.nMaxLevel);
			Int32.TryParse(values[4], out stSoulData.nValue);
			m_ESoulData.Add(len, stSoulData);
		}
	}
	
	public static ESoulData GetSoulDataValue(int nSoulDataUID)
	{
		ESoulData sn = null;
		// Returns null for a uid that was not loaded.
		m_ESoulData.TryGetValue(nSoulDataUID, out sn);
		return sn;
	}
}
