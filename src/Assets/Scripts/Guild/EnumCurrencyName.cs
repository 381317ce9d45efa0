/// <summary>
/// Name keys for the Gold, Props and Diamond currencies.
/// </summary>
public class EnumCurrencyName
{
	public const string Gold = "tipGold";

	public const string Props = "tipGuildItem";

	public const string Diamond = "tipVipGold";
}
