/*
 * Backpack tab buttons register themselves by bag index in the static ms_slots while enabled. A
 * click then sets Hero.MyHero.CurIndexOfBagForBackpack and redraws every live tab with its pressed
 * or normal sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonBackpackIndex : MonoBehaviour
{
	public static Dictionary<int, ButtonBackpackIndex> ms_slots = new Dictionary<int, ButtonBackpackIndex>();
	public int indexOfBag;
	public UISprite m_background;
	
	private void OnEnable()
    {
        // This is an indexer assignment, so a second tab with the same index replaces the first.
        ms_slots[indexOfBag] = this;
        SetSelect(Hero.MyHero.CurIndexOfBagForBackpack == indexOfBag);
	}
	private void OnDisable()
	{
		ms_slots.Remove(indexOfBag);
	}
	private void OnDestroy()
	{
		ms_slots.Remove(indexOfBag);
	}
	void OnClick()
	{
		Hero.MyHero.CurIndexOfBagForBackpack = indexOfBag;
		foreach( KeyValuePair<int, ButtonBackpackIndex> each in ms_slots)
		{
			each.Value.SetSelect(each.Key == indexOfBag);
		}
	}
	public void SetSelect(bool bValue)
	{
		if(bValue)
		{
			m_background.spriteName = string.Format("button_{0}_down", indexOfBag+1);
		}
		else
		{
			m_background.spriteName = string.Format("button_{0}", indexOfBag+1);
		}
	}
}
