/*
 * Drives the holy window for guild creation (InsertUpdate 0) or for changing the holy (any other
 * value). Show hands the mode, holy ID, current type and level to the FormSelectHoly on the form
 * and fills its grid from GuildClientDB.GuildHolyList. The confirm flow opens a message box whose
 * callback sends a create-guild or change-holy request with the selected row's holy type.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormHoly : MonoBehaviour
{
    public GameObject form;
    public int InsertUpdate;

    private static FormHoly _Instance = null;
    public static FormHoly Instance
    {
        get { return FormHoly._Instance; }
    }
    private void Awake()
    {
        FormHoly._Instance = this;
    }

    /// <summary>
    /// Starts hidden, so Show must be called to open the form.
    /// </summary>
    private void Start()
    {
        Hide();
    }


    public void Show(int insertUpdate, int holyID, int currentHolyType, int holyLevel)
    {
        if (form != null) {
            form.SetActive(true);
            FormSelectHoly obj = form.GetComponent<FormSelectHoly>();
            obj.InsertUpdate = insertUpdate;
            obj.CurrentHolyID = holyID;
            obj.CurrentGuildHasHolyType = currentHolyType;
            obj.CurrentHolyLevel = holyLevel;
            this.InsertUpdate = insertUpdate;

            // Resets the side panel to its empty state before the grid is filled; ShowGridView
            // then selects the row that matches the current holy type, if any, which switches the
            // panel back.
            obj.ShowHideLeftDiv(insertUpdate);

            Dictionary<int, GuildHolyInfo> dict = GuildClientDB.GuildHolyList;
            obj.ShowGridView(dict);
        }
    }
    /// <summary>
    /// Needs FormSelectHoly.Instance.currentRow to be set, since its holy type is what gets sent.
    /// </summary>
    public void SendCmd_UpdateGuildHoly()
    {
        GuildlMsgHandler.Instance.RequestGuild_Change_Holy(FormSelectHoly.Instance.currentRow.HolyType);
    }

    public void SendCmd_GetInfo_GuildHoly()
    {
        // The packet maps the method code to an inner dictionary whose key 0 holds the current
        // guild ID.
        Dictionary<byte, object> dictPacket = new Dictionary<byte, object>();
        Dictionary<int, object> dict = new Dictionary<int, object>();
        int gID = FormGuildBaseInfo_TabA.Instance.currentGuildID;
        dict.Add(0, gID);
        dictPacket.Add((byte)Team_MethodCode.Team_Holy_Get, dict);
        GuildMain.Instance.SendCmd(dictPacket);
    }
    public void SendCmd_GetDataTable_GuildHoly(int currentPage)
    {
        Dictionary<byte, object> dictPacket = new Dictionary<byte, object>();
        // Here the page number is the packet value itself, with no inner dictionary.
        dictPacket.Add((byte)Team_MethodCode.SelectGridViewPage_Guild_HolyList, currentPage);
        GuildMain.Instance.SendCmd(dictPacket);
    }

    public void Hide()
    {
        if (form != null)
        {
            form.SetActive(false);
        }
    }

    public void ConfirmBoxCreateGuild()
    {

        // Mode 0 builds the create-guild prompt from the guild name, the selected holy name and
        // the diamond cost; other modes show a fixed update prompt.
        if (InsertUpdate == 0)
        {
            string gName = GuildlMsgHandler.Instance.CurrentGuildName;
            string currentHolyName = FormSelectHoly.Instance.currentName.text;
            string txt = GameConfig.GetString("ID_Guild_Message_Create_9");
            txt = string.Format(txt, gName, currentHolyName, Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond);
            GameUIMessageBox.DoMessageBox(txt, ConfirmBoxCreateGuild_Click);
        }
        else
        {
            string txt = "Update holy";
            GameUIMessageBox.DoMessageBox(txt, ConfirmBoxUpdateHoly_Click);
        }

    }

    bool ConfirmBoxUpdateHoly_Click(bool b)
    {
        if (b)
        {
            SendCmd_UpdateGuildHoly();
        }
        else { }
        return true;
    }

    public void ShowMessage_Update()
    {
        string txt = "ID_Guild_Message_OperationSuccessful";
        txt = GameConfig.GetString(txt);
        GameUIMessageBox.DoMessageOKBox(txt, OperationSuccessful_Click);
    }

    /// <summary>
    /// After a successful update, closes this form and reopens the guild holy view.
    /// </summary>
    bool OperationSuccessful_Click()
    {
        Hide();
        FormBaseInfo.Instance.GuildHoly_Click();
        return true;
    }

    /// <summary>
    /// A missing or non-positive selected holy type shows an error and returns false before the
    /// choice b is checked; otherwise returns true, sending the create request only when b is true.
    /// </summary>
    private bool ConfirmBoxCreateGuild_Click(bool b)
    {
        int holyType = 0;
        if (FormSelectHoly.Instance != null && FormSelectHoly.Instance.currentRow != null)
        {
            holyType = FormSelectHoly.Instance.currentRow.HolyType;
        }
        if (holyType <= 0)
        {
            string txt = GameConfig.GetString("ID_Guild_Message_Holy_1");
            GameUIMessageBox.DoMessageOKBox(txt, null);
            return false;
        }

        if (b)
        {
            GuildlMsgHandler.Instance.RequestGuild_Create(holyType);
        }
        else { }
        return true;
    }
}
