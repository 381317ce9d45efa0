/*
 * Keeps the row of guild-shop category buttons in step. Each button registers itself by index in a
 * shared static map on Start and takes its first highlight from the shop's current category. A
 * click highlights only the clicked index, resets the shop to its first page and switches the
 * shop's category.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 键值公会商店选择种类按钮
/// </summary>
public class GuildShopChoose : MonoBehaviour
{
    public int m_nIndex;
    public UISprite m_imgSelect;//背景选择

    /// <summary>
    /// Keyed by m_nIndex, so two buttons with the same index overwrite each other and only the
    /// later one is reached by SetFoucs.
    /// </summary>
    public static Dictionary<int, GuildShopChoose> ms_GuildShopSlots = new Dictionary<int, GuildShopChoose>();
    public static void SetFoucs(int nIndex)
    {
        foreach (var v in ms_GuildShopSlots)
        {
            v.Value.SetSelected(v.Key == nIndex);
        }
    }

    void Start()
    {
        ms_GuildShopSlots[m_nIndex] = this;
        if (m_nIndex == GuildOnlineShop.Instance.GetCurSort())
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
        // Destroying any one button empties the whole shared map; buttons are re-added only when
        // their Start runs again.
        ms_GuildShopSlots.Clear();
    }
    /// <summary>
    /// 值 flag的可见性
    /// </summary>
    /// <param name="bValue"></param>
    public void SetSelected(bool bValue)
    {
        m_imgSelect.enabled = bValue;

    }
    /// <summary>
    /// 公会商店上方六个按钮，点击切换事件
    /// </summary>
    public void OnClick()
    {
        ///选择排序种类
        SetFoucs(m_nIndex);

        // The page goes back to 0 before the category changes, so the new category opens on its
        // first page.
        GuildOnlineShop.Instance.m_curPageForShown = 0;
        GuildOnlineShop.Instance.SelectSort(m_nIndex);
    }
}
