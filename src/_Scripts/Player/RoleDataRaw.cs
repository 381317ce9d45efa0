using UnityEngine;
using System.Collections.Generic;

public class RoleDataRaw
{

	
	/// <summary>
	/// 新物品UNI(不保存)
	/// </summary>
	public int NewItemUNIID = 0;//用于教学
	/// <summary>
	/// 装备
	/// </summary>
	public InvGameItem[] Equipments;	
	
	/// <summary>
	/// 背包道具
	/// </summary>
	private List<InvGameItem> mBackpackItems;	
	
	/// <summary>
	/// 仓库道具
	/// </summary>
	private List<InvGameItem> m_warehouseItems;

    public int m_EquipBodyEffect = 0;
    public int m_EquipShoeEffect = 0;

	public RoleDataRaw () 
	{
		RoleID = 0;
		IsMaster = false;
		RoleName = string.Empty;
		
		ClearItems();
	}

	public string RoleName
	{
		get;
		set;
	}
	
	public int RoleID
	{
		get;
		set;
	}
	
	public bool IsMaster
	{
		get;
		set;
	}
	
	public int RoleType
	{
		get;
		set;
	}
	
	public int Level
	{
		get;
		set;
	}
	
	public int Exp
	{
		get;
		set;
	}
	
	public int Gold
	{
		get;
		set;
	}
	
	public int Sex
	{
		get;
		set;
	}
	
	public int FaceID
	{
		get;
		set;
	}

	public void ClearItems()
	{
		/*
		 * 头部	0
			饰品	1
			武器	2
			项链	3
			上装	4
			手	5
			腿	6
			坐骑	7
			内襯上装	8
			内襯腿部	9
			脚部	10
		 */ 
		int number = 11;
		
		Equipments = new InvGameItem[number];
		
		number = 8;
		DressingModels = new int[number];
		
		
		BackpackItems.Clear();
	}
		
	/// <summary>
	/// 装扮模型
	/// 头部，上装，手，腿，坐骑
	/// </summary>
	public int[] DressingModels
	{
		get;
		set;
	}
	
	/// <summary>
	/// 背包道具
	/// </summary>
	public List<InvGameItem> BackpackItems
	{
		get
		{
			if (mBackpackItems == null)
			{
				mBackpackItems = new List<InvGameItem>();
			}
			return mBackpackItems;
		}
	}
	
	/// <summary>
	/// 仓库道具
	/// </summary>
	public List<InvGameItem> WarehouseItems
	{
		get
		{
			if (m_warehouseItems == null)
			{
				m_warehouseItems = new List<InvGameItem>();
			}
			return m_warehouseItems;	
		}
	}
	
	
}
