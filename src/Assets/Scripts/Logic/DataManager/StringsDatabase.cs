/*
 * Loads the strings table into a key-to-text dictionary built from each row's first two columns,
 * skipping rows with fewer than two. A repeated key makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using CSVHelper;

public class StringsDatabase : CsvLoader
{
    private Dictionary<string, string> mStringSet = new Dictionary<string, string>();
    public Dictionary<string, string> AllStringSet
    {
        get { return mStringSet; }
    }

    public override string GetCsvFileName()
    {
        return "strings";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        mStringSet.Clear();

        foreach (CsvRow row in rows)
        {
            string[] str_value = row.ToArray();
            if (str_value.Length < 2)
                continue;

            mStringSet.Add(str_value[0], str_value[1]);
        }

        // Empties the caller's list, so the rows cannot be read again afterwards; assigning null
        // only affects this local parameter.
        rows.Clear();
        rows = null;
    }
}
