/// <summary>
/// Holds bracketed hex color tags used to tint chat text for each channel, and
/// GetColorByChannelInfo maps a ChannelInfo value to its tag; role and self names share one color,
/// and so do the all and local channels.
/// </summary>
public class WG_share_data
{
	public const string  color_role_name	= "[31ddef]";//角色频道名字
	public const string  color_self_name	= "[31ddef]";//自己频道名字
	public const string  color_gray			= "[888888]";
	public const string  color_all			= "[ffffff]";//全体，本地
	public const string  color_world		= "[ce7013]";//世界
	public const string  color_team			= "[9865f6]";//队伍
	public const string  color_troops		= "[2461fa]";//战役
	public const string  color_legion		= "[41b10a]";//军团
	public const string  color_local		= "[ffffff]";//全体，本地
	public const string  color_trade		= "[d4c912]";//交易
	public const string  color_oneself		= "[f064a5]";//我的
    public const string color_system = "[ff0000]";//系统

	/// <summary>
	/// Byte-backed ids numbered from 0 in declaration order, so ONESELF is 7 and SYSTEM is 8.
	/// </summary>
	public enum ChannelInfo : byte
	{
		ALL = 0,//全服
		WORLD,	//世界
		TEAM,	//队伍
		TROOPS,	//战役
		LEGION,	//工会
		LOCALE,	//本地
		TRADE,	//交易
		ONESELF,
		SYSTEM, //系统
	}

	public static string GetColorByChannelInfo(ChannelInfo mInfo)
	{
		switch(mInfo)
		{
			case ChannelInfo.ALL:			return color_all;
			case ChannelInfo.WORLD:			return color_world;
			case ChannelInfo.TEAM:			return color_team;
			case ChannelInfo.TROOPS:		return color_troops;
			case ChannelInfo.LEGION:		return color_legion;
			case ChannelInfo.LOCALE:		return color_local;
			case ChannelInfo.TRADE:			return color_trade;
			case ChannelInfo.ONESELF:		return color_oneself;
            case ChannelInfo.SYSTEM:        return color_system;
			// Any other byte cast to this enum gets an empty string, so that text gets no color
			// prefix.
			default:						return string.Empty;
		}	
	}


}
