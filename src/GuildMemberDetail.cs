/// <summary>
/// Holds one guild member's detail record using string properties only, including the IDs, grade,
/// gold and combat figures such as HP, attack and defense. Each backing field starts as
/// string.Empty, so an unfilled instance shows blanks rather than null. No property parses or
/// checks its value, so callers that need numbers must parse them and handle text that is not
/// numeric.
/// </summary>
public class GuildMemberDetailInfo
{
	private string guildMemberID = string.Empty;

	/// <summary>
	/// Role and account IDs are strings here, unlike GuildInfo and GuildMemberInfo, where they are
	/// ints, so matching records across these classes needs a conversion.
	/// </summary>
	private string playerRoleID = string.Empty;

	private string playerAccountID = string.Empty;

	private string grade = string.Empty;

	/// <summary>
	/// Gold is text as well, so it cannot be compared with an int balance without parsing.
	/// </summary>
	private string gold = string.Empty;

	private string profession = string.Empty;

	private string hP = string.Empty;

	private string mP = string.Empty;

	private string force = string.Empty;

	private string physique = string.Empty;

	private string intellect = string.Empty;

	private string agility = string.Empty;

	private string attack = string.Empty;

	private string defense = string.Empty;

	private string evadeValue = string.Empty;

	private string cTRate = string.Empty;

	private string playerRoleName = string.Empty;

	public string GuildMemberID
	{
		get
		{
			return this.guildMemberID;
		}
		set
		{
			this.guildMemberID = value;
		}
	}

	public string PlayerRoleID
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

	public string PlayerAccountID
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

	public string Gold
	{
		get
		{
			return this.gold;
		}
		set
		{
			this.gold = value;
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

	public string HP
	{
		get
		{
			return this.hP;
		}
		set
		{
			this.hP = value;
		}
	}

	public string MP
	{
		get
		{
			return this.mP;
		}
		set
		{
			this.mP = value;
		}
	}

	public string Force
	{
		get
		{
			return this.force;
		}
		set
		{
			this.force = value;
		}
	}

	public string Physique
	{
		get
		{
			return this.physique;
		}
		set
		{
			this.physique = value;
		}
	}

	public string Intellect
	{
		get
		{
			return this.intellect;
		}
		set
		{
			this.intellect = value;
		}
	}

	public string Agility
	{
		get
		{
			return this.agility;
		}
		set
		{
			this.agility = value;
		}
	}

	public string Attack
	{
		get
		{
			return this.attack;
		}
		set
		{
			this.attack = value;
		}
	}

	public string Defense
	{
		get
		{
			return this.defense;
		}
		set
		{
			this.defense = value;
		}
	}

	public string EvadeValue
	{
		get
		{
			return this.evadeValue;
		}
		set
		{
			this.evadeValue = value;
		}
	}

	public string CTRate
	{
		get
		{
			return this.cTRate;
		}
		set
		{
			this.cTRate = value;
		}
	}

	public string PlayerRoleName
	{
		get
		{
			return this.playerRoleName;
		}
		set
		{
			this.playerRoleName = value;
		}
	}
}
