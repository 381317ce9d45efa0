/*
 * Parses VIP configuration CSV rows into level records keyed by ID, each holding a list of
 * effects. JPVIPConfig and JPVIPGiftConfig both hand their rows to the shared RereshRows parser,
 * and each fills its own static dictionary, so data loaded through one instance is visible through
 * that class everywhere. Several rows may share an ID: the first row supplies level, name and
 * money, and every row contributes one effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class JPVIPConfigData
{
    public int m_Lvl;
    public string m_name;
    public float money;
    public List<JPVIPEffect> effects = new List<JPVIPEffect>();
    public static void RereshRows(List<CSVHelper.CsvRow> rows, Dictionary<int, JPVIPConfigData> m_Datas)
    {
        if (rows == null) { return; }

        // Clearing before the loop makes a reload replace earlier data rather than merge with it.
        m_Datas.Clear();

        string[] Rows = null;
        int nID = 0;
        int n = 0;
        foreach (CSVHelper.CsvRow row in rows)
        {
            n = 0;
            Rows = row.ToArray(); if (Rows.Length == 0) { continue; }
            // Rows whose first column is not an integer, such as a header, are skipped; later
            // columns use Parse, so a malformed value there throws out of the loader.
            if (!int.TryParse(Rows[n], out nID)) { continue; }
            JPVIPConfigData mItem = new JPVIPConfigData();

            n++;
            mItem.m_Lvl = int.Parse(Rows[n]);
            n++;
            mItem.m_name = Rows[n];

            JPVIPEffect effect = new JPVIPEffect();
            n++;
            effect.m_EffectID = float.Parse(Rows[n]);
            n++;
            effect.m_EffectVal = float.Parse(Rows[n]);
            n++;
            // The text column is a format template, so "Speed +{0}%" with value 10 becomes "Speed
            // +10%".
            effect.m_EffectText = string.Format(Rows[n], effect.m_EffectVal);

            n++;
            if (n < Rows.Length)
                mItem.money = float.Parse(Rows[n]);

            // For a repeated ID only this row's effect is appended to the existing record; its
            // level, name and money are dropped.
            if (m_Datas.ContainsKey(nID))
            {
                m_Datas[nID].effects.Add(effect);
            }
            else
            {
                mItem.effects.Add(effect);

                m_Datas[nID] = mItem;
            }
        }
    }
}

public class JPVIPEffect
{
    public float m_EffectID;
    public string m_EffectText;
    public float m_EffectVal;
}

public class JPVIPConfig : CSVHelper.CsvLoader
{
    public static readonly Dictionary<int, JPVIPConfigData> m_Datas = new Dictionary<int, JPVIPConfigData>();
    Dictionary<int, List<CVipPow>> m_SortedDatas = new Dictionary<int, List<CVipPow>>();

    public override string GetCsvFileName()
    {
        return "JPVIPConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        JPVIPConfigData.RereshRows(rows, m_Datas);
    }
    
}

public class JPVIPGiftConfig : CSVHelper.CsvLoader
{
    public static readonly Dictionary<int, JPVIPConfigData> m_Datas = new Dictionary<int, JPVIPConfigData>();
    Dictionary<int, List<CVipPow>> m_SortedDatas = new Dictionary<int, List<CVipPow>>();

    public override string GetCsvFileName()
    {
        return "JPVIPGiftConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        JPVIPConfigData.RereshRows(rows, m_Datas);
    }

}
