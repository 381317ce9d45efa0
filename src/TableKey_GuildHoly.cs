/// <summary>
/// Defines int constants 1 to 15, named after GuildHolyInfo's properties, and no key uses 0. Being
/// const, their values are compiled into callers.
/// </summary>
public class TableKey_GuildHoly
{
	public const int ID = 1;

	public const int GuildID = 2;

	public const int HolyID = 3;

	public const int Name = 4;

	public const int Level = 5;

	public const int EffectText = 6;

	public const int CurrentCompleted = 7;

	public const int Currency = 8;

	public const int CurrencyValue = 9;

	public const int NextLevelEffect = 10;

	public const int UpgradeNeedGuildLevel = 11;

	public const int CurrentGuildLevel = 12;

	public const int CurrentPlayerGold = 13;

	public const int CurrentPlayerDiamond = 14;

	/// <summary>
	/// HolyType comes last at 15, even though GuildHolyInfo declares it fourth.
	/// </summary>
	public const int HolyType = 15;
}
