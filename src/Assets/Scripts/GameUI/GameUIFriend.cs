/*
 * Drives a panel that shows the hero's friend, enemy and shield lists one page at a time. It also
 * builds friend requests for the server and turns server replies into message boxes and list
 * updates. Server results reach the S2C_ methods, which only store values in reusable holder
 * objects. The handler subscribed in Start reads those holders later, when the matching
 * multiplayer event fires, so each S2C_ call must come before its event. The enemy and shield tabs
 * reuse the hero's friend list for display, so the real friends are copied into m_FriendList
 * before switching away and restored on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameUIFriend : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance returns null once this object is
	/// destroyed.
	/// </summary>
	private static GameUIFriend mInstance = null;
	public GameObject m_uiRoot;
	public GameObject m_PanalList;
	public FriendListGrid m_grid;

	public UICheckbox m_btnFriendList;//好友列表按钮
	public UICheckbox m_btnInviteList;//邀请列表按钮

	public UITextList m_txtChatShow;

	public UIButtonScale m_btnPrePage;
	public UIButtonScale m_btnNextPage;
	
	public UIButtonScale m_btnAddFriend;
	public UIButtonScale m_btnRemoveFriend;
	
	public UILabel m_PageCount;

	/// <summary>
	/// Page size shared by DoRefreshList, GetFriendByIndex and the page buttons.
	/// </summary>
	public const int m_CountPrePage = 8;
	private int m_CurPage = 0;
	/// <summary>
	/// Last page count computed by DoRefreshList, never below 1; OnBtnNext uses it as its upper
	/// bound.
	/// </summary>
	private int m_MaxPage =1;
	/// <summary>
	/// Time.time of the last accepted remove press; OnBtnRemove ignores presses less than 0.5
	/// seconds after it.
	/// </summary>
	private float m_RemoveTime;

	/// <summary>
	/// Cleared on every refresh, so a removal only acts on a row picked after the latest redraw.
	/// </summary>
	cFriendInfo m_SelectFriend;

	/// <summary>
	/// Records which list the hero's friend list currently holds, and so where add and remove
	/// requests are routed.
	/// </summary>
	Panel m_currenPanel = Panel.friend;
	
#region 数据
	/// <summary>
	/// The first visit to the enemy or shield tab asks the server for the list; later visits
	/// redisplay the list cached in MutualSystem.
	/// </summary>
	bool m_firstGetEnemy = true;
	bool m_firstGetShield = true;
	List<cFriendInfo> m_FriendList = new List<cFriendInfo>();//敌人、黑名单页借用好友列表显示,好友暂存于此
	/// <summary>
	/// One dictionary reused by every C2S_ method; each clears it first so keys from an earlier
	/// request are not resent.
	/// </summary>
	Dictionary<byte,object> m_SendData = new Dictionary<byte, object>();
	/// <summary>
	/// Holders filled by the S2C_ methods and read by OnMPEventHandler; each new reply overwrites
	/// the previous one.
	/// </summary>
	FriendData_iis m_FriendAddRlt = new FriendData_iis();
	FriendData_iis m_FriendAddReply = new FriendData_iis();
	cFriendInfo m_FriendReplyData = new cFriendInfo();
	FriendData_iii m_FriendRemoveRlt = new FriendData_iii();
	FriendData_6 m_FriendInviteRlt = new FriendData_6();
	FriendData_iii m_FriendInviteReply = new FriendData_iii();
	FriendData_iis m_FriendChat = new FriendData_iis();
	
	/// <summary>
	/// Chat history kept in memory per friend name, in arrival order.
	/// </summary>
	Dictionary<string,List<cChatRecord>> m_ChatRecordList = new Dictionary<string,List<cChatRecord>>();
	/// <summary>
	/// Set when an invite notification is stored; nothing in this class resets it.
	/// </summary>
	public bool m_HasNewNotify = false;
	#endregion

	public static GameUIFriend Instance
	{
		get { return mInstance; }
	}

	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}
	void Start () 
	{
		// Removed again in OnDestroy, so the manager does not keep calling into a destroyed panel.
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		SetShow(false);
	}
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	public void SetShow(bool bValue)
	{
		// Acts only when the visibility changes, so showing an already visible panel keeps its
		// current page.
		if (m_uiRoot.activeSelf != bValue)
		{
			if (bValue)
			{
				// Opening resets to the first page and redraws before the root is activated.
				m_CurPage=0;
				RefreshList();
				m_PanalList.SetActive(true );//打开的时候默认显示列表界面
				m_btnFriendList.isChecked = true;
			}
			
			m_uiRoot.SetActive(bValue);
		}
	}
	/// <summary>
	/// Replaces the hero's friend list with the given entries; the tabs use this to show enemies,
	/// shields or the saved friends in the same grid.
	/// </summary>
	public void addToDisplay(ref List<cFriendInfo> _list)
	{
		Hero.mInstance.ClearFriends();
		foreach(cFriendInfo item in _list){	
			Hero.mInstance.AddOneFriend(item);
		}
	}
	public void SelectTabList(bool bChecked)
	{
		if (bChecked)
		{
			m_PanalList.SetActive(true );
			// Restores the saved friends only when coming from another tab, since on the friend
			// tab the hero list still holds them.
			if (m_currenPanel != Panel.friend)
				addToDisplay(ref m_FriendList);
			m_currenPanel = Panel.friend;
			RefreshList();
		}
		else
		{
			
		}
	}

	public void SelectEnemy(bool bChecked)
	{
		if (bChecked)
		{
			// Must run before m_currenPanel changes, because KeepFriendList only copies while the
			// panel is still the friend tab.
			KeepFriendList();
			m_currenPanel = Panel.enemy;
			// On the first enemy visit the hero list is not cleared before the request, so the
			// refresh below draws whatever it held.
			if(m_firstGetEnemy){
				MutualSystem.instance.sendGetEnemyList();
				m_firstGetEnemy = false;
			}else{
				addToDisplay(ref MutualSystem.instance.m_EnemyList);
			}
			RefreshList();			
		}
		else
		{
			
		}
	}

	public void SelectShield(bool bChecked)
	{
		if (bChecked)
		{
			KeepFriendList();
			m_currenPanel = Panel.shield;
			if(m_firstGetShield){
				// Clearing first makes the refresh below show an empty page while the shield list
				// is requested.
				Hero.MyHero.ClearFriends();
				m_firstGetShield = false;
				MutualSystem.instance.sendGetShieldList();
			}else{
				addToDisplay(ref MutualSystem.instance.m_shieldList);
			}
			RefreshList();
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Saves the hero list as the friend list, but only from the friend tab, so enemy or shield
	/// entries never overwrite the saved friends.
	/// </summary>
	void KeepFriendList()
	{
		if (m_currenPanel != Panel.friend)
			return;
		m_FriendList.Clear();
		for (int i = 0; i < Hero.MyHero.GetFriendCount(); i++)
			m_FriendList.Add(Hero.MyHero.GetFriendInfo(i, false));
	}

	#region 界面数据刷新
	#region 刷新好友列表
	public void RefreshList()
	{
		DoRefreshList();
	}
	public void DoRefreshList()
	{
		SelectFriend(null);
		// Ceiling division: 17 friends gives (17+7)/8 = 3 pages, and 0 friends gives 0.
		int maxpage = (Hero.MyHero.GetFriendCount()+m_CountPrePage-1)/m_CountPrePage;
		int nLoadCount = m_CountPrePage;

		// Applies only when the page index is past the last page; the last real page still loads 8
		// slots. With 17 friends and m_CurPage 3, nLoadCount is 17%8 = 1.
		if(m_CurPage>maxpage-1) 
			nLoadCount = (Hero.MyHero.GetFriendCount()%m_CountPrePage);

		m_grid.RefreshSlots(nLoadCount,false);
		if (m_CurPage<=0)
			m_btnPrePage.gameObject.SetActive(false);
		else
			m_btnPrePage.gameObject.SetActive(true);
		
		// With 0 friends maxpage is still 0 here, so the test becomes m_CurPage >= -1 and Next is
		// hidden.
		if(m_CurPage>=maxpage-1)
			m_btnNextPage.gameObject.SetActive(false);
		else
			m_btnNextPage.gameObject.SetActive(true);		
		// Raised only after the button checks, so an empty list reads "1/1" and m_MaxPage stores
		// 1.
		if (maxpage==0) 
			maxpage = 1;
		m_MaxPage = maxpage;		
		m_PageCount.text = string.Format("{0}/{1}",m_CurPage+1,maxpage);
	}
	//取得列表每一项显示信息
	public cFriendInfo GetFriendByIndex(int nIdx)
	{
		// Converts a row on the current page to an absolute index: page 2, row 3 gives 2*8+3 = 19.
		int nCurSel = (m_CurPage*m_CountPrePage+nIdx);
		return Hero.MyHero.GetFriendInfo(nCurSel,false);
	}
	#endregion
	//取得最近通知列表的内容
	public cFriendNotify GetNotifyByIndex(int nIdx)
	{
		return Hero.MyHero.GetFriendNotifyByIndex(nIdx);
	}
	//删除通知
	public void RemoveNotifyByIndex(int nIdx)
	{
		Hero.MyHero.RemoveFriendNotifyByIndex(nIdx);
	}
	//当用鼠标选择列表中条目时
	public void SelectFriend(cFriendInfo friendinfo)
	{
		m_SelectFriend = friendinfo;
	}
	#endregion

	#region 判断是否在好友中
	public bool IsFriend(string sname)
	{
		return Hero.MyHero.IsFriend(sname);
	}
	#endregion

	/// <summary>
	/// Sends the add-friend operation with the target name, reliably.
	/// </summary>
	public void C2S_FriendAdd(string sname)
	{
		m_SendData.Clear();
		m_SendData.Add((int)IFLDDATA.OP_TYPE, FriendOPType.OP_ADD_FRIEND);
		m_SendData.Add((int)IFLDDATA.ROLE_NAME_BY_ADD, sname);
		SendDataToServer((byte)E_OP_TYPE.OP_FRIEND, m_SendData,true);
	}
	/// <summary>
	/// Adds the agree flag; within this class only AddFriendRequest calls it, always with true.
	/// </summary>
	public void C2S_FriendAddReply( bool agree,string sname)
	{
		m_SendData.Clear();
		m_SendData.Add((int)IFLDDATA.OP_TYPE, FriendOPType.OP_ADD_REPLY);
		m_SendData.Add((int)IFLDDATA.ROLE_NAME_BY_ADD, sname);
		m_SendData.Add((int)IFLDDATA.HTB_ADD_RESULT, agree);
		SendDataToServer((byte)E_OP_TYPE.OP_FRIEND, m_SendData,true);
	}
	/// <summary>
	/// Friend removal is sent by role id, while the enemy and shield tabs remove by name.
	/// </summary>
	public void C2S_FriendRemove(int nRoleId)
	{
		m_SendData.Clear();
		m_SendData.Add((int)IFLDDATA.OP_TYPE, FriendOPType.OP_REMOVE_FRIEND);
		m_SendData.Add((int)IFLDDATA.ROLE_ID, nRoleId);
		SendDataToServer((byte)E_OP_TYPE.OP_FRIEND, m_SendData,true);
	}
	public void C2S_FriendChat(int nFriendRoleId,string cont)
	{
		m_SendData.Clear();
		m_SendData.Add((int)IFLDDATA.OP_TYPE, FriendOPType.OP_FRIEND_CHAT);
		m_SendData.Add((int)IFLDDATA.ROLE_ID, nFriendRoleId);
		m_SendData.Add((int)IFLDDATA.CONTEXT, cont);
		SendDataToServer((byte)E_OP_TYPE.OP_FRIEND, m_SendData, true);
	}

	/// <summary>
	/// Only stores the result; the message appears when the FRIEND_NET_ADD event is handled.
	/// </summary>
	public void S2C_FriendAddRlt (int nRlt,string sname)
	{
		m_FriendAddRlt.m_nVal0 = nRlt;
		m_FriendAddRlt.m_sData = sname;
	}
	public void S2C_FriendAddReply(int nRlt, string sname, Hashtable plData)
	{
		m_FriendAddReply.m_nVal0 = nRlt;
		m_FriendAddReply.m_sData = sname;
		// For the not-online and already-friend results the hashtable is not read, so
		// m_FriendReplyData keeps the previous reply's data.
		if (nRlt!=(int)FriendAdd_Result.printNotOnLine && nRlt!=(int)FriendAdd_Result.printAnotherIsFriend)
		{
			m_FriendReplyData.LoadFromHashtable(plData);
		}
	}
	/// <summary>
	/// Takes the role id first and the result second, and stores them in that order.
	/// </summary>
	public void S2C_FriendRemoveRlt(int nRoleId, int nRlt)
	{
		m_FriendRemoveRlt.m_nVal0 = nRoleId;
		m_FriendRemoveRlt.m_nVal1 = nRlt;
	}
	public void S2C_FriendInviteRlt(int nRlt, int nRoleId, int nRoomid,string roomName,int sceneId,int sceneLvl)
	{
		m_FriendInviteRlt.nRlt = nRlt;
		m_FriendInviteRlt.nRoleId = nRoleId;
		m_FriendInviteRlt.nRoomid = nRoomid;
		m_FriendInviteRlt.roomName = roomName;
		m_FriendInviteRlt.sceneId = sceneId;
		m_FriendInviteRlt.sceneLvl = sceneLvl;
	}
	public void S2C_FriendInviteReply(int nRoleId, int nRoomid, int nRlt)
	{
		m_FriendInviteReply.m_nVal0 = nRoleId;
		m_FriendInviteReply.m_nVal1 = nRoomid;
		m_FriendInviteReply.m_nVal2 = nRlt;
	}
	public void S2C_FriendChat(int nrlt, int nRoleId, string sContent)
	{
		// The parameters arrive as result then role id, but the role id goes in m_nVal0 and the
		// result in m_nVal1.
		m_FriendChat.m_nVal0 = nRoleId;
		m_FriendChat.m_nVal1 = nrlt;
		m_FriendChat.m_sData = sContent;
	}
	public void SendDataToServer(byte cmd, Dictionary<byte, object> dt, bool bSendReliable)
	{
		Game.Instance.SendToServer(cmd, dt, bSendReliable);
	}

	#region 插刷新事件响应
	/// <summary>
	/// Each case reads the holder written by the matching S2C_ method.
	/// </summary>
	private void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
			case MPETypes.FRIEND_NET_ADD:
				// Success and not-online show a notice; confirmBox asks the user, and a yes
				// reaches AddFriendRequest. Other results show nothing.
				if (m_FriendAddRlt.m_nVal0 == (int)FriendAdd_Result.printSucc)
				{
					ShowMsgOKBox(GameConfig.GetString("FRDMSGINV"));
				}
				else if (m_FriendAddRlt.m_nVal0 == (int)FriendAdd_Result.printNotOnLine)
				{//对方不在线
					ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGOUTLINE"),Tools.GetFriendColorName(m_FriendAddRlt.m_sData)));
				}
				else if (m_FriendAddRlt.m_nVal0 == (int)FriendAdd_Result.confirmBox)
				{//向"+"确认添加好友请求框"
					GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("FRDMSG_CONFRIM_ADD"),Tools.GetFriendColorName(m_FriendAddRlt.m_sData)),AddFriendRequest,false);
				}
				break;
			case MPETypes.FRIEND_NET_ADDREPLY:
				if (m_FriendAddReply.m_nVal0 == (int)FriendAdd_Result.printSucc)
				{//添加好友(成功)
					ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGADDOK"),Tools.GetFriendColorName(m_FriendReplyData.m_Name)));
					// Adds the reply data before refreshing so the new friend appears in the grid.
					Hero.MyHero.AddOneFriend(m_FriendReplyData);
					RefreshList();
				}
				else if (m_FriendAddReply.m_nVal0 == (int)FriendAdd_Result.printAnotherIsFriend)
				{
					ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGADDF1"),Tools.GetFriendColorName(m_FriendAddReply.m_sData)));
				}
				else
				{
					ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGADDF2"),Tools.GetFriendColorName(m_FriendAddReply.m_sData)));
				}
				break;
			case MPETypes.FRIEND_NET_REMOVE:
				if (m_FriendRemoveRlt.m_nVal1 == (int)FriendRemove_Result.printSucc)
				{//删除好友(己方)
					ShowMsgOKBox(GameConfig.GetString("FRDMSGREMOVEOK"));
					Hero.MyHero.RemoveOneFriend(m_FriendRemoveRlt.m_nVal0);
					RefreshList();
				}
				else if (m_FriendRemoveRlt.m_nVal1 == (int)FriendRemove_Result.printTargetRemove)
				{
					// The name is looked up before RemoveOneFriend; if the role id is unknown, the
					// message is formatted with an empty name.
					cFriendInfo info = Hero.MyHero.GetFriendByRoleId(m_FriendRemoveRlt.m_nVal0);
					if (info!=null)
					{
						ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGREMOVED"), Tools.GetFriendColorName(info.m_Name)));
					}
					else
					{
						ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGREMOVED"), string.Empty));
					}
					Hero.MyHero.RemoveOneFriend(m_FriendRemoveRlt.m_nVal0);
					RefreshList();
				}
				else
				{//删除失败
					ShowMsgOKBox(GameConfig.GetString("FRDMSGREMOVEF"));
				}
				break;
			case MPETypes.FRIEND_NET_INVITE:
				// A result carrying the hero's own role id is reported as the outcome of the
				// hero's own invite. A success from another role becomes a notification only if
				// that role is in the hero's friend list.
				if (m_FriendInviteRlt.nRoleId == Hero.MyHero.myRoleData.RoleID)
				{
					if (m_FriendInviteRlt.nRlt == (int)FriendInvite_Result.printSucc)
					{
						ShowMsgOKBox(GameConfig.GetString("FRDMSGINV1"));
					}
					else
					{
						ShowMsgOKBox(GameConfig.GetString("FRDMSGINV2"));
					}
				}
				else if (m_FriendInviteRlt.nRlt == (int)FriendInvite_Result.printSucc)
				{
					cFriendInfo fi = Hero.MyHero.GetFriendByRoleId(m_FriendInviteRlt.nRoleId);
					if (fi != null)
					{
						ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGINVMSG"), Tools.GetFriendColorName(fi.m_Name)));
						cFriendNotify pNotify = new cFriendNotify();
						pNotify.m_bAdd = false;
						// m_Name and m_roomName both receive the room name.
						pNotify.m_Name = m_FriendInviteRlt.roomName;
						pNotify.m_RoleId = m_FriendInviteRlt.nRoleId;
						pNotify.m_RoomId = m_FriendInviteRlt.nRoomid;
						pNotify.m_sceneId = m_FriendInviteRlt.sceneId;
						pNotify.m_sceneLvl = m_FriendInviteRlt.sceneLvl;
						pNotify.m_roomName = m_FriendInviteRlt.roomName;
						Hero.MyHero.AddFriendNotify(pNotify);
						m_HasNewNotify = true;
						// Queues a tips event so other listeners can react to the stored
						// notification.
						MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_ADD_TIPS);
					}
				}
				break;
			case MPETypes.FRIEND_NET_INVITEREPLY:
				// Replies about the hero's own role id are ignored; a refusal from anyone else
				// shows a fixed English text.
				if (m_FriendInviteReply.m_nVal0 == Hero.MyHero.myRoleData.RoleID)
				{
				}
				else if (m_FriendInviteReply.m_nVal2 != (int)FriendInvite_Result.printSucc)
				{
					ShowMsgOKBox("friend refuse game");
				}
				break;
			case MPETypes.FRIEND_NET_CHAT:
				// Chat from a role id not in the friend list is only logged; a friend-not-online
				// result does nothing.
				if (m_FriendChat.m_nVal1 == (int)FriendChat_Result.printNetOK)
				{
					cFriendInfo fri = Hero.MyHero.GetFriendByRoleId(m_FriendChat.m_nVal0);
					if (fri != null)
					{
						AddChatRecord(fri.m_Name, m_FriendChat.m_sData, false);
					}
					else
					{
						print("error roleid when FRIEND_NET_CHAT " + m_FriendChat.m_nVal0);
					}
				}
				else if (m_FriendChat.m_nVal1 == (int)FriendChat_Result.printFriendNotOnLine)
				{
				}
				break;
			case MPETypes.FRIEND_NET_ONLINE:
				// The hero holds one pending online change; an empty name means there is none, and
				// m_TempFriendOnline 0 means the friend went offline.
				if (!Hero.MyHero.m_TempFriendName.Equals(string.Empty))
				{
					string sOnlineTips = string.Empty;
					if(Hero.MyHero.m_TempFriendOnline == 0)
					{
						sOnlineTips = string.Format(GameConfig.GetString("CHAT_FRIEND_OFFLINE"), Tools.GetFriendColorName(Hero.MyHero.m_TempFriendName));
					}
					else
					{
						sOnlineTips = string.Format(GameConfig.GetString("CHAT_FRIEND_ONLINE"), Tools.GetFriendColorName(Hero.MyHero.m_TempFriendName));
					}
					GameUIHUDChatBox.Instance.ShowAA(sOnlineTips,(int)WG_share_data.ChannelInfo.SYSTEM,string.Empty,string.Empty,0);
					RefreshList();
				}
				break;
			default:
				break;
		}
	}
	#endregion
	public void OnBtnAdd()
	{
		GameUIMessageBox.DoInputBox(GameConfig.GetString("FRDMSG_INPUTNAME"),AddInputNameHandler,GameConfig.GetString("UICONFIRM"),string.Empty,
		                            INPUT_TYPE.NullType,(int)MsgBoxType.MBT_WORDSFILTER);
	}
	public bool AddInputNameHandler(bool bYes,string content)
	{
		// Returns true on every path; a cancel or an empty name sends nothing.
		if (!bYes) { return true; }
		if (content == string.Empty) { return true; }
		// The request goes to the list of the active tab; a name already in that list is reported
		// instead of sent.
		switch(m_currenPanel){
			case Panel.friend:
                if (IsFriend(content))
                {
                    ShowMsgOKBox(string.Format(GameConfig.GetString("FRDMSGEXIT"), Tools.GetFriendColorName(content)));
                    return true;
                }
                C2S_FriendAdd(content);
				break;
			case Panel.enemy:
				if(MutualSystem.instance.isEnemy(content)){
					ShowMsgOKBox(string.Format(GameConfig.GetString("Ateen_Enemy"),Tools.GetFriendColorName(content)));
					return true;
				}
				MutualSystem.instance.sendAddEnemy(content);
				break;
			case Panel.shield:
				if(MutualSystem.instance.isShield(content)){
					ShowMsgOKBox(string.Format(GameConfig.GetString("Atten_Shield"),Tools.GetFriendColorName(content)));
					return true;
				}
				MutualSystem.instance.sendAddShield(content);
				break;
		}
		return true;
	}

	public void OnBtnRemove()
	{
		// Needs a selected row and at least 0.5 seconds since the last accepted press; other
		// presses are dropped silently.
		if (m_SelectFriend != null && (Time.time-m_RemoveTime)>=0.5)
		{
			m_RemoveTime = Time.time;
			switch(m_currenPanel){
				case Panel.friend:
					C2S_FriendRemove(m_SelectFriend.m_RoleId);
				break;
				case Panel.enemy:
				MutualSystem.instance.sendDeleteEnemy(m_SelectFriend.m_Name);
				break;
				case Panel.shield:
				MutualSystem.instance.sendDeleteShield(m_SelectFriend.m_Name);
				break;
			}
		}
		else
		{
		}
	}
	
	public void OnBtnPrev()
	{
		if (m_CurPage <= 0) return;
		m_CurPage--;
		RefreshList();

	}
	public void OnBtnNext()
	{
		// The check lets the index reach m_MaxPage: with m_MaxPage 3, index 2 passes and becomes
		// 3, which DoRefreshList treats as past the last page.
		if (m_CurPage > m_MaxPage-1) return;
		m_CurPage++;
		RefreshList();
	}
	
	#region 插聊天记录
	/// <summary>
	/// Writes a header of name plus the local time in "G" format, then the indented text. It shows
	/// these in the chat list only if that list is visible and the selected friend has this name,
	/// and always stores them in the history.
	/// </summary>
	private void AddChatRecord(string sname,string scont,bool bSelf)
	{
		string sText = string.Empty;
		if (bSelf)
		{
			sText = Hero.MyHero.myRoleData.RoleName + "  " +  System.DateTime.Now.ToString("G");
			
		}
		else
		{
			sText = sname + "  " + System.DateTime.Now.ToString("G");
		}
		if (m_txtChatShow.gameObject.activeSelf && m_SelectFriend != null && m_SelectFriend.m_Name == sname)
		{
			m_txtChatShow.Add(sText);
			m_txtChatShow.Add("    " + scont);	
		}

		if (!m_ChatRecordList.ContainsKey(sname))
		{
			List<cChatRecord> chatRecordlist = new List<cChatRecord>();
			m_ChatRecordList.Add(sname, chatRecordlist);
		}
		cChatRecord record = new cChatRecord();
		record.bself = bSelf;
		// Stores Time.time seconds, which RefreshChatList turns into a DateTime by treating the
		// value as a tick count.
		record.ftime = Time.time;
		record.sname = sname;
		record.scont = scont;
		m_ChatRecordList[sname].Add(record);
	}
	
	/// <summary>
	/// Clears the chat list and replays the stored history of the selected friend, if any.
	/// </summary>
	private void RefreshChatList()
	{
		m_txtChatShow.Clear();
		if (m_SelectFriend != null && m_ChatRecordList.ContainsKey(m_SelectFriend.m_Name))
		{
			string sText = string.Empty;
			foreach (cChatRecord record in m_ChatRecordList[m_SelectFriend.m_Name])
			{
			
				System.DateTime dtime = new System.DateTime((long)record.ftime);
				if (record.bself)
				{
					sText = Hero.MyHero.myRoleData.RoleName + "  " +  dtime.ToString("G");
				}
				else
				{
					sText = record.sname + "  " + dtime.ToString("G");
				}
				m_txtChatShow.Add(sText);
				m_txtChatShow.Add("    " + record.scont);
			
			}
		}
	} 
	#endregion
	
	/// <summary>
	/// Shows a message box with no callback.
	/// </summary>
	private void ShowMsgOKBox(string sCont)
	{
		GameUIMessageBox.DoMessageOKBox(sCont,null);
	}
	
	/// <summary>
	/// Only a yes sends an agreement, using the name from the last add result; it returns true
	/// either way.
	/// </summary>
	private bool AddFriendRequest(bool bYes)
	{
		if (bYes)
		{
			C2S_FriendAddReply(true,m_FriendAddRlt.m_sData);
		}
		else
		{
		}
		return true;
	}
	private enum Panel
	{
		friend,
		shield,
		enemy,
	}
}
/// <summary>
/// One row of a friend-style list, filled from a server hashtable and shown in the grid.
/// </summary>
public class cFriendInfo
{
	public byte m_Online;
	public byte m_Class;
	public int m_RoleId;
	public string m_Name;
	public int m_Level;
	public long m_yunyoyoID;	//云游游ID

	/// <summary>
	/// Every key except the optional id must be present and boxed as the exact type cast here,
	/// since unboxing a missing or other-typed value throws. An absent optional id leaves
	/// m_yunyoyoID unchanged; the method returns true on every path it completes.
	/// </summary>
	public bool LoadFromHashtable(Hashtable htb)
	{
		int t = (int)htb[(byte)IFLDDATA.FRIEND_ONLINE];
		m_Online = (byte)t;
		t = (int)htb[(byte)IFLDDATA.FRIEND_CLASS];
		m_Class = (byte)t;
		m_RoleId = (int)htb[(byte)IFLDDATA.ROLE_ID];
		m_Name = (string)htb[(byte)IFLDDATA.NAME];
		m_Level = (int)htb[(byte)IFLDDATA.LEVEL];

		if (htb.ContainsKey((byte)IFLDDATA.FRIEND_YUNYOYO_ID))
		{
			m_yunyoyoID = (long)htb[(byte)IFLDDATA.FRIEND_YUNYOYO_ID];
		}
		return true;
	}
	public cFriendInfo CloneFriendInfo()
	{
		// Shallow copy; all fields are value types or strings.
		cFriendInfo info = (cFriendInfo)MemberwiseClone();
		return info;
	}
}
/// <summary>
/// Stored by the invite handler; m_bAdd is false for invites.
/// </summary>
public class cFriendNotify
{
	public bool m_bAdd;
	public int m_RoleId;
	public int m_RoomId;
	public int m_sceneId;
	public int m_sceneLvl;
	public string m_Name;

	public string m_roomName;
}

/// <summary>
/// One stored chat line; ftime comes from Time.time, not the wall clock.
/// </summary>
public class cChatRecord
{
	public bool bself;
	public float ftime;
	public string sname;
	public string scont;
}


/// <summary>
/// Reply holder whose slots mean different things per filler: add results put the result in
/// m_nVal0, while chat puts the role id there and the result in m_nVal1.
/// </summary>
public class FriendData_iis
{
	public int m_nVal0;
	public int m_nVal1;
	public string m_sData;
}
/// <summary>
/// Reply holder of three ints; the remove result uses two slots and the invite reply uses all
/// three.
/// </summary>
public class FriendData_iii
{
	public int m_nVal0;
	public int m_nVal1;
	public int m_nVal2;
}

/// <summary>
/// Holds every field of an invite result, copied into a cFriendNotify when an invite from a friend
/// succeeds.
/// </summary>
public class FriendData_6
{
	public int nRlt;
	public int nRoleId;
	public int nRoomid;
	public int sceneId;
	public int sceneLvl;
	public string roomName;
}
