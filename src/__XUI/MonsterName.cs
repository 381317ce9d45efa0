/*
 * Loads monster names, death sound IDs and boss descriptions into a list. Each lookup scans that
 * list by UID and returns the first match, or a fallback of an empty string, "UNKNOWN" or 0.
 */
using System;
using System.Collections.Generic;

public class MonsterNameData
{
    public int UID;
    public string Name;
    public int DeadSound;
    public string BossDesc;
}

public class MonsterNameDatabase : CSVHelper.CsvLoader
{

    private List<MonsterNameData> mStringSet = new List<MonsterNameData>();

    public override string GetCsvFileName()
    {
        return "monstername";
    }
    public string GetBossDesc(int uid) 
    {
        foreach (MonsterNameData c in mStringSet)
        {
            if (c.UID == uid)
                return c.BossDesc;
        }
        return string.Empty;
    }

    public string GetMonsterNameByID(int uid) 
    {
        foreach (MonsterNameData c in mStringSet)
        {
            if (c.UID == uid)
                return c.Name;
        }
        return "UNKNOWN";
    }

    public int GetDeadSoundByID(int uid)
    {
        foreach (MonsterNameData c in mStringSet)
        {
            if (c.UID == uid)
                return c.DeadSound;
        }
        return 0;
    }

    public List<MonsterNameData> AllMonsterSet
    {
        get { return mStringSet; } 
    }


    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null) return;
        mStringSet.Clear();


        int uid_ = 0;
        MonsterNameData mdatabase = null;
        int line = 0;
        foreach (CSVHelper.CsvRow row in rows)
        {
            line += 1;
            string[] rows_ = row.ToArray();

            // Rows shorter than four columns throw when indexed; the empty catch skips them, and
            // because Add comes last no partial record is kept.
            try
            {
                // Rows whose first column is not an integer, such as a header, are skipped.
                if (int.TryParse(rows_[0], out uid_))
                {
                    mdatabase = null;
                    mdatabase = new MonsterNameData();
                    mdatabase.UID = uid_;
                    mdatabase.Name = rows_[1];
                    // uid_ is reused for the sound column; an unparsable value gives 0.
                    if (int.TryParse(rows_[2], out uid_))
                    {
                        mdatabase.DeadSound = uid_;
                    }
                    else
                    {
                        mdatabase.DeadSound = 0;
                    }
                    // Turns the two-character sequence backslash-n from the file into real line
                    // breaks.
                    mdatabase.BossDesc = rows_[3].Replace("\\n", "\n");
                    mStringSet.Add(mdatabase);

                }

            }
            catch (Exception)
            { }
        }
        // Empties the caller's row list after parsing.
        rows.Clear();
    }
}
