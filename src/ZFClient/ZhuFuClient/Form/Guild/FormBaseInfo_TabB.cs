/*
 * Shows the guild member list as a paged grid built on DataGridPagingBase; each row in
 * dataGridView carries a DataRowGuildMember and a child named selectedRowStyle. A page change
 * sends a member-list request, GetMemberList parses a reply into member records, and ShowGridView
 * draws them along with the page count. The selected row, currentRow, drives the kick, post change
 * and role menu actions; kick and post change are also gated by a post-rank comparison.
 * FormBaseInfo reaches this grid through Instance to call InitDefaultData and ClearSelectedRow.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormBaseInfo_TabB : DataGridPagingBase
{
    /// <summary>
    /// private instance
    /// </summary>
    private static FormBaseInfo_TabB _Instance = null;
    //目前单位实例
    /// <summary>
    /// static instance
    /// </summary>
    public static FormBaseInfo_TabB Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// offset. no use now
    /// </summary>
    public int curPage = 0;

    /// <summary>
    /// 当前行
    /// </summary>
    private List<Transform> rowLst = new List<Transform>();
    /// <summary>
    /// Row picked by the user; null means no selection, and the kick, post-change and detail
    /// actions each check it first and show the select-role message when it is null.
    /// </summary>
    [HideInInspector]
    public DataRowGuildMember currentRow;

    // Use this for initialization
    void Awake()
    {
        _Instance = this;
    }
    // Use this for initialization
    void Start()
    {
         // Blanks every row and clears the selection at startup, so no scene placeholder content
         // shows before data arrives.
         CleanOldRows();
    }

    /// <summary>
    /// 清空相应行上的值
    /// </summary>
    public void ClearSelectedRow()
    {
        // Also called from FormBaseInfo when the post editor closes.
        currentRow = null;
        CleanSelectedStyle();
    }

    /// <summary>
    /// 发送换页指令
    /// </summary>
    /// <param name="mCurrentPage"></param>
    public override void FillGridView_Event (int mCurrentPage)
	{
        // Records the requested page in curPage before sending the request.
        curPage = mCurrentPage;
        GuildlMsgHandler.Instance.RequestGuild_Member_List(mCurrentPage);
    }

    public override void SendCmdShowGVDataRow(int mCurrentPage)
    {
    }

    /// <summary>
    /// 发送分页指令
    /// </summary>
    public override void SendCmdUpdateGridViewTotalPage()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        // Sends the current guild ID under the GuildInfoPage code through GuildMain.SendCmd rather
        // than through GuildlMsgHandler.
        int guildID = FormGuildBaseInfo_TabA.Instance.currentGuildID;
        dic.Add((byte)GuildInfoPageCode.GuildInfoPage, guildID);
        GuildMain.Instance.SendCmd(dic);
    }

    /// <summary>
    /// 清除旧表格
    /// </summary>
    public override void CleanOldRows()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform dg in dataGridView)
            {
                // Every row must carry a DataRowGuildMember; values are cleared first and the
                // selection highlight afterwards.
                DataRowGuildMember dr = dg.GetComponent<DataRowGuildMember>();
                dr.ClearValue();
            }
        }
        CleanSelectedStyle();
    }

    /// <summary>
    /// 清除选中行样式
    /// </summary>
    public override void CleanSelectedStyle()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform dg in dataGridView)
            {
                // Every row must have a child named selectedRowStyle.
                Transform bg = dg.FindChild("selectedRowStyle");
                bg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置分页
    /// </summary>
    public void InitDefaultData()
    {
        if (dataGridViewPaging != null)
        {
            // Resets both this grid and its pager to page 1, then redraws the pager.
            currentPage = 1;
            dataGridViewPaging.currentPage = currentPage;
            dataGridViewPaging.UpdatePagingUIEffect();
        }
    }

    /// <summary>
    /// 绑定表格数据
    /// </summary>
    /// <param name="row">Transform</param>
    /// <param name="key">GuildMemberInfo</param>
    public void SetValueForRow(Transform row, GuildMemberInfo key)
    {
        //展示基本行数据
        DataRowGuildMember dr = row.GetComponent<DataRowGuildMember>();
        dr.SetValue(key);
   }

    /// <summary>
    /// 用于在回话显示时填充GridView
    /// </summary>
    public override void ShowGridView(MessageEventInfo info)
    {

    }

    public void ShowGridView(List<GuildMemberInfo> lst,int maxPage)
    {
        // Clears all rows first, so rows beyond lst.Count stay blank, then sets the pager's max
        // page and fills rows in list order. lst must not hold more entries than dataGridView has
        // rows, because rows are indexed directly. An empty list logs an error and leaves the grid
        // blank.
        FormCommon.Instance.Hide();
        //清除表格信息和值
        CleanOldRows();
        //填充GRID
        if (dataGridViewPaging != null)
        {
            dataGridViewPaging.maxPage = maxPage;
            dataGridViewPaging.ShowCurrentPage();
        }
        if (lst.Count > 0)
        {
            int i = 0;
            foreach (GuildMemberInfo info in lst)
            {
                Transform row = dataGridView[i];
                if (row != null)
                {
                    SetValueForRow(row, info);
                }
                i++;
            }
        }
        else
        {
            Debug.LogError("lst.Count is 0");
        }
    }
    /// <summary>
    /// 用于每次最大页号有变化时填充UIPaging信息
    /// </summary>
    /// <param name="info"></param>
    public override void UpdateGridViewTotalPage(MessageEventInfo info)
    {
        if (dataGridViewPaging != null)
        {
            // maxRows ends up as the value of the last entry; an empty dictionary or an unparsable
            // value leaves 0, and that 0 becomes maxPage.
            int maxRows = 0;
            if (info.dict.Count > 0)
            {
                 foreach (KeyValuePair<int, object> pair in info.dict)
                 {
                     int.TryParse(pair.Value.ToString(), out maxRows);
                 }       
            }
            dataGridViewPaging.maxPage = maxRows;
            dataGridViewPaging.ShowCurrentPage();
        }
    }


    /// <summary>
    /// Each value must be a comma-separated record of at least nine fields, in this order: ID,
    /// name, post, profession, grade, contribution, reputation, last login and role ID; fewer
    /// fields throw IndexOutOfRangeException. The dictionary key becomes IndexID. Only ID and role
    /// ID are parsed, falling back to 0, and the other fields stay strings. For example,
    /// "7,name,2,3,40,100,50,x,901" gives ID 7 and PlayerRoleID 901.
    /// </summary>
    public List<GuildMemberInfo> GetMemberList(Dictionary<int, object> dict)
    {
        List<GuildMemberInfo> lst = new List<GuildMemberInfo>();

        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> pair in dict)
            {
                GuildMemberInfo info = new GuildMemberInfo();
                string str = pair.Value.ToString();
                string[] values = str.Split(',');
                info.IndexID = pair.Key;
                int id = 0;
                int.TryParse(values[0],out id);
                info.ID = id;
                info.PlayerName = values[1];
                info.Post = values[2];
                info.Profession = values[3];
                info.Grade = values[4];
                info.Contribution = values[5];
                info.Reputation = values[6];
                info.LastLogin = values[7];
                int playerRoleID = 0;
                int.TryParse(values[8],out playerRoleID);
                info.PlayerRoleID = playerRoleID;
                lst.Add(info);
            }
        }
        return lst;
    }


    public void AddToRowLst(Transform go)
    {
        // Skips duplicates, so each transform is listed at most once.
        if (!rowLst.Contains(go))
        {
            rowLst.Add(go);
        }
    }

    public void SendCmdGuildMemberExit()
    {
        string ShowMessage = GameConfig.GetString("ID_Guild_Message_ExitConfirm");
        // Asks for confirmation first; only a Yes answer sends MemberExitGuild with value 0
        // through GuildMain.
        GameUIMessageBox.DoMessageBox(ShowMessage, (GameUIMessageBox.MsgBoxResultHandler)GuildMemberExit_Click);
    }

    bool GuildMemberExit_Click(bool b)
    {
        if (b)
        {
            Dictionary<byte, object> dict = new Dictionary<byte, object>();
            dict.Add((byte)GuildChildCode.MemberExitGuild, 0);
            GuildMain.Instance.SendCmd(dict);
        }
        return true;
    }
    public void SendCmdGuildMemberKickedOut()
    {
        if (currentRow == null)
        {
            string ShowMessage = GameConfig.GetString("MSGBOX_SELECTROLE");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
            return;
        }

        DataRowGuildMember dr = currentRow.GetComponent<DataRowGuildMember>();
        
        // Kicking is offered only when the viewer's post is nonzero and numerically smaller than
        // the target's. For example, post 1 acting on post 3 gets the confirm box, while post 0
        // never does. When the rank test fails, the self-kick message is checked before the
        // general refusal.
        if (GuildMain.Instance.LoginPlayerPost != 0
                && GuildMain.Instance.LoginPlayerPost < dr.PostID)
        {
            string ShowMessage = GameConfig.GetString("ID_Guild_Message_KickedOut_2");
            GameUIMessageBox.DoMessageBox(ShowMessage, (GameUIMessageBox.MsgBoxResultHandler)GuildMemberKickedOut_Click);
        }
        else if (GuildMain.Instance.LoginPlayerRoleID == dr.PlayerRoleID)
        {
            //踢自己
            string ShowMessage = GameConfig.GetString("ID_Guild_Message_KickedOut_4");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
        }
        else
        {
            string ShowMessage = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
        }
    }

    bool GuildMemberKickedOut_Click(bool b)
    {
        if (b)
        {
            // Reads currentRow when Yes is pressed, so the member selected at that moment is the
            // one sent.
            GuildlMsgHandler.Instance.RequestGuild_Kickout(Instance.currentRow.PlayerRoleID);
        }
        return true;
    }

    public void SendCmdUpdatePost() 
    {
        if (currentRow == null)
        {
            string ShowMessage = GameConfig.GetString("MSGBOX_SELECTROLE");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
            return;
        }

        DataRowGuildMember dr = currentRow.GetComponent<DataRowGuildMember>();
        // Uses the same rank rule as kicking; when it passes, the post editor is opened and then
        // filled from the selected row.
        if (GuildMain.Instance.LoginPlayerPost != 0
            && GuildMain.Instance.LoginPlayerPost < dr.PostID)
        {
            FormBaseInfo.Instance.Show_FormUpdatePost();
            FormBaseInfo.Instance.Show_FormUpdatePost_InitData(currentRow);
        }
        else if (GuildMain.Instance.LoginPlayerRoleID == dr.PlayerRoleID)
        {
            string ShowMessage = GameConfig.GetString("ID_Guild_Message_KickedOut_4");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
        }
        else
        {
            string ShowMessage = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
        }
    }

    /// <summary>
    /// 显示详细信息窗体
    /// </summary>
    public void SendCmdGetGuildMemberDetailInfo()
    {
        if (currentRow == null)
        {
            string ShowMessage = GameConfig.GetString("MSGBOX_SELECTROLE");
            GameUIMessageBox.DoMessageOKBox(ShowMessage, null);
            return;
        }
		
		// The role menu is looked up by the row's displayed player name, trimmed.
		GameUIRoleMenu.Instance.ShowRoleMenu(currentRow.txtPlayerName.text.Trim());
    }

    /// <summary>
    /// 删除成员
    /// </summary>
    /// <param name="id"></param>
    public void SendCmdGuildMemberDelete(int id)
    {
        //发送事件
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        // Sends the given id without checking the selection or the viewer's rank.
        dic.Add((byte)GuildChildCode.GuildMemberDeleteCode, id);
        GuildMain.Instance.SendCmd(dic);
    }

    /// <summary>
    /// 公会详细界面关闭事件
    /// </summary>
    public void MemberDetailFormClose()
    {
        FormBaseInfo.Instance.Hide_GuildMemberDetail();
    }
}
