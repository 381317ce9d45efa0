/*
 * Holds one player's guild state as plain properties: guild id and name, post, recharge amount,
 * member status, and the grade and diamonds needed to create a guild (1 and 500 until changed).
 * SetNewPurview rebuilds the permission list from the GameConfig guild-permission entry for a
 * post, reusing the same list instance.
 */
using System;
using System.Collections.Generic;

public class PlayerRoleGuildInfo
{
	private int _GuildID;

	private string _GuildName = string.Empty;

	private int _PlayerRolePostID;

	private string _PlayerRolePostName = string.Empty;

	/// <summary>
	/// Starts empty and is filled in place by SetNewPurview.
	/// </summary>
	private List<int> _PlayerRolePurviewList = new List<int>();

	private int _RechargeAmount;

	private int _CurrentGuildMemberStatus;

	private int _CreateGuildNeedGrade = 1;

	private int _CreateGuildNeedDiamond = 500;

	public int GuildID
	{
		get
		{
			return this._GuildID;
		}
		set
		{
			this._GuildID = value;
		}
	}

	public int CreateGuildNeedGrade
	{
		get
		{
			return this._CreateGuildNeedGrade;
		}
		set
		{
			this._CreateGuildNeedGrade = value;
		}
	}

	public int CreateGuildNeedDiamond
	{
		get
		{
			return this._CreateGuildNeedDiamond;
		}
		set
		{
			this._CreateGuildNeedDiamond = value;
		}
	}

	public string GuildName
	{
		get
		{
			return this._GuildName;
		}
		set
		{
			this._GuildName = value;
		}
	}

	public int PlayerRolePostID
	{
		get
		{
			return this._PlayerRolePostID;
		}
		set
		{
			this._PlayerRolePostID = value;
		}
	}

	public string PlayerRolePostName
	{
		get
		{
			return this._PlayerRolePostName;
		}
		set
		{
			this._PlayerRolePostName = value;
		}
	}

	public int RechargeAmount
	{
		get
		{
			return this._RechargeAmount;
		}
		set
		{
			this._RechargeAmount = value;
		}
	}

	public List<int> PlayerRolePurviewList
	{
		get
		{
			return this._PlayerRolePurviewList;
		}
		// Replaces the list reference, and later calls to SetNewPurview then clear and refill the
		// assigned list.
		set
		{
			this._PlayerRolePurviewList = value;
		}
	}

	public int CurrentGuildMemberStatus
	{
		get
		{
			return this._CurrentGuildMemberStatus;
		}
		set
		{
			this._CurrentGuildMemberStatus = value;
		}
	}

	/// <summary>
	/// If GameConfig has no entry for nPost, returns at once and leaves the current list untouched.
	/// Otherwise it clears the list first, so an empty or null permission string leaves it empty.
	/// </summary>
	public void SetNewPurview(int nPost)
	{
		GuildPurviewDate purviewDate = GameConfig.Instance.GuildPurview.GetPurviewDate(nPost);
		if (purviewDate == null)
		{
			return;
		}
		string purview = purviewDate.purview;
		this._PlayerRolePurviewList.Clear();
		if (!string.IsNullOrEmpty(purview))
		{
			string[] array = purview.Split(new char[]
			{
				','
			});
			if (array.Length > 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					int purviewID = 0;
					int.TryParse(array[i], out purviewID);
					// Drops zero, negative, unparsable and repeated IDs and keeps the order they
					// first appear in, so "4,0,4,7" gives [4, 7].
					if (purviewID > 0 && !this._PlayerRolePurviewList.Contains(purviewID))
					{
						this._PlayerRolePurviewList.Add(purviewID);
					}
				}
			}
		}
	}

	public void SetRechargeAmount(int mRechargeAmount)
	{
		this._RechargeAmount = mRechargeAmount;
	}
}
