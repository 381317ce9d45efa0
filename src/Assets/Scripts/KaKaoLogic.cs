/*
 * Sends Kakao-related requests to the game server and turns the replies into client state and UI
 * messages. Each request method builds a parameter dictionary whose Index entry names a
 * KakaoOpType sub-operation, then sends it under OperationCode.Kakao. The reply reaches
 * ProcessOperationResponse, which reads the sub-operation from parameter key 1 and branches on it.
 * Reply handlers write into list and map fields of KakaoManager.Instance, then post an MPETypes
 * event through MultiplayManager so open UI panels can redraw from that shared data. Result codes
 * are shown through GameUIMessageBox using GameConfig string keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ExitGames.Client.Photon;     // required so that this file can access ReturnCode in side OperationResponse

public class KakaoMsgHandler
{
    /// <summary>
    /// Created on the first read of Instance, not when the class loads.
    /// </summary>
    private static KakaoMsgHandler m_Instance = null;
    public KakaoMsgHandler()
    {

    }

    public static KakaoMsgHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new KakaoMsgHandler();
            }

            return m_Instance;
        }
    }

 

    #region EXIT_GAMES_CALLBACKS

    /// <summary>
    /// Entry point for Kakao replies. A reply without parameter key 1 is ignored. Otherwise the
    /// byte there picks the case, and a value that matches no case has no effect.
    /// </summary>
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        if (operationResponse.Parameters.ContainsKey((byte)1) == false)
            return;

        byte actionType = (byte)operationResponse.Parameters[(byte)1];

        
        switch(actionType)
        {
            case (byte)KakaoOpType.KAKAO_REQUEST_SEND_DATA:
                {
                    Debug.Log("KAKAO_REQUEST_SEND_DATA START ");
                    // Key 2 maps a long ID to a time string for each send record. The list is
                    // cleared before the null check, so a null table leaves it empty and listeners
                    // still get KAKAO_CSP_SENDLIST.
                    Dictionary<long, string> htData = (Dictionary<long, string>)operationResponse.Parameters[(byte)2];

                    KakaoManager.Instance.m_lstCSPSendData.Clear();
                    if (htData == null)
                    {
                        Debug.Log("KAKAO_REQUEST_SEND_DATA NO DATA");
                    }
                    else
                    {
                        Debug.Log("KAKAO_REQUEST_SEND_DATA : " + htData.Count.ToString());
                        foreach (KeyValuePair<long, string> iter in htData)
                        {
                            long yyyyID = (long)iter.Key;
                            string strTime = (string)iter.Value;

                            Debug.Log(iter.Value);

                            KakaoCSPBase data = new KakaoCSPBase();
                            data.brirovoID = yyyyID;
                            // If the string cannot be parsed, TryParse leaves dt at
                            // DateTime.MinValue. A cooldown check such as UpdateTime's
                            // dt.AddHours(2) < DateTime.Now then treats that entry as long
                            // expired.
                            DateTime.TryParse(strTime , out data.dt);
                            KakaoManager.Instance.m_lstCSPSendData.Add(data);
                        }
                    }
                }
                MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_CSP_SENDLIST);
                break;

            case (byte)KakaoOpType.KAKAO_REQUEST_PLAYER_INFO:
                {
                    // Key 3 maps each ID to a nested table of role fields read by byte keys: 1 is
                    // the name, 5 the level, 3 the role type and 29 the Value shown beside the
                    // TIP_EQUIPSCORE label. If a key is missing or holds another type, its cast
                    // throws.
                    Hashtable htData = (Hashtable)operationResponse.Parameters[(byte)3];
                    foreach (DictionaryEntry iter in htData)
                    {
                        long savelID = (long)iter.Key;
                        Hashtable htRole= (Hashtable)iter.Value;

                        KakaoGameRoleBase role = new KakaoGameRoleBase();
                        role.brirovoID = savelID;
                        role.RoleName= (string)htRole[(byte)1];
                        role.Level= (int)htRole[(byte)5];
                        role.RoleType = (byte)htRole[(byte)3];
                        role.Value = (int)htRole[(byte)29];

                        // Stored under the ID so game-player slots can find it with
                        // GetRoleByBriroVoID. The KAKAO_LOAD_ROLEINFO event that follows lets
                        // slots still lacking role data look again.
                        KakaoManager.Instance.m_roleData[savelID] = role;
                    }
                }
                MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_LOAD_ROLEINFO);
                break;

            case (byte)KakaoOpType.KAKAO_SEND_CSP:
                {
                    // 记录onCD
                    long uid = (long)operationResponse.Parameters[(byte)4];

                    // The reply only carries the target ID (key 4), so the send time is stamped
                    // locally with DateTime.Now. The two-hour countdown in
                    // UIKakaoGamePlayerSlot.UpdateTime runs from this value: a send at 10:00
                    // checked at 11:15 shows 0:45 left.
                    KakaoCSPBase data = new KakaoCSPBase();
                    data.brirovoID = uid;
                    data.dt = DateTime.Now;
                    KakaoManager.Instance.m_lstCSPSendData.Add(data);

                    MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_CSP_SENDLIST);

                    Debug.Log("KAKAO_SEND_CSP OK TO " + uid);
                }
                break;

            case (byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA:
                {
                    // The list is cleared first. When key 2 is null or empty, the method returns
                    // at once without posting KAKAO_CSPLIST, so an open CSP panel keeps the rows
                    // it drew before.
                    KakaoManager.Instance.m_lstCSPRecvData.Clear();

                    Hashtable htData = (Hashtable)operationResponse.Parameters[(byte)2];
                    if (htData == null || htData.Count <= 0)
                    {
                        Debug.Log("yyyyyyyy");
                        return;
                    }

                    // Keys are cast to int during enumeration. The nested table uses int keys 0
                    // (sender role name) and 1 (time string), not byte keys as in the other
                    // replies.
                    foreach (int key in htData.Keys)
                    {
                        int accountID = key;
                        Hashtable htParam = (Hashtable)htData[key];
                        string roleName = (string)htParam[0];
                        string strTime = (string)htParam[1];
                        Debug.Log(string.Format("KAKAO_REQUEST_RECV_DATA {0} {1} {2}", accountID, roleName, strTime));

                        KakaoCSPBase data = new KakaoCSPBase();
                        data.UID = accountID;
                        data.RoleName = roleName;
                        DateTime.TryParse(strTime , out data.dt);
                        KakaoManager.Instance.m_lstCSPRecvData.Add(data);
                    }
                }
                MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_CSPLIST);
                break;

            case (byte)KakaoOpType.KAKAO_RECV_CSP:
                {
                    // Key 5 carries the list index the server handled. It is passed to
                    // RemoveRecvCSP before KAKAO_CSPLIST triggers a redraw.
                    int nIndex = (int)operationResponse.Parameters[(byte)5];
                    Debug.Log("KAKAO_RECV_CSP OK index " + nIndex);

                    KakaoManager.Instance.RemoveRecvCSP(nIndex);
                }

                MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_CSPLIST);
                break;
            case (byte)KakaoOpType.KAKAO_LOG:
                {
                    // Key 5 holds a KAKAO_ERROR_RLT code. ShowResultBox ignores zero and codes
                    // without configured text.
                    byte rlt = (byte)operationResponse.Parameters[(byte)5];
                    ShowResultBox((KAKAO_ERROR_RLT)rlt);
                }
                break;
            case (byte)KakaoOpType.KAKAO_REQUEST_INVITE_LIST:
                {
                    // 回执
                    KakaoManager.Instance.m_bRequestKakaoInvitedData = true;

                    // The m_bRequestKakaoInvitedData flag, set just above, stops
                    // GameUIKakao.SetCurStatus from requesting this list again. The invited IDs
                    // are rebuilt from scratch here.
                    KakaoManager.Instance.m_lstKakaoInvited.Clear();

                    // Key 0 is a byte count. The key-3 table is read only when the count is above
                    // zero, and only its values are kept; UIKakaoFriendSlot compares those values
                    // with kakaoID.
                    byte dataCount = (byte)operationResponse.Parameters[(byte)0];
                    Debug.Log("KAKAO_REQUEST_INVITE_DATA  " + dataCount);
                    if (dataCount > 0)
                    {
                        Hashtable htData = (Hashtable)operationResponse.Parameters[(byte)3];

                        foreach (DictionaryEntry invited in htData)
                        {
                            KakaoManager.Instance.m_lstKakaoInvited.Add((string)invited.Value);
                        }
                    }

                    MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_FRIENDLIST);
                }
                break;

            case (byte)KakaoOpType.KAKAO_INVITE_KAKAOFRIEND:
                {
                    InviteFriendResult(operationResponse);
                }
                break;

            case (byte)KakaoOpType.KAKAO_INVITE_CODE:
                {
                    // Unlike the cases above, the result comes from the response's ReturnCode
                    // rather than from a parameter.
                    InviteCodeGiftResult((byte)operationResponse.ReturnCode);
                }
                break;
        }
    }
    #endregion EXIT_GAMES_CALLBACKS

    /// <summary>
    /// Maps IC_RESULT codes to message keys. A code that matches none of the four branches shows
    /// nothing.
    /// </summary>
    void InviteCodeGiftResult(byte bRec)
    {
        if (bRec == (byte)IC_RESULT.OK)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KAKAO_VOUCHER_OK"), null);
        }
        else if (bRec == (byte)IC_RESULT.NONEXIST_CODE)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KAKAO_INVAILD_CODE"), null);
        }
        else if (bRec == (byte)IC_RESULT.BAG_NO_ROOM)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null); 
        }
        else if (bRec == (byte)IC_RESULT.HAD_USED_TWO)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("KAKAO_INVITE_TWO"), null); 
        }
    }

    /// <summary>
    /// On success, reads the invited player's uid from key 8 and forwards it with
    /// KAKAO_INVITE_KAKAOFRIEND; UIKakaoFriendSlot formats it into the invitation text. On any
    /// other code, the enum member name becomes the GameConfig key. A code with no matching member
    /// turns into its digits as the key, per Enum.ToString.
    /// </summary>
    void InviteFriendResult(OperationResponse operationResponse)
    {
        byte rltCode = (byte)operationResponse.ReturnCode;

        if (rltCode == (byte)KaKaoInviteResult.Kaka_Inivte_OK)
        {
            int uid = (int)operationResponse.Parameters[(byte)8];

            MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_INVITE_KAKAOFRIEND, uid);
        }
        else
        {
            KaKaoInviteResult rlt = (KaKaoInviteResult)rltCode;
            string strRlt = rlt.ToString();

            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString(strRlt), null);
            MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_INVITE_KAKAOFRIEND_FAIL);
        }
    }

    /// <summary>
    /// Sends the code under the Amount parameter; GameUIKakao.VoucherCodeHandler has already parsed
    /// it to int. The reply is routed by KAKAO_INVITE_CODE to InviteCodeGiftResult.
    /// </summary>
    public void KakaoGetInviteCodeGift( int nInviteCode )
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_INVITE_CODE);
        cost.Add((byte)(byte)OperationParameterCode.Amount, nInviteCode);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }


    /// <summary>
    /// Passes the caller's table unchanged under RecentRankInfo. The reply fills KakaoManager role
    /// data through the KAKAO_REQUEST_PLAYER_INFO case.
    /// </summary>
    public void KakaoRequestPlayerInfo(Hashtable htData)
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_REQUEST_PLAYER_INFO);
        cost.Add((byte)(byte)OperationParameterCode.RecentRankInfo, htData);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 请求KAKAO好友数据
    public void KaKaoRequestInviteData()
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_REQUEST_INVITE_LIST);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 邀请KAKAO好友
    public void KaKaoInviteFriend(string kakaoID)
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_INVITE_KAKAOFRIEND);
        cost.Add((byte)(byte)OperationParameterCode.KakaoInvite,kakaoID);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 获取CSP发送记录
    public void KaKaoRequestCSPSendData()
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_REQUEST_SEND_DATA);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }



    // 发送CSP
    public void KaKaoSendCsp(long AccountID)
    {
        // The server echoes the target ID in key 4, which the KAKAO_SEND_CSP case uses to start
        // the local cooldown.
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_SEND_CSP);
        cost.Add((byte)(byte)OperationParameterCode.AccountID, AccountID);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 获取CSP收到记录
    public void KaKaoRequestRecvData()
    {
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 获取去CSP
    public void KaKaoRecvCsp(int nIdx,string sName)
    {
        // Sends both the index and the role name. The reply's key-5 index is what the
        // KAKAO_RECV_CSP case passes to RemoveRecvCSP.
        Dictionary<byte, object> cost = new Dictionary<byte, object>();
        cost.Add((byte)(byte)OperationParameterCode.Index, (byte)KakaoOpType.KAKAO_RECV_CSP);
        cost.Add((byte)(byte)OperationParameterCode.ListIdx, (int)nIdx);
        cost.Add((byte)(byte)OperationParameterCode.RoleName,sName);
        Game.Instance.SendToServer((byte)OperationCode.Kakao, cost, true);
    }

    // 显示结果
    void ShowResultBox( KAKAO_ERROR_RLT eRlt )
    {
        // A zero code means there is nothing to report, so no box appears.
        if ((byte)eRlt == 0)
            return ;

        string strRlt = eRlt.ToString();
        string strText = GameConfig.GetString(strRlt);
        // A GetString result that is empty or "UNKNOWN" is treated as missing text and suppresses
        // the box.
        if (strText == string.Empty || strText == "UNKNOWN")
            return;

        GameUIMessageBox.DoMessageOKBox(strText, null);
    }
}
