/*
 * Plain data for one timed activity: its id, start and end times, name and description.
 */
using UnityEngine;
using System;

public class DayActionActiveData
{
	public int m_ID;
	public DateTime m_TimeStart;
	public DateTime m_TimeEnd;
	public string m_Name;
	public string m_Desc;
	
}
