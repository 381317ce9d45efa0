/*
 * Tab buttons for exchange categories. Each registers by m_nIndex, SetFoucs highlights only the
 * one matching a given index, and a click goes back to the first page and asks GameUIExchange to
 * show that category.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeSortSlot : MonoBehaviour 
{
    public int m_nIndex;
    public UISprite m_imgSelect;

    public static Dictionary<int, ExchangeSortSlot> ms_slots = new Dictionary<int, ExchangeSortSlot>();

    public static void SetFoucs(int nIndex)
    {
        foreach (var kvp in ms_slots)
        {
            kvp.Value.SetSelected(kvp.Key == nIndex);
        }
    }

	// Use this for initialization
	void Start () 
	{
        ms_slots[m_nIndex] = this;
        if (m_nIndex == GameUIExchange.Instance.GetCurSort())
        {
            SetSelected(true);
        }
        else
        {
            SetSelected(false);
        }
	}
    void OnDestroy()
    {
        ms_slots.Clear();
    }

    public void SetSelected(bool bValue)
    {
        m_imgSelect.enabled = bValue;
    }
    public void OnClick()
    {
        SetFoucs(m_nIndex);
        // The page is reset before SelectSort so that its page buttons are worked out for page 0.
        GameUIExchange.Instance.m_curPageForShown = 0;
        GameUIExchange.Instance.SelectSort(m_nIndex);
    }
}
