/// <summary>
/// Holds one guild event record as plain properties. InsertTime is an untyped object and
/// InsertTimeString is a separate auto-property, so setting one does not update the other. Name
/// starts as string.Empty, while InsertTimeString starts as null.
/// </summary>
public class GuildEventInfo
{
	private int _ID;

	private int _PlayerRoleID;

	private string _Name = string.Empty;

	private int _EventID;

	private object _InsertTime;

	private int _EventParameter;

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

	public int PlayerRoleID
	{
		get
		{
			return this._PlayerRoleID;
		}
		set
		{
			this._PlayerRoleID = value;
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

	public int EventID
	{
		get
		{
			return this._EventID;
		}
		set
		{
			this._EventID = value;
		}
	}

	public object InsertTime
	{
		get
		{
			return this._InsertTime;
		}
		set
		{
			this._InsertTime = value;
		}
	}

	public string InsertTimeString
	{
		get;
		set;
	}

	public int EventParameter
	{
		get
		{
			return this._EventParameter;
		}
		set
		{
			this._EventParameter = value;
		}
	}
}
