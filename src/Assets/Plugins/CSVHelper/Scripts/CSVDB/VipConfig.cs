using System;
using System.Collections.Generic;

/// <summary>
/// Loads VIP config rows from the VipConfig table, keeping only the ID and two effect texts, and
/// finds an entry by ID. The list fills through Init() when read while empty; GetInfo returns a new
/// blank VipGoodsConfigInfo when no ID matches.
/// </summary>
public class VipConfigDB : CSVHelper.CsvLoader
{
	private List<VipGoodsConfigInfo> _AllList = new List<VipGoodsConfigInfo>();

	public static readonly VipConfigDB Instance = new VipConfigDB();

	public List<VipGoodsConfigInfo> AllList
	{
		get
		{
			if (_AllList.Count <= 0)
			{
				Init();
			}
			return _AllList;
		}
	}

	public override string GetCsvFileName()
	{
		return "VipConfig";
	}

	public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
	{
		if (rows == null)
		{
			return;
		}
		_AllList.Clear();
		int num = 0;
		foreach (CSVHelper.CsvRow row in rows)
		{
			num++;
			string[] array = row.ToArray();
			if (array.Length == 0)
			{
				continue;
			}
			if (num <= 1)
			{
				continue;
			}
			VipGoodsConfigInfo vipGoodsConfigInfo = new VipGoodsConfigInfo();
			int result = 0;
			int.TryParse(array[0], out result);
			vipGoodsConfigInfo.ID = result;
			// Effect texts come from columns 4 and 7, so each data row needs at least eight
			// columns.
			vipGoodsConfigInfo.Effect1_Text = array[4];
			vipGoodsConfigInfo.Effect2_Text = array[7];
			_AllList.Add(vipGoodsConfigInfo);
		}
	}

	public VipGoodsConfigInfo GetInfo(int id)
	{
		VipGoodsConfigInfo vipGoodsConfigInfo = new VipGoodsConfigInfo();
		if (AllList != null && AllList.Count > 0)
		{
			foreach (VipGoodsConfigInfo all in AllList)
			{
				if (all.ID == id)
				{
					return all;
				}
			}
		}
		return vipGoodsConfigInfo;
	}
}
