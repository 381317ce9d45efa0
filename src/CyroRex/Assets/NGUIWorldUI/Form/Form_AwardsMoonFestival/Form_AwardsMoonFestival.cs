/*
 * Singleton-style window that lists exchange entries from AwardsMoonFestivalConfigDB. Awake
 * publishes this component through Instance, and Start hides both the main form and the
 * gift-detail form. Show_FormMain then activates the main form and calls DrawUI, which replaces
 * all rows with fresh clones of rowPrefab, one per config entry, and resets the table and scroll
 * bar. Rows call back through Instance to open the detail form, and RefreshUIView redraws after a
 * server reply.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NPC礼包兑换表格
/// </summary>
public class Form_AwardsMoonFestival : MonoBehaviour
{
    private static Form_AwardsMoonFestival _Instance = null;
    public static Form_AwardsMoonFestival Instance
    {
        get { return Form_AwardsMoonFestival._Instance; }
    }
    public UIScrollBar uIScrollBar;
    public Transform FormMain;
    public Transform FormPacksDetail;
    /// <summary>
    /// 父
    /// </summary>
    public Transform parentTrans;
    /// <summary>
    /// 预设-行
    /// </summary>
    public GameObject rowPrefab;
    public UITable boUITable;
    void Awake()
    {
        // Each Awake overwrites the shared reference, so rows reach the most recently woken form.
        _Instance = this;
    }
    void Start()
    {
        Hide_FormMain();
        Hide_FormPacksDetail();

        //隐藏预设
        if (null != rowPrefab)
        {
            // Clones made from this inactive template start inactive, which is why DrawUI
            // activates each one.
            rowPrefab.SetActive(false);
        }
        if (null != uIScrollBar)
        {
            uIScrollBar.scrollValue = 0.0f;
        }
    }
    /// <summary>
    /// 礼包详情
    /// </summary>
    #region
    /// <summary>
    /// 隐藏礼包详情
    /// </summary>
    public void Hide_FormPacksDetail()
    {
        if (null != FormPacksDetail)
        {
            FormPacksDetail.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 礼包详情
    /// </summary>
    public void Show_FormPacksDetail(GiftBase detailItem)
    {
        if (null != FormPacksDetail)
        {
            FormPacksDetail.gameObject.SetActive(true);
            Form_AwardsMoonFestival_RowDetail rowDetail = FormPacksDetail.GetComponent<Form_AwardsMoonFestival_RowDetail>();
            if (null != rowDetail)
            {
                rowDetail.ShowView(detailItem);
            }
        }
    }
    #endregion
    /// <summary>
    /// 请求成功后
    /// </summary>
    public void RefreshUIView(string suc)
    {
        int tryNum = 0;
        // A failed parse leaves tryNum at 0. So "3" triggers a redraw, while "0" or non-numeric
        // text do nothing.
        int.TryParse(suc, out tryNum);
        if (tryNum > 0)
        {
            DrawUI();
        }
    }
    void On_Close(GameObject go)
    {
        Hide_FormMain();
    }

    #region

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide_FormMain()
    {
        if (null != FormMain)
        {
            FormMain.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show_FormMain()
    {
        if (null != FormMain)
        {
            FormMain.gameObject.SetActive(true);
            // DrawUI only runs when FormMain is assigned; the detail form is hidden in either
            // case.
            DrawUI();
        }
        Hide_FormPacksDetail();
    }
    #endregion


    /// <summary>
    /// 清除老数据
    /// </summary>
    #region
    /// <summary>
    /// 清除老按钮
    /// </summary>
    public void ClearOldRow()
    {
        // Only active rows are found, so the inactive template is kept if it sits under
        // parentTrans. Unity removes the destroyed rows at the end of the frame.
        Form_AwardsMoonFestival_Row[] rows = parentTrans.GetComponentsInChildren<Form_AwardsMoonFestival_Row>();
        if (rows.Length > 0)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                Form_AwardsMoonFestival_Row row = rows[i];
                if (null != row)
                {
                    UnityEngine.Object.Destroy(row.gameObject);
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// 画UI
    /// </summary>
    public void DrawUI()
    {
        ClearOldRow();
        List<AwardsMoonFestivalInfo> allInfoList = AwardsMoonFestivalConfigDB.Instance.AllList;
        // With no entries, the old rows are still cleared, but the table and scroll bar are left
        // alone.
        if (allInfoList.Count > 0)
        {
            foreach (AwardsMoonFestivalInfo info in allInfoList)
            {
                if (null != rowPrefab && null != parentTrans)
                {
                    Transform tran = (Instantiate(rowPrefab) as GameObject).transform;
                    tran.gameObject.SetActive(true);
                    tran.localPosition = new Vector3(0, 0, -2);
                    tran.parent = parentTrans;
                    // Setting transform.parent keeps the world scale, so the local scale is reset
                    // to one afterwards.
                    tran.localScale = Vector3.one;

                    Form_AwardsMoonFestival_Row row = tran.GetComponent<Form_AwardsMoonFestival_Row>();
                    if (null != row)
                    {
                        row.SetValue(info);
                    }
                }
            }
            if (null != boUITable)
            {
                // The table layout is redone only after all rows exist, and the scroll bar is set
                // back to value 0.
                boUITable.repositionNow = true;
            }
            if (null != uIScrollBar)
            {
                uIScrollBar.scrollValue = 0.0f;
            }
        }
    }
}
