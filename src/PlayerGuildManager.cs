using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGuildManager : MonoBehaviour, I_PlayerGuild
{
	private int _CreateGuildDiamond;

	public int CreateGuildDiamond
	{
		get
		{
			return this._CreateGuildDiamond;
		}
		set
		{
			this._CreateGuildDiamond = value;
		}
	}

	public void SetCreateGuildDiamond(int mValue)
	{
		this._CreateGuildDiamond = mValue;
	}

	public int GetCreateGuildDiamond()
	{
		return this._CreateGuildDiamond;
	}

	public Dictionary<int, object> FillDictPurview(string txt)
	{
		Dictionary<int, object> dictionary = new Dictionary<int, object>();
		if (txt.Contains(","))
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
