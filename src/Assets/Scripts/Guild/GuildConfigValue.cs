using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds guild creation settings and builds them from a message dictionary: key 0 sets the name
/// text, key 1 the grade and key 2 the gold, and other keys are ignored.
/// </summary>
public class GuildConfigValue
{
	public const int StartPageIndex = 1;

	/// <summary>
	/// Defaults of 1, 2000 and an empty name remain when the message lacks their keys.
	/// </summary>
	private int createGuildGrade = 1;

	private int createGuildGold = 2000;

	private string guildNameApplicationStart = string.Empty;

	public int CreateGuildGrade
	{
		get
		{
			return createGuildGrade;
		}
		set
		{
			createGuildGrade = value;
		}
	}

	public int CreateGuildGold
	{
		get
		{
			return createGuildGold;
		}
		set
		{
			createGuildGold = value;
		}
	}

	public string GuildNameApplicationStart
	{
		get
		{
			return guildNameApplicationStart;
		}
		set
		{
			guildNameApplicationStart = value;
		}
	}

	public static GuildConfigValue GetInfo(MessageEventInfo info)
	{
		GuildConfigValue guildConfigValue = new GuildConfigValue();
		if (info.dict.Count > 0)
		{
			foreach (KeyValuePair<int, object> item in info.dict)
			{
                if (item.Key == 0)
				{
					guildConfigValue.GuildNameApplicationStart = item.Value.ToString();
				}
                else if (item.Key == 1)
				{
					// Unparseable text yields 0, replacing the default rather than keeping it.
					int result = 0;
					int.TryParse(item.Value.ToString(), out result);
					guildConfigValue.CreateGuildGrade = result;
				}
                else if (item.Key == 2)
				{
					int result2 = 0;
					int.TryParse(item.Value.ToString(), out result2);
					guildConfigValue.CreateGuildGold = result2;
				}
			}
		}
		return guildConfigValue;
	}
}
