/*
 * Loads enhance success and bonus data keyed by enhance count, and answers lookups for the next
 * enhance level. The map is cleared before each load. Rows with a non-integer first column are
 * skipped, each row needs nine columns, and other columns that fail to parse become 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class EnhancePercentData
{
	public int m_EnhanceTime;
	public int m_SuccessPercent;
	public int m_DownPercent;
	public int m_AtkWaterRule;
	public int m_DefWaterRule;
	public int m_HpSuck;
	public int m_PVPDef;
	public int m_AllEquipProperty;
	public int m_AllEquipPropertyValue;
}

public class EnhancePercent : CsvLoader
{
    public static Dictionary<int, EnhancePercentData> m_Enhance_P = new Dictionary<int, EnhancePercentData>();
    public override string GetCsvFileName()
    {
        return "EnhancePercent";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if(rows == null)
        {
            return;
        }

        m_Enhance_P.Clear();

		int nTemp;
        foreach(CsvRow row in rows)
        {
            nTemp = 0;

            string[] values = row.ToArray();
			EnhancePercentData	sn	= new EnhancePercentData();

        	if(values.Length == 0)
            	continue;

            if (!Int32.TryParse(values[nTemp], out sn.m_EnhanceTime))
                continue;
			
			Int32.TryParse(values[nTemp], out sn.m_EnhanceTime);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_SuccessPercent);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_DownPercent);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_AtkWaterRule);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_DefWaterRule);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_HpSuck);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_PVPDef);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_AllEquipProperty);
			nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.m_AllEquipPropertyValue);

			// Rows are keyed by the first column, and Dictionary.Add throws on a repeated value,
			// so each enhance count must appear only once.
			m_Enhance_P.Add(sn.m_EnhanceTime, sn);
		}
	}
	public static EnhancePercentData GetEnhancePercent(int nNextEnhanceLevel)
	{
		// Level 0 and unknown levels both yield null, which GetHpSuck and GetPVPDef turn into 0.
		if(nNextEnhanceLevel == 0)
			return null;
		EnhancePercentData sn = null;
		m_Enhance_P.TryGetValue(nNextEnhanceLevel, out sn);
		return sn;
	}
	//返回血量吸收比例
	public static int GetHpSuck(int nNextEnhanceLevel)
	{
		EnhancePercentData sn = GetEnhancePercent(nNextEnhanceLevel);
		if(sn != null)
			return sn.m_HpSuck;
		return 0;
	}
	//返回玩家PVP伤害减低比例
	public static int GetPVPDef(int nNextEnhanceLevel)
	{
		EnhancePercentData sn = GetEnhancePercent(nNextEnhanceLevel);
		if(sn != null)
			return sn.m_PVPDef;
		return 0;
	}
}
