/*
 * Base map action whose DoAction does nothing until a subclass overrides it.
 */
using UnityEngine;

public class MapAction
{    
    public MapAction()
	{
	}
	
	public virtual void DoAction()
	{
	}
	

}
