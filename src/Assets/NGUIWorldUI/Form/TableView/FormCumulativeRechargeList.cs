/*
 * Lists the current cumulative-recharge activities. GetList removes existing rows and asks
 * ActivityData for the list. When MultiplayManager raises an ACTIVITY_LIST event, ShowTableView
 * clones one row per activity from ActivityData.instance.activityList and has the grid
 * repositioned shortly after.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 累充列表
/// </summary>
public class FormCumulativeRechargeList : MonoBehaviour
{
    /// <summary>
    /// 预设
    /// </summary>
    public Transform prefabItem;
    /// <summary>
    /// 父
    /// </summary>
    public Transform parentTrans;
    /// <summary>
    /// 当前没有活动时。文本提示
    /// </summary>
    public UILabel lblEmptyMsg;

    void Awake()
    {
        MultiplayManager.Instance.onMPEvent += OnShowView_Event;
    }
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnShowView_Event;
    }


    /// <summary>
    /// 显示表格
    /// </summary>
    void OnShowView_Event(MPEventArgs args)
    {
        if (args.Type == MPETypes.ACTIVITY_LIST)
        {
            //请求完数据后 显示表格
            ShowTableView(ActivityData.instance.activityList);
        }
    }

    /// <summary>
    /// 隐藏-当前没有活动
    /// </summary>
    void HideLblEmptyMsg()
    {
        if (null != lblEmptyMsg)
        {
            // Nothing in this class shows the label again, so after one non-empty list it stays
            // hidden.
            lblEmptyMsg.gameObject.SetActive(false);
        }
    }
    public void GetList()
    {
        ClearOldData();
        ActivityData.instance.GueryActivityList();
    }
    public void ClearOldData()
    {
        if (null != parentTrans)
        {
            // Inactive children are not returned, so only active rows are destroyed.
            FormCumulativeRechargeListRow[] rows = parentTrans.GetComponentsInChildren<FormCumulativeRechargeListRow>();
            if (rows.Length > 0)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    GameObject row = rows[i].gameObject;
                    if (row != null)
                    {
                        UnityEngine.Object.Destroy(row);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 显示表格
    /// </summary>
    public void ShowTableView(Dictionary<byte, ActivityListData> nDict)
    {
        //当前没有活动 时
        if (nDict.Count <= 0)
        {
            // An empty dictionary leaves the rows and the empty-message label untouched; after
            // GetList the rows are already gone.
            return;
        }
        HideLblEmptyMsg();
        ClearOldData();

        int rowCount = 0;
        // Rows follow the dictionary's enumeration order and are numbered item1, item2 and so on.
        foreach (ActivityListData info in nDict.Values)
        {
            rowCount++;
            GameObject clonePre = NGUITools.AddChild(parentTrans.gameObject, prefabItem.gameObject);
            clonePre.SetActive(true);
            clonePre.name = "item" + rowCount;
            FormCumulativeRechargeListRow dataRow = clonePre.GetComponent<FormCumulativeRechargeListRow>();
            if (dataRow != null)
            {
                dataRow.SetValue(info);
            }
        }
        // Unity removes destroyed objects only after the current frame's update, and 0.033 seconds
        // is about one frame at 30 fps. The grid is therefore laid out after the cleared rows are
        // gone.
        Invoke("DelayFunc", 0.033f);
    }
    private void DelayFunc()
    {
        UIGrid grid = parentTrans.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

}
