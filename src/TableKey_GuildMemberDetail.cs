/// <summary>
/// Defines int constants 0 to 16, named after GuildMemberDetailInfo's properties, each with a
/// distinct value.
/// </summary>
public class TableKey_GuildMemberDetail
{
	public const int PlayerRoleID = 0;

	public const int PlayerAccountID = 1;

	public const int Grade = 2;

	public const int Gold = 3;

	public const int Profession = 4;

	public const int HP = 5;

	public const int MP = 6;

	public const int Force = 7;

	public const int Physique = 8;

	public const int Intellect = 9;

	public const int Agility = 10;

	public const int Attack = 11;

	public const int Defense = 12;

	public const int EvadeValue = 13;

	public const int CTRate = 14;

	/// <summary>
	/// GuildMemberID takes 15, although it is the first field of GuildMemberDetailInfo.
	/// </summary>
	public const int GuildMemberID = 15;

	public const int PlayerRoleName = 16;
}
