/*
 * Holds one ActivityBagContent for a row, shares its goodsIDList as goods and shows the bag name.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataRowCRechargeItem : MonoBehaviour 
{
    public UILabel txtName;

    public ActivityBagContent CurrentInfo;
    public List<GoodsInfo> goods = new List<GoodsInfo>();

    public void SetValue(ActivityBagContent info)
    {
        CurrentInfo = info;
        goods = CurrentInfo.goodsIDList;
        if (txtName != null)
        {
            txtName.text = info.bagName;
        }
    }
}
