/*
 * Gathers every GodblessEffectItem under this object in Awake and fills them in order. Call
 * ClearAll before each fill: it blanks every slot, sorts the slots by GameObject name and resets
 * the write index.
 */
using UnityEngine;
using System.Collections.Generic;
public class GodblessEffectGrid : MonoBehaviour {
	
	#region Member
	public List<GodblessEffectItem> m_slots = new List<GodblessEffectItem>();
	private int index ;
	#endregion
	// Use this for initialization
	void Awake () {

		Component[] slots = gameObject.GetComponentsInChildren(typeof(GodblessEffectItem));
			
		foreach (GodblessEffectItem st in slots)
		{
			m_slots.Add(st);
		}
	}
	
	public void ClearAll()
	{
		foreach (GodblessEffectItem item in m_slots) 
		{
			item.Clear();
		}
		m_slots.Sort(delegate(GodblessEffectItem a, GodblessEffectItem b) { return a.name.CompareTo(b.name); });
		index = 0;
	}
	
	public void AddContent(string effectName,string effectValue)
	{
		// Each call fills the next slot. Calling it more times than there are slots since ClearAll
		// throws ArgumentOutOfRangeException.
		m_slots[index++].SetContent(effectName, effectValue);	
	}

}
