/*
 * Loads item pairs from the upgradeItemConfig CSV into a static table keyed by the first item's
 * UID. Callers can ask whether a UID appears as the second item of any pair.
 */
using System.Collections.Generic;


public class Upgrade_Data
{
    public int m_ItemOneUID;
    public int m_ItemTwoUID;
};

public class upgradeItemConfig : CSVHelper.CsvLoader
{
    public static Dictionary<int, Upgrade_Data> m_AdvanceItemList = new Dictionary<int, Upgrade_Data>();

    public override string GetCsvFileName()
    {
        return "upgradeItemConfig";
    }
    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }

        m_AdvanceItemList.Clear();

        foreach (CSVHelper.CsvRow r in rows)
        {
            int i = 0;
            string[] strs = r.ToArray();
            Upgrade_Data upgradeData = new Upgrade_Data();
            if (strs.Length < 1)
            {
                continue;
            }

            if (!int.TryParse(strs[i], out upgradeData.m_ItemOneUID))
            {
                continue;
            }

            // Column 0 is the key item; the next cell is the paired item.
            int.TryParse(strs[i], out upgradeData.m_ItemOneUID);
            i++;

            int.TryParse(strs[i], out upgradeData.m_ItemTwoUID);
            // Add throws on a repeated first-column UID, which ends the load. A non-numeric second
            // cell leaves m_ItemTwoUID at 0, and a one-cell row throws on the index.
            m_AdvanceItemList.Add(upgradeData.m_ItemOneUID, upgradeData);
        }
    }

    public static bool IsAdvancedItem(int uid)
    {
        // The scan is linear because the table is keyed by the first item, not the second.
        foreach (KeyValuePair<int, Upgrade_Data> upData in m_AdvanceItemList)
        {
            //倘若是高级块
            if (upData.Value.m_ItemTwoUID == uid)
            {
                return true;
            }
        }

        return false;
    }
}
