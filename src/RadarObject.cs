/*
 * Keeps one shared list of radar icon transforms and scales them all to a small or big icon size.
 * Icons added through AddRadarTransform take the current size. ResetRadarIconSize switches the
 * size and reapplies it to every tracked icon, and Clear empties the list and returns to the small
 * size.
 */
using UnityEngine;
using System.Collections;

public class RadarObject
{
	private static RadarObject m_Instance = null;
	private RadarObject() 
	{
		// Both sizes start at 30, but m_CurrentSize keeps x and z at 0 until Clear or
		// ResetRadarIconSize runs, so icons added before that get scale (0, 1, 0).
		m_BigRadarMapIconSize = m_SmallRadarMapIconSize = 30;
	}
	
	public static RadarObject Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new RadarObject();
			}
			return m_Instance;
		}
	}
	
	private int m_BigRadarMapIconSize;
	/// <summary>
	/// Setting a size does not rescale existing icons; it takes effect on the next
	/// ResetRadarIconSize, or on Clear for the small size.
	/// </summary>
	public int BigRadarMapIconSize
	{
		set {
			m_BigRadarMapIconSize = value;
		}
	}
	private int m_SmallRadarMapIconSize;
	public int SmallRadarMapIconSize
	{
		set
		{
			m_SmallRadarMapIconSize = value;
		}
	}
	
	
	private Vector3 m_CurrentSize = new Vector3(0,1,0);
	private ArrayList m_AllRadarTransform = new ArrayList();
	
	
	public void Clear()
	{
		m_AllRadarTransform.Clear();
		m_CurrentSize.x = m_SmallRadarMapIconSize;
		m_CurrentSize.z = m_SmallRadarMapIconSize;
	}
	
	public void AddRadarTransform(Transform trObj)
	{
		if (trObj != null)
		{
			trObj.localScale = m_CurrentSize;
			m_AllRadarTransform.Add(trObj);
		}
	}
	
	
	public void ResetRadarIconSize(bool bigRadarMap)
	{
		if (bigRadarMap == true)
		{
			m_CurrentSize.x = m_BigRadarMapIconSize;
			m_CurrentSize.z = m_BigRadarMapIconSize;
		}
		else
		{
			m_CurrentSize.x = m_SmallRadarMapIconSize;
			m_CurrentSize.z = m_SmallRadarMapIconSize;
		}
		
		foreach (Transform aTransform in m_AllRadarTransform)
		{
			if (aTransform != null)
			{
				aTransform.localScale = m_CurrentSize;
			}
		}
	}
	
	
	public void Updata()
	{
		foreach (Transform aTransform in m_AllRadarTransform)
		{
			if (aTransform != null)
			{
                // Moves each tracked icon onto the LM_ADDII layer; destroyed transforms are
                // skipped.
                aTransform.gameObject.layer = (int)(GameLayer.LM_ADDII);
			}
		}
	}
}
