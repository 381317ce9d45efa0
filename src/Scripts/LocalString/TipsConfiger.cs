/*
 * Loads tip entries from the "tipsConfig" CSV into a static dictionary keyed by type, and returns
 * them by type. Each TipsData holds one row: type, string number, content, process type, process
 * parameter and weight. LoadFromCSV clears the table and parses each row by column position.
 * GetDataByType returns null for a type that was not loaded. Because the table is static, every
 * instance shares it.
 */
using System.Collections.Generic;

public class TipsData
{
    public int m_nType;

    public int m_StringNum;

    public string m_Content;

    public int m_ProcessType;

    public string m_ProcessParam;

    public int m_Weight;
}

public class TipsConfiger : CSVHelper.CsvLoader
{
    static Dictionary<int, TipsData> m_Datas = new Dictionary<int, TipsData>();

    public override string GetCsvFileName()
    {
        return "tipsConfig";
    }

    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        // A null row list keeps the previous table; any other input replaces it completely.
        m_Datas.Clear();
        foreach (CSVHelper.CsvRow r in rows)
        {
            int nkeyType;
            int nFieldId = 0;
            // Column order is 0 type, 1 string number, 2 content, 3 process type, 4 process
            // parameter, 5 weight.
            string[] strs = r.ToArray();
            if (strs.Length == 0)
                continue;


            // A row whose first cell is not an integer, such as a header line, is skipped.
            if (!int.TryParse(strs[nFieldId], out nkeyType))
            {
                continue;
            }

            //Duplicate data with type
            if (m_Datas.ContainsKey(nkeyType))
            {
                continue;
            }

            //set struct data

            TipsData newTipsdata = new TipsData();
            newTipsdata.m_nType = nkeyType;
            nFieldId++;
            // A failed number parse logs the row and skips it. Nothing is stored until the end of
            // the row, so no partial entry is kept.
            if (!int.TryParse(strs[nFieldId], out newTipsdata.m_StringNum))
            {
                UnityEngine.Debug.Log("TipsConfiger error values[1]" + strs[nFieldId]);
                continue;
            }
            nFieldId++;
            newTipsdata.m_Content = strs[nFieldId];
            nFieldId++;
            if (!int.TryParse(strs[nFieldId], out newTipsdata.m_ProcessType))
            {
                UnityEngine.Debug.Log("TipsConfiger error values[3]" + strs[nFieldId]);
                continue;
            }
            nFieldId++;
            newTipsdata.m_ProcessParam = strs[nFieldId];

            nFieldId++;
            if (!int.TryParse(strs[nFieldId], out newTipsdata.m_Weight))
            {
                UnityEngine.Debug.Log("TipsConfiger error values[5]" + strs[nFieldId]);
                continue;
            }
            m_Datas[newTipsdata.m_nType] = newTipsdata;
        }
    }

    public TipsData GetDataByType(int nType)
    {
        if (m_Datas.ContainsKey(nType))
            return m_Datas[nType];
        else
            return null;
    }
}
