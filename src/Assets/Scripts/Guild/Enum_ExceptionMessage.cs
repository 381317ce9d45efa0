/// <summary>
/// Result codes: 1 success, 2 repeated name, 3 DB exception.
/// </summary>
public class Enum_ExceptionMessage
{
	public const int Success = 1;

	public const int NameRepeat = 2;

	public const int DBException = 3;
}
