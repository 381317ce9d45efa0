/// <summary>
/// Holds the data for one guild holy object as plain get/set properties with no logic. Every string
/// property starts as string.Empty rather than null and every int starts at 0, so text built from
/// an unfilled instance gets blank parts instead of failing.
/// </summary>
public class GuildHolyInfo
{
	private int _ID;

	private int _GuildID;

	private int _HolyID;

	private int _HolyType;

	private string _Name = string.Empty;

	/// <summary>
	/// Level is a string here, while GuildInfo keeps HolyLevel as an int, so comparing the two
	/// needs a parse.
	/// </summary>
	private string _Level = string.Empty;

	private string _EffectText = string.Empty;

	/// <summary>
	/// Unlike the guild and player figures below, these three values are ints and can be used in
	/// arithmetic directly.
	/// </summary>
	private int _CurrentCompleted;

	private int _Currency;

	private int _CurrencyValue;

	private string _NextLevelEffect = string.Empty;

	private string _UpgradeNeedGuildLevel = string.Empty;

	private string _CurrentGuildLevel = string.Empty;

	/// <summary>
	/// The player's gold and diamond balances are held as strings, so any numeric check against
	/// CurrencyValue has to parse them first.
	/// </summary>
	private string _CurrentPlayerGold = string.Empty;

	private string _CurrentPlayerDiamond = string.Empty;

	public int ID
	{
		get
		{
			return this._ID;
		}
		set
		{
			this._ID = value;
		}
	}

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

	public int HolyID
	{
		get
		{
			return this._HolyID;
		}
		set
		{
			this._HolyID = value;
		}
	}

	public int HolyType
	{
		get
		{
			return this._HolyType;
		}
		set
		{
			this._HolyType = value;
		}
	}

	public string Name
	{
		get
		{
			return this._Name;
		}
		set
		{
			this._Name = value;
		}
	}

	public string Level
	{
		get
		{
			return this._Level;
		}
		set
		{
			this._Level = value;
		}
	}

	public string EffectText
	{
		get
		{
			return this._EffectText;
		}
		set
		{
			this._EffectText = value;
		}
	}

	public int CurrentCompleted
	{
		get
		{
			return this._CurrentCompleted;
		}
		set
		{
			this._CurrentCompleted = value;
		}
	}

	public int Currency
	{
		get
		{
			return this._Currency;
		}
		set
		{
			this._Currency = value;
		}
	}

	public int CurrencyValue
	{
		get
		{
			return this._CurrencyValue;
		}
		set
		{
			this._CurrencyValue = value;
		}
	}

	public string NextLevelEffect
	{
		get
		{
			return this._NextLevelEffect;
		}
		set
		{
			this._NextLevelEffect = value;
		}
	}

	public string UpgradeNeedGuildLevel
	{
		get
		{
			return this._UpgradeNeedGuildLevel;
		}
		set
		{
			this._UpgradeNeedGuildLevel = value;
		}
	}

	public string CurrentGuildLevel
	{
		get
		{
			return this._CurrentGuildLevel;
		}
		set
		{
			this._CurrentGuildLevel = value;
		}
	}

	public string CurrentPlayerGold
	{
		get
		{
			return this._CurrentPlayerGold;
		}
		set
		{
			this._CurrentPlayerGold = value;
		}
	}

	public string CurrentPlayerDiamond
	{
		get
		{
			return this._CurrentPlayerDiamond;
		}
		set
		{
			this._CurrentPlayerDiamond = value;
		}
	}
}
