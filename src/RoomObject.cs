/*
 * Data holder for one room object: id, region, type, 2D position, an active flag and a linked
 * GameObject.
 */
using UnityEngine;

public class RoomObject
{
	public RoomObject()
	{
	}
	
	// 这个对象的ID
	public int ObjectID {get;set;}	
	// 所在区域的ID
	public int MapRegionID {get;set;}	
	// 所代表的对象类型
	public int ObjectType {get;set;}	
	// 所代表对象的X坐标
	public float PositionX{get;set;}	
	// 所代表对象的Y坐标
	public float PositionY{get;set;}
	
	public bool m_Active;
    public GameObject m_gameObject;
}
