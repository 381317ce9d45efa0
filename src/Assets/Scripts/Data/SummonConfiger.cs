/*
 * Parses summon rows from the SummonConfiger CSV into a static dictionary keyed by ID and serves
 * lookups by ID. LoadFromCSV must run first, or GetDataByID returns null. The dictionary is
 * static, so every instance sees the last load.
 */
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

//------------------------------
//召唤兽配置表
//------------------------------
public class SummonData
{
	public int m_Id;
	public int m_AssetId;//模型编号
	public int m_DropId;//掉落编号
    public int m_MonsterType;//主动被动
	public int m_levelOffset1;
	public int m_levelOffset2;
}

public class SummonConfiger : CsvLoader
{
	//--------- static ---------
	private static Dictionary<int,SummonData> m_Datas = new Dictionary<int, SummonData>();

    public override string GetCsvFileName()
    {
        return "SummonConfiger";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_Datas.Clear();
		int id,i;
        foreach (CsvRow row in rows)
        {
			i= 0;
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
			else
			{
				if (!int.TryParse (values[i], out id))
					continue;					
				// Duplicate IDs keep the first row that fully parsed; a row that failed a later
				// column was never added, so a later copy of its ID can still load.
				if (m_Datas.ContainsKey(id))
					continue;
				
				SummonData config = new SummonData ();
				config.m_Id= id;
				
				i++;
				// Columns run ID, asset, level offset 1, level offset 2, drop, monster type; any
				// non-numeric value drops the whole row.
				if (!int.TryParse (values[i], out config.m_AssetId))
					continue;
				i++;
				if (!int.TryParse (values [i], out config.m_levelOffset1))
					continue;
				i++;
				if (!int.TryParse (values [i], out config.m_levelOffset2))
					continue;
				i++;
				if (!int.TryParse (values [i], out config.m_DropId))
					continue;
                i++;
                if (!int.TryParse(values[i], out config.m_MonsterType))
                    continue;
				m_Datas.Add (id, config);
			}				
        }
		// Empties the caller's row list, so it cannot be re-read after loading.
		rows.Clear ();
		rows = null;
    }
	
	public SummonData GetDataByID(int id)
	{
		if (m_Datas.ContainsKey (id))
			return m_Datas [id];
		return null;
	}
}
