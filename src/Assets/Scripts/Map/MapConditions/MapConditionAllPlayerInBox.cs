/*
 * Holds only while every shadow player and the local hero stand strictly inside an XZ rectangle
 * parsed from a parameter string; a missing hero object makes it false.
 */
using System;
using UnityEngine;

public class MapConditionAllPlayerInBox:MapCondition
{
    public float x1;
    public float x2;
    public float z1;
    public float z2;

    public MapConditionAllPlayerInBox()
	{
	}
	
	/// <summary>
	/// Expects x1;z1;x2;z2, each divided by 100000, so "100000;0;500000;200000" gives x 1..5 and z
	/// 0..2; fewer than four parts throws.
	/// </summary>
	public bool Init(string parameters)
	{
	    {
		var sa1 = parameters.Split(';');
        x1 = float.Parse(sa1[0])/100000f;
        z1 = float.Parse(sa1[1])/100000f;
        x2 = float.Parse(sa1[2])/100000f;
        z2 = float.Parse(sa1[3])/100000f;
        
        return true;
        }
	}

    public override bool IsTrue()
    {
        foreach (var keyValue in usePhoton.mInstance.GetShadowPlayer())
        {
            ShadowPlayer shadowPlayer = keyValue.Value;
            var p = shadowPlayer.m_controller.transform.position;
            // Bounds are exclusive, and swapped corners make every position fail.
            if(!(p.x > x1 && p.x < x2 && p.z > z1 && p.z < z2))
            {
                return false;
            }
        }
 		// With no shadow players, the hero alone decides.
 		if (Hero.MyHero.heroObj != null)
 		{
            var p = Hero.MyHero.heroObj.transform.position;
            if (p.x > x1 && p.x < x2 && p.z > z1 && p.z < z2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
}
