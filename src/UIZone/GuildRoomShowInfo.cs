/// <summary>
/// Plain data row for one guild room: id, map, count and leader.
/// </summary>
public class GuildRoomShowInfo
{
	public int m_ID;
	public int m_MapId;
	public int m_Num;
	public string m_Leader;
}
