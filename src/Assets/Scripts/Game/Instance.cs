using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game : ExitGames.Client.Photon.IPhotonPeerListener
{
#if UNITY_EDITOR
    public const string LOGINSERVERIP = "203.0.113.10:4530";
#else
     public const string LOGINSERVERIP = "203.0.113.10:4530";
#endif
    public const string LOGINSERVERAPPNAME = "LoginServer";
    public const string GAMESERVERAPPNAME = "Lite";

    public bool isKorea = false;

    public int ZoneID = 0;

    #region Start
    public static readonly Game Instance = new Game();

    private Game()
    {
        ZoneID = 0;
        Connected = false;
        IsNetGame = false;
        m_MonsterSendPosData = new float[4];
    }


    public bool Connected
    {
        get;
        private set;
    }
    #endregion End

    #region 帧同步属性
    public bool IsNetGame
    {
        get;
        set;
    }

    public bool IsMultiPlayer
    {
        get
        {
            return (IsNetGame);
        }
        set
        {

        }
    }
    #endregion

    #region 成员变量

    ExitGames.Client.Photon.PhotonPeer peer;
    System.Threading.Thread oThread;
	public long yyy_uid = 0;
	public int yyy_clientver = 0;
	public string yyy_clientsdk;

	public bool IsEnterLoginYYY = false;

    // 第一个IP的验证
    public bool IsEnterLoginServer = false;

    // GameServer的验证
    public bool IsEnterGameServer = false;

	public bool yyy_isAppstore = false;

    public float[] m_MonsterSendPosData;

    public bool useTcp = true;

    private string AppName = "Lite";

    public string GameServerIP
    {
        get;
        set;
    }
    #endregion

    #region Method

	public int gs_iosVer = 1;
	public int gs_apkVer = 1;
	public int gs_unityVer = 1;
	public int telvira_serverSeq = 1;

    public void GameAppExit()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        if (yyy_clientsdk == "91")
        {
            AppServerController.Instance.ExitApp();
        }
        else
        {
            AppServerController.Instance.LoginOut();

            Application.Quit();
        }
    }

    public void DebugReturn(ExitGames.Client.Photon.DebugLevel level, string debug)
    {
        Debug.LogError(debug);
    }

    private void ConnectError(string resone)
    {
        Debug.Log(resone);

        Connected = false;
    }

    public void OnStatusChanged(ExitGames.Client.Photon.StatusCode statusCode)
    {
        switch (statusCode)
        {
            case ExitGames.Client.Photon.StatusCode.Connect:
                {
                    Connected = true;
                    IsNetGame = true;
                    MultiplayManager.Instance.AddNewEvent(MPETypes.CONNECTSERVER_OK);
                    break;
                }
            case ExitGames.Client.Photon.StatusCode.Disconnect:
                {
                    OnDisconnect();
                    if (Instance.IsNetGame == true)
                    {
                        MultiplayManager.Instance.AddNewEvent(MPETypes.DISCONNECT);
                    }
                    else
                    {
                        MultiplayManager.Instance.AddNewEvent(MPETypes.CONNECTSERVER_FAIL);
                        ConnectError("Disconnect(ed) peer.state: " + peer.PeerState);
                    }
                    break;
                }
            case ExitGames.Client.Photon.StatusCode.ExceptionOnConnect:
                {
                    ConnectError("Exception_Connect(ed) peer.state: " + peer.PeerState);
                    MultiplayManager.Instance.AddNewEvent(MPETypes.NETWORKERROR);
                    break;
                }
            case ExitGames.Client.Photon.StatusCode.Exception:
                {
                    MultiplayManager.Instance.AddNewEvent(MPETypes.NETWORKERROR);
                    break;
                }
            case ExitGames.Client.Photon.StatusCode.SendError:
                {
                    MultiplayManager.Instance.AddNewEvent(MPETypes.NETWORKERROR);
                    break;
                }
            default:
                {
                    Debug.Log("PeerStatusCallback: " + statusCode);
                    break;
                }
        }
    }

    private void OnDisconnect()
    {
        if (IsEnterGameServer)
        {
            IsEnterGameServer = false;
        }
        else if (IsEnterLoginServer)
        {
            IsEnterLoginServer = false;
        }
    }

    /// <summary>
    /// 服务器操作返回消息。
    /// </summary>
    /// <param name="operationResponse"></param>
    public void OnOperationResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
    {
        MsgReceiveQueue.Instance.EnterData(operationResponse);
    }

    public void OnEvent(ExitGames.Client.Photon.EventData eventData)
    {

        EventDataQueue.Instance.EnEventData(eventData);
    }
    
    #endregion

    #region 操作
    public bool StartNewConnect(string gameserverIP, string appName)
    {
        if (Connected)
        {
            Disconnect();
        }

        GameServerIP = gameserverIP;
        AppName = appName;
        return Connect();
    }


    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <returns></returns>
    public bool Connect()
    {
        if (peer == null)
        {
            if (useTcp == true)
            {
                peer = new ExitGames.Client.Photon.PhotonPeer(this, ExitGames.Client.Photon.ConnectionProtocol.Tcp);
            }
            else
            {
                peer = new ExitGames.Client.Photon.PhotonPeer(this, ExitGames.Client.Photon.ConnectionProtocol.Udp);
            }
            peer.TimePingInterval = 2000;
            peer.SentCountAllowance = 10000;
            peer.DisconnectTimeout = 120000;
            peer.CrcEnabled = true;
        }
        else if (peer.PeerState != ExitGames.Client.Photon.PeerStateValue.Disconnected)
        {
            return false;
        }
        MultiplayManager.Instance.AddNewEvent(MPETypes.CONNECTSERVER_START);

        peer.DebugOut = ExitGames.Client.Photon.DebugLevel.ERROR;
        if (useTcp == false)
        {
            GameServerIP = GameServerIP.Replace("4530", "5055");
        }

        if (!peer.Connect(GameServerIP, AppName))
        {
            Debug.Log("Connect Fail");
            return false;
        }
        if (oThread != null)
        {
            // the pump ends its loop once it is no longer oThread (Thread.Abort is not supported on .NET)
            System.Threading.Thread pump = oThread;
            oThread = null;
            pump.Join();
        }

        oThread = new System.Threading.Thread(Instance.Update);

        oThread.Priority = System.Threading.ThreadPriority.Highest;
        oThread.Start();
        return true;
    }

    public void Disconnect()
    {
        if (oThread != null)
        {
            // the pump ends its loop once it is no longer oThread (Thread.Abort is not supported on .NET)
            System.Threading.Thread pump = oThread;
            oThread = null;
            pump.Join();
        }
        if (peer != null)
        {
            if (Connected || peer.PeerState != ExitGames.Client.Photon.PeerStateValue.Connected)
            {
                peer.Disconnect();

                // 强制结束
                peer = null;

                Connected = false;
            }
        }
    }

    int m_SendCount;
    int m_TotalSend;
    int m_SendInterval;

    public void Update()
    {
        while (oThread == System.Threading.Thread.CurrentThread)
        {
            PeerOpCustomData opcustomData;
            EventDataQueue.Instance.DeOpCustomData(out opcustomData);
            m_SendCount = 0;
            while (opcustomData != null)
            {
                peer.OpCustom(opcustomData.cmd, opcustomData.dData, opcustomData.bReliable);

                if (m_SendCount++ >= 50)
                {
                    break;
                }
                EventDataQueue.Instance.DeOpCustomData(out opcustomData);
            }

            while (peer.DispatchIncomingCommands())
            {
            }
 
            this.m_SendInterval = (this.m_SendInterval == 0) ? 1 : 0;
            if (this.m_SendInterval >= 1)
            {
                peer.SendAcksOnly();
            }
            if (m_TotalSend > 5 || this.m_SendInterval >= 1)
            {
                peer.SendOutgoingCommands();
            }
            System.Threading.Thread.Sleep(15);
        }
    }

    public void SendOnPauseCommand(byte onFocus)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(244, onFocus);
        SendToServer(242, packet, true);
    }
    ///封包帐号
    public bool AuthAccount(string strAccount, string strPassowrd, string strCPU, string strGPU, long nPlatformUserID, string strPlatformSDK, int nClientVer, int nUnityVer)
    {
        if (Connected == false)
            return false;
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(0, strAccount);
        packet.Add(1, strPassowrd);
        packet.Add(2, ZoneID);
        packet.Add(4, nPlatformUserID);
        packet.Add(5, strPlatformSDK);
        packet.Add(6, nClientVer);
        packet.Add(7, nUnityVer);

        return SendToServer(248, packet, true);
    }
    #region Server
    public void GetServerList(long userID, int page, bool isIOS)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0xFF, E_CLG_COMMAND_TYPE.CL_GET_SERVERLIST);
        packet.Add(253, userID);
        packet.Add(250, page);
        packet.Add(249, isIOS ? (byte)1 : (byte)0);
        SendToServer(243, packet, true);
    }

    public void GetServerRecommandList(long userID, bool isIOS)
    {
    }

    public void GetServerRegionNum()
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0xFF, E_CLG_COMMAND_TYPE.CL_GET_REGION_NUM);
        packet.Add(253, yyy_uid);
        packet.Add(249, yyy_isAppstore ? (byte)1 : (byte)0);

        SendToServer(243, packet, true);
    }

    public void GetServerLastInfo(int serverid, long userID, bool isIOS)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0xFF, E_CLG_COMMAND_TYPE.CL_GET_SERVERLASTSERVER);
        packet.Add(253, userID);
        packet.Add(254, serverid);
        packet.Add(249, isIOS ? (byte)1 : (byte)0);

        SendToServer(243, packet, true);
    }

    public bool GetRoleListInfo()
    {
        if (Connected == false)
            return false;
        return SendToServer(247, null, true);
    }
    #endregion

    #region Role
    public bool CreateRole(string strRoleName, int nType, int nSex, int nHead)
    {
        if (Connected == false)
            return false;

        RoleLoginDataHandle.Instance.SaveCreateRoleInfo(nType, nSex, strRoleName, nHead);

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, strRoleName);
        packet.Add(3, nType);
        packet.Add(4, nSex);
        packet.Add(24, nHead);

        return SendToServer(246, packet, true);
    }

    public bool SelectRole(int roleID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, roleID);

        RoleLoginDataHandle.Instance.SetEnterGameRole(roleID);

        return SendToServer(245, packet, true);
    }
	
	public bool LeaveRoom()
	{
        if (Connected == false)
            return false;

        return SendToServer(237, null, true);
	}
    public bool ReturnToRoleList()
    {
        if (Connected == false)
            return false;

        return SendToServer(236, null, true);
    }
    #endregion

    #region Item
    public bool SaveItemData()
    {
        if (Connected == false)
            return false;

        byte index = 0;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        Hashtable htItem = new Hashtable();

        int i = 0, nCount = 0;
        nCount = Hero.MyHero.myRoleData.Equipments.Length;
        for (i = 0; i < nCount; ++i)
        {
            InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
            if (item != null)
            {
                if (item.IsUpdated == true)
                {
                    Hashtable itemInfo = new Hashtable();

                    itemInfo.Add((byte)1, item.ItemUID);
                    itemInfo.Add((byte)2, 1);     //worn in body
                    itemInfo.Add((byte)3, i);     //index of equip

                    htItem.Add(index++, itemInfo);
                }
            }
        }


        //backpack
        nCount = Hero.MyHero.HeroBackpack.MaxCountOfBackpack;
        for (i = 0; i < nCount; ++i)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
            if (item != null)
            {
                if (item.IsUpdated == true)
                {
                    Hashtable itemInfo = new Hashtable();

                    itemInfo.Add((byte)1, item.ItemUID);
                    itemInfo.Add((byte)2, 2);     //worn in bag
				
				htItem.Add(index++, itemInfo);
                    item.IsUpdated = false;
                }
            }
        }

        packet.Add(0, (byte)5);
        packet.Add(15, htItem);

        return SendToServer(180, packet, true);
    }

    public bool GetItemData()
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(0, (byte)1);

        return SendToServer(180, packet, true);
    }
    #endregion

    public bool RequestTalent(TALENT_OP_CODE opCode, int nTalentID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)opCode);
        if (opCode == TALENT_OP_CODE.LEARN)
        {
            packet.Add(2, nTalentID);
        }

        return SendToServer(232, packet, true);
    }

    public bool RequestLearnTalent(Hashtable talents)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)TALENT_OP_CODE.LEARN_MULITY);
        packet.Add(3, talents);

        return SendToServer(232, packet, true);
    }

    public bool RequestSkill(SKILL_OP_CODE opCode, int nSkillID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)opCode);
        if (opCode == SKILL_OP_CODE.LEARN || opCode == SKILL_OP_CODE.SOUL_LEARN)
        {
            packet.Add(2, nSkillID);
        }

        return SendToServer(231, packet, true);
    }

    public bool RequestSkillAddSoul(int nSkillID, int nSoulValue)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)SKILL_OP_CODE.SKILL_SOUL_ADD);
        packet.Add(2, nSkillID);
        packet.Add(6, nSoulValue);

        return SendToServer(231, packet, true);
    }

    public bool RequestShopItemList()
    {
        if (Connected == false)
            return false;

        return SendToServer(230, null, true);
    }
    public bool RequestBuyShopGoodID(int goodID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, goodID);
        packet.Add(2, 0);
        return SendToServer(229, packet, true);
    }
	public bool RequestGuildShopList(byte nSort)
	{
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

		packet.Add(1, (byte)1);
		packet.Add(2, nSort);
		return SendToServer(151, packet, true);
	}
	public bool RequestBuyGuildItem(int nID, int nAmount)
	{
		if(nAmount <=0)
			return false;
		
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
		
		packet.Add(1, (byte)2);
		packet.Add(4, nID);
		packet.Add(5, nAmount);
		return SendToServer(151, packet, true);
	}
    public bool RequestBuyShopGoodID2(int goodID, int item_amount)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, goodID);
        packet.Add(4, item_amount);
        packet.Add(2, 0);
        return SendToServer(229, packet, true);
    }
    public bool RequestBuyGoodByBaseID(int baseID, int item_amount)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, 0);
        packet.Add(4, item_amount);
        packet.Add(2, baseID);
        return SendToServer(229, packet, true);
    }

    public bool RequestExchangeItemList(int nType)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add((byte)ExchangeCode.MSG_DATE_KEY, string.Empty);
        packet.Add((byte)ExchangeCode.MSG_SHOP_TYPE, nType);
        return SendToServer(157, packet, true);
    }

    public bool RequestBuyExchangeGoodID(int goodID, int exchangeID, int nType)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)ExchangeCode.MSG_EXCHANGE_ID, goodID);
        packet.Add((byte)ExchangeCode.MSG_SHOP_ID, exchangeID);
        packet.Add((byte)ExchangeCode.MSG_ITEM_AMOUNT, 1);
        packet.Add((byte)ExchangeCode.MSG_SHOP_TYPE, nType);
        return SendToServer(157, packet, true);
    }
    public bool RequestBuyExchangeGoodID2(int goodID, int exchangeID, int item_amount, int nType)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)ExchangeCode.MSG_EXCHANGE_ID, goodID);
        packet.Add((byte)ExchangeCode.MSG_SHOP_ID, exchangeID);
        packet.Add((byte)ExchangeCode.MSG_ITEM_AMOUNT, item_amount);
        packet.Add((byte)ExchangeCode.MSG_SHOP_TYPE, nType);
        return SendToServer(157, packet, true);
    }

    public bool RquestDeleteRole(int RoleID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(0, RoleID);
        return SendToServer(228, packet, true);
    }

    #region Friend
    public bool RequestFriendData()
    {
        if (Connected == false)
            return false;

        Hero.MyHero.ClearFriends();
        Hero.MyHero.ClearFriendNotify();
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add((byte)IFLDDATA.OP_TYPE, FriendOPType.OP_GET_FRIENDLIST);

        return SendToServer(165, packet, true);
    }
    #endregion

    public bool RequestUnlockSlot()
    {
        if (Connected == false)
            return false;

        return SendToServer(227, null, true);
    }

    public bool RequestTask(TASK_OP_CODE code, int nTaskID = 0)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);
        packet.Add(3, nTaskID);

        return SendToServer(223, packet, true);
    }

    //更新任务进度
    public void UpdateTaskPhase(RoleTaskData updatedata)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)TASK_OP_CODE.TASK_ADDPHASE);
        packet.Add(4, updatedata.nCurrentPhase);
        packet.Add(3, updatedata.TaskData.nTaskID);

        SendToServer(223, packet, true);
    }

    //声明立即任务
    public void NewTask(int nTaskID, int nTaskPhase)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)TASK_OP_CODE.TASK_NEWTASK);
        packet.Add(3, nTaskID);
        packet.Add(4, nTaskPhase);

        SendToServer(223, packet, true);
    }

    public void SendBeadNumber(int nNumber)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(0, nNumber);

        SendToServer(217, packet, true);
    }

    public bool QueryGameVersion()
    {
        return SendToServer(218, null, true);
    }


    public bool SendToServer(byte cmd, Dictionary<byte, object> dt, bool bSendReliable = true)
    {
        if (Connected == false)
        {
            return false;
        }

        if (cmd == 163)
        {
            MailMsgHandler.Instance.m_SendTick = Time.time;
        }
		EventDataQueue.Instance.EnOpCustomData(cmd, dt, bSendReliable);
        return true;
    }
    #endregion

    #region 拍卖交易所
    public bool TryAuctionItem(InvGameItem item, bool isGold, int fixPrice, int bidPrice, int nAmount)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, item.ItemUID);
        packet.Add((byte)AuctionCode.FIELD_KIND_OF_OPERATION, isGold ? (int)E_AUCTION_OP_KIND.KIND_GOLD : (int)E_AUCTION_OP_KIND.KIND_GOLD_COIN);
        packet.Add((byte)AuctionCode.FIELD_BID_PRICE, bidPrice);
        packet.Add((byte)AuctionCode.FIELD_FIXED_PRICE, fixPrice);
        packet.Add((byte)AuctionCode.FILED_ITEM_TYPE, item.GetAuctionItemType());
        packet.Add((byte)AuctionCode.FIELD_AMOUNT_OF_ITEM, nAmount);

        return SendToServer(211, packet, true);
    }

    public bool SearchAuctionItem(int nType, bool isGold, int minPrice, int maxPrice, int quality, int nMinLevel, int nMaxLevel)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_KIND_OF_OPERATION, isGold ? (int)E_AUCTION_OP_KIND.KIND_GOLD : (int)E_AUCTION_OP_KIND.KIND_GOLD_COIN);
        packet.Add((byte)AuctionCode.FIELD_SEARCH_MAXIMUM_PRICE, maxPrice);
        packet.Add((byte)AuctionCode.FIELD_SEARCH_MINIMUM_PRICE, minPrice);
        packet.Add((byte)AuctionCode.FILED_ITEM_TYPE, nType);
        packet.Add((byte)AuctionCode.FILED_QUALITY, quality);
        packet.Add((byte)AuctionCode.FIELD_SEARCH_MAXIMUM_LEVEL, nMaxLevel);
        packet.Add((byte)AuctionCode.FIELD_SEARCH_MINIMUM_LEVEL, nMinLevel);

        return SendToServer(212, packet, true);
    }

    public bool RequestBuyFixAuction(long auctionID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_AUCTION_SERIAL_NUMBER, auctionID);

        return SendToServer(209, packet, true);
    }

    public bool RequestMyAuctionRecord(int nPage)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_PAGE_NUMBER_FOR_REQUEST, nPage);

        return SendToServer(210, packet, true);
    }

    public bool RequestReceiveItem(long auctionID, int dealType)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_AUCTION_SERIAL_NUMBER, auctionID);
        packet.Add((byte)AuctionCode.FIELD_DEAL_TYPE, dealType);

        return SendToServer(208, packet, true);
    }

    public bool RequestBuyBidAuction(long auctionID, int bidPrice)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_AUCTION_SERIAL_NUMBER, auctionID);
        packet.Add(9, bidPrice);

        return SendToServer(200, packet, true);
    }

    public bool RequestMyBidInfo()
    {
        if (Connected == false)
            return false;

        return SendToServer(199, null, true);
    }

    public bool RequestMySellInfo()
    {
        if (Connected == false)
            return false;

        return SendToServer(198, null, true);
    }

    public bool RequestAuctionCancel(long auctionID)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add((byte)AuctionCode.FIELD_KIND_OF_OPERATION, (int)E_AUCTION_OP_KIND.KIND_CANCEL);
        packet.Add((byte)AuctionCode.FIELD_AUCTION_SERIAL_NUMBER, auctionID);

        return SendToServer(211, packet, true);
    }
    #endregion

    public bool RequestAddBagpage()
    {
        if (Connected == false)
            return false;

        return SendToServer(226, null, true);
    }

    public bool RequestAddSkillpage()
    {
        if (Connected == false)
            return false;

        return SendToServer(222, null, true);
    }

    public bool RequestAddWarehousepage()
    {
        if (Connected == false)
            return false;

        return SendToServer(221, null, true);
    }

    public bool RequestPayVipgold(int nVipGold, VIPMONEY_OPERATION eType)
    {
        if (Connected == false)
            return false;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0xF5, nVipGold);
        packet.Add(0xF4, (int)eType);

        return SendToServer(196, packet, true);
    }

    public bool RequestGetTicketPrice(int nTicketLevel, int nTicketTimes)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, nTicketLevel);
        packet.Add(2, nTicketTimes);

        return SendToServer(195, packet, true);
    }
    public void RequestGetTicketItem(int nTicketLevel, int nTicketTimes)
    {
        SendToServer(194, null, true);
    }

    public bool HeroRevive(byte nReviveType, int nData)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(0xF4, nReviveType);
        packet.Add(0xF5, nData);

        return SendToServer(167, packet, true);
    }

    #region multiplay

    #region multiplay
    public void RequestAddCSP(int nLevel)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, nLevel);

        SendToServer(188, packet, true);
    }
    #endregion

    #region Team
    //创建，离开，解散队伍
    public void RequestTeamOperation(CODE_TEAM_TYPE code)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);
        SendToServer(187, packet, true);
    }

    //接受或拒绝邀请
    public void RequestResponseTeamInvite(int nTeamID, bool bAgree)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, bAgree ? (byte)1 : (byte)2);
        packet.Add(3, nTeamID);
        SendToServer(187, packet, true);
    }

    //队长邀请玩家
    public void RequestTeamInvitePlayer(string targetPlayer)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)CODE_TEAM_TYPE.TEAM_INVITE);
        packet.Add(4, targetPlayer);

        SendToServer(187, packet, true);
    }

    //队长踢人
    public void RequestTeamKickPlayer(int nPlayerID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)CODE_TEAM_TYPE.TEAM_KICK);
        packet.Add(3, nPlayerID);

        SendToServer(187, packet, true);
    }

    public void RequestTeamSelectStory(int nStoryID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)CODE_TEAM_TYPE.TEAM_SELECTSTORY);
        packet.Add(9, nStoryID);

        SendToServer(187, packet, true);
    }
    #endregion

    #region StoryRoom
    public void RequestStoryRoom(CODE_STORY_ROOM_TYPE code, int nParam)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);
        if (code == CODE_STORY_ROOM_TYPE.TRIGGER_ACTIVE)
        {
            packet.Add(3, nParam);
        }

        SendToServer(174, packet, true);
    }
    #endregion

    #region SurvivalRoom
    public void RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE code)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);

        SendToServer(173, packet, true);
    }
    #endregion

    #region NianRoom
    public void RequestNianRoom(CODE_NIAN_ROOM_TYPE code)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);

        SendToServer(178, packet, true);
    }
    #endregion

    #region Survival
    public void RequestSurvival(CODE_SURVIVAL_TYPE code)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)code);

        SendToServer(206, packet, true);
    }
    #endregion

    #region DayEvent
    public void RequestDayEventAward(int num)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)DAYEVENT_OP_CODE.CS_REQUEST_AWARD);
        packet.Add(4, (byte)num);

        SendToServer(201, packet, true);
    }
    #endregion

    public string GetNetInfo()
    {
        if (peer == null)
        {
            return string.Empty;
        }

        return string.Format("Dispath:{0} Send:{1} Msg:{2}\nSize:{3}KB\nRes:{4} tp:{5}\nEv:{6} tp:{7} \nRTT:{8}\nSTATUS:{9}",
            peer.TrafficStatsGameLevel.LongestDeltaBetweenDispatching,
            peer.TrafficStatsGameLevel.LongestDeltaBetweenSending,
            peer.TrafficStatsGameLevel.TotalMessageCount,
                (peer.TrafficStatsGameLevel.TotalByteCount / 1024.0f).ToString("f2"),
            peer.TrafficStatsGameLevel.LongestOpResponseCallback,
            peer.TrafficStatsGameLevel.LongestOpResponseCallbackOpCode,
            peer.TrafficStatsGameLevel.LongestEventCallback,
            peer.TrafficStatsGameLevel.LongestEventCallbackCode,
            peer.RoundTripTime,
            peer.PeerState.ToString()
            );
    }

    //进入指定地图
    public void RequestEnterRoom(int nMapID)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, nMapID);
        SendToServer(179, packet, true);
    }

    public void ConfirmRoomReturn(bool bCheckTeam)
    {
        Time.timeScale = 1;

		if(bCheckTeam && Hero.MyHero.GetHeroTeam()!=null)
        Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
        MultiplayManager.Instance.LeaveGameRoom();

        if (Hero.MyHero.LastLoginMapID == (int)MapIdentity.MAP_PVE_ARENA)
        {
            Hero.MyHero.LastLoginMapID = (int)MapIdentity.MAP_CITY;
        }

        if (Hero.MyHero.GetGameMapType() == (int)MapType.MultiPVP)
        {
            MeleeMsgHandler.Instance.RequestRoomReturn();
            
        }
        else
        {
            RequestEnterRoom(Hero.MyHero.LastLoginMapID);
        }
    }
    #endregion

    #region Item
    public void RequestEquipChange(int nItemUID, int nSlot)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)ITEM_OP_CODE.EQUIP_CHANGE);
        packet.Add(1, nItemUID);
        packet.Add(3, nSlot);

        SendToServer(180, packet, true);
    }

    public void RequestGMCommand(GM_OP_CODE opCode, int nParam, int nAmount = 0, int nLevel = 0)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();

        packet.Add(1, (byte)opCode);
        packet.Add(2, nParam);
        packet.Add(3, nAmount);
        packet.Add(4, nLevel);

        SendToServer(172, packet, true);
    }

    public void RequestSellItem(int nItemUID, int nCount)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)ITEM_OP_CODE.SELL_ITEM);
        packet.Add(1, nItemUID);
        packet.Add(5, nCount);

        SendToServer(180, packet, true);
    }

    public void RequestThrowItem(int nItemUID, int nCount)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(244, (byte)SERVER_RESPONSE_CODE.MS_INVENTORY_OPERATE);

        Hashtable htData = new Hashtable();
        htData.Add((byte)1, nItemUID);
        htData.Add((byte)5, nCount);

        packet.Add(11, htData);

        SendToServer(177, packet, true);
    }

    public void RequestPickUpItem(int nItemUID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(244, (byte)SERVER_RESPONSE_CODE.MS_PICKUP_ITEM);

        Hashtable htData = new Hashtable();
        htData.Add((byte)14, nItemUID);

        packet.Add(11, htData);

        SendToServer(177, packet, true);
    }

    public void RequestRepair(int nItemUID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)ITEM_OP_CODE.REPAIR_EQUIP);
        packet.Add(1, nItemUID);

        SendToServer(180, packet, true);
    }

    public void RequestItem(ITEM_OP_CODE code, int nItemUID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)code);
        packet.Add(1, nItemUID);

        SendToServer(180, packet, true);
    }

    public void RequestAucItem(ITEM_OP_CODE code, Int64 AucID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)code);
        packet.Add(31, AucID);

        SendToServer(180, packet, true);
    }

    public void RequestItem(ITEM_OP_CODE code, int nItemUID, int nAmount)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)code);
        packet.Add(1, nItemUID);
        packet.Add(5, nAmount);

        SendToServer(180, packet, true);
    }

    public void RequestSaveShortCut(string newShortCut)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0xA, newShortCut);

        SendToServer(241, packet, true);
    }
    #endregion

    public void RequestForge(byte TypeCode, int nItemUID, int nItemUID2, int nItemUID3 = 0, int isBind=0)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, TypeCode);

        switch (TypeCode)
        {
            case 14:

                packet.Add(1, nItemUID);
                packet.Add(20, nItemUID2);
                break;

            case 12:
            case 13:
            case 29:
            case 30:
            case 38:

                packet.Add(1, nItemUID);
                break;

            case 17:

                packet.Add(1, nItemUID);
                packet.Add(20, nItemUID2);
                packet.Add(30, nItemUID3);
                break;
            case 16:

                packet.Add(1, nItemUID);
                packet.Add(25, isBind);
                break;

            case 11:
            case 18:

                packet.Add(1, nItemUID);
                packet.Add(20, nItemUID2);
                packet.Add(21, nItemUID3);
                break;

            case 19:

                packet.Add(1, nItemUID);
                packet.Add(30, nItemUID2);
                break;

            case 33:

                packet.Add(1, nItemUID);
                packet.Add(20, nItemUID2);
                packet.Add(30, nItemUID3);
                break;
        }

        SendToServer(180, packet, true);
    }

    public void RequestLadder(LADDER_OP_CODE opCode, LADDER_STYLE LStyle, int nStartIdx, int nNum)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)opCode);
        packet.Add(1, (byte)LStyle);
        packet.Add(2, nStartIdx);
        packet.Add(3, nNum);

        SendToServer(240, packet, true);
    }

    public void RequestRoleLook(string RoleName)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, ROLE_LOOK_INFO_OPCODE.ASK_ROLE_INFO);
        packet.Add(2, RoleName);

        SendToServer(239, packet, true);
    }

    public void RequestQuickTeam(int storyID, OP_QUICK_TEAM type)
    {
        if (Connected == false)
            return;

        Hero.MyHero.IsSearchingQuickTeam = true;
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, storyID);
        packet.Add(2, type);

        SendToServer(238, packet, true);
    }
    public void RequestRoleItemLook(int nRoleID, int nSlot)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, ROLE_LOOK_INFO_OPCODE.ASK_ITEM_INFO);
        packet.Add(6, nRoleID);
        packet.Add(4, nSlot);

        SendToServer(239, packet, true);
    }
    //领取剧情奖励
    public void RequestStoryReward(int nStoryID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, nStoryID);

        SendToServer(224, packet, true);
    }
    //查询剧情天梯情况
    public void RequestStoryLadder(int nStoryID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, nStoryID);

        SendToServer(225, packet, true);
    }

    public void RequestRoleSoulPay(CODE_ROLESOUL_TYPE eType, ROLESOUL_DAY   days)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, (byte)eType);
        if ((byte)days != 0)
        {
            packet.Add(2, (byte)days);
        }

        SendToServer(146, packet, true);
    }

    public void RequestEquipSoulInfuse(ITEM_OP_CODE opCode, int nItemUID, int nProType)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)opCode);
        packet.Add(1, nItemUID);
        packet.Add(33, nProType);

        SendToServer(180, packet, true);
    }

    public void RequestEquipEnchant(int nItemUID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)ITEM_OP_CODE.EQUIP_ENCHANT);
        packet.Add(1, nItemUID);

        SendToServer(180, packet, true);
    }

    public void RequestEquipAdvance(int nItemUID)
    {
        if (Connected == false)
            return;

        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(0, (byte)ITEM_OP_CODE.EQUIP_ADVANCE);
        packet.Add(1, nItemUID);

        SendToServer(180, packet, true);
    }

    /*KAKAO */
    public void KaKaoRequestInviteData()
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, (byte)7);

        SendToServer(204, packet, true);
    }

    public void KaKaoInviteFriend(string kakaoID)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, (byte)8);
        packet.Add(7, kakaoID);

        SendToServer(204, packet, true);
    }

    public void KakaoRequestPlayerInfo(Hashtable htData)
    {
        Dictionary<byte, object> packet = new Dictionary<byte, object>();
        packet.Add(1, (byte)5);
        packet.Add(3, htData);
        SendToServer(204, packet, true);
    }

    #region RoleProp

    public void InitializeRolePanelData()
    {
        if (Hero.MyHero != null)
        {
            Hero.MyHero.MF = 0;

            Hero.MyHero.GuildAdd_AtkPower = 0;
            Hero.MyHero.GuildAdd_DefPower = 0;
            Hero.MyHero.GuildAdd_HeroAGI = 0;
            Hero.MyHero.GuildAdd_HeroCritical = 0;
            Hero.MyHero.GuildAdd_HeroDodge = 0;
            Hero.MyHero.GuildAdd_HeroINT = 0;
            Hero.MyHero.GuildAdd_HeroSTR = 0;
            Hero.MyHero.GuildAdd_HeroVIT = 0;
            Hero.MyHero.GuildAdd_MF = 0;
            Hero.MyHero.GuildAdd_PVP = 0;
        }
    }

    #endregion

    #region static method
    public bool IsPureNum(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] != '0' && str[i] != '1' && str[i] != '2' && str[i] != '3' && str[i] != '4' && str[i] != '5'
                && str[i] != '6' && str[i] != '7' && str[i] != '8' && str[i] != '9')
                return false;
        }
        return true;
    }

    #endregion
}
