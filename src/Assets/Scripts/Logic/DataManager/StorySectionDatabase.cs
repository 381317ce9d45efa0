/*
 * Loads the storysection table into a list of sections, each holding a scene name, a region
 * section ID and an optional set of following section IDs. GetNextSectionID picks one of those IDs
 * at random, and FindByID returns the first section with a given uid. LoadFromCSV appends without
 * clearing, so loading twice duplicates every entry.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

public class StorySectionBase
{
    public int uid;
    public string gameScene;
    public int regionSectionID;
    public int[] nextIDs;

    public int GetNextSectionID()
    {
        if (nextIDs == null)
            return 0;

        // The integer Range excludes its maximum, so every entry can be picked. For example, [4,
        // 9] yields 4 or 9 with equal chance.
        return nextIDs[UnityEngine.Random.Range(0, nextIDs.Length)];
    }
}

public class StorySectionDatabase : CsvLoader
{
    public List<StorySectionBase> m_sectionSet = new List<StorySectionBase>();

    public override string GetCsvFileName()
    {
        return "storysection";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;

        foreach (CsvRow row in rows)
        {
            string[] str_value = row.ToArray();
            StorySectionBase info = new StorySectionBase();

            if (str_value.Length == 0)
                continue;

            // Rows whose first column is not an integer, such as a header row, are skipped.
            if (!int.TryParse(str_value[0], out info.uid))
                continue;

            info.gameScene = str_value[1];

            int.TryParse(str_value[2], out info.regionSectionID);

            // A "0" or empty cell leaves nextIDs null, so GetNextSectionID returns 0 for that
            // section.
            if (str_value[3] != "0" && str_value[3].ToString() != string.Empty)
            {
                string[] nextIDStrings = str_value[3].Split(';');
                info.nextIDs = new int[nextIDStrings.Length];
                for (int i = 0; i < nextIDStrings.Length; ++i)
                {
                    info.nextIDs[i] = int.Parse(nextIDStrings[i]);
                }
            }
            m_sectionSet.Add(info);
        }
    }

    /// <summary>
    /// Returns null when no section has this uid.
    /// </summary>
    public StorySectionBase FindByID(int nSectionID)
    {
        for (int i = 0; i < m_sectionSet.Count; ++i)
        {
            if (m_sectionSet[i].uid == nSectionID)
            {
                return m_sectionSet[i];
            }
        }

        return null;
    }
}
