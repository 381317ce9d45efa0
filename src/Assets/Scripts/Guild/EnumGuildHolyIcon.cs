/// <summary>
/// Holy type numbers 1 to 7, each paired with a name string by member prefix, e.g. WhiteTigerInt 3
/// with WhiteTigerName.
/// </summary>
public class EnumGuildHolyIcon
{
	public const int QinglongInt = 1;

	public const int SuzakuInt = 2;

	public const int WhiteTigerInt = 3;

	public const int TurtleSnakeInt = 4;

	public const int GoldenLionInt = 5;

	public const int GriffinInt = 6;

	public const int PeacockInt = 7;

	/// <summary>
	/// Every name is "Holy_" followed by that member's prefix.
	/// </summary>
	public const string QinglongName = "Holy_Qinglong";

	public const string SuzakuName = "Holy_Suzaku";

	public const string WhiteTigerName = "Holy_WhiteTiger";

	public const string TurtleSnakeName = "Holy_TurtleSnake";

	public const string GoldenLionName = "Holy_GoldenLion";

	public const string GriffinName = "Holy_Griffin";

	public const string PeacockName = "Holy_Peacock";
}
