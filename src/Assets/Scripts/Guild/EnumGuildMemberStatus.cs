/// <summary>
/// Member status codes 0–5 in mutable static fields; CanApplication defaults to 0.
/// </summary>
public class EnumGuildMemberStatus
{
	public static int CanApplication;

	public static int ApplicationStart = 1;

	public static int ApplicationIsSuccessful = 2;

	public static int ExitGuild = 3;

	public static int KickedGuild = 4;

	public static int ApplicationFail = 5;
}
