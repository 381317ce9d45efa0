/// <summary>
/// Holds a guild's details as settable properties with no logic of their own. Most properties wrap
/// a private field that starts at 0 or string.Empty. HolyLevel and HolyValue are auto-properties
/// that also start at 0. Values are stored and returned as given, with no validation, so a rule
/// such as MemberCount not exceeding MaxMember is not enforced here.
/// </summary>
public class GuildInfo
{
	private int iD;

	private int playerAccountID;

	private int playerRoleID;

	/// <summary>
	/// Kept apart from playerRoleID. The two role IDs are set independently, and neither is derived
	/// from the other.
	/// </summary>
	private int loginPlayerRoleID;

	private string name = string.Empty;

	private int grade;

	private int maxMember;

	private int memberCount;

	private string introduction = string.Empty;

	/// <summary>
	/// The numeric status and its display text are separate fields, so updating one leaves the
	/// other unchanged until it is set too.
	/// </summary>
	private int status;

	private string statusTxt = string.Empty;

	private int fee;

	private int guildPointsLevel;

	private int guildPoints;

	private string leaveMessage = string.Empty;

	private string post = string.Empty;

	/// <summary>
	/// Like status, prestige has a paired text field that is not recomputed when this value
	/// changes.
	/// </summary>
	private int prestige;

	private string prestigeText = string.Empty;

	private int contribution;

	private int nextContribution;

	private int guildSkill;

	/// <summary>
	/// Stored as an int rather than a bool, and this class attaches no meaning to particular
	/// values.
	/// </summary>
	private int isDenied;

	private string guildPurview = string.Empty;

	private int holyID;

	private string holyName = string.Empty;

	private string holyEffect = string.Empty;

	private int holyType;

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

	public int LoginPlayerRoleID
	{
		get
		{
			return this.loginPlayerRoleID;
		}
		set
		{
			this.loginPlayerRoleID = value;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public int Grade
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

	public int MaxMember
	{
		get
		{
			return this.maxMember;
		}
		set
		{
			this.maxMember = value;
		}
	}

	public int MemberCount
	{
		get
		{
			return this.memberCount;
		}
		set
		{
			this.memberCount = value;
		}
	}

	public string Introduction
	{
		get
		{
			return this.introduction;
		}
		set
		{
			this.introduction = value;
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

	public string StatusTxt
	{
		get
		{
			return this.statusTxt;
		}
		set
		{
			this.statusTxt = value;
		}
	}

	public int Fee
	{
		get
		{
			return this.fee;
		}
		set
		{
			this.fee = value;
		}
	}

	public int GuildPointsLevel
	{
		get
		{
			return this.guildPointsLevel;
		}
		set
		{
			this.guildPointsLevel = value;
		}
	}

	public int GuildPoints
	{
		get
		{
			return this.guildPoints;
		}
		set
		{
			this.guildPoints = value;
		}
	}

	public string LeaveMessage
	{
		get
		{
			return this.leaveMessage;
		}
		set
		{
			this.leaveMessage = value;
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

	public int Prestige
	{
		get
		{
			return this.prestige;
		}
		set
		{
			this.prestige = value;
		}
	}

	public string PrestigeText
	{
		get
		{
			return this.prestigeText;
		}
		set
		{
			this.prestigeText = value;
		}
	}

	public int Contribution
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

	public int NextContribution
	{
		get
		{
			return this.nextContribution;
		}
		set
		{
			this.nextContribution = value;
		}
	}

	public int GuildSkill
	{
		get
		{
			return this.guildSkill;
		}
		set
		{
			this.guildSkill = value;
		}
	}

	public int IsDenied
	{
		get
		{
			return this.isDenied;
		}
		set
		{
			this.isDenied = value;
		}
	}

	public string GuildPurview
	{
		get
		{
			return this.guildPurview;
		}
		set
		{
			this.guildPurview = value;
		}
	}

	public int HolyID
	{
		get
		{
			return this.holyID;
		}
		set
		{
			this.holyID = value;
		}
	}

	public string HolyName
	{
		get
		{
			return this.holyName;
		}
		set
		{
			this.holyName = value;
		}
	}

	/// <summary>
	/// An auto-property with no named backing field. It starts at 0 and, unlike
	/// GuildHolyInfo.Level, it is an int.
	/// </summary>
	public int HolyLevel
	{
		get;
		set;
	}

	public int HolyValue
	{
		get;
		set;
	}

	public string HolyEffect
	{
		get
		{
			return this.holyEffect;
		}
		set
		{
			this.holyEffect = value;
		}
	}

	public int HolyType
	{
		get
		{
			return this.holyType;
		}
		set
		{
			this.holyType = value;
		}
	}
}
