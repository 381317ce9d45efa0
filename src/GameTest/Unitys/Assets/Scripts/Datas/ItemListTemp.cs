/*
 * Process-wide singleton that maps int keys to items; ItemList exposes the live dictionary for
 * callers to edit, and ClearData empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemListTemp
{
    //单例
    public static readonly ItemListTemp Instance = new ItemListTemp();
    private Dictionary<int, InvGameItem> item_list = new Dictionary<int, InvGameItem>();


    public Dictionary<int, InvGameItem> ItemList
    {
        get { return item_list; }
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearData()
    {
        item_list.Clear();
    }
}
