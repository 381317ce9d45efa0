/*
 * Inherits all grid behaviour from UIQupdateGrid and only replaces the slot count, which comes
 * from UIFixCalculate.
 */
using UnityEngine;

/// <summary>
/// 铁匠铺“等级转换”的可选物品列表：与品质转换的列表相同，只是物品数不同
/// </summary>
public class UILupdateGrid : UIQupdateGrid {

    protected override int ItemAmount()
    {
        return UIFixCalculate.Calcul_Lupdate_ItemAmount();
    }
}
