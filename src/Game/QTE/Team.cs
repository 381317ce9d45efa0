/*
 * Keeps the party as a list of members that are looked up by uid. AddNewMember appends only a new
 * uid; for a known uid it overwrites the stored fields in place, so the member keeps its join
 * position. RemoveMember drops a member by uid. ChangeLeader marks as leader exactly the member
 * with the given uid and clears the flag on all others.
 */
using System.Collections.Generic;

// The hero's party: its members in the order they joined, one of them the leader.
public class Team
{
    private List<TeamMember> m_members = new List<TeamMember>();

    public void AddNewMember(int uid, string name, bool isLeader, int level, int guildID, int roleType)
    {
        TeamMember member = GetMemberByID(uid);
        if (member == null)
        {
            member = new TeamMember();
            member.uid = uid;
            m_members.Add(member);
        }
        member.memberName = name;
        member.isLeader = isLeader;
        member.level = level;
        member.guildID = guildID;
        member.roleType = roleType;
    }

    public void RemoveMember(int uid)
    {
        TeamMember member = GetMemberByID(uid);
        if (member != null)
        {
            m_members.Remove(member);
        }
    }

    public void ChangeLeader(int uid)
    {
        foreach (TeamMember member in m_members)
        {
            // An unknown uid leaves the team with no leader, and GetLeader then returns null.
            member.isLeader = member.uid == uid;
        }
    }

    public TeamMember GetLeader()
    {
        foreach (TeamMember member in m_members)
        {
            if (member.isLeader)
            {
                return member;
            }
        }
        return null;
    }

    public TeamMember GetMemberByIndex(int index)
    {
        // An out-of-range index gives null instead of throwing.
        if (index < 0 || index >= m_members.Count)
        {
            return null;
        }
        return m_members[index];
    }

    public int GetMemberCount()
    {
        return m_members.Count;
    }

    /// <summary>
    /// Compares names, not uids, using ordinal string equality.
    /// </summary>
    public bool IsInTeam(string name)
    {
        foreach (TeamMember member in m_members)
        {
            if (member.memberName == name)
            {
                return true;
            }
        }
        return false;
    }

    private TeamMember GetMemberByID(int uid)
    {
        foreach (TeamMember member in m_members)
        {
            if (member.uid == uid)
            {
                return member;
            }
        }
        return null;
    }
}
