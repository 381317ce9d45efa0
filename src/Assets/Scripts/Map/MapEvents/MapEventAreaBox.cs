/*
 * Links a listener to an XZ rectangle and calls its DoTrigger on each update while any player is
 * inside.
 */
using System;
using UnityEngine;

public class MapEventAreaBox
{
    public MapEventListener listener;
    public float x1;
    public float x2;
    public float z1;
    public float z2;

    public MapEventAreaBox()
	{
	}
	
	/// <summary>
	/// Parameters are x1;z1;x2;z2 scaled by 100000, so "100000;0;300000;200000" spans x 1 to 3 and
	/// z 0 to 2; any parse error returns false.
	/// </summary>
	public bool Init(MapEventListener newlistener, string parameters)
	{
	    try
	    {
	        listener = newlistener;
		    var sa1 = parameters.Split(';');
            x1 = float.Parse(sa1[0])/100000f;
            z1 = float.Parse(sa1[1])/100000f;
            x2 = float.Parse(sa1[2])/100000f;
            z2 = float.Parse(sa1[3])/100000f;
            
            return true;
        }
        catch{
        return false;
        }
	}
	
	/// <summary>
	/// Bounds are exclusive, so a player exactly on an edge counts as outside; the first shadow
	/// player or hero found inside returns true.
	/// </summary>
	public bool TestTrigger()
	{
        foreach (var keyValue in usePhoton.mInstance.GetShadowPlayer())
        {
            ShadowPlayer shadowPlayer = keyValue.Value;
            var p = shadowPlayer.m_controller.transform.position;
            if(p.x > x1 && p.x < x2 && p.z > z1 && p.z < z2)
            {
                return true;
            }
        }
 		if (Hero.MyHero.heroObj != null)
 		{
            var p = Hero.MyHero.heroObj.transform.position;
            if (p.x > x1 && p.x < x2 && p.z > z1 && p.z < z2)
            {
                return true;
            }
        }
	    return false;
	}
	
	public void DoUpdate()
	{
        // Fires on every call while someone is inside, not only on entry.
        if (TestTrigger())
        {
            listener.DoTrigger();
        }
	}
}
