/*
 * Loads a table whose rows each hold three Id and UID pairs, and splits them into copper, silver
 * and gold lists in row order. The first row is skipped and only rows 2 to 21 are read, so each
 * list holds at most 20 entries.
 */
using System.Collections.Generic;
using CSVHelper;
public class GaqiaBigManagerBase
{
    public string Id;
    public int    UID;
}
public class GaqiaBigManager : CsvLoader
{
    private List<GaqiaBigManagerBase> mCopperDataList = new List<GaqiaBigManagerBase>();
    private List<GaqiaBigManagerBase> mSilverDataList = new List<GaqiaBigManagerBase>();
    private List<GaqiaBigManagerBase> mGoldDataList = new List<GaqiaBigManagerBase>();

    public override string GetCsvFileName()
    {
        return "GaqiaBigTable";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        mCopperDataList.Clear();
        mSilverDataList.Clear();
        mGoldDataList.Clear();

        int index = 0;
        GaqiaBigManagerBase bigBase = null;
        foreach (CsvRow row in rows)
        {
            // index counts every row, empty ones included, so an empty row still uses up one of
            // the 20 places.
            index++;

            string[] values = row.ToArray();

            if (values.Length <= 0 || index <= 1 || index > 21)
            {
                continue;
            }

            bigBase = new GaqiaBigManagerBase();

            bigBase.Id = values[0];
            // A UID cell that is not an integer leaves UID at 0 rather than skipping the row.
            int.TryParse(values[1], out bigBase.UID);

            mCopperDataList.Add(bigBase);

            bigBase = new GaqiaBigManagerBase();

            bigBase.Id = values[2];
            int.TryParse(values[3], out bigBase.UID);

            mSilverDataList.Add(bigBase);

            bigBase = new GaqiaBigManagerBase();

            bigBase.Id = values[4];
            int.TryParse(values[5], out bigBase.UID);

            mGoldDataList.Add(bigBase);


        }

        // Empties the caller's list; setting the parameter to null affects only this method.
        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Returns the live list, so a caller's changes show up in later reads.
    /// </summary>
    public List<GaqiaBigManagerBase> GetCopperList()
    {
        return mCopperDataList;
    }


    public List<GaqiaBigManagerBase> GetSilverList()
    {
        return mSilverDataList;
    }

    public List<GaqiaBigManagerBase> GetGoldList()
    {
        return mGoldDataList;
    }
}
