/// <summary>
/// Player guild status codes 0–3; Perfect is 0 by default.
/// </summary>
public static class Enum_PlayerRole_GuildStatus
{
	public static int Perfect;

	public static int HasJoined = 1;

	public static int ApplicationStatus = 2;

	public static int MoreThanTheMaximum = 3;
}
