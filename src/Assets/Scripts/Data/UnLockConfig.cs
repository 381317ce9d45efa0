/*
 * Loads feature-unlock rows into a static dictionary keyed by ID. It records the task and level of
 * the highest-ID row in two static fields. Those fields change only when at least one row loads,
 * so an empty table keeps the previous values.
 */
using System.Collections.Generic;
using CSVHelper;

public class UnlockData
{
    public int m_ID;        
    public int m_taskID;        
    public string m_unlockPanelName;            
    public int m_unlockPanelID;
    public int m_unlockLV;      
    public string m_unlockString;
    public string m_unlockIconName;
}
 
public class UnLockConfig : CsvLoader
{
    public static Dictionary<int, UnlockData> m_UnlockDataList = new Dictionary<int, UnlockData>();

    public static int m_MaxTaskID;
    public static int m_MaxUnlockLvl;
    
    public override string GetCsvFileName()
    {
        return "UnLockConfig";     
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
            return;
        m_UnlockDataList.Clear();
        int index;
        int maxID = -1;
        foreach (CsvRow row in rows)
        {
            index = 0;
            string[] values = row.ToArray();
            UnlockData data = new UnlockData();
            if (values.Length == 0)
                continue;
            else
            {
                if (!int.TryParse(values[index], out data.m_ID))
                    continue;
                int.TryParse(values[index], out data.m_ID);
                index++;
                int.TryParse(values[index], out data.m_taskID);
                index++;
                // Columns are ID, task, panel name, panel ID, level, text and icon name; each row
                // needs all seven cells.
                data.m_unlockPanelName = values[index];
                index++;
                int.TryParse(values[index], out data.m_unlockPanelID);
                index++;
                int.TryParse(values[index], out data.m_unlockLV);
                index++;
                data.m_unlockString = values[index];
                index++;
                UnityEngine.Debug.Log(values[index]);
                data.m_unlockIconName = values[index];

                // IDs must be unique: Dictionary.Add throws on a repeated ID, which ends the load
                // before the maximum fields are set.
                m_UnlockDataList.Add(data.m_ID, data);
                if (data.m_ID > maxID)
                {
                    maxID = data.m_ID;
                }
            }
        }

        // Example: IDs 1, 5 and 3 give maxID 5, so row 5's task ID and unlock level become the
        // maximums.
        if (maxID != -1)
        {
            m_MaxTaskID = m_UnlockDataList[maxID].m_taskID;
            m_MaxUnlockLvl = m_UnlockDataList[maxID].m_unlockLV;
        }
    }
}
