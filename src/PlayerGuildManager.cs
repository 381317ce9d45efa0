/*
 * Keeps the current hero's guild-creation diamond cost and turns a comma-separated permission
 * string into numbers. The property and the get/set methods all read and write
 * Hero.MyHero.RoleGuildInfo, so they share one value. FillDictPurview parses the string, and
 * GetPlayerRolePurviewList builds a list from its values. ShowUI does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGuildManager : MonoBehaviour, I_PlayerGuild
{
	public int CreateGuildDiamond
	{
		get
		{
			return Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond;
		}
		set
		{
			Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond = value;
		}
	}

	public void SetCreateGuildDiamond(int mValue)
	{
		Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond = mValue;
	}

	public int GetCreateGuildDiamond()
	{
		return Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond;
	}

	/// <summary>
	/// Keys are positions in the split string, so "3,x,5" gives {0:3, 2:5}. Entries that do not
	/// parse, or are zero or negative, are skipped. An empty string gives an empty dictionary, and
	/// txt must not be null.
	/// </summary>
	public Dictionary<int, object> FillDictPurview(string txt)
	{
		Dictionary<int, object> dictionary = new Dictionary<int, object>();
		if (txt.Length > 0)
		{
			string[] array = txt.Split(new char[]
			{
				','
			});
			if (array.Length > 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					int values = 0;
					int.TryParse(array[i], out values);
					if (values > 0)
					{
						dictionary.Add(i, values);
					}
				}
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Keeps only the parsed values and drops their position keys.
	/// </summary>
	public List<int> GetPlayerRolePurviewList(string purviewTxt)
	{
		Dictionary<int, object> dictionary = this.FillDictPurview(purviewTxt);
		List<int> list = new List<int>();
		if (dictionary.Count > 0)
		{
			foreach (KeyValuePair<int, object> current in dictionary)
			{
				int item = 0;
				int.TryParse(current.Value.ToString(), out item);
				list.Add(item);
			}
		}
		return list;
	}

	public void ShowUI(PlayerRoleGuildInfo info)
	{
	}
}
