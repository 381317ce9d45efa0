/*
 * Keeps the current guild ID and an application value. FirstLoadInfo sends one request through
 * Game.Instance.SendToServer with the value 184 and a dictionary holding key 43 set to 0.
 */
using System.Collections.Generic;

public class GuildPublicInfo
{
	private int guildID;

	private int guildApply;

	public int GuildID
	{
		get
		{
			return this.guildID;
		}
		set
		{
			this.guildID = value;
		}
	}

	public int GuildApply
	{
		get
		{
			return this.guildApply;
		}
		set
		{
			this.guildApply = value;
		}
	}

	public void FirstLoadInfo()
	{
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		dictionary.Add(43, 0);
		Game.Instance.SendToServer(184, dictionary, false);
	}

	public void SetGuildID(int id)
	{
		this.guildID = id;
	}

	/// <summary>
	/// Writes the same field as the GuildID setter and SetGuildID, resetting it to the int default
	/// of 0.
	/// </summary>
	public void ClearGuildID()
	{
		this.guildID = 0;
	}
}
