/*
 * Loads the StoneCombine table into a static dictionary keyed by BaseUID. For each gem type from 1
 * to 41, it also records the largest values figure among that type's rows. LoadFromCSV resets both
 * static stores first, so a reload replaces the old data, and GetGemData and GetGemMaxValue only
 * read them.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;

public class StoneCombineUID
{
    public int BaseUID;
    public int NextUID;
    public int type;
    public int values;
    public int Coins;
    public int Diamond;
}

public class StoneCombine : CsvLoader
{

    /// <summary>
    /// Static, so every StoneCombine instance shares one table.
    /// </summary>
    public static Dictionary<int, StoneCombineUID> m_stonecombine_list = new Dictionary<int, StoneCombineUID>();   // 宝石升级数据

    /// <summary>
    /// Indexed by type. Slot 0 is never written, so the usable range is 1 to 41.
    /// </summary>
    public static int[] m_GemMaxValue = new int[42];  //存储宝石最大值

    public override string GetCsvFileName()
    {
        return "StoneCombine";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        for (int i = 0; i < m_GemMaxValue.Length; i++) //把数组清零
        {
            m_GemMaxValue[i] = 0;
        }

        m_stonecombine_list.Clear();

        foreach (CsvRow row in rows)
        {
            int nIndex = 0;
            string[] str_value = row.ToArray();
            StoneCombineUID v_Item = new StoneCombineUID();

            if (str_value.Length == 0)
                continue;

            // Rows whose first column is not an integer, such as a header row, are skipped.
            if (!int.TryParse(str_value[nIndex], out v_Item.BaseUID))
                continue;
            int.TryParse(str_value[nIndex], out v_Item.BaseUID); nIndex++;
            int.TryParse(str_value[nIndex], out v_Item.NextUID); nIndex++;
            int.TryParse(str_value[nIndex], out v_Item.type); nIndex++;
            // Only a figure that parses goes through Hero.WaterRuleShowDigital; a blank or
            // non-numeric cell leaves values at 0.
            if (int.TryParse(str_value[nIndex], out v_Item.values))
            {
                v_Item.values = Hero.WaterRuleShowDigital(v_Item.values);
            }
            nIndex++;
            int.TryParse(str_value[nIndex], out v_Item.Coins); nIndex++;
            int.TryParse(str_value[nIndex], out v_Item.Diamond);

            // A repeated BaseUID makes Dictionary.Add throw.
            m_stonecombine_list.Add(v_Item.BaseUID, v_Item);

            //保存升级后最大值
            if (v_Item.type > 0 && v_Item.type < m_GemMaxValue.Length)
            {
                // Compares the converted value. For example, type 3 rows with 10, 25 and 18 leave
                // slot 3 at 25.
                if (m_GemMaxValue[v_Item.type] < v_Item.values)
                {
                    m_GemMaxValue[v_Item.type] = v_Item.values;
                }
            }
        }
    }

    public static int GetGemMaxValue(int Type)
    {
        // Returns 0 for a type outside 1 to 41, or for one with no rows.
        if (Type < m_GemMaxValue.Length && Type > 0)
        {
            return m_GemMaxValue[Type];
        }
        else
        {
            return 0;
        }
    }

    /*以下为接口*/
    public static StoneCombineUID GetGemData(int BaseID)
    {
        StoneCombineUID v_Data = null;
        // Leaves v_Data null when BaseID is not in the table.
        m_stonecombine_list.TryGetValue(BaseID, out v_Data);
        return v_Data;
    }
}
