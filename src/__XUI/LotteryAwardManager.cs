/*
 * Loads the lottery prize table, where each data row lays out copper, silver and gold prizes side
 * by side, into three lists exposed by getter methods. Each tier occupies four columns (id, name,
 * icon, quality), and columns 4 and 9 between the tiers are not read.
 */
using UnityEngine;
using System.Collections.Generic;



public class LotteryAwardManagerBase
{
   public  string Id;
   public string Name;
   public string Icon;
   public string Quality;

}

public class LotteryAwardManager : CSVHelper.CsvLoader
{
    private List<LotteryAwardManagerBase> mCopperDataList = new List<LotteryAwardManagerBase>();
    private List<LotteryAwardManagerBase> mSilverDataList = new List<LotteryAwardManagerBase>();
    private List<LotteryAwardManagerBase> mGoldDataList = new List<LotteryAwardManagerBase>();

    public override string GetCsvFileName()
    {
        return "LotteryAwardTable";    
    }
    
    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;    
        }
        mCopperDataList.Clear();
        mSilverDataList.Clear();
        mGoldDataList.Clear();

        int line = 0;

        LotteryAwardManagerBase mdatabase = null;

        foreach (CSVHelper.CsvRow row in rows)
        {
            // The counter advances before the empty-row check, so blank rows still use up one of
            // the row positions.
            line += 1;

            string[] rows_ = row.ToArray();
            if (rows_.Length == 0)
            {
                continue;
            }

            // Row 1 is treated as a header and only rows 2 to 21 are read, giving at most 20
            // prizes per tier.
            if (line > 1 && line <= 20 + 1)
            {
                mdatabase = new LotteryAwardManagerBase();
                mdatabase.Id = rows_[0];
                mdatabase.Name = rows_[1];
                mdatabase.Icon = rows_[2];
                mdatabase.Quality = rows_[3];
                mCopperDataList.Add(mdatabase);

                mdatabase = new LotteryAwardManagerBase();
                mdatabase.Id = rows_[5];
                mdatabase.Name = rows_[6];
                mdatabase.Icon = rows_[7];
                mdatabase.Quality = rows_[8];
                mSilverDataList.Add(mdatabase);


                mdatabase = new LotteryAwardManagerBase();
                mdatabase.Id = rows_[10];
                mdatabase.Name = rows_[11];
                mdatabase.Icon = rows_[12];
                mdatabase.Quality = rows_[13];
                mGoldDataList.Add(mdatabase);
            }
        }
        // Empties the caller's row list after parsing.
        rows.Clear();
    }


    /// <summary>
    /// Returns the live list, so a later load changes what callers already hold.
    /// </summary>
    public List<LotteryAwardManagerBase> GetCopperList()
    {
        return mCopperDataList;
    }

    public List<LotteryAwardManagerBase> GetSilverList()
    {
        return mSilverDataList;
    }

    public List<LotteryAwardManagerBase> GetGoldList()
    {
        return mGoldDataList;
    }

}
