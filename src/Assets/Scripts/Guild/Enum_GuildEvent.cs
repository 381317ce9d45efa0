/// <summary>
/// Guild event IDs 1 to 6; DataRowGuildEvent builds text keys from these numbers.
/// </summary>
public static class Enum_GuildEvent
{
	public static int ID_Guild_EnumEvent_1 = 1;

	public static int ID_Guild_EnumEvent_2 = 2;

	public static int ID_Guild_EnumEvent_3 = 3;

	public static int ID_Guild_EnumEvent_4 = 4;

	public static int ID_Guild_EnumEvent_5 = 5;

	public static int ID_Guild_EnumEvent_6 = 6;
}
