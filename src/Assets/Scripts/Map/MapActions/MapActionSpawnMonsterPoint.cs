/*
 * Parses a semicolon-separated spawn description into fields and, when run, asks RegionManager to
 * create that monster at (x, 0, z).
 */
using System;
using UnityEngine;

public class MapActionSpawnMonsterPoint:MapAction
{    
    public int assetID;
	public int monsterID;
	public int dropID;
	public int monsterLevel;
	public int monsterType;
	public bool isEndBoss;
	
	public float x;
	public float z;
	
	public MapActionSpawnMonsterPoint()
	{
	}
	
	/// <summary>
	/// Expects eight fields, asset;monster;drop;level;type;x;z;endBoss, e.g.
	/// "10;20;30;5;1;12.5;-3;1"; a missing or malformed field returns false and leaves earlier
	/// fields set.
	/// </summary>
	public bool Init(string parameters)
	{
	    try{
		string[] sa1 = parameters.Split(';');
	    assetID= int.Parse(sa1[0]);
        monsterID = int.Parse(sa1[1]);
        dropID = int.Parse(sa1[2]);
        monsterLevel = int.Parse(sa1[3]);
        monsterType = int.Parse(sa1[4]);
        x = float.Parse(sa1[5]);
        z = float.Parse(sa1[6]);
        // Only the exact text "1" marks an end boss.
        isEndBoss = (sa1[7]=="1");
        
        return true;
        } catch{
        return false;
        }
	}
	
	public override void DoAction()
	{
	    base.DoAction();
	    RegionManager.Instance.CreateMonster(true, monsterID,assetID,isEndBoss, monsterLevel,monsterType,dropID, new Vector3(x, 0, z) , 0,0,0,0);
	}

}
