/*
 * Loads ore-to-gem exchange formulas from the "oretogem_formula" CSV and indexes them two ways: by
 * goods ID, and by gold item ID to the list of goods IDs that use it. Both indexes are static, so
 * every loader instance shares the last load. OreToGemFormula looks up its display name in the
 * item database the first time m_GoodsName is read and caches it. The cached name is empty when
 * the item is unknown.
 */
using System.Collections.Generic;
using UnityEngine;

public class OreToGemFormula
{
	public int	m_GoldItemID;
	public int	m_GoodsID;
	public int	m_GoodsItemID;
    public int m_ExchangeType;

	public OreToGemFormula()
	{
	}

    /// <summary>
    /// Set once the name lookup has run, so an item that is missing is not looked up again.
    /// </summary>
    private bool bGetName = false;
    private string m_name;   //∂¡–¥±æµÿªØµƒ ˝æ›£¨±æµÿ±£¥Ê
    public string m_GoodsName
    {
        get
        {
            if (!bGetName)
            {
                ItemBase bs = GameConfig.Instance.ItemDatabase.FindItemByID(m_GoodsItemID);
                if (bs != null)
                {
                    m_name = bs.name;
                }
                else
                {
                    m_name = string.Empty;
                } 
                bGetName = true;
            }

            return m_name;
        }
    }
}

public class OreToGemConfiger : CSVHelper.CsvLoader
{
    /// <summary>
    /// Gold item ID of the first formula row accepted; stays -1 while no row has been accepted.
    /// </summary>
    int m_FristID = -1;
	public OreToGemConfiger()
	{
	}

	static Dictionary<int,OreToGemFormula> m_Datas = new Dictionary<int, OreToGemFormula>();
    /// <summary>
    /// Goods IDs for each gold item ID, kept in CSV row order.
    /// </summary>
    static Dictionary<int, List<int>> m_GoldSort = new Dictionary<int, List<int>>();

	public override string GetCsvFileName()
	{
		return "oretogem_formula";
	}

	public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
	{
		if (rows == null)
		{
			return;
		} 
        m_Datas.Clear();
        m_GoldSort.Clear();

        int nID;
        
        int index = 0;
		foreach(var v in rows)
		{
            index = 0;
            string[] values = v.ToArray();
			if (values.Length == 0)
			{
				continue;
			}

			if (!int.TryParse(values[index], out nID))
			{
				continue;
			}

			if ( m_Datas.ContainsKey( nID ) )
			{
				continue;
			}

			var data = new OreToGemFormula();
			data.m_GoodsID = nID;

            ++index;

            // A non-numeric cell in columns two to four logs the row and drops it, so that row
            // reaches neither index.
            if (!int.TryParse(values[index], out data.m_GoldItemID))
            {
                Debug.Log("OreToGemConfiger error values[1]" + values[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(values[index], out data.m_GoodsItemID))
            {
                Debug.Log("OreToGemConfiger error values[2]" + values[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(values[index], out data.m_ExchangeType))
            {
                Debug.Log("OreToGemConfiger error values[3]" + values[index]);
                continue;
            }

			m_Datas[data.m_GoodsID] = data;
			// Rows (goods 10, gold 5) and (goods 11, gold 5) give m_GoldSort[5] = [10, 11].
			if( m_GoldSort.ContainsKey( data.m_GoldItemID ) == false )
			{
				m_GoldSort[ data.m_GoldItemID ] = new List<int>();
			}
			m_GoldSort[ data.m_GoldItemID ].Add( data.m_GoodsID );


            if (m_FristID == -1)
            {
                m_FristID = data.m_GoldItemID;
            }
		}
	}

    public int GetFirstGoldID()
    {
        return m_FristID;
    }

	/// <summary>
	/// Returns the stored list itself, so any change the caller makes alters the index; returns
	/// null for an unknown gold ID.
	/// </summary>
	public List<int> GetItemListsByGoldID(int nGoldItemID)
	{
		if( m_GoldSort.ContainsKey(nGoldItemID) )
        {
            return m_GoldSort[nGoldItemID];
        }

        return null;
	}

	public OreToGemFormula GetDataByGoodsID(int nGoodsID)
	{
		if( m_Datas.ContainsKey(nGoodsID) )
        {
            return m_Datas[nGoodsID];
        }

        return null;
	}
}
