/*
 * Abstract Unity component base for a paged grid view, leaving filling, clearing and selection
 * reset to subclasses, along with handling messages that carry row data or the total page count.
 * Subclasses share the current page number, a paging control reference and a list of row
 * transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DataGridPagingBase : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, so the first page is numbered one rather than zero.
    /// </summary>
    public int currentPage = 1;
    public DataGridViewPaging dataGridViewPaging;
    public List<Transform> dataGridView;

    /// <summary>
    /// 填充DataGridView
    /// </summary>
    /// <param name="mCurrentPage">当前页面</param>
    public abstract void FillGridView_Event(int mCurrentPage);

    public abstract void SendCmdShowGVDataRow(int mCurrentPage);


    /// <summary>
    /// 清掉DataGridView
    /// </summary>
    public abstract void CleanOldRows();
    /// <summary>
    /// 清掉已经选择的效果
    /// </summary>
    public abstract void CleanSelectedStyle();


    #region 填充DataGridView
    /// <summary>
    /// 服务器发过来填充DataGridView的消息
    /// </summary>
    /// <param name="info"></param>
    public abstract void ShowGridView(MessageEventInfo info);
    #endregion

    #region 更新页数
    public abstract void UpdateGridViewTotalPage(MessageEventInfo info);
    public abstract void SendCmdUpdateGridViewTotalPage();
    #endregion

}
