/*
 * Loads survival-mode rewards and groups them by wave. It keeps the waves in the order they first
 * appear in the CSV, so GetNextWaveID can step from one wave to the next. Both collections are
 * static, and SurvivalRewardConfigs returns that same dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSVHelper;

public class SurvivalRewardBase
{
    public int uid;
    public int WaveID;
    public int ItemBaseID;
    public int AmountMin;
    public int AmountMax;
}

public class SurvivalRewardDatabase : CsvLoader
{
    public static Dictionary<int, List<SurvivalRewardBase>> m_datas = new Dictionary<int, List<SurvivalRewardBase>>();
    /// <summary>
    /// Distinct wave IDs in first-seen CSV order; this order, not numeric order, defines which wave
    /// follows which.
    /// </summary>
    public static List<int> m_dataList = new List<int>();
    public Dictionary<int, List<SurvivalRewardBase>> SurvivalRewardConfigs
    {
        get
        {
            return m_datas;
        }
    }



    public override string GetCsvFileName()
    {
        return "survivalreward";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;
        m_datas.Clear();
        m_dataList.Clear();
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            int len = values.Length;
            if (len == 0)
                continue;
       
            SurvivalRewardBase assignment = new SurvivalRewardBase();
            if (!int.TryParse(values[0], out assignment.uid))
                continue;
            // Unparsable cells after the uid leave the field at 0, so such a reward is filed under
            // wave 0.
            int.TryParse(values[1], out assignment.WaveID);
            int.TryParse(values[2], out assignment.ItemBaseID);
            int.TryParse(values[3], out assignment.AmountMin);
            int.TryParse(values[4], out assignment.AmountMax);
            if (!m_datas.ContainsKey(assignment.WaveID))
            {
                m_datas.Add(assignment.WaveID, new List<SurvivalRewardBase>());
            }
            if (!m_dataList.Contains(assignment.WaveID))
            {
                m_dataList.Add(assignment.WaveID);
            }
            m_datas[assignment.WaveID].Add(assignment);
        
        }
    }

    /// <summary>
    /// Example with waves [3, 5, 9]: 0 gives 3, 5 gives 9, and 9 gives 0 because it is the last. An
    /// unknown wave or an empty list also gives 0.
    /// </summary>
    public int GetNextWaveID(int nCurWave)
    {
        for (int i = 0; i < m_dataList.Count; i++)
        {
            if (nCurWave == 0)
                return m_dataList[0];
            if (m_dataList[i] == nCurWave && (i + 1) < m_dataList.Count)
            {
                return m_dataList[i + 1];
            }
        }
        return 0;
    }
}
