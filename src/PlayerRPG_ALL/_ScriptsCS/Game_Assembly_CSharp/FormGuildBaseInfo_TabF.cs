/*
 * Edits the guild introduction and leave message through a shared multiline text box. Each button
 * opens the box with a type. The box calls UpdateMultilineMessage with that type and the text,
 * which sends non-blank text to the matching request. The server's replies reach
 * UpdateIntroduction or UpdateLeaveMessage, which switch back to the base info tab and ask for the
 * guild info again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FormGuildBaseInfo_TabF : MonoBehaviour
{
    private static FormGuildBaseInfo_TabF _Instance = null;
    public static FormGuildBaseInfo_TabF Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }

    public void UpdateIntroduction_Click()
    {
        FormBaseInfo.Instance.Show_FormTextBoxMultiline(EnumFormTextBoxMultilineType.Guild_Introduction);
    }
    private void UpdateIntroduction_Click_Event(string txt)
    {
        if (txt.Trim() != string.Empty)
        {
            GuildlMsgHandler.Instance.RequestGuild_Introduction(txt);
        }
    }
    public void UpdateLeaveMessage_Click()
    {
        FormBaseInfo.Instance.Show_FormTextBoxMultiline(EnumFormTextBoxMultilineType.Guild_LeaveMessage);
    }
    /// <summary>
    /// 操作之后回调事件
    /// </summary>
    public void UpdateMultilineMessage(List<string> lst)
    {
        // Expects lst[0] to hold the box type as a number and lst[1] the text, so a list shorter
        // than two throws. A type that does not parse becomes 0 and, like any type other than
        // Guild_Introduction, is sent as a leave message.
        int iMode = 0;
        int.TryParse(lst[0], out iMode);
        string txt = lst[1];
        if (txt.Trim() != string.Empty)
        {
            if (iMode == (int)EnumFormTextBoxMultilineType.Guild_Introduction)
            {
                UpdateIntroduction_Click_Event(txt);
            }
            else
            {
                UpdateLeaveMessage_Click_Event(txt);
            }
        }
    }
    private void UpdateLeaveMessage_Click_Event(string txt)
    {
        if (txt.Trim() != string.Empty)
        {
            GuildlMsgHandler.Instance.RequestGuild_Leave_Message(txt);
        }
    }
    public void UpdateIntroduction(MessageEventInfo info)
    {
        FormBaseInfo.Instance.BaseInfo_Click();
        FormBaseInfo.Instance.SendCmdGetGuildInfo();
    }
    public void UpdateLeaveMessage(MessageEventInfo info)
    {
        FormBaseInfo.Instance.BaseInfo_Click();
        FormBaseInfo.Instance.SendCmdGetGuildInfo();
    }
}
