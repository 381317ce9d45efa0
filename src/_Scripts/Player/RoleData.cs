/*
 * Component that wraps a RoleDataRaw and forwards RoleID, IsMaster and RoleType to it. The static
 * m_Roles lists every instance that has started and not yet been destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleData : MonoBehaviour 
{
	public static List<RoleData> m_Roles = new List<RoleData>();
	void Start()
	{
		m_Roles.Add(this);
	}
	
	void OnDestroy()
	{
		m_Roles.Remove(this);
	}
	
	private RoleDataRaw mDataRaw;
	public RoleData()
	{		
		mDataRaw = new RoleDataRaw();
	}
	public RoleDataRaw DataRaw
	{
		get
		{
			return mDataRaw;
		}
		set
		{
			// Replacing the raw object redirects all forwarded properties to the new one.
			mDataRaw = value;
		}
	}
	
	public int RoleID
	{
		get
		{
			return mDataRaw.RoleID;
		}
		set
		{
			mDataRaw.RoleID = value;	
		}
	}
	
	public bool IsMaster
	{
		get{ return mDataRaw.IsMaster; }
		set{ mDataRaw.IsMaster = value; }
	}
	
	public int RoleType
	{
		get{ return mDataRaw.RoleType; }
		set{ mDataRaw.RoleType = value; }
	}
}
