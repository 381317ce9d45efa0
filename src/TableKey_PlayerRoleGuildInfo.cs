/// <summary>
/// Defines five int constants, 1 to 5, for a player's guild name, post, purview text and guild ID.
/// </summary>
public class TableKey_PlayerRoleGuildInfo
{
	public const int GuildName = 1;

	public const int PlayerRolePostID = 2;

	public const int PlayerRolePostName = 3;

	public const int PurviewText = 4;

	public const int GuildID = 5;
}
