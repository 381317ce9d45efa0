/*
 * Loads help text as key and value strings, taken from the first two cells of each row and exposed
 * through AllStringSet.
 */
using System.Collections.Generic;
using CSVHelper;

public class HlepInfoDatabase : CsvLoader
{
    private Dictionary<string, string> mStringSet = new Dictionary<string, string>();
    public Dictionary<string, string> AllStringSet
    {
        get
        {
            return mStringSet;
        }
    }

    public override string GetCsvFileName()
    {
        return "helpInfo";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        mStringSet.Clear();

        foreach (CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length < 2)
            {
                continue;
            }


            // Add throws on a repeated key, which stops the load; cells beyond the second are
            // ignored.
            mStringSet.Add(values[0], values[1]);
        }

        rows.Clear();
        rows = null;
    }
}
