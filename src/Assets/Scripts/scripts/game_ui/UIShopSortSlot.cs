/*
 * Drives one sort tab of the shop. Each tab registers by index and highlights itself at Start if
 * it matches the shop's current sort. A click highlights only this tab, resets the shop's shown
 * page to 0 and asks the shop to switch to this sort.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopSortSlot : MonoBehaviour 
{
    public int m_nIndex;
    public UISprite m_imgSelect;

    public static Dictionary<int, UIShopSortSlot> ms_slots = new Dictionary<int, UIShopSortSlot>();
    public static void SetFoucs(int nIndex)
    {
        foreach (KeyValuePair<int, UIShopSortSlot> kp in ms_slots)
        {
            kp.Value.SetSelected(kp.Key == nIndex);
        }
    }

    void Start()
    {
        ms_slots[m_nIndex] = this;
        if (m_nIndex == GameUIShop.Instance.GetCurSort())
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
        GameUIShop.Instance.m_curPageForShown = 0;
        GameUIShop.Instance.SelectSort(m_nIndex);
    }
}
