/*
 * Drives the guild window's tab bar. Each tab button carries a GameObjectInfo whose ID, from 1 to
 * 6, picks both the highlighted style and the FormBaseInfo handler that opens the matching panel.
 * The selection style uses two parallel lists of plain and checked backgrounds, matched to tab IDs
 * by 1-based position. It also shows or hides the operation-management tab button and the
 * delete-guild button for permission control, and keeps the last non-blank permission text.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormBaseInfoTabCtrl : MonoBehaviour {
    /// <summary>
    /// private instance
    /// </summary>
    private static FormBaseInfoTabCtrl _Instance = null;
    //目前单位实例
    /// <summary>
    /// static instance
    /// </summary>
    public static FormBaseInfoTabCtrl Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// 按钮列表
    /// </summary>
    public GameObject btnTabList;
    /// <summary>
    /// Delete-guild button, toggled by Show_DeleteGuild and Hide_DeleteGuild.
    /// </summary>
    public GameObject purview_DeleteGuild;
    
    /// <summary>
    /// 按钮名称
    /// </summary>
    public const int TabName_1 = 1;
    /// <summary>
    /// These IDs are compared with GameObjectInfo.ID in Tab_Click and passed to ShowSelectedStyle;
    /// each also equals a 1-based position in tabBgLst and tabCheckedBgLst.
    /// </summary>
    public const int TabName_2 = 2;
    public const int TabName_3 = 3;
    public const int TabName_4 = 4;
    public const int TabName_5 = 5;
    public const int TabName_6 = 6;

    /// <summary>
    /// 窗体对象地址
    /// </summary>
    const string nameTab1 = "";
    const string nameTab2 = "";
    const string nameTab3 = "";
    const string nameTab4 = "";
    const string nameTab5 = "";
    /// <summary>
    /// Name of the child of btnTabList that HideOrShowTab toggles for the operation-management
    /// button.
    /// </summary>
    const string nameTab6 = "Tab_6";

    /// <summary>
    /// 带边框按钮选项的显示
    /// </summary>
    public List<Transform> tabBgLst;
    /// <summary>
    /// Must line up with tabBgLst: entry n is the selected look for tab n and is shown while entry
    /// n of tabBgLst is hidden.
    /// </summary>
    public List<Transform> tabCheckedBgLst;

    /// <summary>
    /// 记录当前页面
    /// </summary>
    public string currentPurview = string.Empty;
    #region 初始化
    // Use this for initialization
    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Marks tab 1 as selected at startup, matching the base-info tab that ShowGuildInfo opens.
        ShowSelectedStyle(TabName_1);
    }

    #endregion


    #region 待开发
    /// <summary>
    /// 待开发
    /// </summary>
    /// <param name="go"></param>
    public void btnDevelopment_Click(GameObject go)
    {
        // Only closes the guild shop panel and its shop window.
        FormBaseInfo.Instance.Hide_panel_GuildShop();
    }

    #endregion

    #region 权限控制

    public void SetPurview(string txt)
    {
        // Blank or whitespace-only text is ignored and the previous value is kept; a null argument
        // throws at Trim.
        if (txt.Trim() != string.Empty)
        {
            currentPurview = txt;
        }
    }

    #region 只有会长可以访问操作管理权限
    /// <summary>
    /// 隐藏操作管理标签 权限控制：只有会长可以看到操作管理权限按钮栏
    /// </summary>
    public void Hide_Tab6()
    {
        HideOrShowTab(nameTab6, false);
    }

    /// <summary>
    /// 显示操作管理标签 权限控制：只有会长可以看到操作管理权限按钮栏
    /// </summary>
    public void Show_Tab6()
    {
        HideOrShowTab(nameTab6, true);
    }

    /// <summary>
    /// 显示或者隐藏主按钮
    /// </summary>
    /// <param name="name"></param>
    private void HideOrShowTab(string name, bool b)
    {
        if (btnTabList != null)
        {
            // FindChild looks up the named child of btnTabList; a missing child is skipped without
            // error.
            Transform tf = btnTabList.transform.FindChild(name);
            if (tf != null)
            {
                tf.gameObject.SetActive(b);
            }
        }
    }
    #endregion

    /// <summary>
    /// 申请权限
    /// </summary>
    public void ApplyPurview()
    {
    }

    #region 删除公会
    /// <summary>
    /// 显示删除公会按钮
    /// </summary>
    public void Show_DeleteGuild()
    {
        if (purview_DeleteGuild != null)
        {
            purview_DeleteGuild.SetActive(true);
        }
    }
    
    /// <summary>
    /// 隐藏删除公会按钮
    /// </summary>
    public void Hide_DeleteGuild()
    {
        if (purview_DeleteGuild != null)
        {
            purview_DeleteGuild.SetActive(false);
        }
    }
    #endregion
    
    #endregion

    #region 显示/隐藏 按钮风格

    /// <summary>
    /// 显示边角
    /// </summary>
    /// <param name="id"></param>
    void ShowTabBgLst(int id)
    {
        if (tabBgLst.Count > 0)
        {
            // The counter i is 1-based, so id 3 hides the third plain background and shows all the
            // others. An id outside 1..Count shows every plain background. Null entries are
            // skipped but still counted.
            int i = 0;
            foreach (Transform tf in tabBgLst)
            {
                i++;
                if (i == id)
                {
                    if (tf != null)
                    {
                        tf.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (tf != null)
                    {
                        tf.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 边框隐藏
    /// </summary>
    /// <param name="index"></param>
    void HideTabCheckedBgLst(int index)
    {
        if (tabCheckedBgLst.Count > 0)
        {
            // Mirrors ShowTabBgLst: id 3 shows only the third checked background, and an
            // out-of-range id hides all of them.
            int i = 0;
            foreach (Transform tf in tabCheckedBgLst)
            {
                i++;
                if (i == index)
                {
                    if (tf != null)
                    {
                        tf.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (tf != null)
                    {
                        tf.gameObject.SetActive(false);
                    }
                }
            }

        }
    }


    /// <summary>
    /// 显示/隐藏 按钮风格
    /// </summary>
    public void ShowSelectedStyle(int id)
    {
        // When the two lists are aligned, the chosen tab swaps its plain background for the
        // checked one and every other tab shows the plain one.
        ShowTabBgLst(id);
        HideTabCheckedBgLst(id);
    }
    #endregion

    #region 显示窗体
    /// <summary>
    /// 标签点击事件
    /// </summary>
    /// <param name="go"></param>
    private void Tab_Click(GameObject go)
    {
        // Clicks from buttons without a GameObjectInfo are ignored; an ID outside 1..6 changes
        // only the style and opens no panel.
        GameObjectInfo info = go.GetComponent<GameObjectInfo>();
        if (info != null)
        {
            ShowSelectedStyle(info.ID);
            //显示公会信息
            if (info.ID == TabName_1)
            {
                // ShowGuildInfo(null) runs BaseInfo_Click and the tab-1 style again and skips
                // rebinding; fresh guild info is then requested from the server.
                FormBaseInfo.Instance.BaseInfo_Click();
                FormBaseInfo.Instance.ShowGuildInfo(null);
                FormBaseInfo.Instance.SendCmdGetGuildInfo();
            }
            //显示公会成员
            else if (info.ID == TabName_2)
            {
                FormBaseInfo.Instance.GuildMember_Click();
                // Each branch opens its panel first and then clears that tab's teaching help flag.
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Member, false);
            }
            //显示公会圣物
            else if (info.ID == TabName_3)
            {
                FormBaseInfo.Instance.GuildHoly_Click();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Totem, false);
            }
            //显示公会技能
            else if (info.ID == TabName_4)
            {
                FormBaseInfo.Instance.GuildSkill_Click();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Skill, false);
            }
            //显示会员商店
            else if (info.ID == TabName_5)
            {
                FormBaseInfo.Instance.GuildShop_Click();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Shop, false);
            }
            //显示操作管理
            else if (info.ID == TabName_6)
            {
                FormBaseInfo.Instance.ManageOperation_Click();
                UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Guild_Control, false);
            }

        }
    }
   #endregion
}
