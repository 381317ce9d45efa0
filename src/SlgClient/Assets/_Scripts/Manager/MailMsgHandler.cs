/*
 * Client side of the mail protocol. The Request methods build a byte-keyed parameter dictionary
 * with the operation code and send it to the server. ProcessOperationResponse receives the answers
 * and routes each operation code to its own handler. Handlers update the hero's mailbox, show a
 * localized message box for result codes, and post events to the mail panel through SendEventToUI,
 * which drops them when no panel exists. The only state is the lazily created instance and the
 * send timestamp read by IsOutSendInterval.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using System;
using Hashtable = System.Collections.Hashtable;

public class MailMsgHandler
{
    private static MailMsgHandler m_Instance = null;
    /// <summary>
    /// Created on first access. Every handler and request goes through this one instance, which
    /// also holds m_SendTick.
    /// </summary>
    public static MailMsgHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MailMsgHandler();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// A Time.time value in seconds; 0 or less means no send yet. This class only reads it, in
    /// IsOutSendInterval.
    /// </summary>
    public float m_SendTick = 0.0f;

    //服务器返回命令        
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // The operation code arrives under OpResponseCode, and codes without a case are ignored.
        // Each handler reads its own result code from OpResponseCode2.
        byte code = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode];

        switch (code)
        {
            case (byte)MAIL_OPERTAION_ID.MOI_LIST:
                ProcessMailListMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_SEND:
                ProcessMailSendMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_REMOVE:
                ProcessMailRemoveMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_DETAIL:
                ProcessMailDetailMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_NEW:
                ProcessMailNewMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_TAKE:
                ProcessMailTakeMailMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_CLEAR:
                ProcessMailClearMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_REJECT_MAIL:
                ProcessMailRejectMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_AGREE_INVITE:
                ProcessMailAgreeInviteMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_INVITE:
                ProcessMailInviteMsg(operationResponse);
                break;

            case (byte)MAIL_OPERTAION_ID.MOI_INVITE_GUILD:
                ProcessMailInviteGuildMsg(operationResponse);
                break;
        }


    }

    void ProcessMailListMsg(OperationResponse operationResponse)
    {
        //(byte)16 列表


        Hero.MyHero.m_MailBox.ClearAllMail();

        // The full list replaces the local mailbox, which was cleared just above, so mails missing
        // from the response disappear. Each value of the table under key 16 is one mail's field
        // table.
        Hashtable listmail = (Hashtable)operationResponse.Parameters[(byte)16];

        foreach (var i in listmail.Values)
        {
            Hashtable sendermail = (Hashtable)i;
            MailData tmpData = new MailData();
            // Each entry must carry every field read here, because a missing Hashtable key yields
            // null and the unboxing cast then throws.
            tmpData.UId = (int)sendermail[(byte)5];
            tmpData.MailType = (MAIL_TYPE)(int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_TYPE];
            tmpData.SenderName = (string)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_SENDER];

            string buff = (string)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_BORNTIME];
            // DateTime.Parse uses the current culture and throws if the string does not match it.
            tmpData.BornTime = DateTime.Parse(buff);
            tmpData.MailState = (int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_STATE];
            // Only the item ID comes with the list. Count, price and price type are filled in
            // later by the detail reply.
            tmpData.ItemUID = (int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_ITEMID];

            Hero.MyHero.m_MailBox.AddMail(tmpData);
        }

        // One list event is sent after all mails are added, with mail ID 0.
        SendEventToUI(MAIL_UIEVENT_TYPE.MUET_LIST, 0);
    }

    void ProcessMailSendMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        // Each known result shows its message. The MUET_SEND event is posted afterwards for every
        // result, including unknown ones.
        switch ((MAIL_SEND_RLT)sendResponse)
        {
            case MAIL_SEND_RLT.MSR_SUCCEED:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_SEND_OK"), null);
                break;

            case MAIL_SEND_RLT.MSR_INVALID_TARGET:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_TAG"), null);
                break;

            case MAIL_SEND_RLT.MSR_CONTENT_LEN:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_CONTEND_LEN"), null);
                break;

            case MAIL_SEND_RLT.MSR_INVALID_ITEM:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_ITEM"), null);
                break;

            case MAIL_SEND_RLT.MSR_ITEM_NOTENOUGH:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_ITEM_LESS"), null);
                break;

            case MAIL_SEND_RLT.MSR_TARGET_BOXFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_TAG_FULL"), null);
                break;

            case MAIL_SEND_RLT.MSR_CHARGE:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_CHARGE_LESS"), null);
                break;

            case MAIL_SEND_RLT.MSR_ITEM_BAND:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_ITEM_BAND"), null);
                break;

            case MAIL_SEND_RLT.MSR_NO_SELF:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_NO_SELF"), null);
                break;

            case MAIL_SEND_RLT.MSR_ITEMMAIL_MAX:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_ITEMMAIL_MAX"), null);
                break;
            case MAIL_SEND_RLT.MSR_SYSTEM_CLOSED:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_SYSTEM_CLOSED"), null);
                break;
           
        }
        SendEventToUI(MAIL_UIEVENT_TYPE.MUET_SEND, 0);
    }

    void ProcessMailRemoveMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        // The mail ID is read before the switch, so it must be present even for failures, though
        // it is used only on success.
        int nMailId = (int)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];
        switch ((MAIL_REMOVE_RLT)sendResponse)
        {
            // Only a successful removal changes the local mailbox. The failure cases leave it as
            // it was.
            case MAIL_REMOVE_RLT.MRR_SUCCEED:
                Hero.MyHero.m_MailBox.RemoveMail(nMailId);
                SendEventToUI(MAIL_UIEVENT_TYPE.MUET_MAILREMOVE, nMailId);
                break;

            case MAIL_REMOVE_RLT.MRR_INVALID_MAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                break;

            case MAIL_REMOVE_RLT.MRR_HASITEM:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_HAS_ITEM"), null);
                break;
        }
    }

    /// <summary>
    /// Fills in a mail's content and item data on demand. The list and new-mail replies carry only
    /// the summary fields.
    /// </summary>
    void ProcessMailDetailMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        int nMailId = (int)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];

        switch ((MAIL_DETAIL_RLT)sendResponse)
        {
            case MAIL_DETAIL_RLT.MDR_SUCCEED:
                {
                    // The mail's fields come in a nested table under key 4. The mailbox lookup
                    // uses the ID inside that table, while the UI event below uses the outer ID.
                    Hashtable sSyncPlayerDetail = (Hashtable)operationResponse.Parameters[(byte)4];
                    int mailId = (int)sSyncPlayerDetail[(byte)(char)MAIL_VALUE_CODE.MSC_UID];
                    MailData curMail = Hero.MyHero.m_MailBox.GetMailById(mailId);
                    // A detail for a mail not held locally is logged and dropped without a UI
                    // event.
                    if (curMail == null)
                    {
                        UnityEngine.Debug.Log("Mail Detail Id " + mailId);
                        return;
                    }
                    curMail.MailContent = (string)sSyncPlayerDetail[(byte)(char)MAIL_VALUE_CODE.MSC_CONTENT];
                    // HasGetDetail records that this mail's content has now been filled in.
                    curMail.HasGetDetail = true;
                    // State 0 moves to 1 when the detail arrives. State 2 is set by a successful
                    // take, and any other state is kept.
                    if (curMail.MailState == 0)
                    {
                        curMail.MailState = 1;
                    }
                    // Item fields are only overwritten when the detail carries an item ID, so a
                    // mail without one keeps the values it had.
                    if (sSyncPlayerDetail.ContainsKey((byte)MAIL_VALUE_CODE.MSC_ITEMID))
                    {
                        curMail.ItemUID = (int)sSyncPlayerDetail[(byte)MAIL_VALUE_CODE.MSC_ITEMID];
                        curMail.ItemCount = (int)sSyncPlayerDetail[(byte)MAIL_VALUE_CODE.MSC_ITEMNUM];
                        curMail.ItemPrice = (int)sSyncPlayerDetail[(byte)MAIL_VALUE_CODE.MSC_ITEMPRICE];

                        int nPriceType = (int)sSyncPlayerDetail[(byte)MAIL_VALUE_CODE.MSC_ITEMPRICE_TYPE];

                        curMail.PriceType = (PRICE_TYPE)nPriceType;
                    }

                    SendEventToUI(MAIL_UIEVENT_TYPE.MUET_GETDETAIL, nMailId);
                }
                break;

            case MAIL_DETAIL_RLT.MDR_INVALID_MAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                break;
        }
    }

    void ProcessMailNewMsg(OperationResponse operationResponse)
    {
        // The pushed mail's fields arrive in a table under key 7.
        Hashtable sendermail = (Hashtable)operationResponse.Parameters[(byte)7];
        MailData tmpData = new MailData();
        tmpData.UId = (int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_UID];
        tmpData.MailType = (MAIL_TYPE)(int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_TYPE];
        tmpData.SenderName = (string)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_SENDER];

        string buff = (string)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_BORNTIME];
        tmpData.BornTime = DateTime.Parse(buff);
        tmpData.MailState = (int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_STATE];
        tmpData.ItemUID = (int)sendermail[(byte)(char)MAIL_VALUE_CODE.MSC_ITEMID];

        // The mail is stored locally only when the mailbox's FirstRequestList flag is set. The
        // zone notice below does not depend on this flag.
        if (Hero.MyHero.m_MailBox.FirstRequestList)
        {
            Hero.MyHero.m_MailBox.AddMail(tmpData);
        }

        //邮件列表中插入新邮件
        if (GameUIZone.Instance != null)
        {
            // Enabling the TweenScale on freshMail starts its animation. The MUET_MAILNEW event is
            // posted only while GameUIZone exists.
            GameUIZone.Instance.freshMail.GetComponent<TweenScale>().enabled = true;
            SendEventToUI(MAIL_UIEVENT_TYPE.MUET_MAILNEW, tmpData.UId);
        }

    }

    /// <summary>
    /// Only success changes local state, and it leaves the mail in the box with state 2 rather than
    /// removing it.
    /// </summary>
    void ProcessMailTakeMailMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        int nMailId = (int)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];

        switch ((MAIL_TAKE_RLT)sendResponse)
        {
            case MAIL_TAKE_RLT.MTR_SUCCEED:
                MailData curMail = Hero.MyHero.m_MailBox.GetMailById(nMailId);
                // State 2 marks the item as taken. The mail is looked up by the ID sent with the
                // response.
                curMail.MailState = 2;
                SendEventToUI(MAIL_UIEVENT_TYPE.MUET_ITEM_TAKEN, nMailId);
                break;

            case MAIL_TAKE_RLT.MTR_INVALID_MAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                break;

            case MAIL_TAKE_RLT.MTR_NOITEM:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_NO_ITEM"), null);
                break;

            case MAIL_TAKE_RLT.MTR_HASTOKEN:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_ITEM_TOKED"), null);
                break;

            case MAIL_TAKE_RLT.MTR_FULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_BAG_FULL"), null);
                break;

            case MAIL_TAKE_RLT.MTR_NOTENOUGH_MONEY:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_TAKE_NOMONEY"), null);
                break;
        }
    }

    void ProcessMailClearMsg(OperationResponse operationResponse)
    {
        // For a clear, the MSC_UID parameter holds a table whose values are the removed mail IDs.
        // Each ID is removed locally, and one MUET_CLEAR event follows.
        Hashtable deleteIdList = (Hashtable)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];
        foreach (var i in deleteIdList.Values)
        {
            Hero.MyHero.m_MailBox.RemoveMail((int)i);
        }
        SendEventToUI(MAIL_UIEVENT_TYPE.MUET_CLEAR, 0);
    }

    /// <summary>
    /// 玩家处理邮件返回数据
    /// </summary>
    /// <param name="operationResponse"></param>
    void ProcessMailRejectMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        int nMailId = (int)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];

        switch ((MAIL_REJECT_RLT)sendResponse)
        {
            // As with removal, only success changes the mailbox and notifies the panel.
            case MAIL_REJECT_RLT.MRR_SUCCEED:
                Hero.MyHero.m_MailBox.RemoveMail(nMailId);
                SendEventToUI(MAIL_UIEVENT_TYPE.MUET_REJECT, nMailId);
                break;

            case MAIL_REJECT_RLT.MRR_INVALID_MAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                break;

            //邮件中没有可以处理的东西
            case MAIL_REJECT_RLT.MRR_NOITEM:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_REJECT_NEEDITEM"), null);
                break;

            case MAIL_REJECT_RLT.MRR_PLAYERMAIL_ONLY:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_REJECT_NOTPLAYER"), null);
                break;

            case MAIL_REJECT_RLT.MRR_SELFMAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_REJECT_SELF"), null);
                break;
                
        }
    }

    /// <summary>
    /// 玩家同意好友邀请发回的返回
    /// </summary>
    /// <param name="operationResponse"></param>
    void ProcessMailAgreeInviteMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        int nMailId = (int)operationResponse.Parameters[(byte)(char)MAIL_VALUE_CODE.MSC_UID];

        switch ((MAIL_AGREEINVITE_RLT)sendResponse)
        {

            case MAIL_AGREEINVITE_RLT.MAR_SUCCEED:
                break;
            //找不到对应的ID
            case MAIL_AGREEINVITE_RLT.MAR_INVALID_MAIL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                return;         //SendEventToUI后邮件会被删除，所以这两条必须返回
            //邮件类型不对
            case MAIL_AGREEINVITE_RLT.MAR_WRONGTYPE:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_WRONGTYPE"), null);
                return;
            //对方玩家不存在
            case MAIL_AGREEINVITE_RLT.MAR_NOPLAYER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_NOPLAYER"), null);
                break;
            //我的好友数量已达上限
            case MAIL_AGREEINVITE_RLT.MAR_FRIENDFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_FRIENDFULL"), null);
                break;

            //对方玩家已经下线
            case MAIL_AGREEINVITE_RLT.MAR_OFFLINE:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_OFFLINE"), null);
                break;
            //公会解散
            case MAIL_AGREEINVITE_RLT.MAR_NOGUID:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_NOGUILD"), null);
                break;

            //公会没有空位了
            case MAIL_AGREEINVITE_RLT.MAR_GUILDFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_GUILDFULL"), null);
                break;

            //在应用窗口
            case MAIL_AGREEINVITE_RLT.MAR_ONAPP:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_ONAPP"), null);
                break;

            //自己已经有公会
            case MAIL_AGREEINVITE_RLT.MAR_HASGUILD:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_HASGUILD"), null);
                break;

            //对方数量已达上限
            case MAIL_AGREEINVITE_RLT.MAR_TARGETFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_TARGETFULL"), null);
                break;
        }
        // Reached for success, for every result that breaks, and for unknown codes. Only invalid
        // mail and wrong type skip it.
        SendEventToUI(MAIL_UIEVENT_TYPE.MUET_AGREE, nMailId);
    }


    /// <summary>
    /// 玩家发送好友邀请发回的返回
    /// </summary>
    /// <param name="operationResponse"></param>
    void ProcessMailInviteMsg(OperationResponse operationResponse)
    {
        byte sendResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];

        // Friend invite results only show a message. No mailbox change or UI event follows.
        switch ((MAIL_INVITE_RLT)sendResponse)
        {

            case MAIL_INVITE_RLT.MIR_SUCCEED:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_OK"), null);
                break;
            //好友数量已达上限
            case MAIL_INVITE_RLT.MIR_FRIENDFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_FRIENDFULL"), null);
                break;
            //对方玩家不存在
            case MAIL_INVITE_RLT.MIR_NOPLAYER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_NOPLAYER"), null);
                break;
            //对方玩家已经下线
            case MAIL_INVITE_RLT.MIR_OFFLINE:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_OFFLINE"), null);
                break;
        }
    }

    /// <summary>
    /// 邀请对方加入公会
    /// </summary>
    /// <param name="operationResponse"></param>
    void ProcessMailInviteGuildMsg(OperationResponse operationResponse)
    {
        byte nResponse = (byte)operationResponse.Parameters[GameDefine.Key.OpResponseCode2];
        // Guild invite results are read with the friend-invite result type, and they likewise only
        // show a message.
        switch ((MAIL_INVITE_RLT)nResponse)
        {

            case MAIL_INVITE_RLT.MIR_SUCCEED:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_OK"), null);
                break;
            //公会没有空位了
            case MAIL_INVITE_RLT.MIR_GUILDFULL:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
                break;
            //对方玩家不存在
            case MAIL_INVITE_RLT.MIR_NOPLAYER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_NOPLAYER"), null);
                break;
            //对方玩家已经下线
            case MAIL_INVITE_RLT.MIR_OFFLINE:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_OFFLINE"), null);
                break;
            //没有资格邀请对方加入公会
            case MAIL_INVITE_RLT.MIR_GUILDNOPOWER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVITE_GUILDNOPOWER"), null);
                break;
        }
    }
    //////////////////////////////////////////////

    //请求获取邮件列表
    public void RequestMailList()
    {
        // Each request puts the operation under the OpCode key and uses the shared mail message
        // ID. The matching Process method handles the reply through ProcessOperationResponse.
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();

        opParam.Add(GameDefine.Key.OpCode, (byte)(byte)MAIL_OPERTAION_ID.MOI_LIST);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //请求发送邮件
    public void RequestSendMail(string sReceiver, string sContent, int nItemid, int nNum, int nPrice, int nPriceType)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_SEND);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_RECEIVER, sReceiver);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_CONTENT, sContent);

        // Item ID, count, price and price type are always sent, whatever their values.
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_ITEMID, nItemid);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_ITEMNUM, nNum);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_ITEMPRICE, nPrice);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_ITEMPRICE_TYPE, nPriceType);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //删除邮件
    public void RequestRemoveMail(int mailId)
    {
        // Remove, detail, take and reject each send only the mail ID under MSC_UID, and their
        // replies echo it back under the same key.
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_REMOVE);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_UID, mailId);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //请求邮件详细
    public void RequestMailDetail(int mailId)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_DETAIL);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_UID, mailId);

        UnityEngine.Debug.Log("RequestMailDetail " + mailId);
        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //领取邮件物品
    public void RequestTakeItem(int mailId)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_TAKE);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_UID, mailId);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //清空邮件
    public void RequestClearMail(int nClearType)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_CLEAR);
        // The clear type goes under MSC_CONTROL. The reply lists the removed IDs rather than
        // echoing this value.
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_CONTROL, nClearType);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //拒绝邮件
    public void RequestRejectMail(int nMailId)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_REJECT_MAIL);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_UID, nMailId);

        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);

    }

    //通知UI
    void SendEventToUI(MAIL_UIEVENT_TYPE nTypes, int mailid)
    {
        // Because of the Unity object check, events are lost, not queued, while the mail panel
        // does not exist.
        if (UIMailPanelControl.Instance)
        {
            UIMailPanelControl.Instance.AddNewEvent(nTypes, mailid);
        }

    }

    /// <summary>
    /// 客户端玩家同意邀请发往服务器
    /// </summary>
    /// <param name="nMailId"></param>
    public void RequestAgreeInvite(int nMailId)
    {
        // Agreeing to an invite sends only the mail ID. Its reply ends with MUET_AGREE for most
        // results.
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_AGREE_INVITE);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_UID, nMailId);


        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);
    }

    /// <summary>
    /// 向对方发送邀请加入公会的邮件
    /// </summary>
    /// <param name="targetName"></param>
    public void RequestMailGuildInvite(string targetName)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_INVITE_GUILD);
        // Guild and friend invites name only the receiver. Their replies come back as
        // MOI_INVITE_GUILD and MOI_INVITE.
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_RECEIVER, targetName);
        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);
    }

    /// <summary>
    /// 向对方发送好友邀请的邮件
    /// </summary>
    /// <param name="targetName"></param>
    public void RequestMailFriendInvite(string targetName)
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add(GameDefine.Key.OpCode, (byte)MAIL_OPERTAION_ID.MOI_INVITE);
        opParam.Add((byte)MAIL_VALUE_CODE.MSC_RECEIVER, targetName);
        Game.Instance.SendToServer(GameDefine.c2gw_MailProcessMsg, opParam, true);
    }

    /// <summary>
    /// 是否已经过了发送间隔
    /// </summary>
    /// <returns></returns>
    public bool IsOutSendInterval()
    {
        // Example: with m_SendTick at 20.0, a call at Time.time 20.6 returns false and one at 21.0
        // returns true.
        if (m_SendTick <= 0.0f)
        {
            return true;
        }

        if (Time.time - m_SendTick >= 1.0f)
        {
            return true;
        }
        
        return false;
    }
    
}
