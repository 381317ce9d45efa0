/// <summary>
/// Item sort categories; EIS_MaxCount, 4, is one past the last category value.
/// </summary>
public enum EItemSort
{
	EIS_NONE = 0,

	EIS_WEAPON = 1,
	EIS_ARMOR = 2,
	EIS_OTHER = 3,

	EIS_MaxCount = 4,
}
