/*
 * Shows one page of guild skills, at most two rows, under a header with the guild level, the
 * viewer's prestige and three currency counts, and it drives contributions to a skill. Rows arrive
 * either as a ready list with a page count or as a server reply whose entries are comma-separated
 * strings parsed by GetInfo. Both paths clear the rows and redraw the header before filling rows
 * in order. Completed_Click acts on the row held in currentRow, and ShowConditionCheck opens the
 * contribution form or shows a message depending on the server's answer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FormGuildBaseInfo_Tab_Skill : DataGridPagingBase
{
    private static FormGuildBaseInfo_Tab_Skill _Instance = null;
    public static FormGuildBaseInfo_Tab_Skill Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// Entries at or past this index in a list are counted but not shown, so a third or later skill
    /// on a page is dropped.
    /// </summary>
    private const int GVMaxRow = 2;

    public UILabel txtGuildCurrentLevel;
    public UILabel txtMyReputation; 
    public UILabel txtDiamond;
    public UILabel txtGold;
    public UILabel txtProps;

    /// <summary>
    /// Read by Completed_Click, ShowContributionForm and SendCmd_ConditionCheck. CleanOldRows
    /// resets it to null, so every redraw drops the selection.
    /// </summary>
    [HideInInspector]
    public DataRowSkill currentRow;

    void OnEnable()
    {
        // The tab starts again on page 1 each time it becomes active.
        dataGridViewPaging.currentPage = 1;
    }
    // Use this for initialization
    void Start()
    {
        CleanOldRows();
    }

    public override void FillGridView_Event(int mCurrentPage)
    {
        GuildlMsgHandler.Instance.RequestGuild_Guild_SkillList(mCurrentPage);
    }
    public override void SendCmdShowGVDataRow(int mCurrentPage)
    {
        SendCmd(mCurrentPage);
    }
    public override void SendCmdUpdateGridViewTotalPage()
    {
        
    }
    /// <summary>
    /// 重置GridView数据
    /// </summary>
    public override void CleanOldRows()
    {
        currentRow = null;
        if (dataGridView.Count > 0)
        {
            // Each row must carry a DataRowSkill. Rows are deactivated here, and ShowGridView then
            // passes values only to the first GVMaxRow of them.
            foreach (Transform rRow in dataGridView)
            {
                DataRowSkill rDataRowSkill = rRow.GetComponent<DataRowSkill>();
                rDataRowSkill.transform.gameObject.SetActive(false);
            }
        }
        CleanSelectedStyle();
    }

    /// <summary>
    /// 字符串转换对象
    /// </summary>
    public GuildSkillInfo GetInfo(object obj)
    {
        GuildSkillInfo rInfo = new GuildSkillInfo();
        string objString = obj.ToString();
        // A string without a comma or with fewer than 12 fields yields a default object. Fields 0
        // to 3, 6, 7, 10 and 11 are read, and any that does not parse becomes 0. For example,
        // "5,3,101,40,a,b,2,1,c,d,200,1" gives ID 5, GuildID 3, SkillID 101, CurrentCompleted 40,
        // NeedGuildLevel 2, NeedReputationLevel 1, CurrencyValue 200 and Currency 1.
        if (objString.Contains(","))
        {
            string[] letters = objString.Split(',');
            if (letters.Length >= 12)
            {
                int ID = 0;
                int.TryParse(letters[0], out ID);
                rInfo.ID = ID;

                int GuildID = 0;
                int.TryParse(letters[1], out GuildID);
                rInfo.GuildID = GuildID;

                int SkillID = 0;
                int.TryParse(letters[2], out SkillID);
                rInfo.SkillID = SkillID;

                int CurrentCompleted = 0;
                int.TryParse(letters[3], out CurrentCompleted);
                rInfo.CurrentCompleted = CurrentCompleted;

                // Name and Effect come from the skill config table, looked up by the parsed ID
                // rather than taken from the string.
                GuildSkillInfo temp = GuildSkillConfigDB.Instance.GetInfo(ID);
                rInfo.Name = temp.Name;
                rInfo.Effect = temp.Effect;

                int NeedGuildLevel = 0;
                int.TryParse(letters[6], out NeedGuildLevel);
                rInfo.NeedGuildLevel = NeedGuildLevel;

                int NeedReputationLevel = 0;
                int.TryParse(letters[7], out NeedReputationLevel);
                rInfo.NeedReputationLevel = NeedReputationLevel;

                int PreSkillID = 0;
                rInfo.PreSkillName = GuildSkillConfigDB.Instance.GetInfo(PreSkillID).Name;

                int CurrencyValue = 0;
                int.TryParse(letters[10], out CurrencyValue);
                rInfo.CurrencyValue = CurrencyValue;

                int Currency = 0;
                int.TryParse(letters[11], out Currency);
                rInfo.Currency = Currency;
            }
        }
        return rInfo;
    }
    public List<GuildSkillInfo> GetList(Dictionary<int, object> dict)
    {
        List<GuildSkillInfo> rList = new List<GuildSkillInfo>();
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> rKeyValue in dict)
            {
                // Entries with a key of 0 or below are skipped, and every other value is parsed as
                // one skill.
                if (rKeyValue.Key > 0)
                {
                    GuildSkillInfo rInfo = GetInfo(rKeyValue.Value);
                    rList.Add(rInfo);
                }
            }
        }
        return rList;
    }

    public void ShowHud()
    {
        txtGuildCurrentLevel.text = GuildlMsgHandler.Instance.GuildInfo.Grade + string.Empty;
        // The prestige key is one above the stored value, so a Prestige of 0 reads the text for
        // "ID_Guild_Prestige_1".
        txtMyReputation.text = GameConfig.GetString("ID_Guild_Prestige_" + (GuildlMsgHandler.Instance.GuildInfo.Prestige + 1).ToString());

        txtDiamond.text = Hero.MyHero.VipGold + string.Empty;
        int currencyGold = Hero.MyHero.Gold;
        txtGold.text = currencyGold.ToString();

        // Shows how many of the item with this ID the hero carries in the backpack.
        int currencyValue = Hero.MyHero.HeroBackpack.GetItemAmount(530001);
        txtProps.text = currencyValue.ToString();
    }
    public void ShowGridView(int maxPage, List<GuildSkillInfo> guildSkillList)
    {
        // Clearing first means rows this list does not reach stay hidden and unselected.
        CleanOldRows();
        ShowHud();
        List<GuildSkillInfo> rList = guildSkillList;
        if (rList.Count > 0)
        {
            int row = 0;
            foreach (GuildSkillInfo rInfo in rList)
            {
                if (row < GVMaxRow)
                {
                    Transform rRow = dataGridView[row];
                    if (rRow != null)
                    {
                        DataRowSkill rDataRowSkill = rRow.GetComponent<DataRowSkill>();
                        rDataRowSkill.SetValue(rInfo);
                    }
                }
                row++;
            }
        }
        else
        {

        }

        // Only this path applies the page count. The MessageEventInfo overload leaves paging as it
        // was.
        UpdateGridViewTotalPage(maxPage);
    }

    public override void ShowGridView(MessageEventInfo info)
    {
        FormCommon.Instance.Hide();
        CleanOldRows();
        ShowHud();
        List<GuildSkillInfo> rList = GetList(info.dict);
        if (rList.Count > 0)
        {
            int row = 0;
            foreach (GuildSkillInfo rInfo in rList)
            {
                if (row < GVMaxRow)
                {
                    Transform rRow = dataGridView[row];
                    if (rRow != null)
                    {
                        DataRowSkill rDataRowSkill = rRow.GetComponent<DataRowSkill>();
                        rDataRowSkill.SetValue(rInfo);
                    }
                }
                row++;
            }
        }
        else
        {

        }
    }
    public void UpdateGridViewTotalPage(int maxPage)
    {
        if (dataGridViewPaging != null)
        {
            dataGridViewPaging.maxPage = maxPage;
            dataGridViewPaging.ShowCurrentPage();
        }
    }
    public override void UpdateGridViewTotalPage(MessageEventInfo info)
    {

    }
    public override void CleanSelectedStyle()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform rRow in dataGridView)
            {
                // Every row must have a child named selectedRowStyle, or this dereference throws.
                Transform selectedRowStyle = rRow.FindChild("selectedRowStyle");
                selectedRowStyle.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Asks for one page of skills for the guild shown on FormGuildBaseInfo_TabA. That tab must
    /// have shown a guild first, or the ID sent is 0.
    /// </summary>
    public void SendCmd(int mCurrentPage)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        Dictionary<int, object> data = new Dictionary<int, object>();
        int GuildID = FormGuildBaseInfo_TabA.Instance.currentGuildID;
        data.Add((int)DBColumn.ID, GuildID);
        data.Add((int)DBColumn.CurrentPage, mCurrentPage);
        dict.Add((byte)ParameterCode.GuildMessageRequest, (object)data);
        GuildMain.Instance.SendCmd(dict);
    }

    private void SendCmd_ConditionCheck()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        Dictionary<int, object> data = new Dictionary<int, object>();
        // A row must be selected before this runs.
        int GuildSkillID = this.currentRow.ID;
        data.Add((int)DBColumn.ID, GuildSkillID);
        dict.Add((byte)ParameterCode.GuildMessageSkillConditionCheck, (object)data);
        GuildMain.Instance.SendCmd(dict);
    }

    public void ShowConditionCheck(MessageEventInfo info)
    {
        int status = 0;
        string msg = string.Empty;
        if (info.dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> rKeyValue in info.dict)
            {
                if (rKeyValue.Key == (int)DBColumn.OperationStatus)
                {
                    int.TryParse(rKeyValue.Value.ToString(), out status);
                }
                else if (rKeyValue.Key == (int)DBColumn.Msg)
                {
                    msg = rKeyValue.Value.ToString();
                }
            }
        }
        // Any status above 0 counts as passing. A missing status stays 0 and takes the message
        // path, where msg is used as a config key.
        if (status > 0)
        {
            ShowContributionForm();
        }
        else
        {
            string displayMsg = GameConfig.GetString(msg);
            GameUIMessageBox.DoMessageOKBox(displayMsg, null);
        }
    }

    private void ShowContributionForm()
    {
        // The returned form may be null, in which case nothing is filled.
        Form_SkillContribution from = FormBaseInfo.Instance.Show_form_SkillContribution();
        if (from != null)
        {
            GuildSkillInfo info = new GuildSkillInfo();
            info.ID = currentRow.ID;
            info.Name = currentRow.Name.text;
            info.CurrentCompleted = currentRow.CurrentCompletedInt;
            info.CurrencyValue = currentRow.CurrencyValue;
            info.Currency = currentRow.Currency;
            from.SetValue(info);
        }
    }

    public void Completed_Click()
    {
        if (currentRow != null)
        {
            // Only an IsCompleted of 0 opens the contribution form. Any other value shows the text
            // for ID_Guild_Message_Skill_2.
            if (currentRow.IsCompleted == 0)
            {
                ShowContributionForm();
            }
            else
            {
                string displayMsg = GameConfig.GetString("ID_Guild_Message_Skill_2");
                GameUIMessageBox.DoMessageOKBox(displayMsg, null);
            }
        }
        else
        {
            // With no row selected, the player is asked to choose a skill.
            string displayMsg = GameConfig.GetString("MSG_Select_GuildSkill");
            GameUIMessageBox.DoMessageOKBox(displayMsg, null);
        }
    }
}
