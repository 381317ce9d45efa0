/*
 * Creates a map condition from story data; only type 1, a player box test, is known, and other
 * types or a failed Init give null.
 */
using UnityEngine;

public class MapConditionWorld
{    
    public MapConditionWorld()
	{
	}
	
	public MapCondition CreateCondition(StoryMapConditionData data)
	{
	    switch(data.conditionType)
	    {
	        case 1:
                {
            	    var a = new MapConditionAllPlayerInBox();
                    if(a.Init(data.parameters))
		                    return a;
                    break;
                }
	    }
	    
	    return null;
	}
	
	
}
