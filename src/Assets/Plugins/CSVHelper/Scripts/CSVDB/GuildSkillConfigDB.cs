using System;
using System.Collections.Generic;

/// <summary>
/// Loads guild skill rows from the guild_skill_config table into a lazily filled list and finds a
/// skill by ID. Reading AllList while empty calls Init(); GetInfo returns the first matching entry
/// or a new blank GuildSkillInfo, never null.
/// </summary>
public class GuildSkillConfigDB : CSVHelper.CsvLoader
{
	private List<GuildSkillInfo> _AllList = new List<GuildSkillInfo>();

	public static readonly GuildSkillConfigDB Instance = new GuildSkillConfigDB();

	public List<GuildSkillInfo> AllList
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
		return "guild_skill_config";
	}

	public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
	{
		if (rows == null)
		{
			return;
		}
		_AllList.Clear();
		// num counts empty rows too, so only the very first row is treated as the header.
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
			// A data row shorter than ten columns ends the whole load: later rows are not read,
			// and rows added before it are kept.
			if (array.Length < 10)
			{
				return;
			}
			GuildSkillInfo guildSkillInfo = new GuildSkillInfo();
			int result = 0;
			int.TryParse(array[0], out result);
			guildSkillInfo.ID = result;
			guildSkillInfo.Name = array[1];
			guildSkillInfo.Effect = array[3];
			// Columns 2 and 4 are not read; a cell that fails to parse gives 0.
			int result2 = 0;
			int.TryParse(array[5], out result2);
			guildSkillInfo.NeedGuildLevel = result2;
			result2 = 0;
			int.TryParse(array[6], out result2);
			guildSkillInfo.NeedReputationLevel = result2;
			result2 = 0;
			int.TryParse(array[7], out result2);
			guildSkillInfo.PreSkill = result2;
			result2 = 0;
			int.TryParse(array[8], out result2);
			guildSkillInfo.Currency = result2;
			result2 = 0;
			int.TryParse(array[9], out result2);
			guildSkillInfo.CurrencyValue = result2;
			_AllList.Add(guildSkillInfo);
		}
	}

	public GuildSkillInfo GetInfo(int id)
	{
		GuildSkillInfo guildSkillInfo = new GuildSkillInfo();
		if (AllList != null && AllList.Count > 0)
		{
			foreach (GuildSkillInfo all in AllList)
			{
				if (all.ID == id)
				{
					return all;
				}
			}
		}
		return guildSkillInfo;
	}
}
