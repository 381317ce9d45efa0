/*
 * Loads a 70-entry hero experience table from the HeroExp CSV, taking column 1 of each non-empty
 * row in order, and returns the value for levels 1 to 70.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

public class HeroExpDatabase : CsvLoader
{
	// 我们需要70级的英雄经验表        
	public int[] m_ExpData;

	public HeroExpDatabase()
	{
	}

	public override string GetCsvFileName()
	{
		return "HeroExp";
	}

	public override void LoadFromCSV(List<CsvRow> rows)
	{
		if (null == rows) {
			return;
		}

		int nRow = rows.Count;
		--nRow;
		if (nRow <= 0) {
			return;
		}

		m_ExpData = new int[70];

		int nLineIndex = 0;
		foreach (CsvRow row in rows) {
			var item = row.ToArray();  // 把一行csv转换成数组
			if (item.Length == 0) {  // 空行就略过不处理
				continue;
			}

			if (nLineIndex >= 70) {
				return;
			}
			// A failed parse stores 0 in this slot.
			int.TryParse(item[1], out m_ExpData[nLineIndex]);
			++nLineIndex;
		}
		// reset
		rows.Clear();
		rows = null;
	}
	
	// 获得对应英雄等级的升级经验值
	public int GetUpExpByLevel(int nLevel)
	{
		if (nLevel <= 0 || nLevel > 70) {
			return 0;
		}

		if (null != m_ExpData) {
			// Level 1 reads slot 0; the array stays null when the CSV had one row or fewer.
			return m_ExpData[nLevel - 1];
		}

		// 如果出错，那么就让这个值返回100,先确保游戏正常运行
		return 100;
	}
}
