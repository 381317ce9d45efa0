/*
 * Loads guild permission rows into a static dictionary keyed by id and looks them up by id. Each
 * row gives an id, a name and a purview value that is kept as raw text.
 */
using System.Collections.Generic;
using CSVHelper;


public class GuildPurviewDate
{
    public int m_Id;
    public string m_Name;
    public string purview;  //权限
}
public class GuildPurviewDateBase : CsvLoader
{
    /// <summary>
    /// Static, so every GuildPurviewDateBase shares one table and each load replaces it.
    /// </summary>
    private static Dictionary<int, GuildPurviewDate> m_Purview = new Dictionary<int, GuildPurviewDate>();

    public override string GetCsvFileName()
    {
        return "guildPurview";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        m_Purview.Clear();

        foreach (CsvRow row in rows)
        {   
            string[] values = row.ToArray();
            if (values.Length == 0)
            {
                continue;
            }
            int m_key=0;
            if (int.TryParse(values[0], out m_key) == false)
            {
                continue;
            }

            // Keeps the first row for each id.
            if (m_Purview.ContainsKey(m_key))
            {
                continue;
            }
            GuildPurviewDate info = new GuildPurviewDate();
            info.m_Id = m_key;
            info.m_Name = values[1];
            info.purview = values[2];
            m_Purview.Add(info.m_Id, info);
        }

        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public GuildPurviewDate GetPurviewDate(int uid)
    {
        if (m_Purview.ContainsKey(uid))
        {
            return m_Purview[uid];
        }
        return null;
    }
}
