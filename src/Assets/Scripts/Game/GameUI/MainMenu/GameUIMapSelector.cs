/*
 * Pairs a story id with a difficulty whose display name comes from GameConfig.GetDifficultName;
 * GameUIMapSelector has no members.
 */
using UnityEngine;

public class MapShownMode
{
	public int storyID;
	public int difficult;

	public MapShownMode( int nStoryID, int nDifficult)
	{
		storyID = nStoryID;
		difficult = nDifficult;
	}

	public string GetModeName()
	{
		return GameConfig.GetDifficultName(difficult);
	}
}


public class GameUIMapSelector : MonoBehaviour
{
	
}
