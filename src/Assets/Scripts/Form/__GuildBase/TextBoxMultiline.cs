/*
 * Confirm and close handlers for a multiline text dialog: confirming with text sends the event ID
 * and the text to receiveGO, and every path closes the dialog through FormBaseInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextBoxMultiline : MonoBehaviour
{
    #region 共文本框组件

    public const int EventID_UpdateLeaveMessage = 1; //修改留言
    public const int EventID_Introduction = 2;//简介

    public UIInput txt;
    public Transform receiveGO;
    [HideInInspector]
    public int eventID;

    private void OK_Click(GameObject go)
    {
        if (receiveGO != null)
        {
            // Blank or whitespace-only input closes the dialog without sending anything.
            if (txt.text.Trim() == string.Empty)
            {
                FormBaseInfo.Instance.Hide_FormTextBoxMultiline();
                return;
            }
            //索引=0命令换 索引=1内容
            List<string> lst = new List<string>();
            lst.Add(eventID.ToString());
            lst.Add(txt.text);
            // The receiver gets a two-item list, ID then text; DontRequireReceiver means no error
            // is raised if receiveGO has no such method.
            receiveGO.SendMessage("UpdateMultilineMessage", lst, SendMessageOptions.DontRequireReceiver);
        }
        FormBaseInfo.Instance.Hide_FormTextBoxMultiline();
    }

    private void Close_Click(GameObject go)
    {
        FormBaseInfo.Instance.Hide_FormTextBoxMultiline();
    }
    #endregion
}
