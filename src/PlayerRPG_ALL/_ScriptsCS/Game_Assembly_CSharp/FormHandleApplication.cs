/*
 * Lists pending guild applications page by page and handles accepting them. Page requests go
 * through GuildlMsgHandler. Results come back to ShowGridView as a list and a page count, and it
 * hides every row, shows one per applicant, and shows or hides the accept-all and reject-all
 * buttons depending on whether anyone is waiting. GetInfoFormat parses one applicant string, and
 * the two result handlers show a message whose OK reopens this form. ApplicationAcceptAll sends
 * the role IDs of the visible rows in one request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FormHandleApplication : DataGridPagingBase
{
    public GameObject m_BtnAcceptAll;//全部接受
    public GameObject m_BtnRejectAll;//全部拒绝

    private static FormHandleApplication _Instance = null;
    public static FormHandleApplication Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start ()
    {

	}
	

    /// <summary>
    /// 请求数据回调事件
    /// </summary>
    public override void FillGridView_Event(int mCurrentPage)
    {
        SendCmdShowGVDataRow(mCurrentPage);
    }
    public override void SendCmdShowGVDataRow(int mCurrentPage)
    {
        GuildlMsgHandler.Instance.RequestGuild_Wait_List(mCurrentPage);
    }
    public override void SendCmdUpdateGridViewTotalPage()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        int GuildID = FormGuildBaseInfo_TabA.Instance.currentGuildID;
        // Sends the guild ID shown on FormGuildBaseInfo_TabA, which is 0 if no guild has been
        // shown yet.
        dict.Add((byte)ParameterCode.GuildMessageUpdateMemberListTotalPage, (object)GuildID);
        GuildMain.Instance.SendCmd(dict);
    }
    /// <summary>
    /// 重置GridView数据
    /// </summary>
    public override void CleanOldRows()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform rRow in dataGridView)
            {
                DataRowWaitApply rDataRowWaitApply = rRow.GetComponent<DataRowWaitApply>();
                if (rDataRowWaitApply != null)
                {
                    // Rows are emptied but keep whatever active state they had.
                    rDataRowWaitApply.ClearValue();
                }
            }
        }
        CleanSelectedStyle();
    }

    public override void CleanSelectedStyle()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform rRow in dataGridView)
            {
                if (rRow)
                {
                    DataRowWaitApply rDataRowWaitApply = rRow.GetComponent<DataRowWaitApply>();
                    if (rDataRowWaitApply)
                    {
                        // Both the selection background and the row's buttons are hidden, so no
                        // row looks selected after a clear.
                        rDataRowWaitApply.Hide_SelectedBG();
                        rDataRowWaitApply.Hide_Button();
                    }
                }
            }
        }
    }

    public void ShowGridView(List<GuildMemberInfo> lst,int maxPage)
    {
        //隐藏所有Row
        if (dataGridView.Count > 0)
        {
            // Every row is hidden first, so rows left over from a longer previous page do not stay
            // visible.
            foreach (Transform rRow in dataGridView)
            {
                rRow.gameObject.SetActive(false);
            }
        }

        //更新PageCount
        if (dataGridViewPaging != null)
        {
            dataGridViewPaging.maxPage = maxPage;
            dataGridViewPaging.ShowCurrentPage();
        }

        if (lst != null && lst.Count > 0)
        {
            int row = 0;
            foreach (GuildMemberInfo rInfo in lst)
            {
                // Rows are filled in list order. The list must not be longer than dataGridView,
                // because the index is not checked.
                Transform rRow = dataGridView[row];
                rRow.gameObject.SetActive(true);
                DataRowWaitApply rDataRowWaitApply = rRow.GetComponent<DataRowWaitApply>();
                if (rDataRowWaitApply != null)
                {
                    rDataRowWaitApply.SetValue(rInfo);
                }
                row++;
            }
            // The bulk buttons appear only when at least one applicant is listed. A null or empty
            // list hides them.
            if (m_BtnAcceptAll != null)
            {
                m_BtnAcceptAll.SetActive(true);
            }
            if (m_BtnRejectAll != null)
            {
                m_BtnRejectAll.SetActive(true);
            }
        }
        else
        {
            if (m_BtnAcceptAll != null)
            {
                m_BtnAcceptAll.SetActive(false);
            }
            if (m_BtnRejectAll != null)
            {
                m_BtnRejectAll.SetActive(false);
            }
        }
    }

    public override void ShowGridView(MessageEventInfo info)
    {

    }
    public override void UpdateGridViewTotalPage(MessageEventInfo info)
    {
        if (dataGridViewPaging != null)
        {
            int maxPage = 0;
            if (info.dict.Count > 0)
            {
                // Each value overwrites maxPage, so the last entry wins. An empty reply, or a last
                // value that does not parse, sets 0 pages.
                foreach (KeyValuePair<int, object> rKeyValue in info.dict)
                {
                    int.TryParse(rKeyValue.Value.ToString(), out maxPage);
                }
            }
            dataGridViewPaging.maxPage = maxPage;
            dataGridViewPaging.ShowCurrentPage();
        }
    }


    public void InitDefaultData()
    {
        if (dataGridViewPaging != null)
        {
            // Resets both this form's page and the pager's page to 1 and redraws the pager without
            // requesting data.
            currentPage = 1;
            dataGridViewPaging.currentPage = currentPage;
            dataGridViewPaging.UpdatePagingUIEffect();
        }
    }

    public GuildMemberInfo GetInfoFormat(object txt)
    {
        GuildMemberInfo rInfo = new GuildMemberInfo();
        string info = txt.ToString();
        // Expects "id,name,profession,grade", so "1024,Knight,3,25" gives ID 1024, PlayerName
        // "Knight", Profession "3" and Grade "25". A non-numeric ID or fewer than four fields
        // throws, and blank text returns an empty object.
        if (info.Trim() != string.Empty)
        {
            string[] str = info.Split(',');
            rInfo.ID = int.Parse(str[0]);
            rInfo.PlayerName = str[1];
            rInfo.Profession = str[2];
            rInfo.Grade = str[3];
        }
        return rInfo;
    }
    public void ApplicationYesSuccess(MessageEventInfo info)
    {
        if (info.dict.Count > 0)
        {
            ParameterHandleApplication pInfo = new ParameterHandleApplication(info.dict);
            // On success, the config text is formatted with the applicant's role name in place of
            // {0}; otherwise the text is shown as it is. In both cases OK reopens this form, and
            // an empty reply shows nothing.
            if (pInfo.operationStatus > 0)
            {
                string msg = GameConfig.GetString(pInfo.msg);
                msg = string.Format(msg, pInfo.roleName);
                GameUIMessageBox.DoMessageOKBox(msg, ApplicationYesSuccess_Click);
            }
            else
            {
                string msg = GameConfig.GetString(pInfo.msg);
                GameUIMessageBox.DoMessageOKBox(msg, ApplicationYesSuccess_Click);
            }
        }
    }
    /// <summary>
    /// Used as the OK callback of every message box in this form, and it reopens the application
    /// form.
    /// </summary>
    bool ApplicationYesSuccess_Click()
    {
        FormBaseInfo.Instance.Show_FormHandleApplication();
        return true;
    }
    public void ApplicationFail(MessageEventInfo info)
    {
        string msg = GameConfig.GetString("ID_Guild_Message_OperationSuccessful");
        GameUIMessageBox.DoMessageOKBox(msg, ApplicationYesSuccess_Click);
    }


    /// <summary>
    /// 全部接受
    /// </summary>
    public void ApplicationAcceptAll()
    {
        List<int> idList = new List<int>();
        foreach (Transform rRow in dataGridView)
        {
            // Only rows made visible by ShowGridView are considered, and rows whose role ID is not
            // above 0 are skipped.
            if (rRow.gameObject.activeSelf)
            {
                DataRowWaitApply rDataRowWaitApply = rRow.GetComponent<DataRowWaitApply>();
                if (rDataRowWaitApply != null && rDataRowWaitApply.PK_PlayerRoleID > 0)
                {
                    idList.Add(rDataRowWaitApply.PK_PlayerRoleID);
                }
            }
        }
        // Nothing is sent when no row qualifies.
        if (idList.Count > 0)
        {
            GuildlMsgHandler.Instance.SendCmd_AcceptAll(idList);
        }
    }
}
