/*
 * Reads weapon effect rows from the WpEffectConfiger CSV through CSVHelper into a static table
 * keyed by the first column, and returns entries by ID. Init parses the file itself and never
 * clears the table, so calling it again keeps the existing entry for each key.
 */
using UnityEngine;
using System.Collections.Generic;

public class WpEffect_Info
{
    public int m_id;
    public int m_ShoujiId;
    public int m_BulletId;
    public string m_BundleEffect;
    public int m_Count;
    public string[] m_Names;
}

public class WpEffectConfiger
{
    private static Dictionary<int, WpEffect_Info> m_Datas = new Dictionary<int, WpEffect_Info>();
    public void Init()
    {
        List<CSVHelper.CsvRow> rows = CSVHelper.CsvHelper.ParseCSV("WpEffectConfiger");
        if (rows == null)
        {
            return;
        }

        foreach (CSVHelper.CsvRow r in rows)
        {
            int n;
            int i = 0;
            string[] strs = r.ToArray();
            if (strs.Length < 1)
            {
                continue;
            }

            int key;
            if (!int.TryParse(strs[i], out key))
            {
                continue;
            }
            if (m_Datas.ContainsKey(key))
            {
                continue;
            }

            WpEffect_Info data = new WpEffect_Info();
            data.m_id = key;
            // Column 1 is skipped; column 2 holds m_ShoujiId.
            i++;        //1
            i++;        //2
            // A non-integer in column 2, 4 or 5 drops the whole row.
            if(!int.TryParse(strs[i],out n))
            {
                continue;
            }
            data.m_ShoujiId = n;
            i++;        //3
            data.m_BundleEffect = strs[i];

            i++;        //4
            if(!int.TryParse(strs[i],out n))
            {
                continue;
            }
            data.m_BulletId = n;
            
            i++;        //5
            if (!int.TryParse(strs[i], out n))
            {
                continue;
            }
            data.m_Count = n;
            i++;    //6+
            // m_Count names are read from column 6 onward; for example, m_Count 2 reads columns 6
            // and 7. A row shorter than 6 + m_Count cells throws, and a count of 0 or less leaves
            // m_Names null.
            if (data.m_Count > 0)
            {
                data.m_Names = new string[data.m_Count];
                for (int j = 0; j<data.m_Count; j++)
                {
                    data.m_Names[j] = strs[i];
                    i++;
                }
            }

            m_Datas[key] = data;
        }
        // Empties the parsed row list once its strings have been copied into the table.
        rows.Clear();
        rows = null;
    }

    public WpEffect_Info GetDataByID( int id )
    {
        if (m_Datas.ContainsKey(id))
        {
            return m_Datas[id];
        }

        return null;
    }
}
