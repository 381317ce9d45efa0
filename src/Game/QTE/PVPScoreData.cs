// Ladder score of one player in personal PVP.
public class PVPScoreData
{
    public int m_Score;
    public int m_Sort;
    public int m_InProfession;
    public int m_History;
    public int m_WeekWin;
    public int m_WeekFail;
    public int m_WinLast;
}
