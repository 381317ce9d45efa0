/*
 * Loads the "dayevent" table into a map keyed by event id and answers lookups by id. Each load
 * replaces the earlier contents. Rows that are empty or whose first column is not an integer are
 * skipped, and a repeated id keeps its last row.
 */
using System.Collections.Generic;
using CSVHelper;

// The daily events (table "dayevent"): column 0 = event id.
public class DayEventDatabase : CsvLoader
{
    private Dictionary<int, DayEventBase> m_dicMap = new Dictionary<int, DayEventBase>();

    public override string GetCsvFileName()
    {
        return "dayevent";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        m_dicMap.Clear();
        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length == 0)
                continue;

            DayEventBase info = new DayEventBase();
            if (!int.TryParse(values[0], out info.ID))
                continue;

            m_dicMap[info.ID] = info;
        }

        // Empties the caller's list after loading, so those rows cannot be read again.
        rows.Clear();
        rows = null;
    }

    public int Count
    {
        get { return m_dicMap.Count; }
    }

    public DayEventBase FindByID(int nID)
    {
        DayEventBase info;
        if (m_dicMap.TryGetValue(nID, out info))
            return info;
        return null;
    }
}
