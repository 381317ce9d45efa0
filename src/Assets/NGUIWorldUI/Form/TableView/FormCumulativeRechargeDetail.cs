/*
 * Shows the details of one cumulative-recharge activity in two steps. InitShowInfo fills the name
 * and time labels at once, removes the previous goods rows and asks ActivityData to query that
 * activity's elements. When MultiplayManager later raises an ACTIVITY_ELEMENT event, the handler
 * reads ActivityData.instance.curActivityData and fills the help text, plus one cloned row per bag
 * entry. The subscription lasts from Awake to OnDestroy, so the handler only runs while this
 * component exists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 累充活动详情
/// </summary>
public class FormCumulativeRechargeDetail : MonoBehaviour
{
    /// <summary>
    /// 预设
    /// </summary>
    public Transform prefabItem;
    /// <summary>
    /// 父
    /// </summary>
    public Transform itemParentTrans;
    /// <summary>
    /// 活动名称
    /// </summary>
    public UILabel txtName;
    /// <summary>
    /// 活动时间
    /// </summary>
    public UILabel txtTime;
    /// <summary>
    /// 活动描述
    /// </summary>
    public UILabel txtHelp;

    /// <summary>
    /// Activity passed to InitShowInfo; Start and ShowInitData read its name and times.
    /// </summary>
    ActivityListData InitData;

    void Awake()
    {
        MultiplayManager.Instance.onMPEvent += OnShowView_Event;
    }
    void Start()
    {
        // If InitShowInfo already ran before Start, this clears and re-shows the same stored data,
        // so the labels end up unchanged.
        ClearData();
        ShowInitData();
    }
    void On_ShowGoodsList_Event(GameObject go)
    {
        // Only objects carrying a DataRowCRechargeItem forward their goods to the activity panel;
        // other senders are ignored.
        DataRowCRechargeItem row = go.GetComponent<DataRowCRechargeItem>();
        if (row != null)
        {
            UIActivityPanel.instance.Show_PancelGoods(row.goods);
        }
    }
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnShowView_Event;
    }
    void ClearData()
    {
        if(null != txtName)
        {
            txtName.text = string.Empty;
        }
        if (null != txtTime)
        {
            txtTime.text = string.Empty;
        }
        if (null != txtHelp)
        {
            txtHelp.text = string.Empty;
        }
    }
    /// <summary>
    /// 显示表格
    /// </summary>
    void OnShowView_Event(MPEventArgs args)
    {
        // Other event types from the shared manager are ignored.
        if (args.Type == MPETypes.ACTIVITY_ELEMENT)
        {
            //请求完数据后 显示表格
            ShowTableView(ActivityData.instance.curActivityData);
        }
    }
    void ShowTableView(ActivityListData info)
    {
        if (null != txtHelp)
        {
            txtHelp.text = info.help;
        }
        ShowTableViewBag(info.BagContent);
    }
    void ShowInitData()
    {
        if (null != txtName)
        {
            txtName.text = InitData.name;
        }
        if (null != txtTime)
        {
            txtTime.text = GetFormatTime(InitData.startTime, InitData.overTime);
        }
    }
    /// <summary>
    /// 设置初化数据
    /// </summary>
    public void InitShowInfo(ActivityListData info)
    {
        ClearData();
        this.InitData = info;
        ShowInitData();

        ClearOldDataGoods();
        ActivityData.instance.GueryActivityElement(info.type);
    }
    /// <summary>
    /// 时间格式化
    /// </summary>
    public string GetFormatTime(DateTime startTime, DateTime overTime)
    {
        //活动开始时间－结束时间
        string sdate = startTime.ToString("yyyy-MM-dd HH:mm");
        // HH is the 24-hour clock; the result is the start and end joined by " - ".
        string edate = overTime.ToString("yyyy-MM-dd HH:mm");
        string txt = sdate + " - " + edate;
        return txt;
    }

    /// <summary>
    /// 清除老物品数据
    /// </summary>
    public void ClearOldDataGoods()
    {
        // GetComponentsInChildren without includeInactive skips inactive children, so an inactive
        // template row under the parent is not removed. Unity destroys the found rows only at the
        // end of the frame.
        DataRowCRechargeItem[] itemLst = itemParentTrans.GetComponentsInChildren<DataRowCRechargeItem>();
        if (itemLst.Length > 0)
        {
            for (int i = 0; i < itemLst.Length; i++)
            {
                GameObject row = itemLst[i].gameObject;
                if (row != null)
                {
                    UnityEngine.Object.Destroy(row);
                }
            }
        }
    }
    public void ShowTableViewBag(List<ActivityBagContent> nLst)
    {
        ClearOldDataGoods();

        // An empty list still clears the old rows and repositions the table.
        if (nLst.Count > 0)
        {
            int rowCount = 0;
            foreach (ActivityBagContent info in nLst)
            {
                rowCount++;
                GameObject clonePre = NGUITools.AddChild(itemParentTrans.gameObject, prefabItem.gameObject);
                clonePre.SetActive(true);
                // Clones are named item1, item2 and so on, in list order.
                clonePre.name = "item" + rowCount;
                DataRowCRechargeItem dataRow = clonePre.GetComponent<DataRowCRechargeItem>();
                if (dataRow != null)
                {
                    dataRow.SetValue(info);
                }
            }
        }
        UITable uiTable = itemParentTrans.GetComponent<UITable>();
        if (uiTable != null)
        {
            // Asks the UITable to lay out its children again so the new rows are stacked.
            uiTable.repositionNow = true;
        }
    }
}
