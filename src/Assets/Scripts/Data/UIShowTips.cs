/*
 * Each time it is enabled, it shows one random loaded tip; with no tips the label stays unchanged.
 */
using UnityEngine;

public class UIShowTips : MonoBehaviour 
{

	public UILabel tip;

	void OnEnable()
	{
        if (UITIPS.m_Tips == null || UITIPS.m_Tips.Count == 0)
			return;
        int index = Random.Range(0, UITIPS.m_Tips.Count);
        tip.text = UITIPS.m_Tips[index];
	}
	
}
