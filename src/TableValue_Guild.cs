/// <summary>
/// Pairs an existence flag with a GuildInfo. The GuildInfo starts as a new empty instance, so it
/// stays non-null until a caller assigns null.
/// </summary>
public class TableValue_Guild
{
	private bool isExist;

	private GuildInfo guildInfo = new GuildInfo();

	public bool IsExist
	{
		get
		{
			return this.isExist;
		}
		set
		{
			this.isExist = value;
		}
	}

	public GuildInfo GuildInfo
	{
		get
		{
			return this.guildInfo;
		}
		set
		{
			this.guildInfo = value;
		}
	}
}
