// One member of the hero's party (Team), as the team operation (op 187) lists it.
public class TeamMember
{
    public int uid;
    public string memberName;
    public bool isLeader;
    public int level;
    public int guildID;
    public int roleType;
}
