using System;
using System.Collections.Generic;

/// <summary>
/// Loads holy configuration rows from the guild_holy_detail_config table into a flat list and a
/// dictionary of level-1 entries, and finds an entry by holy type and level. Reading either
/// property while it is empty calls Init(), and LoadFromCSV clears and refills both collections
/// together. GetInfo returns the first list match, or a new blank GuildHolyInfo, so it never
/// returns null.
/// </summary>
public class GuildHolyDetailConfigDB : CSVHelper.CsvLoader
{
	private List<GuildHolyInfo> _AllList = new List<GuildHolyInfo>();

	private Dictionary<int, GuildHolyInfo> _HolyConfigDict = new Dictionary<int, GuildHolyInfo>();

	public static readonly GuildHolyDetailConfigDB Instance = new GuildHolyDetailConfigDB();

	public List<GuildHolyInfo> AllList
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

	public Dictionary<int, GuildHolyInfo> HolyConfigDict
	{
		get
		{
			if (_HolyConfigDict.Count == 0)
			{
				Init();
			}
			return _HolyConfigDict;
		}
	}

	public override string GetCsvFileName()
	{
		return "guild_holy_detail_config";
	}

	public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
	{
		if (rows == null)
		{
			return;
		}
		_AllList.Clear();
		_HolyConfigDict.Clear();
		// num counts every row, empty ones included, so only the file's very first row is skipped
		// as the header.
		int num = 0;
		int num2 = 0;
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
			// Each data row must have at least nine columns, since column 8 is read.
			GuildHolyInfo guildHolyInfo = new GuildHolyInfo();
			int result = 0;
			int.TryParse(array[0], out result);
			guildHolyInfo.ID = result;
			int result2 = 0;
			int.TryParse(array[1], out result2);
			guildHolyInfo.HolyType = result2;
			int result3 = 0;
			int.TryParse(array[3], out result3);
			// Level is stored as the text of the parsed number, so a non-numeric cell becomes "0";
			// GetInfo compares against this text.
			guildHolyInfo.Level = result3.ToString();
			// The dictionary key is a running count of level-1 rows, not the ID: levels 1, 2, 1 in
			// three rows give keys 1 and 2 for the first and third rows.
			if (result3 == 1)
			{
				num2++;
				_HolyConfigDict.Add(num2, guildHolyInfo);
			}
			guildHolyInfo.Name = array[2];
			guildHolyInfo.EffectText = array[4];
			int result4 = 0;
			if (int.TryParse(array[6], out result4))
			{
				guildHolyInfo.Currency = result4;
			}
			int result5 = 0;
			if (int.TryParse(array[7], out result5))
			{
				guildHolyInfo.CurrencyValue = result5;
			}
			guildHolyInfo.UpgradeNeedGuildLevel = array[8];
			_AllList.Add(guildHolyInfo);
		}
	}

	public GuildHolyInfo GetInfo(int type, int level)
	{
		// A level of zero or below is looked up as level 1.
		if (level <= 0)
		{
			level = 1;
		}
		GuildHolyInfo guildHolyInfo = new GuildHolyInfo();
		if (AllList != null && AllList.Count > 0)
		{
			foreach (GuildHolyInfo all in AllList)
			{
				if (all.HolyType == type && all.Level == level.ToString())
				{
					return all;
				}
			}
		}
		return guildHolyInfo;
	}
}
