// Ladder score of a team in team PVP: the player's own score and the three team mates' ids and scores.
public class PVPTeamScoreData
{
    public PVPScoreData m_MyScore = new PVPScoreData();
    public int m_t0Id;
    public int m_t0Score;
    public int m_t1Id;
    public int m_t1Score;
    public int m_t2Id;
    public int m_t2Score;
    public int m_tAvargeScore;
}
