/// <summary>
/// Currency type codes 1 to 3 and two base item ID constants.
/// </summary>
public class EnumCurrency
{
	public const int Gold = 1;

	public const int Props = 2;

	public const int Diamond = 3;

	public const int Guild_BaseItemID = 530001;

	public const int Sprite_BaseItemID = 560001;
}
