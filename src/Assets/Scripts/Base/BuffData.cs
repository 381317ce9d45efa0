/*
 * Loads buff definitions from the buffconfig CSV into a static dictionary keyed by id and returns
 * them by id. BuffDatabase reads the columns in a fixed order and makes one BuffData per row.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;
public class BuffData
{
    public int m_Id;
    public string m_Name;
    public string m_Desc;
    public int m_EffectId;
    public int m_EffectEndId;
    public int m_buffSort = 0;
    public float m_Time;
    public int m_Type0;
    public int m_Value0;
    public int m_Type1;
    public int m_Value1;
    public int m_Type2;
    public int m_Value2;
    public string mstrIcon;
}

public class BuffDatabase : CsvLoader
{
	/// <summary>
	/// Static, so every BuffDatabase instance shares this one table, and each load replaces it.
	/// </summary>
	static private Dictionary<int, BuffData> m_Buffs = new Dictionary<int, BuffData>();	
	public override string  GetCsvFileName()
	{
		return "buffconfig";
	}
	
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;
        m_Buffs.Clear();

        int id, nTime;

        foreach (CsvRow cols in rows)
        {
            int colidx = 0;
            string[] array = cols.ToArray();
            if (array.Length == 0)
                continue;
            // Rows whose first cell is not an integer are skipped, and for a repeated id the first
            // row seen is kept.
            if (!int.TryParse(array[colidx], out id))
                continue;


            if (m_Buffs.ContainsKey(id))
                continue;


            BuffData buff = new BuffData();
            buff.m_Id = id;
            ++colidx;
            buff.m_Name = array[colidx];

            ++colidx;
            buff.m_Desc = array[colidx];
            ++colidx;
            // TryParse writes 0 when a cell is not a number, so blank numeric cells load as 0;
            // this also replaces the initializer on m_buffSort.
            int.TryParse(array[colidx], out buff.m_EffectId);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_EffectEndId);

            ++colidx;
            int.TryParse(array[colidx], out buff.m_buffSort);
            ++colidx;
            int.TryParse(array[colidx], out nTime);
            // The file gives the time in milliseconds, and it is stored in seconds: 1500 becomes
            // 1.5f.
            buff.m_Time = nTime / 1000.0f;

            ++colidx;
            int.TryParse(array[colidx], out buff.m_Type0);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_Value0);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_Type1);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_Value1);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_Type2);
            ++colidx;
            int.TryParse(array[colidx], out buff.m_Value2);
            ++colidx;
            buff.mstrIcon = array[colidx];

            m_Buffs.Add(id, buff);
        }
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public BuffData GetDataByID(int id)
    {
        if (m_Buffs.ContainsKey(id) == true)
        {
            return m_Buffs[id] ;
        }
        return null;
    }
}
