/*
 * Drives the paged guild list. It sends requests through SendToServer with code 184, where the
 * byte key picks the request, and fills DataRowGuild rows from the replies. It switches between
 * the apply and cancel-apply buttons based on a status held in btnApplyJoinStatus. Paging runs
 * through the DataGridPagingBase members it overrides, with page numbers 1-based on screen.
 * Replies about joining, cancelling and creating a guild open message boxes whose callbacks
 * refresh the list, change the main menu state or move on to the holy or base-info forms.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormGuild : DataGridPagingBase
{
    /// <summary>
    /// Root object switched by SetShow.
    /// </summary>
    public GameObject formGuild;

    /// <summary>
    /// 申请加入;
    /// </summary>
    public GameObject btnApplyJoin;

    /// <summary>
    /// 取消申请;
    /// </summary>
    public GameObject btnApplyJoinCancel;

    /// <summary>
    /// +创建;
    /// </summary>
    public GameObject btnInsert;




    private static FormGuild _Instance = null;

    /// <summary>
    /// 单例对象;
    /// </summary>
    public static FormGuild Instance
    {
        get { return _Instance; }
    }



    /// <summary>
    /// 当前选中行的工会名称;
    /// </summary>
    [HideInInspector]
    public string currentGuildName = string.Empty;

    /// <summary>
    /// Row whose guildID SendCmdApplyJoin uses; ClearSelectedRow resets it to null.
    /// </summary>
    [HideInInspector]
    public DataRowGuild currentRow;

    /// <summary>
    /// 是否单击选中行;
    /// </summary>
    [HideInInspector]
    public bool isClickSelectedRow;

    /// <summary>
    /// 新工会的名称;
    /// </summary>
    [HideInInspector]
    public string guildNameApplicationStart = string.Empty;

    /// <summary>
    /// 工会功能配置信息;
    /// </summary>
    [HideInInspector]
    public GuildConfigValue configValueInfo = new GuildConfigValue();

    /// <summary>
    /// Name and IsDenied value taken from a row with IsDenied above 0 in ShowGridView. The name
    /// goes into the denial message and the value into the delete request in On_ApplyFail_Click.
    /// </summary>
    private string currentDeniedApplyGuild = string.Empty;
    private int currentDeniedRowID = 0;

    /// <summary>
    /// Keeps the last parsed page count between replies, so a reply with no entries reuses the
    /// previous value.
    /// </summary>
    private int maxPage = 0;

    /// <summary>
    /// 申请加入工会的按钮状态;
    /// </summary>
    int btnApplyJoinStatus = EnumGuildMemberStatus.CanApplication;

    /// <summary>
    /// 行集;
    /// </summary>
    List<Transform> rowLst = new List<Transform>();






    /// <summary>
    /// 清除选中行;
    /// </summary>
    public void ClearSelectedRow()
    {
        // Drops the selection reference first, then hides the highlight on every row.
        currentRow = null;
        CleanSelectedStyle();
    }

    private void Awake()
    {
        _Instance = this;
    }

    void Start()
    {
        // The panel starts hidden with no row counted as clicked, and the configuration request
        // (key 31) goes out once, at start.
        SetShow(false);
        isClickSelectedRow = false;
        ShowButtonByPurview();
        SendCmd_GetGuildNameApplicationStart();
    }

    void OnEnable()
    {
        // Each time the panel becomes active, paging returns to page 1.
        dataGridViewPaging.currentPage = 1;
    }

    void Hide_BtnApplyJoin()
    {
        if (btnApplyJoin != null)
        {
            btnApplyJoin.SetActive(false);
        }
    }

    void Hide_BtnApplyJoinCancel()
    {
        if (btnApplyJoinCancel != null)
        {
            btnApplyJoinCancel.SetActive(false);
        }
    }

    void Show_BtnApplyJoin()
    {
        if (btnApplyJoin != null)
        {
            btnApplyJoin.SetActive(true);
        }
    }

    void Show_BtnApplyJoinCancel()
    {
        if (btnApplyJoinCancel != null)
        {
            btnApplyJoinCancel.SetActive(true);
        }
    }

    /// <summary>
    /// Used when the panel is hidden, so neither apply button stays visible.
    /// </summary>
    void Hide_FunctionButton()
    {
        Hide_BtnApplyJoin();
        Hide_BtnApplyJoinCancel();
    }

    public void ShowButtonByPurview()
    {
        ShowHideApplyButton(btnApplyJoinStatus);
    }

    /// <summary>
    /// 向Server发送命令,请求获取公会的配置信息;
    /// </summary>
    void SendCmd_GetGuildNameApplicationStart()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Key 31 with value 0 selects the configuration request.
        dict.Add(31, 0);
        SendCmd(dict);
    }

    /// <summary>
    /// 设置配置信息;
    /// </summary>
    public void SetGuildNameApplicationStart(MessageEventInfo info)
    {
        // The whole configuration object is replaced by the parsed reply rather than merged.
        configValueInfo = GuildConfigValue.GetInfo(info);
    }

    /// <summary>
    /// 绑定列表;
    /// </summary>
    public override void FillGridView_Event(int mCurrentPage)
    {
        // The screen page is 1-based and the request is 0-based, e.g. page 1 asks for index 0.
        // Pages of 0 or below send nothing.
        if (mCurrentPage > 0)
        {
            GuildlMsgHandler.Instance.RequestGuild_Guild_List(mCurrentPage - 1);
        }
    }

    /// <summary>
    /// 清除旧行;
    /// </summary>
    public override void CleanOldRows()
    {
        // Clears each row's stored values and its five labels, then removes every highlight.
        if (dataGridView.Count > 0)
        {
            foreach (Transform row in dataGridView)
            {
                DataRowGuild dataRow = row.GetComponent<DataRowGuild>();
                dataRow.ClearValue();
                dataRow.txtName.text = string.Empty;
                dataRow.txtGrade.text = string.Empty;
                dataRow.txtMemberCount.text = string.Empty;
                dataRow.txtIntroduction.text = string.Empty;
                dataRow.txtHoly.text = string.Empty;
            }
        }
        CleanSelectedStyle();
    }

    /// <summary>
    /// 清除选中行样式;
    /// </summary>
    public override void CleanSelectedStyle()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform row in dataGridView)
            {
                // Each row must contain a child named selectedRowStyle, as its result is used
                // directly.
                Transform selectedRow = row.FindChild("selectedRowStyle");
                selectedRow.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 根据状态显示或者隐藏申请按钮;
    /// </summary>
    void ShowHideApplyButton(int flag)
    {
        //申请按钮的显示/隐藏逻辑;
        if (isClickSelectedRow)
        {
            // After a row click, the flag decides: ApplicationStart shows only the cancel button,
            // and any other status shows only the apply button.
            if (flag == EnumGuildMemberStatus.ApplicationStart)
            {
                Hide_BtnApplyJoin();
                Show_BtnApplyJoinCancel();
            }
            else
            {
                Show_BtnApplyJoin();
                Hide_BtnApplyJoinCancel();
            }
        }
        else
        {
            // Without a row click, the flag argument is ignored and the field is read instead.
            // Only ApplicationStart changes the buttons; other statuses leave them as they were.
            if (btnApplyJoinStatus == EnumGuildMemberStatus.ApplicationStart)
            {
                Show_BtnApplyJoinCancel();
                Hide_BtnApplyJoin();
            }
        }
    }

    /// <summary>
    /// 设置该界面是否显示;
    /// </summary>
    public void SetShow(bool bShow)
    {
        // Hiding also hides both apply buttons, but showing does not bring them back;
        // ShowHideApplyButton does that.
        if (!bShow)
        {
            Hide_FunctionButton();
        }

        if (formGuild != null)
        {
            formGuild.SetActive(bShow);
        }
    }

    /// <summary>
    /// 向Server发送命令;
    /// </summary>
    void SendCmd(Dictionary<byte, object> dict)
    {
        // All requests from this panel go out under code 184, with the byte keys inside dict
        // choosing the request.
        Game.Instance.SendToServer(184, dict, true);
    }

    /// <summary>
    /// 向Server发送命令-显示公会界面,获取数据;
    /// </summary>
    public void SendCmdShowGV()
    {
        // The row-click flag is reset first, so the buttons follow btnApplyJoinStatus alone until
        // a row is clicked again.
        isClickSelectedRow = false;
        ShowButtonByPurview();

        //获取该界面DataGridView数据;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Key 1 asks for the rows of currentPage, and the paging widget is moved to that same
        // page.
        dict.Add(1, currentPage);
        SendCmd(dict);

        if (dataGridViewPaging != null)
        {
            dataGridViewPaging.currentPage = currentPage;
            dataGridViewPaging.UpdatePagingUIEffect();
        }

        //获取组信息;
        Invoke("SendCmd_GetDataTable_GuildEvent", 2.0f);
    }

    /// <summary>
    /// 获取组信息;
    /// </summary>
    void SendCmd_GetDataTable_GuildEvent()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(42, 0);
        SendCmd(dict);
        // Cancelling the remaining scheduled calls means two SendCmdShowGV calls within the
        // 2-second delay send key 42 only once.
        CancelInvoke("SendCmd_GetDataTable_GuildEvent");
    }

    /// <summary>
    /// Key 2 goes out through GuildMain.SendCmd rather than this class's SendCmd.
    /// </summary>
    public override void SendCmdShowGVDataRow(int mCurrentPage)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(2, mCurrentPage);
        GuildMain.Instance.SendCmd(dict);
    }

    /// <summary>
    /// 向Server发送命令-新建公会;
    /// </summary>
    public void SendCmdCreateNew()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Key 3 with value 0 selects the create-guild request.
        dict.Add(3, 0);
        SendCmd(dict);
    }

    /// <summary>
    /// 向Server发送命令-取消申请;
    /// </summary>
    public void SendCmdApplyJoinCancel()
    {
        string msg = GameConfig.GetString("ID_Guild_Message_ApplyJoinCancel");
        // Shows a confirm box; the request is only sent from its callback.
        GameUIMessageBox.DoMessageBox(msg, CancelApplyJoinCancel_Click, false);
    }

    bool CancelApplyJoinCancel_Click(bool b)
    {
        // When confirmed, the cancel request goes out and the selection is cleared; when declined,
        // nothing happens.
        if (b)
        {
            GuildlMsgHandler.Instance.RequestGuild_Join_Cancel(0);
            ClearSelectedRow();
        }
        else
        { }
        return true;
    }

    /// <summary>
    /// 向Server发送命令-申请加入工会;
    /// </summary>
    public void SendCmdApplyJoin()
    {
        // A guild must be selected first; otherwise a prompt to select one is shown.
        if (currentRow != null)
        {
            GuildlMsgHandler.Instance.RequestGuild_Join(currentRow.guildID);
        }
        else
        {
            string msg = GameConfig.GetString("MSG_Select_Guild");
            GameUIMessageBox.DoMessageOKBox(msg, null);
        }
    }

    /// <summary>
    /// 向服务端发送命令,更新界面分页的最大页码数;
    /// </summary>
    public override void SendCmdUpdateGridViewTotalPage()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Key 26 asks for the total page count; the reply is handled by
        // UpdateGridViewTotalPage(MessageEventInfo).
        dict.Add(26, 0);
        SendCmd(dict);
    }

    /// <summary>
    /// 更新界面分页的最大页码数;
    /// </summary>
    public void UpdateGridViewTotalPage(int mMaxPage)
    {
        if (dataGridViewPaging != null)
        {
            dataGridViewPaging.maxPage = mMaxPage;
            dataGridViewPaging.ShowCurrentPage();
        }
    }

    /// <summary>
    /// 更新界面分页的最大页码数;
    /// </summary>
    public override void UpdateGridViewTotalPage(MessageEventInfo info)
    {
        if (dataGridViewPaging != null)
        {
            if (info.dict.Count > 0)
            {
                foreach (KeyValuePair<int, object> kvp in info.dict)
                {
                    // The last entry enumerated wins, and a value that fails to parse sets maxPage
                    // to 0.
                    int.TryParse(kvp.Value.ToString(), out maxPage);
                }
            }
            dataGridViewPaging.maxPage = maxPage;
            dataGridViewPaging.ShowCurrentPage();
        }
    }

    /// <summary>
    /// 界面消息返回-取消申请加入工会成功;
    /// </summary>
    public void ApplyJoinCancelSuccess(MessageEventInfo info)
    {
        string msg = GameConfig.GetString("ID_Guild_Message_ApplyJoinCancelSuccess");
        GameUIMessageBox.DoMessageOKBox(msg, ApplyJoinCancelSuccess_OK);
    }

    bool ApplyJoinCancelSuccess_OK()
    {
        // After the cancel succeeds, the status returns to CanApplication and the main menu
        // switches to the public zone state.
        btnApplyJoinStatus = EnumGuildMemberStatus.CanApplication;
        GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
        return true;
    }

    /// <summary>
    /// 获取服务端传来的信息;(id,name,grade,memberCount,introduction,isDenied,status,holyName,holyID);
    /// </summary>
    public GuildInfo GetInfoByServerValue(object mValue)
    {
        GuildInfo info = new GuildInfo();
        // A record is nine comma-separated fields: id, name, grade, member count, introduction,
        // denied flag, status, holy name, holy ID. E.g. "12,Wolf,3,20,Hi,0,1,Dragon,2" gives ID 12
        // and Grade 3. Text with no comma returns a default GuildInfo. Fields must contain no
        // commas themselves, since Split would shift every later field.
        string serverString = mValue.ToString().Trim();
        if (serverString != string.Empty && serverString.Contains(","))
        {
            string[] arrayStr = serverString.Split(',');
            // Fields 0, 2, 3, 5 and 6 use int.Parse, which throws on text that is not a number.
            // Only the holy ID uses TryParse and falls back to 0.
            info.ID = int.Parse(arrayStr[0]);
            info.Name = arrayStr[1];
            info.Grade = int.Parse(arrayStr[2]);
            info.MemberCount = int.Parse(arrayStr[3]);
            info.Introduction = arrayStr[4];
            info.IsDenied = int.Parse(arrayStr[5]);
            info.Status = int.Parse(arrayStr[6]);
            info.HolyName = arrayStr[7];
            int num = 0;
            int.TryParse(arrayStr[8], out num);
            info.HolyID = num;
        }
        return info;
    }

    /// <summary>
    /// 添加到行集中;
    /// </summary>
    public void AddToRowLst(Transform go)
    {
        // A transform already in the list is not added twice.
        if (!rowLst.Contains(go))
        {
            rowLst.Add(go);
        }
    }

    /// <summary>
    /// 为每行赋值;
    /// </summary>
    public void SetValueForRow(Transform row, GuildInfo info)
    {
        // The row must carry a DataRowGuild component.
        DataRowGuild rowGuild = row.GetComponent<DataRowGuild>();
        rowGuild.SetValue(info);
    }

    /// <summary>
    /// 更新“申请工会按钮”状态;
    /// </summary>
    public void UpdateApplyButton()
    {
        // A GuildApply of 2 maps to status 1 and anything else to 0. These values are then
        // compared against the EnumGuildMemberStatus constants.
        btnApplyJoinStatus = (Hero.MyHero.MyGuild.GuildApply == 2) ? 1 : 0;
        ShowHideApplyButton(btnApplyJoinStatus);
        SetBtnApplyJoinText(btnApplyJoinStatus);
    }

    public void ShowGridView(List<GuildInfo> lst, int maxPageCount)
    {
        Instance.SetShow(true);
        FormBaseInfo.Instance.SetShow(false);
        CleanOldRows();
        UpdateGridViewTotalPage(maxPageCount);
        // List item i fills row i of dataGridView in order. The apply button is only updated when
        // the list is not empty.
        if (lst != null && lst.Count > 0)
        {
            int index = 0;
            foreach (GuildInfo info in lst)
            {
                Transform row = dataGridView[index];
                if (row != null)
                {
                    SetValueForRow(row, info);
                }
                index++;
            }
            UpdateApplyButton();
        }
    }

    /// <summary>
    /// 显示GridView;
    /// </summary>
    public override void ShowGridView(MessageEventInfo info)
    {
        Instance.SetShow(true);
        FormBaseInfo.Instance.SetShow(false);
        // The page count is requested before the old rows are cleared, so the reply can arrive
        // while rows are being refilled.
        SendCmdUpdateGridViewTotalPage();
        CleanOldRows();

        Dictionary<int, object> dict = info.dict;
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> kvp in dict)
            {
                GuildInfo info2 = GetInfoByServerValue(kvp.Value);
                // Each dictionary key is the row index and its value is one comma-separated
                // record.
                Transform row = dataGridView[kvp.Key];
                if (row != null)
                {
                    SetValueForRow(row, info2);
                }

                // The status of the last record processed becomes the button status for the whole
                // list.
                btnApplyJoinStatus = info2.Status;
                if (info2.IsDenied > 0)
                {
                    currentDeniedRowID = info2.IsDenied;
                    currentDeniedApplyGuild = info2.Name;
                }
            }

            //申请按钮的显示/隐藏逻辑;
            ShowHideApplyButton(btnApplyJoinStatus);
            SetBtnApplyJoinText(btnApplyJoinStatus);
        }

        // The shared FormCommon form is hidden after every list refresh.
        FormCommon.Instance.Hide();
    }

    public void SetGuildMemberStatus(int mStatus)
    {
    }

    /// <summary>
    /// 根据状态处理申请按钮,申请被拒绝时弹出提示;
    /// </summary>
    public void SetBtnApplyJoinText(int mStatus)
    {
        // Only ApplicationFail does anything. ApplicationStart, ExitGuild and any other status
        // leave the message box closed.
        if (mStatus == EnumGuildMemberStatus.ApplicationStart || mStatus == EnumGuildMemberStatus.ExitGuild)
        {
        }
        else if (mStatus == EnumGuildMemberStatus.ApplicationFail)
        {
            string msg = GameConfig.GetString("ID_Guild_Message_ApplyDenied");
            // The denial text is formatted with the guild name saved in ShowGridView; pressing OK
            // sends the delete request with currentDeniedRowID.
            msg = string.Format(msg, currentDeniedApplyGuild);
            GameUIMessageBox.DoMessageOKBox(msg, On_ApplyFail_Click);
        }
    }

    bool On_ApplyFail_Click()
    {
        FormBaseInfo_TabB.Instance.SendCmdGuildMemberDelete(currentDeniedRowID);
        return true;
    }

    /// <summary>
    /// 申请加入工会结果;
    /// </summary>
    public void ApplyJoin_Receive(MessageEventInfo info)
    {
        List<string> lst = GetApplyJoinReceive(info.dict);
        // lst always has two entries, so index 0 and 1 exist. A return ID above 0 does nothing
        // here.
        int returnID = int.Parse(lst[0]);

        if (returnID > 0)
        {

        }
        else
        {
            // On a result of 0 or below, the shared form is hidden and the localized message is
            // shown. Pressing OK reloads the list through SendCmdShowGV.
            FormCommon.Instance.Hide();
            GameUIMessageBox.DoMessageOKBox(lst[1], ApplyJoin_Receive_Event);
        }
    }

    bool ApplyJoin_Receive_Event()
    {
        SendCmdShowGV();
        return true;
    }

    /// <summary>
    /// 获取Key-Value集合;
    /// </summary>
    public List<string> GetApplyJoinReceive(Dictionary<int, object> dict)
    {
        List<string> lst = new List<string>();
        // Defaults to "0" and an empty message when no keys arrive. Key 0 is the result ID; any
        // other key holds a message key, which is localized, and the last one enumerated wins.
        string returnID = "0";
        string returnMsg = string.Empty;
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> kvp in dict)
            {
                if (kvp.Key == 0)
                {
                    returnID = kvp.Value.ToString();
                }
                else
                {
                    returnMsg = kvp.Value.ToString();
                    returnMsg = GameConfig.GetString(returnMsg);
                }
            }
        }
        lst.Add(returnID);
        lst.Add(returnMsg);
        return lst;
    }

    /// <summary>
    /// 显示创建工会成功后的提示;
    /// </summary>
    public void MessageBoxShowCreateGuildOK(MessageEventInfo info)
    {
        if (info.dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> kvp in info.dict)
            {
                // The first entry enumerated with a non-zero key is taken as the new guild's name.
                if (kvp.Key != 0)
                {
                    currentGuildName = kvp.Value.ToString();
                    break;
                }
            }
        }

        ShowHolyForm(currentGuildName);
    }

    /// <summary>
    /// 设置工会模块为不显示,并且显示跳转到圣兽界面;
    /// </summary>
    public void ShowHolyForm(string currentGuildName)
    {
        Instance.SetShow(false);
        // The panel is hidden and FormHoly opens with all four arguments at 0.
        FormHoly.Instance.Show(0, 0, 0, 0);
    }

    /// <summary>
    /// 返回的消息信息:成功;
    /// </summary>
    public void ShowInsertGuildSuccess(MessageEventInfo info)
    {
        // An empty reply shows no message box at all.
        if (info.dict.Count > 0)
        {
            string strMsg = string.Empty;
            string strParame = string.Empty;

            foreach (KeyValuePair<int, object> kvp in info.dict)
            {
                if (kvp.Key == 0)
                {
                    strMsg = kvp.Value.ToString();
                }
                else if (kvp.Key == 1)
                {
                    strParame = kvp.Value.ToString();
                }
            }
            string msg = GameConfig.GetString(strMsg);
            // Only the message key ID_Guild_Message_Create_2 is formatted with the key-1
            // parameter; other messages are shown as they are.
            if (strMsg.Trim() == "ID_Guild_Message_Create_2")
            {
                msg = string.Format(msg, strParame);
            }

            GameUIMessageBox.DoMessageOKBox(msg, ShowGuildDetail_Click);
        }
    }

    bool ShowGuildDetail_Click()
    {
        // Closes the list, creation and holy forms before opening base info. It then shows the
        // base-info tab and requests the guild data for it.
        Instance.SetShow(false);
        FormGuildCreate.Instance.SetShow(false);
        FormHoly.Instance.Hide();
        FormBaseInfo.Instance.SetShow(true);
        FormBaseInfo.Instance.BaseInfo_Click();
        FormBaseInfo.Instance.SendCmdGetGuildInfo();
        return true;
    }
}
