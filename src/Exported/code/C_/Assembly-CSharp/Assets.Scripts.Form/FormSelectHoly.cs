/*
 * Fills a fixed set of grid rows with guild holy entries, one page at a time, and previews a model
 * for a chosen type. Start and paging both read a page from GuildClientDB and pass it to
 * ShowGridView, which clears the rows and writes one entry per row through SetValueForRow.
 * InsertUpdate decides which save button is visible. The update button checks the hero's balance,
 * then asks for confirmation before FormHoly sends the update. UpdateHolyModule swaps the preview
 * model, loading its prefab in a coroutine coordinated through m_DestType and m_HolyLoading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FormSelectHoly : DataGridPagingBase 
{
    /// <summary>
    /// ShowHideSaveButton compares InsertUpdate only against ShowForm_Insert, so any other value,
    /// not just ShowForm_Update, shows the update button.
    /// </summary>
    public const int ShowForm_Insert = 0;
    public const int ShowForm_Update = 1;

    [HideInInspector]
    public int currentID = 0;

    [HideInInspector]
    public int InsertUpdate = 0;

    [HideInInspector]
    public int CurrentHolyID;

    [HideInInspector]
    public int CurrentGuildHasHolyType;

    public UILabel currentName;
    public UISprite currentIcon;
    public UILabel currentEffectText;

    public GameObject divSelected;
    public GameObject divSelectedEmpty;
    public GameObject BtnSelectedInsert;
    public GameObject BtnSelectedUpdate;

    /// <summary>
    /// Written into dataGridViewPaging.maxPage by SendCmdUpdateGridViewTotalPage on each dictionary
    /// or message refresh.
    /// </summary>
    private const int PageCount = 2;
    /// <summary>
    /// AddToRowLst skips transforms already in the list, so each row appears once.
    /// </summary>
    List<Transform> rowLst = new List<Transform>();
    [HideInInspector]
    public DataRowHoly currentRow;
    [HideInInspector]
    public int CurrentHolyLevel = 1;

    #region static object handle
    private static FormSelectHoly _Instance = null;
    /// <summary>
    /// Holds whichever form ran Awake last and stays null before any Awake.
    /// </summary>
    public static FormSelectHoly Instance
    {
        get { return FormSelectHoly._Instance; }
    }
    private void Awake()
    {
        FormSelectHoly._Instance = this;
    }
    #endregion

    private void Start()
    {
        CleanOldRows();

        // Page 1 is loaded directly here; InitDefaultData is what moves the paging control back to
        // page 1.
        Dictionary<int, GuildHolyInfo> dict = GuildClientDB.Instance.GetDataTable(1);
        { ShowGridView(dict); }
    }

    #region override
    public override void FillGridView_Event(int mCurrentPage)
    {
        // The page number goes straight to the local table lookup in SendCmdShowGVDataRow.
        SendCmdShowGVDataRow(mCurrentPage);
    }


    public override void SendCmdShowGVDataRow(int mCurrentPage)
    {
        Dictionary<int, GuildHolyInfo> dict = GuildClientDB.Instance.GetDataTable(mCurrentPage);
        { ShowGridView(dict); }
        return;
    }

    public override void SendCmdUpdateGridViewTotalPage()
    {
        dataGridViewPaging.maxPage = PageCount;
    }

    public override void CleanOldRows()
    {
        // Each grid row is expected to carry a DataRowHoly component, which is reset here.
        if (dataGridView.Count > 0)
        {
            foreach (Transform row in dataGridView)
            {
                DataRowHoly dr = row.GetComponent<DataRowHoly>();
                dr.ClearValue();
            }
        }
        // Clears highlights as well, so a row selected on an earlier page is not left marked.
        CleanSelectedStyle();
    }
    #endregion


    public override void CleanSelectedStyle()
    {
        if (dataGridView.Count > 0)
        {
            foreach (Transform row in dataGridView)
            {
                // Each row is expected to have a child named selectedRowStyle that marks
                // selection.
                Transform mselectedRow = row.FindChild("selectedRowStyle");
                mselectedRow.gameObject.SetActive(false);
            }
        }
    }
    public void InitDefaultData()
    {
        if (dataGridViewPaging != null)
        {
            // Only resets the paging state and its visuals; rows are reloaded by the paging event
            // or ShowGridView.
            currentPage = 1;
            dataGridViewPaging.currentPage = currentPage;
            dataGridViewPaging.UpdatePagingUIEffect();
        }
    }
    public void SetValueForRow(Transform row, GuildHolyInfo key)
    {
        DataRowHoly rGuildHoly = row.GetComponent<DataRowHoly>();
        rGuildHoly.SetValue(key, InsertUpdate, this.CurrentGuildHasHolyType, CurrentHolyLevel);
        // The row whose HolyType equals the guild's current type is highlighted after its values
        // are set.
        if (key.HolyType ==this.CurrentGuildHasHolyType)
        {
             rGuildHoly.On_SelectedRow(rGuildHoly.gameObject);
        }
    }

    public void ShowGridView(Dictionary<int, GuildHolyInfo> lst)
    {
        // Rows are cleared and the button and maxPage are refreshed before filling, so stale
        // values never survive a page change.
        FormCommon.Instance.Hide();
        CleanOldRows();
        ShowHideSaveButton();
        SendCmdUpdateGridViewTotalPage();
        if (lst != null && lst.Count > 0)
        {
            int i = 0;
            foreach (KeyValuePair<int, GuildHolyInfo> kv in lst)
            {
                GuildHolyInfo key = kv.Value;
                // Entries beyond the row count are skipped, and rows beyond the entry count stay
                // cleared; with 5 entries and 4 rows, the fifth entry in dictionary order is not
                // shown.
                if (i < dataGridView.Count)
                {
                    Transform row = dataGridView[i];
                    if (row != null)
                    {
                        SetValueForRow(row, key);
                    }
                }
                i++;
            }
        }
        else
        {
        }
    }
    /// <summary>
    /// Takes rows parsed from a message by GetList and, unlike the dictionary overload, leaves the
    /// save buttons untouched.
    /// </summary>
    public override void ShowGridView(MessageEventInfo info)
    {
        FormCommon.Instance.Hide();
        CleanOldRows();
        SendCmdUpdateGridViewTotalPage();
        List<GuildHolyInfo> lst = GetList(info.dict);
        if (lst.Count > 0)
        {
            int i = 0;
            foreach (GuildHolyInfo key in lst)
            {
                Transform row = dataGridView[i];
                if (row != null)
                {
                    SetValueForRow(row, key);
                }
                i++;
            }
        }
        else
        {
        }
    }

    public override void UpdateGridViewTotalPage(MessageEventInfo info)
    {
        if (dataGridViewPaging != null)
        {
            int totalPage = 0;
            if (info.dict.Count > 0)
            {
                foreach (KeyValuePair<int, object> kv in info.dict)
                {
                    // Each value overwrites totalPage, so the last entry decides; text that fails
                    // to parse gives 0, so {1:"3"} gives maxPage 3 while {1:"x"} gives 0.
                    int.TryParse(kv.Value.ToString(), out totalPage);
                }
            }
            dataGridViewPaging.maxPage = totalPage;
            dataGridViewPaging.ShowCurrentPage();
        }
    }

    public List<GuildHolyInfo> GetList(Dictionary<int, object> dict)
    {
        List<GuildHolyInfo> lst = new List<GuildHolyInfo>();
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> kv in dict)
            {
                GuildHolyInfo key = new GuildHolyInfo();

                //ID,Name, EffectText, HolyType
                string rowTxt = kv.Value.ToString();
                // For "7,Name,Text,2" this gives ID 7 and HolyType 2; a non-numeric ID or type
                // becomes 0 because TryParse outputs 0 on failure.
                string[] arr = rowTxt.Split(',');

                int ID = 0;
                int.TryParse(arr[0], out ID);

                key.ID = ID;
                key.Name = arr[1];
                key.EffectText = arr[2];
                int HolyType = 0;
                int.TryParse(arr[3], out HolyType);
                key.HolyType = HolyType;
                lst.Add(key);
            }
        }
        return lst;
    }



    public void ShowLeftDivInfo()
    {
        Hide_divSelectedEmpty();
        this.Show_divSelected();
    }

    public void ShowHideLeftDiv(int mInsertUpdate)
    {
        // Shows the empty-selection panel and hides the selected panel together with the preview
        // model.
        Show_divSelectedEmpty();
        this.Hide_divSelected();
    }


    #region local method
    public void AddToRowLst(Transform go)
    {
        if (!rowLst.Contains(go))
        {
            rowLst.Add(go);
        }
    }
    public void Show_divSelected()
    {
        if (divSelected != null)
        {
            divSelected.SetActive(true);
        }
        // The preview model is shown and hidden together with the selected panel.
        if (m_HolyModule != null)
        {
            m_HolyModule.SetActive(true);
        }
    }
    public void Show_divSelectedEmpty()
    {
        if (divSelectedEmpty != null)
        {
            divSelectedEmpty.SetActive(true);
        }
    }
    public void Hide_divSelected()
    {
        if (divSelected != null)
        {
            divSelected.SetActive(false);
        }
        if (m_HolyModule != null)
        {
            m_HolyModule.SetActive(false);
        }
    }
    public void Hide_divSelectedEmpty()
    {
        if (divSelectedEmpty != null)
        {
            divSelectedEmpty.SetActive(false);
        }
    }

    public void Show_BtnSelectedInsert()
    {
        if (BtnSelectedInsert != null)
        {
            BtnSelectedInsert.SetActive(true);
        }
    }
    public void Show_BtnSelectedUpdate()
    {
        if (BtnSelectedUpdate != null)
        {
            BtnSelectedUpdate.SetActive(true);
        }
    }
    public void Hide_BtnSelectedInsert()
    {
        if (BtnSelectedInsert != null)
        {
            BtnSelectedInsert.SetActive(false);
        }
    }
    public void Hide_BtnSelectedUpdate()
    {
        if (BtnSelectedUpdate != null)
        {
            BtnSelectedUpdate.SetActive(false);
        }
    }
    public void ShowHideSaveButton()
    {
        if (this.InsertUpdate == ShowForm_Insert)
        { this.Show_BtnSelectedInsert(); this.Hide_BtnSelectedUpdate(); }
        else
        { this.Show_BtnSelectedUpdate(); this.Hide_BtnSelectedInsert(); }

    }

    #endregion

    void Holy_Update_Click(GameObject go)
    {
        // With a cost of 100 and a VipGold of 80, the not-enough message shows and no dialog
        // opens.
        int curVip = Hero.MyHero.VipGold;
        int cost = Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond;
        if (cost > curVip)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
            return;
        }
        string txt = GameConfig.GetString("ID_Guild_Holy_Msg_1");
        // The cost is inserted into the configured message text before it is shown.
        txt = string.Format(txt, cost);
        GameUIMessageBox.DoMessageBox(txt, Holy_Update_Event_Click);
    }

    bool Holy_Update_Event_Click(bool b)
    {
        if (b)
        {
            // The update is sent only when the dialog returns true; the callback returns true
            // either way.
            FormHoly.Instance.SendCmd_UpdateGuildHoly();
        }
        return true;
    }

    void FormClose_Click(GameObject go)
    {
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(false);
        }
    }


    #region 图腾
    /// <summary>
    /// Latest requested type; -1 means no request yet, so the first real type always proceeds.
    /// </summary>
    int m_DestType = -1;
    GameObject m_HolyModule;
    public GameObject m_HolyPos;

    bool m_HolyLoading = false;
    public void UpdateHolyModule(int nType)
    {
        // A repeat request for the type already shown or pending does nothing.
        if (m_DestType == nType)
        {
            return;
        }
        m_DestType = nType;

        // A ready prefab is instantiated at once; otherwise preparation is requested and the
        // coroutine polls, which also covers a ready asset whose prefab is still null.
        if (AssetHolder.Instance.HasHolyAsset(nType))
        {
            GameObject pfHoly = AssetHolder.Instance.GetHolyPre(nType);
            if (pfHoly != null)
            {
                CreateHoly(pfHoly);
                return;
            }
        }
        else
        {
            AssetHolder.Instance.PrepareHolyAsset(nType);
        }

        // Only one poll runs at a time; a running poll notices a changed m_DestType when its
        // prefab arrives.
        if (!m_HolyLoading)
        {
            StartCoroutine(LoadHoly(nType));
        }
    }

    void CreateHoly(GameObject objPre)
    {
        if (m_HolyModule != null)
        {
            // The old model goes back to the pool first, so only one model sits under m_HolyPos.
            ObjectPool.poolHandle.DestroyObject(m_HolyModule);
        }

        m_HolyModule = ObjectPool.poolHandle.CreateObject(objPre, Vector3.zero, Quaternion.identity);
        // After parenting, local position and rotation are zeroed so the model sits exactly at
        // m_HolyPos.
        m_HolyModule.transform.parent = m_HolyPos.transform;
        m_HolyModule.transform.localPosition = Vector3.zero;
        m_HolyModule.transform.localRotation = Quaternion.identity;
    }

    IEnumerator LoadHoly(int nType)
    {
        m_HolyLoading = true;

        GameObject pfab = AssetHolder.Instance.GetHolyPre(nType);
        short nCount = 0;
        // Polls once per fixed update and gives up after 181 waits (nCount 0 to 180), clearing the
        // loading flag.
        while (pfab == null)
        {
            if (nCount > 180)
            {
                m_HolyLoading = false;
                yield break;
            }
            nCount++;
            yield return new WaitForFixedUpdate();
            pfab = AssetHolder.Instance.GetHolyPre(nType);
        }

        // If another type was requested while waiting, that newer type is loaded instead of
        // showing the stale one.
        if (nType == m_DestType)
        {
            CreateHoly(pfab);
        }
        else
        {
            int nNewType = m_DestType;
            StartCoroutine(LoadHoly(nNewType));
        }

        m_HolyLoading = false;
        yield return null;
    }

    #endregion
}
