/*
 * Same loading scheme as the big table, applied to GaqiaSmallTable. Row 1 is skipped and rows 2 to
 * 21 are read. Each row's three Id and UID pairs go to the copper, silver and gold lists in that
 * order.
 */
using System.Collections.Generic;
using CSVHelper;
public class GaqiaSmallManagerBase
{
    public string Id;
    public int UID;
}
public class GaqiaSmallManager : CsvLoader
{
    private List<GaqiaSmallManagerBase> mCopperDataList = new List<GaqiaSmallManagerBase>();
    private List<GaqiaSmallManagerBase> mSilverDataList = new List<GaqiaSmallManagerBase>();
    private List<GaqiaSmallManagerBase> mGoldDataList = new List<GaqiaSmallManagerBase>();

    public override string GetCsvFileName()
    {
        return "GaqiaSmallTable";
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
        GaqiaSmallManagerBase smallBase = null;
        foreach (CsvRow row in rows)
        {
            // Counts every row, including empty ones, so the 21-row limit applies to row position
            // and not to rows kept.
            index++;

            string[] values = row.ToArray();

            if (values.Length <= 0 || index <= 1 || index > 21)
            {
                continue;
            }

            smallBase = new GaqiaSmallManagerBase();

            smallBase.Id = values[0];
            // An unparsable UID stays 0 and the entry is still added.
            int.TryParse(values[1], out smallBase.UID);

            mCopperDataList.Add(smallBase);

            smallBase = new GaqiaSmallManagerBase();

            smallBase.Id = values[2];
            int.TryParse(values[3], out smallBase.UID);

            mSilverDataList.Add(smallBase);

            smallBase = new GaqiaSmallManagerBase();

            smallBase.Id = values[4];
            int.TryParse(values[5], out smallBase.UID);

            mGoldDataList.Add(smallBase);


        }

        // Clears the list the caller passed in; the null assignment changes only the local
        // parameter.
        rows.Clear();
        rows = null;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public List<GaqiaSmallManagerBase> GetCopperList()
    {
        return mCopperDataList;
    }


    public List<GaqiaSmallManagerBase> GetSilverList()
    {
        return mSilverDataList;
    }

    public List<GaqiaSmallManagerBase> GetGoldList()
    {
        return mGoldDataList;
    }
}
