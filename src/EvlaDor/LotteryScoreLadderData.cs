/*
 * Plain data row holding a ladder value, role name, role level, role type and score.
 */
using UnityEngine;

public class LotteryScoreLadderData
{
	public int m_Ladder;
	public string m_RoleName;
	public int m_RoleLevel;
	public int m_RoleType;
	public int m_Score;

	public LotteryScoreLadderData ()
	{
	}
}
