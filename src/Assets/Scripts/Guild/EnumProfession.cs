/// <summary>
/// Role class numbers 1 to 4 in mutable static fields.
/// </summary>
public class EnumProfession
{
	public static int RoleClass1 = 1;

	public static int RoleClass2 = 2;

	public static int RoleClass3 = 3;

	public static int RoleClass4 = 4;
}
