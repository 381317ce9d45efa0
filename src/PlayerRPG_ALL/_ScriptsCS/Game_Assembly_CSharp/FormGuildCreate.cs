/*
 * Shows the guild creation form and sends guild creation requests, each through
 * Game.Instance.SendToServer under OperationCode.Guild. A name check goes under GuildInsertCheck
 * with the bare name. Creation goes under GuildInsert as the saved account and the name joined by
 * a comma, so account "ab12" and name "Wolves" give "ab12,Wolves".
 */
using UnityEngine;
using System.Collections.Generic;

public class FormGuildCreate : MonoBehaviour
{
    public GameObject mainForm;
    public UIInput txtName;

    private static FormGuildCreate _Instance = null;
    public static FormGuildCreate Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }
    void Start()
    {
        // The form starts hidden until SetShow(true) is called.
        SetShow(false);
    }

    public void SetShow(bool bShow)
    {
        if (mainForm != null)
        {
            mainForm.SetActive(bShow);
        }
    }

    public void SendCmdInsertGuild(string name)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)ParameterCode.GuildInsertCheck, name);
        SendCmd(dict);
    }

    public void SendCmdCreateOK(string name)
    {
        if(name != string.Empty)
        {
            Dictionary<byte, object> dict = new Dictionary<byte, object>();
            // The account is the string stored under SAV_AC in PlayerPrefs.
            string account = PlayerPrefs.GetString("SAV_AC");
            string strPara = account + "," + name;
            dict.Add((byte)ParameterCode.GuildInsert, strPara);
            SendCmd(dict);
        }
    }

    public void SendCmdCreateOK()
    {
        // Unlike the overload above, this one sends even when the input text is empty.
        if (txtName != null)
        {
            Dictionary<byte, object> dict = new Dictionary<byte, object>();
            string account = PlayerPrefs.GetString("SAV_AC");
            string strPara = account + "," + txtName.text;
            dict.Add((byte)ParameterCode.GuildInsert, strPara);
            SendCmd(dict);
        }
    }

    private void SendCmd(Dictionary<byte, object> dict)
    {
        Game.Instance.SendToServer((byte)OperationCode.Guild, dict, true);
    }
}
