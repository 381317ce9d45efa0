/*
 * Loads suit-set rows from a CSV into static tables and answers lookups on them. LoadFromCSV must
 * run first: it stores each suit's integer columns, its name, and a map from each member item to
 * its suit. The getters return 0 or an empty string for unknown IDs, and GetSuitProperty sums the
 * bonuses that an equipped-piece count unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using CSVHelper;

public class SuitManager : CsvLoader
{
	#region 属性
	/// <summary>
	/// Per suit ID, the row's integer columns keyed by column index, plus key 26 holding how many
	/// of columns 2 to 7 name an item.
	/// </summary>
	public static Dictionary<int, Dictionary<int,int>> m_SuitData = new Dictionary<int, Dictionary<int, int>>();

	private static Dictionary<int, string> m_SuitNames = new Dictionary<int, string>();

    /// <summary>
    /// Item base ID to the suit whose columns 2 to 7 list it; a later suit listing the same item
    /// replaces the earlier entry.
    /// </summary>
    private static Dictionary<int, int> m_itemSuitData = new Dictionary<int, int>();
	#endregion		
	
	public override string GetCsvFileName()
	{
		return "SuitConfig";
	}
	
	public override void LoadFromCSV(List<CsvRow> rows)
	{
		if (rows == null)
			return;	
		
		m_SuitNames.Clear();
		m_SuitData.Clear();
		
		foreach (CsvRow row in rows)
		{
			int id = 0;
			string[] values = row.ToArray();
			int len = values.Length;
			if (len == 0)
				continue;
			else
			{				
				if (!int.TryParse(values[0], out id))
					continue;
				
				// Only the first row with a given ID is kept.
				if (m_SuitData.ContainsKey(id))
					continue;

			    Dictionary<int, int> data = new Dictionary<int, int>();

                // Key 26 lies past the parsed columns 0 to 24, so the loop never overwrites this
                // member count.
                data[26] = 0; 

				for (int i = 0; i < 25; i++)
				{
					int index = 0;

                    // Column 1 is the name and stays text; a column that fails to parse gets no
                    // key in data.
                    if (i == 1)
                    {
                        m_SuitNames[id] = values[i];
                    }
                    else if (int.TryParse(values[i], out index))
                    {
                        data.Add(i, index);
                    }
                    else
                    {
                        Debug.Log("Suit config error values[12]" + values[i]);
                    }
				}

                // Columns 2 to 7 hold member item IDs, with zero meaning an empty slot; a suit
                // with items in columns 2, 3 and 5 gets a count of 3.
                for (int i = 2; i <= 7;++i )
                {
                    if (data[i] != 0)
                    {
                        data[26]++;
                        m_itemSuitData[data[i]] = id;
                    }
                }

				m_SuitData.Add(id, data);

			}
		}
		// Empties the caller's list; nulling the parameter has no effect outside.
		rows.Clear();
		rows = null;
	}	

	public static int GetBodyEffectID(int nSuitID)
	{
		if (m_SuitData.ContainsKey(nSuitID))
			return m_SuitData[nSuitID][23];
		return 0;
	}

    public static int GetShoeEffectID(int nSuitID)
    {
        if (m_SuitData.ContainsKey(nSuitID))
            return m_SuitData[nSuitID][24];
        return 0;
    }

    public static int GetEquipSuit(int nItemBaseID)
    {
        if (m_itemSuitData.ContainsKey(nItemBaseID))
            return m_itemSuitData[nItemBaseID];
        return 0;
    }

    public static int GetSuitEquipCount(int nSuitID)
    {
        if (m_SuitData.ContainsKey(nSuitID))
            return m_SuitData[nSuitID][26];
        return 0;
    }

    public static Dictionary<int, int> GetSuitProperty(int nSuitID,int nEquipNum)
    {
        Dictionary<int, int> retData = new Dictionary<int, int>();

        try
        {
            foreach (int id in m_SuitData.Keys)
            {
                // Column 0 is the suit ID, so this matches the entry stored under nSuitID.
                if (m_SuitData[id][0] == nSuitID)
                {
                    // Columns 8 to 22 form five triples of property ID, value and required equip
                    // count; with 5, 30, 2 and nEquipNum 3, property 5 gains 30, summed across
                    // triples sharing an ID.
                    for (int i = 8; i <= 20; i += 3)
                    {
                        if (m_SuitData[id][i] != 0 && nEquipNum >= m_SuitData[id][i+2])
                        {
                            int cur = 0;
                            retData.TryGetValue(m_SuitData[id][i], out cur);
                            retData[m_SuitData[id][i]] = cur + m_SuitData[id][i + 1];
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // On any error, the bonuses gathered so far are still returned.
            Debug.Log("GetSuitProperty " + ex.Message);
        }

        return retData;

    }

    public static string GetSuitName(int nSuitID)
    {
        if (m_SuitNames.ContainsKey(nSuitID))
            return m_SuitNames[nSuitID];

        return string.Empty;
    }
	
}
