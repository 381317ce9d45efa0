/// <summary>
/// Guild post ranks numbered from 1, and guild-name check results.
/// </summary>
public class EnumGuild
{
	public enum Guild_Post
	{
		Chairman = 1,
		Administrator,
		General
	}

	public enum GuildMessage
	{
		StringLength = 1,
		ExistDatabase,
		ValidateGuildNameSuccess
	}
}
