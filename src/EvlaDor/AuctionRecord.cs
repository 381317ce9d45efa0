/// <summary>
/// Holds one auction deal record: its time string, deal type, money amount and the auction item
/// involved.
/// </summary>
public class AuctionRecord
{
	
	public string m_dealTime;
	
	public int m_dealType;
	
	public int m_dealMoney;
	
	public InvAuctionItem m_dealItem;

	public AuctionRecord()
	{
	}
}
