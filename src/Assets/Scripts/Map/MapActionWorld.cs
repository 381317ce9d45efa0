/*
 * Builds map actions from story data, picking a category by sort and then a concrete action by
 * type; unknown codes yield null.
 */
using UnityEngine;

public class MapActionWorld
{    
    public MapActionWorld()
	{
	}
	
	public MapAction CreateAction(StoryMapActionData data)
	{
        // Sort 3 selects monster actions and sort 1 selects story actions; any other sort returns
        // null.
        switch(data.sort)
        {
        case 3:
            return CreateMonsterAction(data);
           
        case 1:
	        return CreateStoryAction(data);
	    }
	    return null;
	}
	
	public MapAction CreateMonsterAction(StoryMapActionData data)
	{
	    switch(data.type)
	    {
	        case 1:
	        {
	            var a = new MapActionSpawnMonsterPoint();
	            // A spawn point whose parameters fail to parse is dropped as null.
	            if(a.Init(data.parameters)) return a;
	            else return null;
	        }
	    }
	    return null;
	}
	
	public MapAction CreateStoryAction(StoryMapActionData data)
	{
	    switch(data.type)
	    {
	        case 1:
	        {
	            var a = new MapActionJumpToNextScene();
	            return a;
	        }
	    }
	    return null;
	}
	

}
