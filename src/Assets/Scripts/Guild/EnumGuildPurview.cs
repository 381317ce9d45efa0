/// <summary>
/// Guild permission codes, given both as an enum and as matching int constants 1–7;
/// GuildMemberExit, 8, exists only as a constant.
/// </summary>
public class EnumGuildPurview
{
	public enum GuildPurview
	{
		ViewManagementOperationsTab = 1,
		DeleteGuild,
		AdjustPost,
		ViewGuildSkillTab,
		UpdateHoly,
		InvitationToJoin,
		GuildMemberKickedOut
	}

	public const int ViewManagementOperationsTab = 1;

	public const int DeleteGuild = 2;

	public const int AdjustPost = 3;

	public const int ViewGuildSkillTab = 4;

	public const int UpdateHoly = 5;

	public const int InvitationToJoin = 6;

	public const int GuildMemberKickedOut = 7;

	/// <summary>
	/// No enum member has this value.
	/// </summary>
	public const int GuildMemberExit = 8;

	public const string ID_PlayerPurview_Key = "ID_PlayerPurview_Key";
}
