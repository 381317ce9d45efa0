/// <summary>
/// Defines int constants 0 to 23, named after IsExist and GuildInfo's properties. Because they are
/// const, their values are compiled into every caller, so changing one requires rebuilding the code
/// that uses it.
/// </summary>
public class TableKey_Guild
{
	public const int ID = 0;

	public const int IsExist = 1;

	public const int AccountID = 2;

	public const int Name = 3;

	public const int Grade = 4;

	public const int MemberCount = 5;

	public const int Introduction = 6;

	public const int Status = 7;

	public const int Fee = 8;

	public const int GuildPoints = 9;

	public const int LeaveMessage = 10;

	public const int Post = 11;

	public const int Prestige = 12;

	public const int Contribution = 13;

	public const int NextContribution = 14;

	public const int GuildPurview = 15;

	public const int LoginPlayerRoleID = 16;

	public const int HolyName = 17;

	public const int HolyLevel = 18;

	public const int HolyEffect = 19;

	public const int HolyType = 20;

	/// <summary>
	/// The last three keys, 21 to 23, do not follow GuildInfo's member order, so the numbering
	/// cannot be derived from declaration order.
	/// </summary>
	public const int GuildPointsLevel = 21;

	public const int MaxMember = 22;

	public const int PrestigeText = 23;
}
