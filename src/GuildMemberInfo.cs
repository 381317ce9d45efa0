/// <summary>
/// Holds one row of a guild member list as plain properties. The IDs and the status are ints.
/// Grade, contribution, reputation and last login are strings, stored as given. String fields start
/// as string.Empty, and ints start at 0, including the auto-property PlayerOnLine.
/// </summary>
public class GuildMemberInfo
{
	/// <summary>
	/// Separate from ID. This class never sets either one from the other, so both must be filled by
	/// the caller.
	/// </summary>
	private int indexID;

	private int iD;

	private int guildID;

	private string guildName = string.Empty;

	private int playerAccountID;

	private int playerRoleID;

	private string playerName = string.Empty;

	private string profession = string.Empty;

	private string post = string.Empty;

	private string grade = string.Empty;

	private string contribution = string.Empty;

	private string reputation = string.Empty;

	/// <summary>
	/// Kept as text, so sorting by it compares strings rather than times.
	/// </summary>
	private string lastLogin = string.Empty;

	private int status;

	public int IndexID
	{
		get
		{
			return this.indexID;
		}
		set
		{
			this.indexID = value;
		}
	}

	public int ID
	{
		get
		{
			return this.iD;
		}
		set
		{
			this.iD = value;
		}
	}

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

	public string GuildName
	{
		get
		{
			return this.guildName;
		}
		set
		{
			this.guildName = value;
		}
	}

	public int PlayerAccountID
	{
		get
		{
			return this.playerAccountID;
		}
		set
		{
			this.playerAccountID = value;
		}
	}

	public int PlayerRoleID
	{
		get
		{
			return this.playerRoleID;
		}
		set
		{
			this.playerRoleID = value;
		}
	}

	public string PlayerName
	{
		get
		{
			return this.playerName;
		}
		set
		{
			this.playerName = value;
		}
	}

	public string Profession
	{
		get
		{
			return this.profession;
		}
		set
		{
			this.profession = value;
		}
	}

	public string Post
	{
		get
		{
			return this.post;
		}
		set
		{
			this.post = value;
		}
	}

	public string Grade
	{
		get
		{
			return this.grade;
		}
		set
		{
			this.grade = value;
		}
	}

	public string Contribution
	{
		get
		{
			return this.contribution;
		}
		set
		{
			this.contribution = value;
		}
	}

	public string Reputation
	{
		get
		{
			return this.reputation;
		}
		set
		{
			this.reputation = value;
		}
	}

	public string LastLogin
	{
		get
		{
			return this.lastLogin;
		}
		set
		{
			this.lastLogin = value;
		}
	}

	public int Status
	{
		get
		{
			return this.status;
		}
		set
		{
			this.status = value;
		}
	}

	/// <summary>
	/// An int, not a bool, and this class attaches no meaning to particular values.
	/// </summary>
	public int PlayerOnLine
	{
		get;
		set;
	}
}
