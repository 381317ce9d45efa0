/*
 * Holds guild client data as a Unity singleton. Awake adds the event list and guild manager
 * components, and Start picks them up, so LoadConfig passes on the creation diamond cost only
 * after Start has run. LoadGuildHolyTable parses a server message dictionary into holy entries,
 * which replace the static list. GetDataTable returns one page of that list, using the IDs that
 * FormCommonDatas gives for the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildClientDB : MonoBehaviour
{
	private const int HolyPageRowsCount = 6;

	[HideInInspector]
	public GuildEventList guildEventList;

	[HideInInspector]
	public PlayerGuildManager playerGuildManager;

	public I_PlayerGuild playerGuild;

	private static GuildClientDB _Instance;

	private static Dictionary<int, GuildHolyInfo> _GuildHolyList = null;

	/// <summary>
	/// When nothing has been loaded, or the list was set to null, this falls back to the detail
	/// config's dictionary.
	/// </summary>
	public static Dictionary<int, GuildHolyInfo> GuildHolyList
	{
		get
		{
			if (_GuildHolyList == null)
			{
				_GuildHolyList = GuildHolyDetailConfigDB.Instance.HolyConfigDict;
			}
			return _GuildHolyList;
		}
		set
		{
			_GuildHolyList = value;
		}
	}

	public static GuildClientDB Instance
	{
		get
		{
			return _Instance;
		}
	}

	private void Awake()
	{
		// The last instance to wake wins, and Instance stays null until some instance wakes.
		_Instance = this;
		base.gameObject.AddComponent<GuildEventList>();
		base.gameObject.AddComponent<PlayerGuildManager>();
	}

	private void Start()
	{
		// Awake added these components, so they exist on this object by the time Start runs.
		guildEventList = base.GetComponent<GuildEventList>();
		playerGuildManager = base.GetComponent<PlayerGuildManager>();
		playerGuild = playerGuildManager;
	}

	public void InitPlayerRoleInfo()
	{
	}

	public void LoadGuildHolyTable(MessageEventInfo info)
	{
		// The same dictionary is read twice: positive keys become holy entries, and key -1 holds
		// the diamond cost.
		Dictionary<int, GuildHolyInfo> list = GetList(info.dict);
		GuildHolyList = list;
		LoadConfig(info.dict);
	}

	public void LoadConfig(Dictionary<int, object> dict)
	{
		if (dict != null && dict.Count > 0)
		{
			foreach (KeyValuePair<int, object> item in dict)
			{
                // Text that cannot be parsed gives a cost of 0.
                if (item.Key == -1)
				{
					int result = 0;
					int.TryParse(item.Value.ToString(), out result);
					// This is still null if Start has not run yet.
					if (playerGuild != null)
					{
                        playerGuild.SetCreateGuildDiamond(result);
					}
				}
			}
		}
	}

	public int GetDataTableRowCount()
	{
		int result;
		if (GuildHolyList == null)
		{
			result = 0;
		}
		else
		{
			result = GuildHolyList.Count;
		}
		return result;
	}

	public void SetGuildHolyList(Dictionary<int, GuildHolyInfo> mDict)
	{
	}

	private Dictionary<int, GuildHolyInfo> GetGuildHolyList()
	{
		return GuildHolyList;
	}

	public Dictionary<int, GuildHolyInfo> GetDataTable(int currentPage)
	{
		// The page size of 6 matches HolyPageRowsCount.
		List<int> currentPageIDList = FormCommonDatas.Instance.GetCurrentPageIDList(currentPage, 6);
		Dictionary<int, GuildHolyInfo> pagingDict = GetPagingDict(GetGuildHolyList(), currentPageIDList);
		return pagingDict;
	}

	private Dictionary<int, GuildHolyInfo> GetPagingDict(Dictionary<int, GuildHolyInfo> pOriginalDict, List<int> lst)
	{
		Dictionary<int, GuildHolyInfo> dictionary = new Dictionary<int, GuildHolyInfo>();
		if (pOriginalDict.Count > 0)
		{
			foreach (KeyValuePair<int, GuildHolyInfo> item in pOriginalDict)
			{
				// Only entries whose keys appear in the page's ID list are kept.
				if (lst.Contains(item.Key))
				{
					dictionary.Add(item.Key, item.Value);
				}
			}
		}
		return dictionary;
	}

	public Dictionary<int, GuildHolyInfo> GetList(Dictionary<int, object> dict)
	{
		Dictionary<int, GuildHolyInfo> dictionary = new Dictionary<int, GuildHolyInfo>();
		if (dict != null && dict.Count > 0)
		{
			// Any exception stops parsing, and the entries added so far are returned.
			try
			{
				int num = 0;
				foreach (KeyValuePair<int, object> item in dict)
				{
					if (item.Key > 0)
					{
						// Entries are re-keyed by count. For example, source keys 5 and 9 become 1
						// and 2. A row with fewer than 4 fields still uses up a number, which
						// leaves a gap.
						num++;
						GuildHolyInfo guildHolyInfo = new GuildHolyInfo();
						string text = item.Value.ToString();
						string[] array = text.Split(',');
						// Only fields 0 (ID) and 3 (HolyType) are read.
						if (array.Length >= 4)
						{
							int result = 0;
							int.TryParse(array[0], out result);
							guildHolyInfo.ID = result;
							result = 0;
							int.TryParse(array[3], out result);
							guildHolyInfo.HolyType = result;
							result = 0;
							int.TryParse(guildHolyInfo.Level, out result);
							// Name and effect text come from the config entry for this type and
							// level.
							GuildHolyInfo info = GuildHolyDetailConfigDB.Instance.GetInfo(guildHolyInfo.HolyType, result);
							guildHolyInfo.Name = info.Name;
							guildHolyInfo.EffectText = info.EffectText;
							dictionary.Add(num, guildHolyInfo);
						}
					}
				}
			}
			catch
			{
			}
		}
		return dictionary;
	}
}
