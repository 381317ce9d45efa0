/*
 * Scene singleton that drives the guild UI's entry flow. Guild-creation events arrive as
 * key-indexed dictionaries, or as a status and message pair. Each one becomes a name-input box, a
 * plain notice, or a refusal whose OK button closes the guild windows. A name typed into the box
 * comes back through InsertGuild, which filters it, checks its length and opens the follow-up
 * form. Other scripts reach this object through Instance, which is only set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class GuildMain : MonoBehaviour
{
	#region Property
	public Transform rootPanel;
	#endregion

	#region Variable
	
	/// <summary>
	/// Assigned in Awake, so Instance is null until a GuildMain has awoken; with several instances,
	/// the one that woke last wins.
	/// </summary>
	static private GuildMain _Instance = null;

    /// <summary>
    /// 登录账号的角色ID
    /// </summary>
    [HideInInspector]
    public int LoginPlayerRoleID = 0;
    /// <summary>
    /// 登录账号的职务
    /// 0代表会长，1代表副会长 10代表军团成员
    /// </summary>
    [HideInInspector]
    public int LoginPlayerPost = 10;
	#endregion
	
	#region Method
	static public GuildMain Instance
	{
		get { return _Instance; }
	}
	
	void Awake()
	{
		_Instance = this;
	}
	void Start()
	{
		SetRootPanelZ();
	}
    /// <summary>
    /// 根节点放到350
    /// </summary>
    void SetRootPanelZ()
    {
        // Skips silently when no panel was assigned in the Inspector; note that x and y are also
        // reset to 0, not only z.
        if (rootPanel != null)
        {
            rootPanel.localPosition = new Vector3(0, 0, 350);
        }
    }
	/// <summary>
	/// 显示创建军团
	/// </summary>
	public void  ShowCreateNewGuild (MessageEventInfo info)
	{
        //创建军团的消息自定义，特殊处理
        Dictionary<int, object> dict = info.dict;
		// An empty dictionary shows nothing. Key 0 carries the status, key 1 the message, and
		// other keys are ignored; if key 0 is absent the status stays 0 and the last branch runs.
		if (dict.Count>0){
			int guidInfo = 0;
			string msg = string.Empty;
			foreach(KeyValuePair<int, object> item in dict)
			{
				if (item.Key == 0)
				{
					// int.Parse throws a FormatException if the value's text is not a whole
					// number.
					guidInfo = int.Parse(item.Value.ToString());
				}
				else if (item.Key == 1)
				{
					msg = item.Value.ToString();
				}
			}
			// Worked cases: status 1 opens the name input box, -1 shows the message text as given,
			// and 0 or any other negative value treats the message as a config key and shows a
			// refusal.
			if (guidInfo > 0)
			{
				//弹出军团创建框
				string Text1 = GameConfig.GetString("ID_Guild_Message_Create_UI_1");
				string Text2 = GameConfig.GetString("ID_Guild_Message_Create_UI_2");
				string Text3 = GameConfig.GetString("ID_Guild_Message_Create_UI_3");
				Text3 = string.Format(Text3, Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond);
				string s = Text1 + " \n" + Text2 + " \n" + Text3;
				//弹出输入框
				GameUIMessageBox.DoInputBox(s,InsertGuild,GameConfig.GetString("UICONFIRM"),"",INPUT_TYPE.NullType);
			}
			else if (guidInfo == -1)
			{
				//弹出提示框
				GameUIMessageBox.DoMessageOKBox(msg, null);
			}
			else 
			{
				// Here the message is a config key to look up, unlike the -1 branch, which shows
				// it verbatim.
				string _Context = GameConfig.GetString(msg);
				// Only this key's text gets the required grade formatted into it; Trim lets the
				// key match even with surrounding spaces.
				if (msg.Trim() == "ID_Guild_Message_Create_3") {
					_Context = string.Format(_Context, Hero.MyHero.RoleGuildInfo.CreateGuildNeedGrade);
				}
				//等级不够,返回
				GameUIMessageBox.DoMessageOKBox(_Context, BackPublicZone);
			}
		}
		
	}

    /// <summary>
    /// 显示创建军团
    /// </summary>
    /// <param name="isCan"></param>
    /// <param name="msg"></param>
    public void ShowCreateNewGuild(int isCan ,string msg)
    {
        // Same three-way branching as the dictionary overload, but the status arrives as an int,
        // so there is no parsing step to fail.
        if (isCan > 0)
        {
            //弹出军团创建框
            string Text1 = GameConfig.GetString("ID_Guild_Message_Create_UI_1");
            string Text2 = GameConfig.GetString("ID_Guild_Message_Create_UI_2");
            string Text3 = GameConfig.GetString("ID_Guild_Message_Create_UI_3");
            Text3 = string.Format(Text3, Hero.MyHero.RoleGuildInfo.CreateGuildNeedDiamond);
            string s = Text1 + " \n" + Text2 + " \n" + Text3;
            //弹出输入框
            GameUIMessageBox.DoInputBox(s, InsertGuild, GameConfig.GetString("UICONFIRM"), "", INPUT_TYPE.NullType);
        }
        else if (isCan == -1)
        {
            //弹出提示框
            GameUIMessageBox.DoMessageOKBox(msg, null);
        }
        else
        {
            string _Context = GameConfig.GetString(msg);
            if (msg.Trim() == "ID_Guild_Message_Create_3")
            {
                _Context = string.Format(_Context, Hero.MyHero.RoleGuildInfo.CreateGuildNeedGrade);
            }
            //等级不够,返回
            GameUIMessageBox.DoMessageOKBox(_Context, BackPublicZone);
        }
    }
	/// <summary>
	/// 输入新的军团名称
	/// </summary>
	/// <param name="bYes"></param>
	/// <param name="content"></param>
	/// <returns></returns>
	public bool InsertGuild(bool bYes,string content)
	{
        // Cancelling does nothing, and every path returns true.
        if (bYes)
        {
            string str = SensitiveWords.filter(content, true);
            // A null result from the filter counts as a rejected name: the error is shown and
            // nothing is stored or sent.
            if (str == null)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("OPENTEST_NameError"), null);
                return true;
            }
            // Stored before the length check, so a name that fails the check is still recorded
            // here.
            GuildlMsgHandler.Instance.CurrentGuildName = str;
            int len = str.Length;
            // Counts characters of the filtered string, e.g. 2 characters is rejected, 3 and 10
            // are accepted, 11 is rejected.
            if (len < 3 || len > 10)
            {
                //不让创建
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Create_7"), null);
            }
            else
            {
                //请求创建
                FormGuild.Instance.ShowHolyForm(str);
            }
            // Runs in both length branches and passes the raw input, not the filtered str.
            GuildlMsgHandler.Instance.RequestGuild_Validate_Name(content);
        }
		return true;
	}
	/// <summary>
	/// 关闭UI
	/// </summary>
	public void CloseGuildUI()
    {
        BackPublicZone();
    }
	/// <summary>
	/// 关闭公会所有的弹出框
	/// </summary>
	public bool BackPublicZone()
    {
        // Each window is tested first, so windows that do not exist yet are simply skipped.
        if (FormGuild.Instance)
        {
            FormGuild.Instance.SetShow(false);
        }
        if (FormBaseInfo.Instance)
        {
            //普通军团信息
            FormBaseInfo.Instance.HideAllTab();
            FormBaseInfo.Instance.Hide_FormBaseInfoAll();
        }
        if (FormHoly.Instance)
        {
            FormHoly.Instance.Hide();
        }
        if (GameUIEquipProperty.Instance)
        {
            GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
        }
     
        // Returns true so the method can serve as the OK-box callback in ShowCreateNewGuild.
        return true;
    }

	/// <summary>
	/// 弹出信息框
	/// </summary>
	/// <param name="info"></param>
	public void MessageBoxShow (MessageEventInfo info)
	{
		Dictionary<int, object> dict = info.dict;
		string message = string.Empty;
		// Keys are ignored and each value overwrites the last, so only the value enumerated last
		// is looked up as a config key.
		if (dict.Count>0){
			foreach(KeyValuePair<int, object> item in dict)
			{
				message = item.Value.ToString();
			}
		}
		message =GameConfig.GetString(message);
		GameUIMessageBox.DoMessageOKBox(message, null);
	}

	/// <summary>
	/// 向服务端发送消息
	/// </summary>
	/// <param name="dict"></param>
	public void SendCmd(Dictionary<byte, object> dict)
	{
        // Every request sent through here uses the same fixed code 184, with the dictionary passed
        // on as is.
        Game.Instance.SendToServer(184, dict, false);
	}
	#endregion
}
