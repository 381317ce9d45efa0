/*
 * Base map condition whose IsTrue returns true unless a subclass overrides it.
 */
using UnityEngine;

public class MapCondition
{    
    public MapCondition()
	{
	}
	
	public virtual bool IsTrue()
	{
	    return true;
	}
	
	
}
