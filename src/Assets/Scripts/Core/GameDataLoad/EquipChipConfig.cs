/*
 * Loads chip upgrade rules into a static map keyed by chip id, and looks them up by id. The map is
 * cleared before each load. Rows with a non-integer first column are skipped, each row needs five
 * columns, and later columns that fail to parse become 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class equipchipID
{
	public int ChipID;    //芯片ID
	public int NextLevel;    //提升的等级
	public int LevelUpNum;   //增加等级的需要数量
	public int NextQuality;  //提升的品质
	public int QualityUpNum; //增加品质的需要数量
}

public class EquipChipConfig : CsvLoader
{
    public static Dictionary<int, equipchipID> m_equipchip_list = new Dictionary<int, equipchipID>();
    public override string GetCsvFileName()
    {
        return "equipchip_config";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if(rows == null)
        {
            return;
        }

        m_equipchip_list.Clear();

		int nTemp;
        foreach(CsvRow row in rows)
        {
            nTemp = 0;
            string[] values = row.ToArray();
			equipchipID	sn	= new equipchipID();

        	if(values.Length == 0)
            	continue;

            if (!Int32.TryParse(values[nTemp], out sn.ChipID))
                continue;
			
			Int32.TryParse(values[nTemp], out sn.ChipID);	nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.NextLevel);	nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.LevelUpNum);	nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.NextQuality);	nTemp += 1;
			Int32.TryParse(values[nTemp], out sn.QualityUpNum);

			// A repeated chip id makes Dictionary.Add throw, so each id must appear once.
			m_equipchip_list.Add(sn.ChipID, sn);
		}
	}
	
	/// <summary>
	/// Returns null when the id is not loaded.
	/// </summary>
	public static equipchipID GetGemData(int BaseID)
    {
		equipchipID sn = null;
        m_equipchip_list.TryGetValue(BaseID, out sn);
		return sn;

    }
	
	
}
