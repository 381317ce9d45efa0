/// <summary>
/// Codes 1 to 7 for guild base-info fields, in mutable static fields.
/// </summary>
public static class Enum_UI_BaseInfo
{
	public static int Level = 1;

	public static int GuildPoints = 2;

	public static int MemberCount = 3;

	public static int Post = 4;

	public static int Reputation = 5;

	public static int Contribution = 6;

	public static int NextContribution = 7;
}
