/*
 * Story action that, when run, only writes a debug log line.
 */
using UnityEngine;

public class MapActionJumpToNextScene:MapAction
{    
    public MapActionJumpToNextScene()
	{
	}
	
	public override void DoAction()
	{
	    base.DoAction();
	    Debug.Log("MapActionJumpToNextScene");
	}

}
