/*
 * Drains two inbound queues once per frame and turns each Photon message into client state:
 * operation responses come from MsgReceiveQueue and, only while Game.Instance.Connected, events
 * come from EventDataQueue, with each loop stopping after 51 items. DoOperationResponse switches
 * on OperationCode and either writes fields on the shared Hero.MyHero and other singletons, hands
 * the whole response to a subsystem handler, or posts an MPETypes event through MultiplayManager
 * for UI code to react to. The private *OpProcess helpers switch a second time on a sub-code byte
 * stored in the response parameters. Every event is offered in a fixed order to each listed
 * handler. The component is a persistent singleton, reports app pause and resume to the server,
 * and after message handling turns touch taps on NPCs into OnClick messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// Meant to exist once: Awake keeps the first instance in Instance and destroys the GameObject of
/// any later copy, so other code reaches it through NetMsgHandler.Instance.
/// </summary>
public class NetMsgHandler : MonoBehaviour
{
	private const int m_MaxTick = 50;

	/// <summary>
	/// Reused out-slot for MsgReceiveQueue.OutData; a null value after the call ends the response
	/// loop in Update.
	/// </summary>
	private OperationResponse m_TmpData;

	/// <summary>
	/// Per-frame item counter, reset to zero before each of the two loops in Update so the response
	/// loop and the event loop each get their own budget.
	/// </summary>
	private int ntick;

	/// <summary>
	/// True from the first pause notification until the next resume; it keeps repeated pause
	/// callbacks from sending the pause command more than once.
	/// </summary>
	private bool m_OnPause;

	[HideInInspector]
	public ACCOUNT_KICK_RESULT m_KickResult;

	/// <summary>
	/// Set only by Awake on the first instance; later instances never overwrite it.
	/// </summary>
	public static NetMsgHandler Instance;

	/// <summary>
	/// NPC that was under a finger when a touch began; it survives across frames until a touch ends
	/// or is canceled. One slot is shared by all fingers, so a new touch start replaces the
	/// candidate of an earlier one.
	/// </summary>
	private NpcController m_curHittedNpc;

	/// <summary>
	/// m_ray, m_touchCount, m_i and m_curTouch are scratch fields for UpdateHitNpc and ProcessHit,
	/// held as fields rather than locals; their values carry no meaning between frames.
	/// </summary>
	private Ray m_ray;

	private int m_touchCount;

	private int m_i;

	private Touch m_curTouch = default(Touch);

	/// <summary>
	/// Lets other code check whether the app is currently paused, as tracked by OnApplicationPause.
	/// </summary>
	public bool IsOnPause
	{
		get
		{
			return m_OnPause;
		}
	}

	private void Start()
	{
		// Marks this component as surviving scene loads; Awake has already done the same for the
		// GameObject of the surviving instance.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Awake runs before Start, so a duplicate returns here before it can take over Instance or
	/// change screen and background settings.
	/// </summary>
	private void Awake()
	{
		if (Instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			// The duplicate's GameObject is destroyed and the method stops, leaving Instance on
			// the original.
			return;
		}
		Instance = this;
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim while the game runs.
		Screen.sleepTimeout = -1;
		// Keeps Update, and with it queue draining, running while the app is not focused.
		Application.runInBackground = true;
		UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
	}

	private void OnApplicationQuit()
	{
		// Tells the game connection to disconnect when the application closes.
		Game.Instance.Disconnect();
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns;
	/// the pause state is sent to the server as 1 or 0.
	/// </summary>
	private void OnApplicationPause(bool bPause)
	{
		if (bPause)
		{
			// Only the first of several pause callbacks in a row sends 1, because m_OnPause is
			// already true for the rest.
			if (!m_OnPause)
			{
				Game.Instance.SendOnPauseCommand(1);
			}
			m_OnPause = true;
		}
		else
		{
			// Resume always sends 0, even when no pause was sent before.
			m_OnPause = false;
			Game.Instance.SendOnPauseCommand(0);
		}
	}

	/// <summary>
	/// Runs every frame: operation responses first, then events, then MultiplayManager.UpdateEvent,
	/// then touch handling. A response handler that posts an MPETypes event therefore runs before
	/// UpdateEvent in the same frame.
	/// </summary>
	private void Update()
	{
		// Response loop: the counter is raised after each dispatch and checked with > 50, so at
		// most 51 responses are handled per frame (the 51st makes ntick 51 and breaks); anything
		// still queued waits for a later frame.
		ntick = 0;
		MsgReceiveQueue.Instance.OutData(out m_TmpData);
		while (m_TmpData != null)
		{
			DoOperationResponse(m_TmpData);
			// Breaking before the next OutData call means no response is taken out of the queue
			// without being dispatched.
			if (++ntick > 50)
			{
				break;
			}
			MsgReceiveQueue.Instance.OutData(out m_TmpData);
		}
		// Event loop gets a fresh budget; it compares the old value with >= 50 before
		// incrementing, which also stops after the 51st event.
		ntick = 0;
		// Events are only taken from EventDataQueue while connected; when not connected they stay
		// in the queue for a later frame.
		if (Game.Instance.Connected)
		{
			EventData evData;
			EventDataQueue.Instance.DeEventData(out evData);
			while (evData != null)
			{
				// Each event goes to every handler below in this order, whatever its type; each
				// handler chooses which events it uses.
				MultiplayManager.Instance.BoardcastSyncEvent(evData);
				RoomObjectMsg.Instance.ProcessEventData(evData);
				WorldBossMsgHandler.Instance.ProcessEventData(evData);
				MeleeMsgHandler.Instance.ProcessEventData(evData);
				PVPMsgHandler.Instance.ProcessEventData(evData);
				SpriteMsgHandler.Instance.ProcessEventData(evData);
				FormatChat.Instance.ProcessEventData(evData);
				if (ntick++ >= 50)
				{
					break;
				}
				EventDataQueue.Instance.DeEventData(out evData);
			}
		}
		// Called every frame whether or not any messages arrived, after both loops so events
		// posted by this frame's responses are included.
		MultiplayManager.Instance.UpdateEvent();
		UpdateHitNpc();
	}

	/// <summary>
	/// Routes one response by OperationCode. Parameters is a byte-keyed dictionary, so a missing
	/// key read through the indexer throws KeyNotFoundException, and a direct cast such as (int) or
	/// (Hashtable) throws InvalidCastException if the boxed value has another type. Codes with no
	/// case are ignored.
	/// </summary>
	private void DoOperationResponse(OperationResponse operationResponse)
	{
		switch (operationResponse.OperationCode)
		{
		case 248:
			// ReturnCode 1 marks success; any other code is passed along with AUTH_FAIL so
			// listeners can tell failures apart.
			if (operationResponse.ReturnCode == 1)
			{
				MultiplayManager.Instance.IsLoginOK = true;
				MultiplayManager.Instance.AddNewEvent(MPETypes.AUTH_OK);
			}
			else
			{
				MultiplayManager.Instance.IsLoginOK = false;
				MultiplayManager.Instance.AddNewEvent(MPETypes.AUTH_FAIL, operationResponse.ReturnCode);
			}
			break;
		case 243:
			// Server-list style commands are further split by a sub-code in HandleCLGCommande.
			HandleCLGCommande(operationResponse);
			break;
		case 245:
			// Role data must be loaded into Hero.MyHero first, because the calls after it rely on
			// the role already being set.
			LoadGameData(operationResponse.Parameters);
			Hero.MyHero.DelayRequestImportantData();
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_ROLE_INFO);
			Game.Instance.GetItemData();
			// Entering the game with this response clears the system-team flag; a later team
			// response with key 13 can set it again.
			TeamSystemManager.Instance.isInSystemTeam = false;
			break;
		case 179:
		{
			// ReturnCode 99 is a refusal path: parameter 2 holds a map state, and no scene change
			// happens. The function-open check comes first, so a player without WILD_ROOM sees
			// UI_NOFUNCTION whatever the map state.
			if (operationResponse.ReturnCode == 99)
			{
				int mapState = (int)operationResponse.Parameters[2];
				if (!Hero.MyHero.IsOpen(TW_VER_OPEN.WILD_ROOM))
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"));
					break;
				}
				// Map state 1 goes to the chat box and 2 to a dialog; other values show nothing.
				if (mapState == 1)
				{
					GameUIHUDChatBox.Instance.ShowAA(GameConfig.GetString("MAP_NOTOPEN"), 8, string.Empty, string.Empty, 0);
				}
				else if (mapState == 2)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NIAN_CLOSE"));
				}
				break;
			}
			// Normal path: parameter 1 is the target map ID and parameter 3 an optional scene
			// argument, 0 when absent.
			int mapID = (int)operationResponse.Parameters[1];
			int sceneParam = 0;
			if (operationResponse.Parameters.ContainsKey(3))
			{
				sceneParam = (int)operationResponse.Parameters[3];
			}
			GameMapBase gameMap = GameConfig.Instance.GameMapDB.FindByMapID(mapID);
			// A map ID not found in GameMapDB ends handling here, before any room or hero state is
			// reset.
			if (gameMap == null)
			{
				break;
			}
			// Room info is reset before the new map's flags are written.
			MultiplayManager.Instance.InitRoomInfo();
			// MapType 2 marks a public zone; only such maps are remembered as LastLoginMapID.
			MultiplayManager.Instance.IsPubZone = gameMap.MapType == 2;
			if (gameMap.MapType == 2)
			{
				Hero.MyHero.LastLoginMapID = mapID;
			}
			MultiplayManager.Instance.SetCheckMPPlayLoadReady();
			// Parameter 5 signals a server-chosen spawn point; when it is present, parameter 7 is
			// read as well, and both must be boxed floats.
			if (operationResponse.Parameters.ContainsKey(5))
			{
				Hero.MyHero.AllocHeroPos = true;
				Hero.MyHero.AllocHeroPx = (float)operationResponse.Parameters[5];
				Hero.MyHero.AllocHeroPz = (float)operationResponse.Parameters[7];
			}
			else
			{
				Hero.MyHero.AllocHeroPos = false;
			}
			// Leader, GS and guild protect values fall back to 0 when absent, so values from the
			// previous map never carry over.
			if (operationResponse.Parameters.ContainsKey(28))
			{
				Hero.MyHero.HeroLeader = (int)operationResponse.Parameters[28];
			}
			else
			{
				Hero.MyHero.HeroLeader = 0;
			}
			if (operationResponse.Parameters.ContainsKey(29))
			{
				Hero.MyHero.HeroGS = (int)operationResponse.Parameters[29];
			}
			else
			{
				Hero.MyHero.HeroGS = 0;
			}
			if (operationResponse.Parameters.ContainsKey(50))
			{
				Hero.MyHero.Guild_Protect = (int)operationResponse.Parameters[50];
			}
			else
			{
				Hero.MyHero.Guild_Protect = 0;
			}
			// The scene switch is the last step, after all hero fields for the new map are in
			// place.
			GameSceneManager.GoToSceneByMapID(mapID, sceneParam);
			break;
		}
		case 177:
			RoomObjectMsg.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 246:
			if (operationResponse.ReturnCode == 1)
			{
				// On success, parameter 0 is passed as an int and parameter 8 as a Hashtable to
				// CreateNewRole before CREATE_ROLE_OK is posted.
				RoleLoginDataHandle.Instance.CreateNewRole((int)operationResponse.Parameters[0], (Hashtable)operationResponse.Parameters[8]);
				MultiplayManager.Instance.AddNewEvent(MPETypes.CREATE_ROLE_OK);
			}
			else
			{
				MultiplayManager.Instance.AddNewEvent(MPETypes.CREATE_ROLE_FAIL, operationResponse.ReturnCode);
			}
			break;
		case 231:
			SkillOpProcess(operationResponse);
			break;
		case 232:
			TalentOpProcess(operationResponse);
			break;
		case 230:
		{
			Hashtable list3 = (Hashtable)operationResponse.Parameters[0];
			OnlineShopManager.Instance.SetData(list3);
			break;
		}
		case 157:
		{
			// Parameter 1 carries exchange data; parameter 3 selects the SetData overload: 0 or
			// absent uses the plain one, a positive value uses the indexed one, and a negative
			// value loads nothing.
			if (operationResponse.Parameters.ContainsKey(1))
			{
				int num = 0;
				if (operationResponse.Parameters.ContainsKey(3))
				{
					num = (int)operationResponse.Parameters[3];
				}
				if (num == 0)
				{
					Hashtable data2 = (Hashtable)operationResponse.Parameters[1];
					ExchangeManager.Instance.SetData(data2);
				}
				else if (num > 0)
				{
					Hashtable data3 = (Hashtable)operationResponse.Parameters[1];
					ExchangeManager.Instance.SetData(num, data3);
				}
			}
			else if (operationResponse.Parameters.ContainsKey(2))
			{
				int num2 = (int)operationResponse.Parameters[2];
				if (num2 > 0)
				{
					MultiplayManager.Instance.AddNewEvent(MPETypes.EXCHANGEBUY_ITEM_OK);
				}
				else
				{
					MultiplayManager.Instance.AddNewEvent(MPETypes.EXCHANGEBUY_ITEM_FAIL);
				}
			}
			break;
		}
		case 155:
			// The team UI is only told when it exists; otherwise the response is dropped.
			if (GameUITeamSystem.Instance != null)
			{
				GameUITeamSystem.Instance.Net_Receive(operationResponse);
			}
			break;
		case 228:
			// A failure shows a message, but the character-count check below runs for every return
			// code: with no characters left the screen switches to character creation.
			if (operationResponse.ReturnCode != 1)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_DELETECHARACTERFAIL"));
			}
			if (CharacterFacegrids.Instance.characterNum == 0)
			{
				GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_CREATE);
			}
			break;
		case 229:
		{
			MPEventArgs mPEventArgs = new MPEventArgs();
			// Any positive ReturnCode counts as a successful purchase.
			if (operationResponse.ReturnCode > 0)
			{
				mPEventArgs.Type = MPETypes.SHOPBUY_ITEM_OK;
			}
			else
			{
				mPEventArgs.Type = MPETypes.SHOPBUY_ITEM_FAIL;
			}
			// A non-empty parameter set must hold keys 1, 7 and 10; they are added to the event in
			// that order, so listeners read them by position 0, 1 and 2.
			if (operationResponse.Parameters.Count > 0)
			{
				int val4 = (int)operationResponse.Parameters[1];
				int val5 = (int)operationResponse.Parameters[7];
				int val6 = (int)operationResponse.Parameters[10];
				mPEventArgs.Params.Add(val4);
				mPEventArgs.Params.Add(val5);
				mPEventArgs.Params.Add(val6);
			}
			MultiplayManager.Instance.AddNewEvent(mPEventArgs);
			break;
		}
		case 227:
			if (operationResponse.ReturnCode == 1)
			{
				MultiplayManager.Instance.AddNewEvent(MPETypes.UNLOCK_SLOT_OK);
			}
			else
			{
				// Failure only writes a log line; no event is posted, so nothing listening for
				// UNLOCK_SLOT_OK is told.
				Debug.Log("SuperBug");
			}
			break;
		case 223:
			TaskOpProcess(operationResponse);
			break;
		case 218:
		{
			// Parameters 0, 1 and 2 are stored on Game.Instance before SERVER_GAME_VERSION is
			// posted, so listeners can compare them right away.
			int gs_apkVer = (int)operationResponse.Parameters[0];
			int gs_iosVer = (int)operationResponse.Parameters[1];
			int gs_unityVer = (int)operationResponse.Parameters[2];
			Game.Instance.gs_apkVer = gs_apkVer;
			Game.Instance.gs_iosVer = gs_iosVer;
			Game.Instance.gs_unityVer = gs_unityVer;
			MultiplayManager.Instance.AddNewEvent(MPETypes.SERVER_GAME_VERSION);
			break;
		}
		case 211:
			MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_SELL, operationResponse.ReturnCode);
			break;
		case 212:
		{
			// Parameter 20 is the item table and parameter 21 a count; items are appended even
			// when the count is 0, but AUCTION_BUYLIST_OK is posted only for a positive count.
			Hashtable list2 = (Hashtable)operationResponse.Parameters[20];
			int num5 = (int)operationResponse.Parameters[21];
			LoadAuctionItem(list2);
			if (num5 > 0)
			{
				MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_BUYLIST_OK);
			}
			break;
		}
		case 209:
			MultiplayManager.Instance.AddNewEvent(MPETypes.BUY_AUCTION, operationResponse.ReturnCode);
			break;
		case 165:
			ProcessFriend(operationResponse);
			break;
		case 208:
			MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_RECEIVE, operationResponse.ReturnCode);
			break;
		case 210:
			// On success the deal list is appended and the count set from parameter 25; on any
			// other code the count becomes 0. AUCTION_DEALINFO is posted in both cases.
			if (operationResponse.ReturnCode == 1)
			{
				Hashtable list = (Hashtable)operationResponse.Parameters[20];
				Hero.MyHero.DealCount = (int)operationResponse.Parameters[25];
				LoadMyDealInfo(list);
			}
			else
			{
				Hero.MyHero.DealCount = 0;
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_DEALINFO);
			break;
		case 200:
			MultiplayManager.Instance.AddNewEvent(MPETypes.BID_AUCTION, operationResponse.ReturnCode);
			break;
		case 199:
		{
			// Bid and sell lists are cleared and refilled by their loaders, unlike the buy list
			// and deal list, which are appended to.
			Hashtable list6 = (Hashtable)operationResponse.Parameters[20];
			LoadMyBidItem(list6);
			MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_MYBIDINFO);
			break;
		}
		case 198:
		{
			Hashtable list5 = (Hashtable)operationResponse.Parameters[20];
			LoadMySellItem(list5);
			MultiplayManager.Instance.AddNewEvent(MPETypes.AUCTION_MYSELLINFO);
			break;
		}
		case 196:
			MultiplayManager.Instance.AddNewEvent(MPETypes.PAY_VIPGOLD, operationResponse.ReturnCode);
			break;
		case 226:
			MultiplayManager.Instance.AddNewEvent(MPETypes.UNLOCK_BAG_OK, operationResponse.ReturnCode);
			break;
		case 195:
			// Only ReturnCode 0 is handled; other codes do nothing. Parameter 3 decides the shape
			// of parameter 4: when it is 0, parameter 4 is a plain int; otherwise it is an item
			// hashtable and val3 becomes that item's UID.
			if (operationResponse.ReturnCode == 0)
			{
				int val = (int)operationResponse.Parameters[2];
				int val2 = (int)operationResponse.Parameters[3];
				int val3 = 0;
				if (val2 == 0)
				{
					val3 = (int)operationResponse.Parameters[4];
				}
				else
				{
					Hashtable ht2 = (Hashtable)operationResponse.Parameters[4];
					// The hashtable item goes into the temporary packet only when LoadFromNetItem
					// accepts it; val3 is set from the hashtable either way.
					if (ht2 != null)
					{
						val3 = (int)ht2[(byte)ITEM_OP_PARAM.PARAM_ITEM_UID];
						InvGameItem invGameItem = new InvGameItem();
						invGameItem.m_Postion = InvGameItem.E_ITEM_POSITION.E_TEMPPACKET;
						if (invGameItem.LoadFromNetItem(ht2))
						{
							Hero.MyHero.HeroBackpack.AddTempItem(invGameItem);
						}
					}
				}
				int val8 = (int)operationResponse.Parameters[5];
				// Event params are, in order, parameter 2, parameter 3, the value or UID from
				// parameter 4, and parameter 5.
				MPEventArgs mPEventArgs2 = new MPEventArgs();
				mPEventArgs2.Type = MPETypes.TICKET_GET;
				mPEventArgs2.Params.Add(val);
				mPEventArgs2.Params.Add(val2);
				mPEventArgs2.Params.Add(val3);
				mPEventArgs2.Params.Add(val8);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs2);
			}
			break;
		case 194:
			break;
		case 189:
		{
			// Parameter 245 is a partial update: only keys present in the hashtable overwrite hero
			// fields, the rest keep their values. The same byte keys are used for these fields in
			// LoadGameData.
			Hashtable ht = (Hashtable)operationResponse.Parameters[245];
			if (ht.ContainsKey((byte)13))
			{
				Hero.MyHero.MaxCSP = (int)ht[(byte)13];
			}
			if (ht.ContainsKey((byte)14))
			{
				Hero.MyHero.CurCSP = (int)ht[(byte)14];
			}
			if (ht.ContainsKey((byte)16))
			{
				Hero.MyHero.CSPRecove = (int)ht[(byte)16];
			}
			if (ht.ContainsKey((byte)15))
			{
				Hero.MyHero.CSPMaxTime = (int)ht[(byte)15];
			}
			if (ht.ContainsKey((byte)38))
			{
				Hero.MyHero.SoulPoint = (int)ht[(byte)38];
			}
			if (ht.ContainsKey((byte)39))
			{
				Hero.MyHero.SoulMaxPoint = (int)ht[(byte)39];
			}
			if (ht.ContainsKey((byte)40))
			{
				Hero.MyHero.SoulMaxUpPoint = (int)ht[(byte)40];
			}
			if (ht.ContainsKey((byte)41))
			{
				Hero.MyHero.SetSoulMaxUpLeftSec((int)ht[(byte)41]);
			}
			if (ht.ContainsKey((byte)42))
			{
				Hero.MyHero.SetSoulRemainLeftSec((int)ht[(byte)42]);
			}
			if (ht.ContainsKey((byte)43))
			{
				Hero.MyHero.SoulNextMaxPoint = (int)ht[(byte)43];
			}
			if (ht.ContainsKey((byte)44))
			{
				Hero.MyHero.SetSoulCDLeftSec((int)ht[(byte)44]);
			}
			if (ht.ContainsKey((byte)49))
			{
				Hero.MyHero.SetSoulFreeCDLeftSec((int)ht[(byte)49]);
			}
			break;
		}
		case 187:
			ProcessTeamOperation(operationResponse.Parameters, operationResponse.ReturnCode);
			break;
		case 183:
		{
			// The notification list is replaced, not merged; entries are added in Hashtable
			// enumeration order, which is not defined, so the list order need not match the server
			// keys.
			Hero.MyHero.ServerNotification.Clear();
			Hashtable hashtable2 = (Hashtable)operationResponse.Parameters[245];
			foreach (DictionaryEntry item in hashtable2)
			{
				Hero.MyHero.ServerNotification.Add((string)item.Value);
			}
			break;
		}
		case 184:
			GuildlMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 247:
			// Parameters 1 and 2 are required; 7 is optional and leaves VipLevel unchanged when
			// absent.
			Hero.MyHero.MaxCountOfAvailableSlot = (int)operationResponse.Parameters[1];
			Hero.MyHero.VipGold = (int)operationResponse.Parameters[2];
			if (operationResponse.Parameters.ContainsKey(7))
			{
				Hero.MyHero.VipLevel = (int)operationResponse.Parameters[7];
			}
			// Role login data in parameter 0 is read only when parameter 4 is positive;
			// GET_ROLE_LIST_OK is posted either way.
			if ((int)operationResponse.Parameters[4] > 0)
			{
				Hashtable htData = (Hashtable)operationResponse.Parameters[0];
				RoleLoginDataHandle.Instance.SetLoginData(htData);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.GET_ROLE_LIST_OK);
			break;
		case 180:
			ItemOpProcess(operationResponse);
			break;
		case 162:
			// The branches below form one else-if chain checked in this order, so only the first
			// matching key is handled: a response with both 1 and 9 only reaches UIRewardBoxData.
			// Keys 114, 118 and 120 after the chain are checked on their own.
			if (operationResponse.Parameters.ContainsKey(1))
			{
				UIRewardBoxData.instance.LoadDictionary(operationResponse.Parameters);
			}
			else if (operationResponse.Parameters.ContainsKey(4) || operationResponse.Parameters.ContainsKey(5) || operationResponse.Parameters.ContainsKey(6) || operationResponse.Parameters.ContainsKey(7))
			{
				EveryDayRewardData.instance.LoadDictionary(operationResponse.Parameters);
				MultiplayManager.Instance.AddNewEvent(MPETypes.UPDATE_DAYREWARD_SLOT);
			}
			else if (operationResponse.Parameters.ContainsKey(13) || operationResponse.Parameters.ContainsKey(14))
			{
				EveryDayPanelShopData.instance.LoadDictionary(operationResponse.Parameters);
			}
			else if (operationResponse.Parameters.ContainsKey(10) || operationResponse.Parameters.ContainsKey(11) || operationResponse.Parameters.ContainsKey(12))
			{
				Hero.MyHero.IsFirstReward = true;
				FirstConsumptionData.instance.LoadDictionary(operationResponse.Parameters);
				MultiplayManager.Instance.AddNewEvent(MPETypes.UPDATE_FIRSTPAY_SLOT);
			}
			else if (operationResponse.Parameters.ContainsKey(121))
			{
				Hero.MyHero.IsCodeExchange = false;
			}
			else if (operationResponse.Parameters.ContainsKey(9))
			{
				GameUIAward.Instance.LoadDictionary(operationResponse.Parameters);
			}
			else if (operationResponse.Parameters.ContainsKey(8))
			{
				AwardData.Instance.SetData((string)operationResponse.Parameters[8]);
			}
			else if (operationResponse.Parameters.ContainsKey(17))
			{
				// Parameter 17 result: 3 and 4 show fixed messages; any larger value is an item ID
				// whose name is shown, for example 1005 looks up item 1005. Values 2 and below
				// reset ActiveNum and show the failure text.
				int num2 = (int)operationResponse.Parameters[17];
				if (num2 == 3)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ACTINUMGETED"));
				}
				else if (num2 == 4)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CODE_USED"));
				}
				else if (num2 > 3)
				{
					ItemBase itemBase3 = GameConfig.Instance.ItemDatabase.FindItemByID(num2);
					if (itemBase3 != null)
					{
						string message6 = string.Format(GameConfig.GetString("LBL_GETBIGGIFE"), itemBase3.name);
						GameUIMessageBox.DoMessageOKBox(message6);
					}
					else
					{
						GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_GETBIGGIFEFAILE"));
					}
				}
				else
				{
					UIActivityPanel.instance.ActiveNum = 0;
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_GETBIGGIFEFAILE"));
				}
			}
			else if (operationResponse.Parameters.ContainsKey(18))
			{
				// Parameter 18 result: 3 and 4 show fixed messages, values above 4 are looked up
				// as item IDs and return the main menu to E_GAMESTART, and values of 2 or less
				// show nothing.
				int num3 = (int)operationResponse.Parameters[18];
				if (num3 == 3)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ILLEGALPALYER"));
				}
				else if (num3 == 4)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_HAVED"));
				}
				else if (num3 > 4)
				{
					ItemBase itemBase4 = GameConfig.Instance.ItemDatabase.FindItemByID(num3);
					if (itemBase4 != null)
					{
						string message7 = string.Format(GameConfig.GetString("LBL_GETBIGGIFE"), itemBase4.name);
						GameUIMessageBox.DoMessageOKBox(message7);
						GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
					}
				}
			}
			else if (operationResponse.Parameters.ContainsKey(15))
			{
				// Parameters 15 and 16 share one pattern: 2 and 3 show fixed messages, above 3 is
				// an item ID, and 1 or less shows nothing. An unknown item ID shows nothing
				// either.
				int num4 = (int)operationResponse.Parameters[15];
				if (num4 == 2)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_NONTOPTEN"));
				}
				else if (num4 == 3)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_HAVED"));
				}
				else if (num4 > 3)
				{
					ItemBase itemBase5 = GameConfig.Instance.ItemDatabase.FindItemByID(num4);
					if (itemBase5 != null)
					{
						string message8 = string.Format(GameConfig.GetString("LBL_GETBIGGIFE"), itemBase5.name);
						GameUIMessageBox.DoMessageOKBox(message8);
						GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
					}
				}
			}
			else if (operationResponse.Parameters.ContainsKey(16))
			{
				int num5 = (int)operationResponse.Parameters[16];
				if (num5 == 2)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_NONTOPTEN"));
				}
				else if (num5 == 3)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_HAVED"));
				}
				else if (num5 > 3)
				{
					ItemBase itemBase6 = GameConfig.Instance.ItemDatabase.FindItemByID(num5);
					if (itemBase6 != null)
					{
						string message9 = string.Format(GameConfig.GetString("LBL_GETBIGGIFE"), itemBase6.name);
						GameUIMessageBox.DoMessageOKBox(message9);
						GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
					}
				}
			}
			else if (operationResponse.Parameters.ContainsKey(111))
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_NoData"));
			}
			else if (operationResponse.Parameters.ContainsKey(112))
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSG_NoData"));
			}
			else if (operationResponse.Parameters.ContainsKey(113))
			{
				// The value is passed as text, so any boxed type works here.
				object obj5 = operationResponse.Parameters[113];
				if (Form_AwardsMoonFestival.Instance != null)
				{
					Form_AwardsMoonFestival.Instance.RefreshUIView(obj5.ToString());
				}
			}
			// Key 114 can ride on any of the responses above because it is checked outside the
			// chain.
			if (operationResponse.Parameters.ContainsKey(114))
			{
				Hero.MyHero.ContinuousAwardCount = (int)operationResponse.Parameters[114];
			}
			if (operationResponse.Parameters.ContainsKey(118))
			{
				Hashtable data = (Hashtable)operationResponse.Parameters[115];
				EveryDayRewardData.instance.LoadDailyAward(data);
			}
			if (operationResponse.Parameters.ContainsKey(120))
			{
				Hero.MyHero.ContinueLoginDays = (int)operationResponse.Parameters[120];
			}
			break;
		case 171:
			// The bool cast is Unity's object check, false both for null and for a destroyed
			// instance.
			if ((bool)ChatSystemMain.Instance)
			{
				ChatSystemMain.Instance.CommandCenter(operationResponse.Parameters);
			}
			break;
		case 170:
			// ReturnCode picks which attribute changes; parameter 245 holds the new value. Code 16
			// is the only one where that value is a float.
			switch (operationResponse.ReturnCode)
			{
			case 16:
			{
				float num6 = (float)operationResponse.Parameters[245];
				Hero.MyHero.MoveSpeed = num6;
				if ((bool)Hero.MyHero.heroController)
				{
					// Both the backup and the current walking speed get the new value, so whatever
					// later restores from the backup does not undo it.
					CharacterMovementMotor component = Hero.MyHero.heroController.gameObject.GetComponent<CharacterMovementMotor>();
					if ((bool)component)
					{
						component.m_SpeedBackup = num6;
						component.walkingSpeed = num6;
					}
				}
				break;
			}
			default:
			{
				// For the other codes parameter 245 is an int; parameter 246 is an optional short
				// category, -1 when absent.
				int num = (int)operationResponse.Parameters[245];
				short num7 = -1;
				if (operationResponse.Parameters.ContainsKey(246))
				{
					num7 = (short)operationResponse.Parameters[246];
				}
				// A negative category writes base hero stats. An unknown code there returns
				// straight away, skipping BoardCastEquipmentChanged, while unknown codes in
				// categories 6 and 7 still fall through to that broadcast.
				if (num7 < 0)
				{
					switch (operationResponse.ReturnCode)
					{
					case 4:
						Hero.MyHero.MP = num;
						break;
					case 2:
						Hero.MyHero.SetGoldWithEffect(num);
						break;
					case 1:
						Hero.MyHero.Exp = num;
						break;
					case 3:
						Hero.MyHero.HP = num;
						break;
					case 5:
						Hero.MyHero.VipGold = num;
						break;
					case 6:
						Hero.MyHero.MaxHP = num;
						break;
					case 7:
						Hero.MyHero.MaxMP = num;
						break;
					case 8:
						Hero.MyHero.HeroAttackPower = num;
						break;
					case 9:
						Hero.MyHero.HeroDefPower = num;
						break;
					case 10:
						Hero.MyHero.HeroSTR = num;
						break;
					case 11:
						Hero.MyHero.HeroVIT = num;
						break;
					case 12:
						Hero.MyHero.HeroINT = num;
						break;
					case 13:
						Hero.MyHero.HeroAGI = num;
						break;
					case 14:
						Hero.MyHero.HeroDodge = num;
						break;
					case 15:
						Hero.MyHero.HeroCritical = num;
						break;
					case 17:
						Hero.MyHero.CurCSP = num;
						break;
					case 18:
						Hero.MyHero.MF = num;
						break;
					case 19:
						Hero.MyHero.VipLevel = num;
						break;
					case 20:
						Hero.MyHero.MyGuild.GuildID = num;
						break;
					case 22:
						Hero.MyHero.HP_Suck = num;
						break;
					case 21:
						Hero.MyHero.Attr_PVP = num;
						break;
					case 23:
						Hero.MyHero.AtkSpeed = num;
						break;
					default:
						return;
					}
				}
				else if (num7 == 6)
				{
					switch (operationResponse.ReturnCode)
					{
					case 15:
						Hero.MyHero.GuildAdd_HeroCritical = num;
						break;
					case 9:
						Hero.MyHero.GuildAdd_DefPower = num;
						break;
					case 10:
						Hero.MyHero.GuildAdd_HeroSTR = num;
						break;
					case 8:
						Hero.MyHero.GuildAdd_AtkPower = num;
						break;
					case 11:
						Hero.MyHero.GuildAdd_HeroVIT = num;
						break;
					case 12:
						Hero.MyHero.GuildAdd_HeroINT = num;
						break;
					case 13:
						Hero.MyHero.GuildAdd_HeroAGI = num;
						break;
					case 14:
						Hero.MyHero.GuildAdd_HeroDodge = num;
						break;
					case 21:
						Hero.MyHero.GuildAdd_PVP = num;
						break;
					case 18:
						Hero.MyHero.GuildAdd_MF = num;
						break;
					}
				}
				else if (num7 == 7)
				{
					switch (operationResponse.ReturnCode)
					{
					case 8:
						KiteDatas.Instance.m_ProAtk = num;
						break;
					case 9:
						KiteDatas.Instance.m_ProDef = num;
						break;
					case 6:
						KiteDatas.Instance.m_ProMaxHP = num;
						break;
					case 7:
						KiteDatas.Instance.m_ProMaxMP = num;
						break;
					case 15:
						KiteDatas.Instance.m_ProCrit = num;
						break;
					case 14:
						KiteDatas.Instance.m_ProDodge = num;
						break;
					}
				}
				// Listeners are told once per response, after exactly one field at most has
				// changed.
				Hero.MyHero.BoardCastEquipmentChanged();
				break;
			}
			}
			break;
		case 169:
			// ReturnCode holds the new level itself. HP and MP are refilled from MaxHP and MaxMP
			// before Levelup runs, so any max change made inside Levelup does not affect the
			// refill.
			Hero.MyHero.Level = operationResponse.ReturnCode;
			Hero.MyHero.HP = Hero.MyHero.MaxHP;
			Hero.MyHero.MP = Hero.MyHero.MaxMP;
			Hero.MyHero.Levelup();
			break;
		case 168:
			// The kick reason is stored before the disconnect status is raised; a response without
			// key 0 is ignored.
			if (operationResponse.Parameters != null && operationResponse.Parameters.ContainsKey(0))
			{
				m_KickResult = (ACCOUNT_KICK_RESULT)(byte)operationResponse.Parameters[0];
				Game.Instance.OnStatusChanged(StatusCode.Disconnect);
			}
			break;
		case 167:
			// ReturnCode 0 and 4 revive the hero on the main HUD; 1, 2 and 3 only show a message.
			switch (operationResponse.ReturnCode)
			{
			case 1:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAMEOVER4"));
				break;
			case 0:
				GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
				// Only code 0 can move the hero: parameter 5 is X, 7 is Z and 3 is the facing, and
				// all three must be present together.
				if (operationResponse.Parameters != null && operationResponse.Parameters.ContainsKey(5))
				{
					int posX = (int)operationResponse.Parameters[5];
					int posZ = (int)operationResponse.Parameters[7];
					int objectDir = (int)operationResponse.Parameters[3];
					RoomObjectController.Instance.ObjectNewPos(Hero.MyHero.myRoleData.RoleID, posX, posZ, objectDir);
				}
				Hero.MyHero.HeroRevive();
				break;
			case 2:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAMEOVER3"));
				break;
			case 3:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAMEOVER5"));
				break;
			case 4:
				GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
				Hero.MyHero.HeroRevive();
				break;
			}
			break;
		case 166:
			MutualSystem.instance.OnORReceiver(operationResponse);
			break;
		case 188:
			MultiplayManager.Instance.AddNewEvent(MPETypes.ADD_CSP_OK);
			break;
		case 164:
			// Queue time and member count are stored before SERVER_QUEUE_UP is posted, so
			// listeners read fresh values.
			ServerManager.Instance.QueueLeftTime = (int)operationResponse.Parameters[1];
			ServerManager.Instance.QueueMemberCount = (int)operationResponse.Parameters[2];
			MultiplayManager.Instance.AddNewEvent(MPETypes.SERVER_QUEUE_UP);
			break;
		case 163:
			MailMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 240:
			LadderOpProcess(operationResponse);
			break;
		case 239:
			RoleLookOpProcess(operationResponse);
			break;
		case 160:
			if ((bool)GameUIHUDChatBox.Instance)
			{
				GameUIHUDChatBox.Instance.LoadDictionary(operationResponse.Parameters);
			}
			break;
		case 222:
			MultiplayManager.Instance.AddNewEvent(MPETypes.UNLOCK_SKILLPAGE_OK, operationResponse.ReturnCode);
			break;
		case 158:
			GameRoomsMsgHandle.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 221:
			MultiplayManager.Instance.AddNewEvent(MPETypes.UNLOCK_WAREHOUSEPAGE_OK, operationResponse.ReturnCode);
			break;
		case 156:
			PlayerVipMain.Instance.ProcessVipData(operationResponse.Parameters);
			break;
		case 159:
			WaitDialogData.instance.LoadWaitDictionary(operationResponse.Parameters);
			break;
		case 154:
			StoreByBaseIDData.LoadDictionary(operationResponse.Parameters);
			break;
		case 153:
			BuffManager.Instance.SetBuffInfo(operationResponse.Parameters);
			break;
		case 152:
			ActivityData.instance.LoadDictionary(operationResponse.Parameters);
			break;
		case 182:
			PVPMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 151:
		{
			// Parameter 1 selects the action: 1 loads the guild shop from parameter 3, 2 reports a
			// purchase result by ReturnCode sign, other values do nothing.
			byte b = (byte)operationResponse.Parameters[1];
			if (b == 1)
			{
				Hashtable data2 = (Hashtable)operationResponse.Parameters[3];
				GuildShopManager.Instance.SetData(data2);
			}
			else if (b == 2)
			{
				if (operationResponse.ReturnCode > 0)
				{
					MultiplayManager.Instance.AddNewEvent(MPETypes.SHOPBUY_ITEM_OK);
				}
				else
				{
					MultiplayManager.Instance.AddNewEvent(MPETypes.SHOPBUY_ITEM_FAIL);
				}
			}
			break;
		}
		case 150:
		{
			// Without parameter 2 there is nothing to clear.
			if (operationResponse.Parameters.ContainsKey(2))
			{
				int nBtnID = (int)operationResponse.Parameters[2];
				Hero.MyHero.ClearSkillCDWith(nBtnID);
			}
			break;
		}
		case 173:
			if (SurvivalController.Instance != null)
			{
				SurvivalController.Instance.ProcessOpSurvival(operationResponse.Parameters);
			}
			break;
		case 207:
		{
			// Each key and value is cast to int and written into m_GuildSkill, overwriting
			// existing entries and keeping ones not in the table.
			Hashtable hashtable = (Hashtable)operationResponse.Parameters[245];
			if (hashtable != null)
			{
				foreach (object key in hashtable.Keys)
				{
					Hero.MyHero.m_GuildSkill[(int)key] = (int)hashtable[key];
				}
			}
			break;
		}
		case 238:
			break;
		case 206:
			SurvivalOpProcess(operationResponse);
			break;
		case 201:
			DayEventOpProcess(operationResponse);
			break;
		case 204:
			KakaoMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 148:
			// Parameter 1 is the sub-code; 1 adds draw results and updates progress, 4 rebuilds
			// the draw history, other values do nothing.
			if (operationResponse.Parameters.ContainsKey(1))
			{
				byte b3 = (byte)operationResponse.Parameters[1];
				switch (b3)
				{
				case 1:
					// Parameter 4 means one result, with parameter 8 as its size flag; otherwise
					// parameter 6 holds many results, each with the same byte keys 8, 4 and 5.
					if (operationResponse.Parameters.ContainsKey(4))
					{
						// Flag 1 fills the IsBig_ fields and 0 the plain ones; any other flag
						// value adds nothing to Result_Item.
						CenterIcon.Instace.IsBigIcon = (byte)operationResponse.Parameters[8];
						if (CenterIcon.Instace.IsBigIcon == 1)
						{
							CenterIcon.Instace.IsBig_ItemUID = (int)operationResponse.Parameters[4];
							CenterIcon.Instace.IsBig_ItemCount = (int)operationResponse.Parameters[5];
							GameUIGaQia.Instance.Result_Item.Add(new KeyValuePair<int, int>(CenterIcon.Instace.IsBig_ItemUID, CenterIcon.Instace.IsBig_ItemCount));
						}
						else if (CenterIcon.Instace.IsBigIcon == 0)
						{
							CenterIcon.Instace.ItemUID = (int)operationResponse.Parameters[4];
							CenterIcon.Instace.ItemCount = (int)operationResponse.Parameters[5];
							GameUIGaQia.Instance.Result_Item.Add(new KeyValuePair<int, int>(CenterIcon.Instace.ItemUID, CenterIcon.Instace.ItemCount));
						}
					}
					else if (operationResponse.Parameters.ContainsKey(6))
					{
						Hashtable hashtable2 = (Hashtable)operationResponse.Parameters[6];
						foreach (Hashtable value2 in hashtable2.Values)
						{
							CenterIcon.Instace.IsBigIcon = (byte)value2[(byte)8];
							if (CenterIcon.Instace.IsBigIcon == 1)
							{
								CenterIcon.Instace.IsBig_ItemUID = (int)value2[(byte)4];
								CenterIcon.Instace.IsBig_ItemCount = (int)value2[(byte)5];
								GameUIGaQia.Instance.Result_Item.Add(new KeyValuePair<int, int>(CenterIcon.Instace.IsBig_ItemUID, CenterIcon.Instace.IsBig_ItemCount));
							}
							else if (CenterIcon.Instace.IsBigIcon == 0)
							{
								CenterIcon.Instace.ItemUID = (int)value2[(byte)4];
								CenterIcon.Instace.ItemCount = (int)value2[(byte)5];
								GameUIGaQia.Instance.Result_Item.Add(new KeyValuePair<int, int>(CenterIcon.Instace.ItemUID, CenterIcon.Instace.ItemCount));
							}
						}
						// The result panel refreshes only in the multi-result branch and only when
						// it is already showing.
						if (GameUIGaQia.Instance.ResultPanel.activeSelf)
						{
							GameUIGaQia.Instance.result_refresh();
						}
					}
					// Parameter 7 is progress for the tier in parameter 2 (1, 2 or 3). Progress of
					// 100 or more caps the bar at 100 and sets that tier's flag: 130 shows 100
					// with the flag true, 40 shows 40 with it false.
					if (operationResponse.Parameters.ContainsKey(7))
					{
						byte b4 = (byte)operationResponse.Parameters[2];
						if (b4 == 1)
						{
							Hero.MyHero.SearchingTroughCopper = (int)operationResponse.Parameters[7];
							if (Hero.MyHero.SearchingTroughCopper >= 100)
							{
								GameUIGaQia.Instance.RefreshSearchBar(100);
								GameUIGaQia.Instance.IsBigGaqia_copper = true;
							}
							else
							{
								GameUIGaQia.Instance.RefreshSearchBar(Hero.MyHero.SearchingTroughCopper);
								GameUIGaQia.Instance.IsBigGaqia_copper = false;
							}
							GameUIGaQia.Instance.Setgaqiabuttoncolor(GameUIGaQia.Instance.IsBigGaqia_copper);
						}
						else if (b4 == 2)
						{
							Hero.MyHero.SearchingTroughSilver = (int)operationResponse.Parameters[7];
							if (Hero.MyHero.SearchingTroughSilver >= 100)
							{
								GameUIGaQia.Instance.RefreshSearchBar(100);
								GameUIGaQia.Instance.IsBigGaqia_silver = true;
							}
							else
							{
								GameUIGaQia.Instance.RefreshSearchBar(Hero.MyHero.SearchingTroughSilver);
								GameUIGaQia.Instance.IsBigGaqia_silver = false;
							}
							GameUIGaQia.Instance.Setgaqiabuttoncolor(GameUIGaQia.Instance.IsBigGaqia_silver);
						}
						else if (b4 == 3)
						{
							Hero.MyHero.SearchingTroughGold = (int)operationResponse.Parameters[7];
							if (Hero.MyHero.SearchingTroughGold >= 100)
							{
								GameUIGaQia.Instance.RefreshSearchBar(100);
								GameUIGaQia.Instance.IsBigGaqia_gold = true;
							}
							else
							{
								GameUIGaQia.Instance.RefreshSearchBar(Hero.MyHero.SearchingTroughGold);
								GameUIGaQia.Instance.IsBigGaqia_gold = false;
							}
							GameUIGaQia.Instance.Setgaqiabuttoncolor(GameUIGaQia.Instance.IsBigGaqia_gold);
						}
					}
					break;
				case 4:
				{
					// History is rebuilt from parameter 6. When any entry's name key 9 equals the
					// hero's own name, SixSecond runs instead of the plain history refresh.
					GameUIGaQia.Instance.HistoryIcons.Clear();
					Hashtable hashtable3 = (Hashtable)operationResponse.Parameters[6];
					bool flag = false;
					foreach (Hashtable value3 in hashtable3.Values)
					{
						string text = (string)value3[(byte)9];
						if (Hero.MyHero.HeroName == text)
						{
							flag = true;
						}
						int val = (int)value3[(byte)4];
						GameUIGaQia.Instance.HistoryIcons.Add(new KeyValuePair<string, int>(text, val));
					}
					if (flag)
					{
						GameUIGaQia.Instance.SixSecond();
					}
					else
					{
						GameUIGaQia.Instance.RefreshHistoryIcon();
					}
					break;
				}
				}
			}
			break;
		case 224:
		{
			// Story rewards for the story ID in parameter 1 are loaded from parameter 2 before
			// LOAD_STORY_REWARD is posted.
			int nStoryID = (int)operationResponse.Parameters[1];
			Hashtable data = (Hashtable)operationResponse.Parameters[2];
			Hero.MyHero.LoadStoryReward(nStoryID, data);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_STORY_REWARD);
			break;
		}
		case 225:
		{
			// A ladder entry is built from parameters 1, 3, 4 and 5 and stored by story ID,
			// replacing any earlier entry for that story. Parameter 5 must be a boxed long.
			Hero.StoryLadderRole storyLadderRole = new Hero.StoryLadderRole();
			storyLadderRole.StoryID = (int)operationResponse.Parameters[1];
			storyLadderRole.Level = (int)operationResponse.Parameters[4];
			storyLadderRole.RoleName = (string)operationResponse.Parameters[3];
			storyLadderRole.TimeTick = (long)operationResponse.Parameters[5];
			Hero.MyHero.StoryLadderData[storyLadderRole.StoryID] = storyLadderRole;
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_LADDER_PLAYER);
			break;
		}
		case 149:
			OffLineExp.OnInfoMessage(operationResponse.Parameters);
			break;
		case 147:
			MeleeMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 146:
			RoleSoulOpProcess(operationResponse);
			break;
		case 145:
			SpriteMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 144:
			LotteryScoreMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 143:
			LotteryScoreMsgHandler.Instance.ProcessActionList(operationResponse);
			break;
		case 142:
		{
			// Parameter 0 of 0 means success: the message needs item ID 1, count 2 and gold 3, and
			// the festival flag becomes 1. A value of 1 sets the flag to 0; others do nothing.
			byte b6 = (byte)operationResponse.Parameters[0];
			if (b6 == 0)
			{
				int num8 = (int)operationResponse.Parameters[1];
				int num9 = (int)operationResponse.Parameters[2];
				int num10 = (int)operationResponse.Parameters[3];
				ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(num8);
				// An unknown item ID skips only the message; the flag and the timing-gift refresh
				// still happen.
				if (itemBase != null)
				{
					string message = GameConfig.GetString("KAKAO_VOUCHER_OK") + "\n\n" + itemBase.name + " X " + num9 + "\n" + string.Format(GameConfig.GetString("AWARDGOLD"), num10);
					GameUIMessageBox.DoMessageOKBox(message);
				}
				Hero.MyHero.nFestivalData = 1;
				UITimingGift.Instance.RefreshShow();
			}
			else if (b6 == 1)
			{
				Hero.MyHero.nFestivalData = 0;
			}
			break;
		}
		case 178:
			if (NianController.Instance != null)
			{
				NianController.Instance.ProcessOpNian(operationResponse.Parameters);
			}
			break;
		case 141:
			WorldBossMsgHandler.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 140:
			JPVIPNetMsg.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 139:
			// Three discount values come in parameters 1, 2 and 3 and are stored as given.
			Hero.MyHero.StoreDiscount = (int)operationResponse.Parameters[1];
			Hero.MyHero.LotteryDiscount = (int)operationResponse.Parameters[2];
			Hero.MyHero.EnhanceDiscount = (int)operationResponse.Parameters[3];
			break;
		case 138:
			GameReview.instance.ShowMsg();
			break;
		case 137:
			UIGiftNetMsg.Instance.ProcessOperationResponse(operationResponse);
			break;
		case 136:
			// Parameters 1, 5 and 6 are required; a missing one throws before the later fields are
			// written.
			Hero.MyHero.IsPVP = (int)operationResponse.Parameters[1];
			Hero.MyHero.IsFiveStar = (int)operationResponse.Parameters[5];
			Hero.MyHero.IsCodeAward = (int)operationResponse.Parameters[6];
			break;
		}
	}

	/// <summary>
	/// The sub-code sits under key 255 (byte.MaxValue). Server lists go to ServerManager with an
	/// event; code 8 sets the area count on the selector UI.
	/// </summary>
	private void HandleCLGCommande(OperationResponse operationResponse)
	{
		byte b = (byte)operationResponse.Parameters[byte.MaxValue];
		switch (b)
		{
		case 3:
		{
			// A null server table posts no LOGIN_SERVER_LIST, so listeners wait for a later
			// response.
			Hashtable htData3 = (Hashtable)operationResponse.Parameters[252];
			if (htData3 != null)
			{
				ServerManager.Instance.LoadServerList(htData3);
				MultiplayManager.Instance.AddNewEvent(MPETypes.LOGIN_SERVER_LIST);
			}
			break;
		}
		case 8:
		{
			int areaCount = (int)operationResponse.Parameters[247];
			GameUIServerSelector.Instance.m_AreaCount = areaCount;
			break;
		}
		case 6:
		{
			// The last-server table is optional; without key 252 nothing changes and no event is
			// posted.
			if (!operationResponse.Parameters.ContainsKey(252))
			{
				break;
			}
			Hashtable htData2 = (Hashtable)operationResponse.Parameters[252];
			if (htData2 != null)
			{
				ServerManager.Instance.LoadLastServer(htData2);
				MultiplayManager.Instance.AddNewEvent(MPETypes.LOGIN_SERVER_LAST_SERVER);
			}
			break;
		}
		case 4:
			break;
		}
	}

	/// <summary>
	/// Parameter 0 selects the friend action; each branch forwards the result to GameUIFriend or
	/// Hero.MyHero and then posts the matching FRIEND_NET_* event.
	/// </summary>
	private void ProcessFriend(OperationResponse operationResponse)
	{
		byte b = (byte)operationResponse.Parameters[0];
		switch (b)
		{
		case 0:
		{
			// Parameter 9 is the friend count; when it is 0 or less the list is passed as null and
			// parameter 5 is never read.
			int num2 = (int)operationResponse.Parameters[9];
			if (num2 <= 0)
			{
				LoadFriendData(num2, null);
			}
			else
			{
				Hashtable htData2 = (Hashtable)operationResponse.Parameters[5];
				LoadFriendData(num2, htData2);
			}
			// The flag is set after loading, even for an empty list, so code waiting on it is not
			// stuck.
			Hero.MyHero.m_bFinishLoadFriendData = true;
			break;
		}
		case 1:
		{
			int returnCode = (int)operationResponse.ReturnCode;
			string nName = (string)operationResponse.Parameters[3];
			GameUIFriend.Instance.S2C_FriendAddRlt(returnCode, nName);
			MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_ADD);
			break;
		}
		case 2:
		{
			int returnCode2 = (int)operationResponse.ReturnCode;
			// Return codes 1 and 5 carry a name in parameter 3 and no table; every other code
			// carries a table in parameter 5 and an empty name.
			if (returnCode2 != 1 && returnCode2 != 5)
			{
				Hashtable htData = (Hashtable)operationResponse.Parameters[5];
				GameUIFriend.Instance.S2C_FriendAddReply(returnCode2, string.Empty, htData);
			}
			else
			{
				string nName2 = (string)operationResponse.Parameters[3];
				GameUIFriend.Instance.S2C_FriendAddReply(returnCode2, nName2, null);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_ADDREPLY);
			break;
		}
		case 3:
		{
			int num = (int)operationResponse.Parameters[1];
			int returnCode3 = (int)operationResponse.ReturnCode;
			GameUIFriend.Instance.S2C_FriendRemoveRlt(num, returnCode3);
			MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_REMOVE);
			break;
		}
		case 4:
		{
			int returnCode4 = (int)operationResponse.ReturnCode;
			int srcRoleId = (int)operationResponse.Parameters[1];
			string Message = (string)operationResponse.Parameters[4];
			GameUIFriend.Instance.S2C_FriendChat(returnCode4, srcRoleId, Message);
			MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_CHAT);
			break;
		}
		case 5:
		{
			// Parameter 1 is the role ID and parameter 7 the online state, both passed straight to
			// FriendOnlineChange.
			int nRoleId = (int)operationResponse.Parameters[1];
			int nOnline = (int)operationResponse.Parameters[7];
			Hero.MyHero.FriendOnlineChange(nRoleId, nOnline);
			MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_ONLINE);
			break;
		}
		}
	}

	/// <summary>
	/// Appends every entry of the table; existing auction items are not cleared here.
	/// </summary>
	private void LoadAuctionItem(Hashtable list)
	{
		foreach (DictionaryEntry item in list)
		{
			Hashtable htItem = (Hashtable)item.Value;
			InvAuctionItem invAuctionItem = new InvAuctionItem();
			invAuctionItem.LoadActionItem(htItem);
			Hero.MyHero.AddAuctionItem(invAuctionItem);
		}
	}

	/// <summary>
	/// Builds the hero's role from the role picked on the login screen plus values in dicRole. Keys
	/// 6, 7, 10, 12, 24 and 26 are required once a role is selected. With no selected role, only
	/// the optional keys from 13 onward are applied.
	/// </summary>
	private void LoadGameData(Dictionary<byte, object> dicRole)
	{
		RoleLoginData selectedRoleData = RoleLoginDataHandle.Instance.GetSelectedRoleData();
		if (selectedRoleData != null)
		{
			RoleDataRaw roleDataRaw = new RoleDataRaw();
			roleDataRaw.RoleID = selectedRoleData.RoleID;
			roleDataRaw.RoleType = selectedRoleData.RoleType;
			roleDataRaw.Sex = selectedRoleData.Sex;
			// The role built here is always marked as the master role.
			roleDataRaw.IsMaster = true;
			roleDataRaw.RoleName = selectedRoleData.Name;
			roleDataRaw.Level = selectedRoleData.Level;
			roleDataRaw.Exp = (int)dicRole[(byte)6];
			roleDataRaw.Gold = (int)dicRole[(byte)7];
			roleDataRaw.FaceID = (int)dicRole[(byte)24];
			Hero.MyHero.myRoleData = roleDataRaw;
			Hero.MyHero.InitRoleData();
			Hero.MyHero.HeroBackpack.SizeOfBackpack = (int)dicRole[(byte)12];
			if (dicRole.ContainsKey(27))
			{
				Hero.MyHero.mHeroWarehouse.SizeOfBackpack = (int)dicRole[(byte)27];
			}
			Hero.MyHero.LoadShortCutSaveData((string)dicRole[(byte)10]);
			if (dicRole.ContainsKey(19))
			{
				// The scene ID from key 19 replaces the login value before it is copied to
				// LastLoginMapID, so the later line sees the newer value.
				selectedRoleData.SceneID = (int)dicRole[(byte)19];
			}
			if (dicRole.ContainsKey(52))
			{
				Hero.MyHero.LoginPublicMapID = (int)dicRole[(byte)52];
			}
			Hero.MyHero.LastLoginMapID = selectedRoleData.SceneID;
			// Guild ID comes from login data first and is overwritten by key 25 below when
			// present.
			Hero.MyHero.MyGuild.GuildID = selectedRoleData.GuildID;
			Hero.MyHero.SizeOfSkillSlot = (int)dicRole[(byte)26];
		}
		if (dicRole.ContainsKey(13))
		{
			Hero.MyHero.MaxCSP = (int)dicRole[(byte)13];
		}
		if (dicRole.ContainsKey(14))
		{
			Hero.MyHero.CurCSP = (int)dicRole[(byte)14];
		}
		if (dicRole.ContainsKey(16))
		{
			Hero.MyHero.CSPRecove = (int)dicRole[(byte)16];
		}
		if (dicRole.ContainsKey(15))
		{
			Hero.MyHero.CSPMaxTime = (int)dicRole[(byte)15];
		}
		if (dicRole.ContainsKey(25))
		{
			Hero.MyHero.MyGuild.GuildID = (int)dicRole[(byte)25];
		}
		if (dicRole.ContainsKey(30))
		{
			Hero.MyHero.MyGuild.GuildApply = (int)dicRole[(byte)30];
		}
		if (dicRole.ContainsKey(34))
		{
			Hero.MyHero.SearchingTroughCopper = (int)dicRole[(byte)34];
		}
		if (dicRole.ContainsKey(35))
		{
			Hero.MyHero.SearchingTroughSilver = (int)dicRole[(byte)35];
		}
		if (dicRole.ContainsKey(36))
		{
			Hero.MyHero.SearchingTroughGold = (int)dicRole[(byte)36];
		}
		if (dicRole.ContainsKey(37))
		{
			Hero.MyHero.nGMLevel = (int)dicRole[(byte)37];
		}
		if (dicRole.ContainsKey(38))
		{
			Hero.MyHero.SoulPoint = (int)dicRole[(byte)38];
		}
		if (dicRole.ContainsKey(39))
		{
			Hero.MyHero.SoulMaxPoint = (int)dicRole[(byte)39];
		}
		if (dicRole.ContainsKey(40))
		{
			Hero.MyHero.SoulMaxUpPoint = (int)dicRole[(byte)40];
		}
		if (dicRole.ContainsKey(41))
		{
			Hero.MyHero.SetSoulMaxUpLeftSec((int)dicRole[(byte)41]);
		}
		if (dicRole.ContainsKey(42))
		{
			Hero.MyHero.SetSoulRemainLeftSec((int)dicRole[(byte)42]);
		}
		if (dicRole.ContainsKey(43))
		{
			Hero.MyHero.SoulNextMaxPoint = (int)dicRole[(byte)43];
		}
		if (dicRole.ContainsKey(44))
		{
			Hero.MyHero.SetSoulCDLeftSec((int)dicRole[(byte)44]);
		}
		if (dicRole.ContainsKey(45))
		{
			// Key 45 present implies keys 46, 47 and 48 as well; key 46 is a byte where 1 means
			// shown.
			KiteDatas.m_KiteLV = (int)dicRole[(byte)45];
			KiteDatas.m_KiteShow = (byte)dicRole[(byte)46] == 1;
			KiteDatas.m_KiteNowSkill = (int)dicRole[(byte)47];
			KiteDatas.m_KiteBless = (int)dicRole[(byte)48];
		}
		if (dicRole.ContainsKey(49))
		{
			Hero.MyHero.SetSoulFreeCDLeftSec((int)dicRole[(byte)49]);
		}
		if (dicRole.ContainsKey(51))
		{
			// Key 51 packs flow ID times 100 plus a step. For 203, flow is 2 and step 3; since
			// step > 1 and flow <= 3, flow becomes 3, step 0, and (3, 0) is saved. For 405, flow 4
			// > 3 resets both to 0 and saves (0, 0). For 201 nothing changes.
			int num = (int)dicRole[(byte)51];
			// The float division is truncated by the int cast, which gives the same result as
			// integer division for non-negative values.
			HelpFlowConfig.CurrentHelpFlowID = (int)((float)num / 100f);
			HelpFlowConfig.CurrentSequenceNumber = num % 100;
			if (HelpFlowConfig.CurrentSequenceNumber > 1)
			{
				if (HelpFlowConfig.CurrentHelpFlowID > 3)
				{
					HelpFlowConfig.CurrentHelpFlowID = 0;
					HelpFlowConfig.CurrentSequenceNumber = 0;
				}
				else
				{
					HelpFlowConfig.CurrentHelpFlowID++;
					HelpFlowConfig.CurrentSequenceNumber = 0;
				}
				UnLock_Datas.Instance.Request_SaveSequence(HelpFlowConfig.CurrentHelpFlowID, 0);
			}
		}
		if (dicRole.ContainsKey(53))
		{
			// Key 53 is a hashtable holding the festival flag and start and end hours under keys
			// 0, 1 and 2.
			Hashtable hashtable = (Hashtable)dicRole[(byte)53];
			Hero.MyHero.nFestivalData = (int)hashtable[0];
			Hero.MyHero.nFestivalStartHour = (int)hashtable[1];
			Hero.MyHero.nFestivalEndHour = (int)hashtable[2];
		}
	}

	/// <summary>
	/// Places each loaded item by position key 2 and slot key 3. With bClear the backpack and role
	/// item list start empty; with false, items are added onto what is already there.
	/// </summary>
	public void LoadItemData(Hashtable list, bool bClear = true)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (bClear)
		{
			Hero.MyHero.HeroBackpack.Init();
			Hero.MyHero.myRoleData.ClearItems();
		}
		foreach (DictionaryEntry item in list)
		{
			Hashtable itemData = (Hashtable)item.Value;
			InvGameItem invGameItem = new InvGameItem();
			bool flag = invGameItem.LoadFromNetItem(itemData);
			// Entries that LoadFromNetItem rejects are skipped and do not count toward the highest
			// UID.
			if (!flag)
			{
				continue;
			}
			num = Math.Max(num, invGameItem.ItemUID);
			num2 = (int)itemData[(byte)2];
			num3 = (int)itemData[(byte)3];
			// Position 0 is treated as 2, so such items go to the backpack.
			if (num2 == 0)
			{
				num2 = 2;
			}
			invGameItem.m_Postion = (InvGameItem.E_ITEM_POSITION)num2;
			switch (num2)
			{
			case 2:
				// Tries the given slot; if it is taken, looks for the first empty slot and tries
				// again. If no empty slot is found, nothing is inserted and nothing is logged;
				// only a failed second insert writes the log.
				if (!Hero.MyHero.HeroBackpack.InsertItemByIndex(invGameItem, num3) && Hero.MyHero.HeroBackpack.TryGetTheFirstEmptyIndex(ref num3) && !Hero.MyHero.HeroBackpack.InsertItemByIndex(invGameItem, num3))
				{
					UnityEngine.Debug.Log("Error InsertItemByIndex " + num3);
				}
				break;
			case 1:
				// An occupied equipment slot sends the extra item into the first empty backpack
				// slot instead of replacing the equipped item.
				if (Hero.MyHero.myRoleData.Equipments[num3] != null)
				{
					if (Hero.MyHero.HeroBackpack.TryGetTheFirstEmptyIndex(ref num3) && !Hero.MyHero.HeroBackpack.InsertItemByIndex(invGameItem, num3))
					{
						UnityEngine.Debug.Log("Error InsertItemByIndex " + num3);
					}
				}
				else
				{
					Hero.MyHero.myRoleData.Equipments[num3] = invGameItem;
				}
				break;
			case 4:
				Hero.MyHero.m_MailBox.AddMailItem(invGameItem);
				break;
			case 6:
				Hero.MyHero.mHeroWarehouse.AddItem(invGameItem);
				break;
			default:
				UnityEngine.Debug.Log("Error Item!!! uID " + invGameItem.ItemUID + " itemPos " + num2);
				break;
			}
		}
		// NewItemUNIID becomes the highest UID among this call's items: UIDs 5, 12 and 9 give 12,
		// and an empty list gives 0, even when bClear is false.
		Hero.MyHero.myRoleData.NewItemUNIID = num;
		// Sorting runs once after all items are placed.
		Hero.MyHero.SortBackpack();
	}

	/// <summary>
	/// Keys are skill IDs and values their soul levels; each ID is also registered as a talent,
	/// then the lists are rebuilt once.
	/// </summary>
	public void LoadSkillData(Hashtable list)
	{
		foreach (DictionaryEntry item in list)
		{
			int num = (int)item.Value;
			int num2 = (int)item.Key;
			Hero.MyHero.AddTalent(num2);
			Hero.MyHero.SkillSoulDic[num2] = num;
		}
		Hero.MyHero.RefreshSkillList();
		// Bullets are prepared only when a hero controller exists, for example not before the hero
		// is spawned.
		if ((bool)Hero.MyHero.heroController)
		{
			Hero.MyHero.heroController.PrepareBullet();
		}
		Hero.MyHero.RefreshRemainTalentPoint();
	}

	public void LoadTalentData(Hashtable list)
	{
		foreach (DictionaryEntry item in list)
		{
			int skill_id = (int)item.Value;
			Hero.MyHero.AddTalent(skill_id);
		}
		// Talent additions are recalculated once after all IDs are added.
		Hero.MyHero.RefreshTalentAddition();
	}

	public void LoadStoryData(Hashtable list)
	{
		// Cleared first so statuses missing from the new table do not survive; Add throws if the
		// table ever repeats a key, which a Hashtable cannot.
		Hero.MyHero.StoryStatus.Clear();
		foreach (DictionaryEntry item in list)
		{
			int key = (int)item.Key;
			int value = (int)item.Value;
			Hero.MyHero.StoryStatus.Add(key, value);
		}
	}

	public void LoadFriendData(int nAmount, Hashtable list)
	{
		Hero.MyHero.LoadFriendData(nAmount, list);
	}

	/// <summary>
	/// Key 5 equal to 1 marks a completed task; any other value restores an active task at phase
	/// key 4 with status 2. Future tasks are computed only after all entries are in.
	/// </summary>
	public void LoadTaskData(Hashtable list)
	{
		foreach (DictionaryEntry item in list)
		{
			int num = (int)item.Key;
			Hashtable hashtable = (Hashtable)item.Value;
			int num2 = (int)hashtable[(byte)5];
			if (num2 == 1)
			{
				Hero.MyHero.AddCompleteTask(num);
				continue;
			}
			RoleTaskData taskData = TaskManager.GetTaskData(num);
			taskData.nCurrentPhase = (int)hashtable[(byte)4];
			taskData.nTaskStatus = 2;
			Hero.MyHero.InitTask(num, taskData);
		}
		Hero.MyHero.InitFutureTask();
		Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.TASKINFO);
	}

	/// <summary>
	/// Daily tasks are removed first so the new list fully replaces them. Keys are gathered into a
	/// list before removal because a Dictionary cannot be changed while it is enumerated.
	/// </summary>
	public void LoadTaskDailyData(Hashtable list)
	{
		List<int> list2 = new List<int>();
		foreach (KeyValuePair<int, RoleTaskData> item in Hero.MyHero.m_TaskList)
		{
			if (item.Value.TaskData.bDailyTask)
			{
				list2.Add(item.Key);
			}
		}
		foreach (int item2 in list2)
		{
			Hero.MyHero.m_TaskList.Remove(item2);
		}
		foreach (DictionaryEntry item3 in list)
		{
			int num = (int)item3.Key;
			Hashtable hashtable = (Hashtable)item3.Value;
			// Phase comes from key 4 and status from key 6, unlike LoadTaskData, which forces
			// status 2.
			int num2 = (int)hashtable[(byte)4];
			int num3 = (int)hashtable[(byte)6];
			RoleTaskData taskData = TaskManager.GetTaskData(num);
			taskData.nCurrentPhase = num2;
			taskData.nTaskStatus = num3;
			Hero.MyHero.InitTask(num, taskData);
		}
	}

	/// <summary>
	/// Each deal is appended to the auction record list with type, time and money from keys 22, 23
	/// and 24.
	/// </summary>
	public void LoadMyDealInfo(Hashtable list)
	{
		foreach (DictionaryEntry item in list)
		{
			Hashtable htInfo = (Hashtable)item.Value;
			InvAuctionItem invAuctionItem = new InvAuctionItem();
			invAuctionItem.LoadDealItem(htInfo);
			AuctionRecord auctionRecord = new AuctionRecord();
			auctionRecord.m_dealItem = invAuctionItem;
			auctionRecord.m_dealType = (int)htInfo[(byte)22];
			auctionRecord.m_dealTime = (string)htInfo[(byte)23];
			auctionRecord.m_dealMoney = (int)htInfo[(byte)24];
			Hero.MyHero.GetAuctionRecordList().Add(auctionRecord);
		}
	}

	private void LoadMyBidItem(Hashtable list)
	{
		Hero.MyHero.m_myBidItems.Clear();
		foreach (DictionaryEntry item in list)
		{
			Hashtable htItem = (Hashtable)item.Value;
			InvAuctionItem invAuctionItem = new InvAuctionItem();
			invAuctionItem.LoadActionItem(htItem);
			// The player's last price is in key 5 of the same item table.
			invAuctionItem.myLastPrice = (int)htItem[(byte)5];
			Hero.MyHero.AddMyBidItem(invAuctionItem);
		}
	}

	public void LoadMySellItem(Hashtable list)
	{
		Hero.MyHero.m_mySellItems.Clear();
		foreach (DictionaryEntry item in list)
		{
			Hashtable htItem = (Hashtable)item.Value;
			InvAuctionItem invAuctionItem = new InvAuctionItem();
			invAuctionItem.LoadActionItem(htItem);
			Hero.MyHero.AddMySellItem(invAuctionItem);
		}
	}

	/// <summary>
	/// Key 1 is the team sub-code; key 13, when present, updates the system-team flag before any
	/// branch runs.
	/// </summary>
	public void ProcessTeamOperation(Dictionary<byte, object> htData, short returnCode)
	{
		byte b = (byte)htData[1];
		if (htData.ContainsKey(13))
		{
			TeamSystemManager.Instance.isInSystemTeam = (bool)htData[13];
		}
		switch (b)
		{
		case 7:
			// The hero leaves the team; the event carries the sub-code as its UID.
			Hero.MyHero.SetTeam(null);
			MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_OP_EVENT, b);
			break;
		case 6:
		{
			int num4 = (int)htData[3];
			MPEventArgs mPEventArgs3 = new MPEventArgs();
			mPEventArgs3.Type = MPETypes.TEAM_OP_EVENT;
			mPEventArgs3.UID = b;
			mPEventArgs3.Params.Add(num4);
			// When the removed member is the hero, the whole team is dropped; otherwise only that
			// member goes.
			if (Hero.MyHero.MPActorID == num4)
			{
				Hero.MyHero.SetTeam(null);
			}
			else
			{
				Hero.MyHero.GetHeroTeam().RemoveMember(num4);
			}
			MultiplayManager.Instance.AddNewEvent(mPEventArgs3);
			break;
		}
		case 5:
		{
			int num = (int)htData[3];
			int num2 = (int)htData[6];
			MPEventArgs mPEventArgs = new MPEventArgs();
			mPEventArgs.Type = MPETypes.TEAM_OP_EVENT;
			mPEventArgs.UID = b;
			mPEventArgs.Params.Add(num);
			// Same as the removal above, and when someone else leaves, leadership moves to the ID
			// in key 6.
			if (Hero.MyHero.MPActorID == num)
			{
				Hero.MyHero.SetTeam(null);
			}
			else
			{
				Hero.MyHero.GetHeroTeam().RemoveMember(num);
				Hero.MyHero.GetHeroTeam().ChangeLeader(num2);
			}
			MultiplayManager.Instance.AddNewEvent(mPEventArgs);
			break;
		}
		case 1:
			switch (returnCode)
			{
			// ReturnCode 5 is passed along as TEAM_ERR_MSG; any other code becomes
			// TEAM_COMMON_ERR.
			case 5:
				MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_ERR_MSG, returnCode);
				break;
			default:
				MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_COMMON_ERR);
				break;
			}
			break;
		case 0:
			// Success carries the ID in key 3 and the name in key 4, in that order, in the event
			// params.
			if (returnCode == 0)
			{
				MPEventArgs mPEventArgs4 = new MPEventArgs();
				mPEventArgs4.Type = MPETypes.TEAM_OP_EVENT;
				mPEventArgs4.UID = b;
				mPEventArgs4.Params.Add((int)htData[3]);
				mPEventArgs4.Params.Add((string)htData[4]);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs4);
			}
			else
			{
				MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_ERR_MSG, returnCode);
			}
			break;
		case 3:
		{
			// A new Team is built from key 7 and replaces the current one; the member whose ID in
			// key 3 equals key 6 is flagged as leader, and key 11 is optional with 0 as default.
			Hashtable hashtable3 = (Hashtable)htData[7];
			int num3 = (int)htData[6];
			Team team = new Team();
			foreach (DictionaryEntry item in hashtable3)
			{
				Hashtable hashtable4 = (Hashtable)item.Value;
				team.AddNewMember((int)hashtable4[(byte)3], (string)hashtable4[(byte)4], (int)hashtable4[(byte)3] == num3, (int)hashtable4[(byte)5], hashtable4.ContainsKey((byte)11) ? ((int)hashtable4[(byte)11]) : 0, (int)hashtable4[(byte)12]);
			}
			Hero.MyHero.SetTeam(team);
			MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_OP_EVENT, b);
			break;
		}
		case 9:
		{
			Hashtable hashtable = (Hashtable)htData[8];
			// Story list is replaced with the values of key 8.
			Hero.MyHero.m_teamStoryList.Clear();
			foreach (DictionaryEntry item2 in hashtable)
			{
				Hero.MyHero.m_teamStoryList.Add((int)item2.Value);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.TEAM_OP_EVENT, b);
			break;
		}
		case 11:
		{
			MPEventArgs mPEventArgs2 = new MPEventArgs();
			mPEventArgs2.Type = MPETypes.TEAM_OP_EVENT;
			mPEventArgs2.UID = b;
			// The raw ReturnCode is the event's only param.
			mPEventArgs2.Params.Add(returnCode);
			MultiplayManager.Instance.AddNewEvent(mPEventArgs2);
			break;
		}
		}
	}

	/// <summary>
	/// Parameter 0 is the item sub-code. Some branches change inventory directly; most post an
	/// MPETypes event or show a message.
	/// </summary>
	private void ItemOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[0])
		{
		case 1:
		{
			Hashtable itemList = (Hashtable)operationResponse.Parameters[15];
			// Full reload that clears the backpack first; the warehouse reload below passes false
			// so backpack items stay.
			LoadItemData(itemList);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_ROLE_ITEM);
			break;
		}
		case 22:
		{
			Hashtable warehouseList = (Hashtable)operationResponse.Parameters[15];
			LoadItemData(warehouseList, false);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_WAREHOUSE);
			Hero.MyHero.m_bFinishLoadWarehouseData = true;
			break;
		}
		case 2:
		{
			Hashtable hashtable4 = (Hashtable)operationResponse.Parameters[15];
			if (hashtable4 != null)
			{
				MPEventArgs mPEventArgs2 = new MPEventArgs();
				mPEventArgs2.Type = MPETypes.AWARD_ITEM;
				mPEventArgs2.Params.Add(hashtable4);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs2);
			}
			break;
		}
		case 25:
		{
			Hashtable hashtable3 = (Hashtable)operationResponse.Parameters[15];
			if (hashtable3 != null)
			{
				InvGameItem invGameItem = new InvGameItem();
				if (invGameItem.LoadFromNetItem(hashtable3))
				{
					int num2 = (int)hashtable3[(byte)2];
					// Only items whose position key 2 is 6 are added, to the warehouse; other
					// positions are loaded and then ignored.
					switch (num2)
					{
					case 6:
						Hero.MyHero.mHeroWarehouse.AddItem(invGameItem);
						Hero.MyHero.BoardCastWarehouseChanged();
						break;
					}
				}
			}
			break;
		}
		case 4:
		{
			int nSrcUNIID = (int)operationResponse.Parameters[1];
			int nAmount = (int)operationResponse.Parameters[5];
			// The amount is offered to both the backpack and the warehouse; each returns whether
			// it found the UID and only a match triggers its own broadcast.
			if (Hero.MyHero.HeroBackpack.AddItemAmount(nSrcUNIID, nAmount))
			{
				Hero.MyHero.BoardCastItemChanged();
				MPEventArgs mPEventArgs3 = new MPEventArgs();
				mPEventArgs3.Type = MPETypes.UPDATE_AMOUNT;
				MultiplayManager.Instance.AddNewEvent(mPEventArgs3);
			}
			if (Hero.MyHero.mHeroWarehouse.AddItemAmount(nSrcUNIID, nAmount))
			{
				Hero.MyHero.BoardCastWarehouseChanged();
			}
			break;
		}
		case 3:
		{
			int num5 = (int)operationResponse.Parameters[1];
			// UID 0 posts nothing.
			if (num5 != 0)
			{
				MPEventArgs mPEventArgs4 = new MPEventArgs();
				mPEventArgs4.Type = MPETypes.REMOVE_ITEM;
				mPEventArgs4.Params.Add(num5);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs4);
			}
			break;
		}
		case 26:
		{
			int num4 = (int)operationResponse.Parameters[1];
			if (num4 != 0)
			{
				Hero.MyHero.mHeroWarehouse.RemoveItem(num4);
				Hero.MyHero.BoardCastWarehouseChanged();
			}
			break;
		}
		case 8:
		{
			int num3 = (int)operationResponse.Parameters[1];
			Hashtable list = (Hashtable)operationResponse.Parameters[15];
			InvGameItem itemByUID = Hero.MyHero.GetItemByUID(num3);
			// Details are loaded only into an item the hero already holds; otherwise no event is
			// posted.
			if (itemByUID != null)
			{
				itemByUID.LoadItemDetails(list);
				MultiplayManager.Instance.AddNewEvent(MPETypes.ITEM_DETAIL, num3);
			}
			break;
		}
		case 10:
		{
			int val4 = (int)operationResponse.Parameters[1];
			MPEventArgs mPEventArgs5 = new MPEventArgs();
			mPEventArgs5.Type = MPETypes.EQUIP_REPAIR;
			mPEventArgs5.Params.Add(val4);
			MultiplayManager.Instance.AddNewEvent(mPEventArgs5);
			break;
		}
		case 13:
		{
			short b3 = operationResponse.ReturnCode;
			// ReturnCode 1 shows the item from parameter 4; 4 shows a fixed message; others show
			// nothing.
			if (b3 == 1)
			{
				int val3 = (int)operationResponse.Parameters[4];
				ItemBase itemBase3 = GameConfig.Instance.ItemDatabase.FindItemByID(val3);
				string message3 = GameConfig.GetString("TICKET_ITEM") + "\n" + itemBase3.name;
				GameUIMessageBox.DoMessageOKBox(message3);
			}
			else if (b3 == 4)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_CANNOTCOMBINEEQUIP"));
			}
			break;
		}
		case 30:
		{
			int val2 = (int)operationResponse.Parameters[4];
			ItemBase itemBase2 = GameConfig.Instance.ItemDatabase.FindItemByID(val2);
			string message2 = GameConfig.GetString("TICKET_ITEM") + "\n" + itemBase2.name;
			GameUIMessageBox.DoMessageOKBox(message2);
			break;
		}
		case 29:
		{
			int val = (int)operationResponse.Parameters[4];
			ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(val);
			string message = GameConfig.GetString("TICKET_ITEM") + "\n" + itemBase.name;
			GameUIMessageBox.DoMessageOKBox(message);
			break;
		}
		case 12:
		{
			// Counts how often each of the three IDs in parameters 20, 21 and 22 appears. For 101,
			// 101 and 0 the dictionary holds 101 with 2 and 0 with 1; 0 is skipped, so the box
			// shows one line for item 101 with count 2.
			int num = (int)operationResponse.Parameters[20];
			int num2 = (int)operationResponse.Parameters[21];
			int num3 = (int)operationResponse.Parameters[22];
			string text = string.Empty;
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			dictionary.Clear();
			dictionary.Add(num, 1);
			if (dictionary.ContainsKey(num2))
			{
				dictionary[num2]++;
			}
			else
			{
				dictionary.Add(num2, 1);
			}
			if (dictionary.ContainsKey(num3))
			{
				dictionary[num3]++;
			}
			else
			{
				dictionary.Add(num3, 1);
			}
			foreach (int key in dictionary.Keys)
			{
				if (key != 0)
				{
					ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(key);
					text = text + itemBase.name.ToString() + GameConfig.GetString("LBL_TIME") + dictionary[key] + "\n";
				}
			}
			// Pressing OK calls UIFixPanel's confirm handler.
			GameUIMessageBox.DoMessageOKBox(text, UIFixPanel.Instance.On_DispartYes_Click);
			break;
		}
		case 14:
		{
			// Parameters 12 and 32 must be Dictionary<int, int> values; they go into the event
			// after the UID in that order.
			int fixUID = (int)operationResponse.Parameters[1];
			Dictionary<int, int> dicDel = (Dictionary<int, int>)operationResponse.Parameters[12];
			Dictionary<int, int> dicNew = (Dictionary<int, int>)operationResponse.Parameters[32];
			MPEventArgs mPEventArgs2 = new MPEventArgs();
			mPEventArgs2.Type = MPETypes.EQUIP_IDENTIFY;
			mPEventArgs2.Params.Add(fixUID);
			mPEventArgs2.Params.Add(dicDel);
			mPEventArgs2.Params.Add(dicNew);
			MultiplayManager.Instance.AddNewEvent(mPEventArgs2);
			break;
		}
		case 11:
		{
			short b2 = operationResponse.ReturnCode;
			int num5 = (int)operationResponse.Parameters[1];
			int num6 = (int)operationResponse.Parameters[10];
			switch (b2)
			{
			// ReturnCode 2 shows the failure message and returns the enhance panel to its Enhance
			// state without posting an event; every other code posts EQUIP_ENHANCE with parameters
			// 1 and 10.
			case 2:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MSGENHANCEFAIL"));
				if (UIEnhancePanel.Instance != null)
				{
					UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Enhance);
				}
				break;
			default:
			{
				if (b2 == 1)
				{
					string text2 = GameConfig.GetString("MSGENHANCEOK") + "\n";
					// isAtk chooses between the attack line and the defence line, using before and
					// after values already held by EnhanceCalculate.
					text2 = ((!EnhanceCalculate.Instance.isAtk) ? (text2 + "[ff00ff]" + GameConfig.GetString("TIP_DEF_LABEL") + ": " + EnhanceCalculate.Instance.Def_ehvalue_Before.ToString() + " --> " + EnhanceCalculate.Instance.Def_ehvalue_After.ToString() + "[-]\n") : (text2 + "[fff000]" + GameConfig.GetString("TIP_ATK_LABEL") + ": " + EnhanceCalculate.Instance.Atk_ehvalue_Before.ToString() + " --> " + EnhanceCalculate.Instance.Atk_ehvalue_After.ToString() + "[-]\n"));
					GameUIMessageBox.DoMessageOKBox(text2);
				}
				else if (b2 == 3)
				{
					string message4 = GameConfig.GetString("MSGENHANCEFAIL") + "\n" + GameConfig.GetString("LBL_GETDOWN");
					GameUIMessageBox.DoMessageOKBox(message4);
				}
				MPEventArgs mPEventArgs7 = new MPEventArgs();
				mPEventArgs7.Type = MPETypes.EQUIP_ENHANCE;
				mPEventArgs7.Params.Add(num5);
				mPEventArgs7.Params.Add(num6);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs7);
				break;
			}
			}
			break;
		}
		case 20:
		{
			int fixUID2 = (int)operationResponse.Parameters[1];
			MPEventArgs mPEventArgs5 = new MPEventArgs();
			mPEventArgs5.Type = MPETypes.ITEM_BIND;
			mPEventArgs5.Params.Add(fixUID2);
			MultiplayManager.Instance.AddNewEvent(mPEventArgs5);
			break;
		}
		case 17:
		{
			short b = operationResponse.ReturnCode;
			int num9 = (int)operationResponse.Parameters[1];
			int num10 = (int)operationResponse.Parameters[30];
			int nGemID = (int)operationResponse.Parameters[20];
			// ReturnCode 2 shows the failure message; any other code writes the gem ID from
			// parameter 20 into hole index parameter 30 of the item found among equipped items
			// first, then the backpack.
			switch (b)
			{
			case 2:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_INSETFAIL"));
				break;
			default:
			{
				InvGameItem equipByUID = Hero.MyHero.GetEquipByUID(num9);
				if (equipByUID == null)
				{
					equipByUID = Hero.MyHero.GetBackpackItemByUID(num9);
				}
				equipByUID.m_HoleData[num10] = nGemID;
				ItemBase nItemBase2 = GameConfig.Instance.ItemDatabase.FindItemByID(nGemID);
				// A throwaway item is built only to get the gem's display name.
				InvGameItem invGameItem2 = new InvGameItem(InvGameItem.GetItemUID(), nItemBase2);
				string message5 = string.Format(GameConfig.GetString("LBL_INSETSUCCESS"), invGameItem2.nameHtml, equipByUID.nameHtml);
				GameUIMessageBox.DoMessageOKBox(message5);
				break;
			}
			}
			// The panel status is updated for every return code, after the message box.
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stoneInset);
			break;
		}
		case 16:
		{
			short b4 = operationResponse.ReturnCode;
			int nGemID2 = (int)operationResponse.Parameters[1];
			switch (b4)
			{
			case 2:
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_STONECOMBINEFAIL"));
				break;
			default:
			{
				ItemBase nItemBase3 = GameConfig.Instance.ItemDatabase.FindItemByID(nGemID2);
				InvGameItem invGameItem3 = new InvGameItem(InvGameItem.GetItemUID(), nItemBase3);
				string message6 = string.Format(GameConfig.GetString("LBL_COMBINESUCCESS"), invGameItem3.nameHtml);
				GameUIMessageBox.DoMessageOKBox(message6);
				break;
			}
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stoneCombine);
			break;
		}
		case 18:
		{
			short b6 = operationResponse.ReturnCode;
			int num7 = (int)operationResponse.Parameters[1];
			int num8 = (int)operationResponse.Parameters[30];
			// Any code except 2 counts as success and sets the hole at index parameter 30 to 1.
			if (b6 == 2)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_HITHOLEFAIL"));
			}
			else
			{
				InvGameItem equipByUID2 = Hero.MyHero.GetEquipByUID(num7);
				if (equipByUID2 == null)
				{
					equipByUID2 = Hero.MyHero.GetBackpackItemByUID(num7);
				}
				equipByUID2.m_HoleData[num8] = 1;
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_HITHOLESUCCESS"));
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);
			break;
		}
		case 19:
		{
			short b5 = operationResponse.ReturnCode;
			// Same handling as the hole branch above, with a different panel status and messages.
			int num11 = (int)operationResponse.Parameters[1];
			int num12 = (int)operationResponse.Parameters[30];
			if (b5 == 2)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_PICKUPFAIL"));
			}
			else
			{
				InvGameItem equipByUID3 = Hero.MyHero.GetEquipByUID(num11);
				if (equipByUID3 == null)
				{
					equipByUID3 = Hero.MyHero.GetBackpackItemByUID(num11);
				}
				equipByUID3.m_HoleData[num12] = 1;
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_PICKUPSUCCESS"));
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.stonePickup);
			break;
		}
		case 21:
		{
			// Parameter 31 must be a boxed long; the auction item with that UID gets details from
			// parameter 15 and the event carries the same UID.
			long num13 = (long)operationResponse.Parameters[31];
			Hashtable list5 = (Hashtable)operationResponse.Parameters[15];
			InvGameItem auctionItemByUID = Hero.MyHero.GetAuctionItemByUID(num13);
			if (auctionItemByUID != null)
			{
				auctionItemByUID.LoadItemDetails(list5);
				MPEventArgs mPEventArgs9 = new MPEventArgs();
				mPEventArgs9.Type = MPETypes.AUCTIONITEM_DETAIL;
				mPEventArgs9.Params.Add(num13);
				MultiplayManager.Instance.AddNewEvent(mPEventArgs9);
			}
			break;
		}
		case 33:
		{
			short b7 = operationResponse.ReturnCode;
			int num14 = (int)operationResponse.Parameters[1];
			int num15 = (int)operationResponse.Parameters[30];
			int num16 = (int)operationResponse.Parameters[20];
			// Any code except 2 writes parameter 20 into the hole at index parameter 30 on the
			// item found; the success message appears even when no item is found.
			if (b7 == 2)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_DIAMONDFAIL"));
			}
			else
			{
				InvGameItem equipByUID4 = Hero.MyHero.GetEquipByUID(num14);
				if (equipByUID4 == null)
				{
					equipByUID4 = Hero.MyHero.GetBackpackItemByUID(num14);
				}
				if (equipByUID4 != null)
				{
					equipByUID4.m_HoleData[num15] = num16;
				}
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_DIAMONDSUCCESS"));
			}
			UIInsetStonePanel.Instance.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.diamondUpgrade);
			break;
		}
		case 34:
		{
			short b8 = operationResponse.ReturnCode;
			string nSoulData = (string)operationResponse.Parameters[34];
			// ReturnCode 0 shows failure, anything else success; in both cases the soul string in
			// parameter 34 is applied to the item.
			if (b8 == 0)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_SOULINFUSEFAIL"));
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_SOULINFUSESUCCESS"));
			}
			int num17 = (int)operationResponse.Parameters[1];
			InvGameItem equipByUID5 = Hero.MyHero.GetEquipByUID(num17);
			if (equipByUID5 == null)
			{
				equipByUID5 = Hero.MyHero.GetBackpackItemByUID(num17);
			}
			if (equipByUID5 != null)
			{
				equipByUID5.ESoulLoadFromString(nSoulData);
				if (InjectSoulPanel.Instance != null)
				{
					InjectSoulPanel.Instance.SetData(equipByUID5);
					InjectSoulPanel.Instance.m_propertyID = 0;
				}
			}
			break;
		}
		case 35:
		{
			short b9 = operationResponse.ReturnCode;
			// Failure stops here; on success the item's soul data, counts and failures are reset.
			if (b9 == 0)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_SOULREFRESHFAIL"));
				break;
			}
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_SOULREFRESHSUCCESS"));
			int num18 = (int)operationResponse.Parameters[1];
			InvGameItem equipByUID6 = Hero.MyHero.GetEquipByUID(num18);
			if (equipByUID6 == null)
			{
				equipByUID6 = Hero.MyHero.GetBackpackItemByUID(num18);
			}
			if (equipByUID6 != null)
			{
				equipByUID6.SoulData.Clear();
				equipByUID6.m_ESoulTimes = 0;
				equipByUID6.m_ESoulFail = 0;
				if (InjectSoulPanel.Instance != null)
				{
					InjectSoulPanel.Instance.SetData(equipByUID6);
					InjectSoulPanel.Instance.m_propertyID = 0;
				}
			}
			break;
		}
		case 36:
		{
			short b10 = operationResponse.ReturnCode;
			if (b10 == 0)
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ENCHANTFAIL"));
				break;
			}
			int num19 = (int)operationResponse.Parameters[1];
			InvGameItem equipByUID7 = Hero.MyHero.GetEquipByUID(num19);
			if (equipByUID7 == null)
			{
				equipByUID7 = Hero.MyHero.GetBackpackItemByUID(num19);
			}
			if (equipByUID7 != null)
			{
				// An enchant ID of 0 leaves the item unchanged and shows nothing.
				int num20 = (int)operationResponse.Parameters[35];
				if (num20 != 0)
				{
					equipByUID7.m_EnchantID = num20;
					UIBombSoul_Enchanting.Instance.SetDate(equipByUID7);
					// The property enum's name is used as the text key for the message.
					string message7 = GameConfig.GetString("LBL_ENCHANTSUCCESS") + "\n\n" + ItemTipPanel.kBlue + GameConfig.GetString(((EQUIP_PROPERTY)num20).ToString());
					GameUIMessageBox.DoMessageOKBox(message7);
				}
			}
			break;
		}
		case 37:
		{
			short b11 = operationResponse.ReturnCode;
			// Failure shows the message with the code as a format argument; success posts
			// EQUIP_ADVANCE_REFRESH.
			if (b11 == 0)
			{
				GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("ADVANCE_FAIL"), b11));
				break;
			}
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ADVANCE_SUCCESS"));
			MPEventArgs mPEventArgs8 = new MPEventArgs();
			mPEventArgs8.Type = MPETypes.EQUIP_ADVANCE_REFRESH;
			MultiplayManager.Instance.AddNewEvent(mPEventArgs8);
			break;
		}
		case 38:
		{
			short b12 = operationResponse.ReturnCode;
			// ReturnCode 1 raises the bless level by one on the held item and posts
			// GODBLESS_SUCCESS; other codes show the failure text with the code appended.
			if (b12 == 1)
			{
				int num21 = (int)operationResponse.Parameters[1];
				InvGameItem itemByUID = Hero.MyHero.GetItemByUID(num21);
				if (itemByUID != null)
				{
					itemByUID.m_GodBlessLevel++;
				}
				MultiplayManager.Instance.AddNewEvent(MPETypes.GODBLESS_SUCCESS);
			}
			else
			{
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GODBLESS_FAIL") + b12, null);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Parameter 1 is the skill sub-code: 1 loads the full list, 2 learns a skill, 3 updates a soul
	/// level, 4 does both for soul skills.
	/// </summary>
	private void SkillOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 1:
		{
			Hashtable list = (Hashtable)operationResponse.Parameters[5];
			LoadSkillData(list);
			// The flag and SKILL_LIST_OK come after LoadSkillData so listeners see the filled
			// lists.
			Hero.MyHero.m_bFinishLoadSkillData = true;
			MultiplayManager.Instance.AddNewEvent(MPETypes.SKILL_LIST_OK);
			break;
		}
		case 2:
			if (operationResponse.ReturnCode == 1)
			{
				int num2 = (int)operationResponse.Parameters[2];
				Hero.MyHero.LearnSkillByServer(num2);
			}
			// LEARN_SKILL is posted for every return code so the UI learns of failures too.
			MultiplayManager.Instance.AddNewEvent(MPETypes.LEARN_SKILL, operationResponse.ReturnCode);
			break;
		case 3:
			if (operationResponse.ReturnCode == 1)
			{
				int num = (int)operationResponse.Parameters[2];
				int num3 = (int)operationResponse.Parameters[6];
				Hero.MyHero.SkillSoulDic[num] = num3;
				MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SKILL_ADDSOUL);
			}
			break;
		case 4:
			if (operationResponse.ReturnCode == 1)
			{
				int num4 = (int)operationResponse.Parameters[2];
				int num5 = (int)operationResponse.Parameters[6];
				// The soul level is stored before learning, and the soul-skill check runs after
				// both.
				Hero.MyHero.SkillSoulDic[num4] = num5;
				Hero.MyHero.LearnSkillByServer(num4);
				Hero.MyHero.CheckWhenLearnNewSoulSkill();
				MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SOUL_SKILL_LEARN, num4);
			}
			break;
		}
	}

	/// <summary>
	/// Parameter 1 is the talent sub-code: 1 loads all, 2 learns one, 4 learns several.
	/// </summary>
	private void TalentOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 1:
		{
			Hashtable list = (Hashtable)operationResponse.Parameters[3];
			LoadTalentData(list);
			Hero.MyHero.m_bFinishLoadTalentData = true;
			MultiplayManager.Instance.AddNewEvent(MPETypes.TALENT_LISK_OK);
			// Skill data is requested only after talents are loaded and flagged.
			Hero.MyHero.TryGetSkillData();
			break;
		}
		case 2:
			if (operationResponse.ReturnCode == 1)
			{
				int num = (int)operationResponse.Parameters[2];
				Hero.MyHero.LearnTalent(num);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.LEARN_TALENT, operationResponse.ReturnCode);
			break;
		case 4:
			if (operationResponse.ReturnCode == 1)
			{
				Hashtable list2 = (Hashtable)operationResponse.Parameters[3];
				// Reads keys 0 through Count-1 as boxed ints, so the table must be keyed by
				// consecutive ints from 0.
				for (int i = 0; i < list2.Count; i++)
				{
					Hero.MyHero.LearnTalent((int)list2[i]);
				}
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.LEARN_TALENT, operationResponse.ReturnCode);
			break;
		}
	}

	/// <summary>
	/// Parameter 1 is the task sub-code; parameter 3 carries the task ID in most branches.
	/// </summary>
	private void TaskOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 1:
		{
			Hashtable list = (Hashtable)operationResponse.Parameters[2];
			LoadTaskData(list);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_ROLE_TASK);
			Hero.MyHero.m_bFinishLoadTaskData = true;
			break;
		}
		case 3:
		{
			int num2 = (int)operationResponse.Parameters[3];
			int num3 = (int)operationResponse.Parameters[5];
			// The task is completed only when parameter 5 is positive, but TASK_COMPLETE, the
			// teaching ID and the unlock checks run for every value.
			if (num3 > 0)
			{
				Hero.MyHero.TaskCompleteByServer(num2);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.TASK_COMPLETE, num3);
			if (UITeachingMain.instance != null)
			{
				UITeachingMain.instance.m_Current_taskID = num2;
			}
			UnLock_Datas.Instance.TaskUnlockUI();
			UnLock_Datas.Instance.Notification(num2);
			break;
		}
		case 2:
		{
			int nNewTaskID = (int)operationResponse.Parameters[3];
			int nNPCID = (int)operationResponse.Parameters[4];
			Hero.MyHero.TaskNewByServer(nNewTaskID, nNPCID);
			MultiplayManager.Instance.AddNewEvent(MPETypes.TASK_NEW);
			break;
		}
		case 5:
		{
			int nTaskID2 = (int)operationResponse.Parameters[3];
			Hero.MyHero.DelTaskByServer(nTaskID2);
			break;
		}
		case 4:
		{
			int nTaskID = (int)operationResponse.Parameters[3];
			int nPhase = (int)operationResponse.Parameters[4];
			Hero.MyHero.TaskPhaseByServer(nTaskID, nPhase);
			break;
		}
		case 6:
		{
			// Daily tasks are rebuilt before LOAD_TASK_DAILY is posted and the loaded flag is set.
			Hashtable list2 = (Hashtable)operationResponse.Parameters[2];
			LoadTaskDailyData(list2);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_TASK_DAILY);
			Hero.MyHero.m_bFinishLoadTaskDailyData = true;
			break;
		}
		case 7:
			MultiplayManager.Instance.AddNewEvent(MPETypes.VISIT_TASK_DAILY_NPC);
			break;
		case 8:
			break;
		case 9:
			if (operationResponse.ReturnCode == 1)
			{
				// ReturnCode 1 completes the task in parameter 3 without posting an event.
				int num = (int)operationResponse.Parameters[3];
				Hero.MyHero.TaskCompleteByServer(num);
			}
			break;
		}
	}

	/// <summary>
	/// Only sub-code 1 is handled: ladder type in parameter 1 and data in parameter 4 go to
	/// LadderManager.
	/// </summary>
	private void LadderOpProcess(OperationResponse operationResponse)
	{
		byte code = (byte)operationResponse.Parameters[0];
		switch (code)
		{
		case 1:
		{
			byte firstLadderType = (byte)operationResponse.Parameters[1];
			Hashtable tab = (Hashtable)operationResponse.Parameters[4];
			LadderManager.Instance.LoadData(firstLadderType, tab);
			MultiplayManager.Instance.AddNewEvent(MPETypes.LADDER_LOAD_LIST);
			break;
		}
		}
	}

	private void RoleLookOpProcess(OperationResponse operationResponse)
	{
		// ReturnCode values match ROLE_LOOK_RETURN_CODE: 1 posts the looked-up data by sub-code in
		// parameter 1, 0 shows the offline message, and other codes do nothing.
		if (operationResponse.ReturnCode == 1)
		{
			switch ((byte)operationResponse.Parameters[1])
			{
			case 1:
			{
				Hashtable hashtable3 = (Hashtable)operationResponse.Parameters[3];
				if (hashtable3 != null)
				{
					MPEventArgs mPEventArgs2 = new MPEventArgs();
					mPEventArgs2.Type = MPETypes.ROLE_LOOK;
					mPEventArgs2.Params.Add(hashtable3);
					MultiplayManager.Instance.AddNewEvent(mPEventArgs2);
				}
				break;
			}
			case 3:
			{
				Hashtable hashtable2 = (Hashtable)operationResponse.Parameters[3];
				if (hashtable2 != null)
				{
					MPEventArgs mPEventArgs = new MPEventArgs();
					mPEventArgs.Type = MPETypes.ROLE_LADDER_INFO;
					mPEventArgs.Params.Add(hashtable2);
					MultiplayManager.Instance.AddNewEvent(mPEventArgs);
				}
				break;
			}
			case 2:
			{
				// The item view reads parameter 5, while the other two branches read parameter 3.
				Hashtable hashtable = (Hashtable)operationResponse.Parameters[5];
				if (hashtable != null)
				{
					MPEventArgs mPEventArgs3 = new MPEventArgs();
					mPEventArgs3.Type = MPETypes.ROLE_ITEM_LOOK;
					mPEventArgs3.Params.Add(hashtable);
					MultiplayManager.Instance.AddNewEvent(mPEventArgs3);
				}
				break;
			}
			}
		}
		else if (operationResponse.ReturnCode == 0)
		{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_AGREE_OFFLINE"));
		}
	}

	/// <summary>
	/// Parameter 1 is the sub-code: 2 stores a comma-separated date list, 1 stores a reward result.
	/// </summary>
	private void DayEventOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 2:
		{
			string text = (string)operationResponse.Parameters[3];
			// Split on commas: "a,b,c" gives three entries; an empty string gives one empty entry.
			DayEventManager_date.serverDateList = text.Split(',');
			if (DayEventManager.Instance != null)
			{
				DayEventManager.Instance.RefreshMissionGrids();
			}
			break;
		}
		case 1:
		{
			int num = (int)operationResponse.Parameters[2];
			// The message shows only when the result changed and the panel exists; CheckResult and
			// the refresh run every time.
			if (DayEventManager_date.award_Result != num)
			{
				DayEventManager_date.award_Result = num;
				if (DayEventManager.Instance != null)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DayRewardHave"));
				}
			}
			DayEventManager_date.CheckResult();
			if (DayEventManager.Instance != null)
			{
				DayEventManager.Instance.RefreshMissionGrids();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Parameter 1 is the sub-code; most branches copy survival counters from fixed keys and post
	/// an event.
	/// </summary>
	private void SurvivalOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 2:
		{
			Hero.MyHero.SurvivalDailyTimes = (int)operationResponse.Parameters[3];
			Hero.MyHero.SurvivalVipTimes = (int)operationResponse.Parameters[4];
			Hero.MyHero.SurvivalVipPrice = (int)operationResponse.Parameters[5];
			Hero.MyHero.SurvivalFinishedWave = (int)operationResponse.Parameters[7];
			// Rewards are rebuilt from parameter 8: each key is an item ID and each value its
			// stack count.
			Hero.MyHero.SurvivalGetRewardItems.Clear();
			Hashtable hashtable3 = (Hashtable)operationResponse.Parameters[8];
			foreach (DictionaryEntry item in hashtable3)
			{
				// The item is made from the ID with 0 and true as the other arguments, then its
				// stack count is set from the value.
				InvGameItem invGameItem = InvGameItem.createNewItem((int)item.Key, 0, true);
				invGameItem.CountOfStack = (int)item.Value;
				Hero.MyHero.SurvivalGetRewardItems.Add(invGameItem);
			}
			MultiplayManager.Instance.AddNewEvent(MPETypes.SHOW_SURVIVAL_REWARD);
			break;
		}
		case 3:
			Hero.MyHero.SurvivalDailyTimes = (int)operationResponse.Parameters[3];
			Hero.MyHero.SurvivalVipTimes = (int)operationResponse.Parameters[4];
			Hero.MyHero.SurvivalVipPrice = (int)operationResponse.Parameters[5];
			Hero.MyHero.SurvivalFinishedWave = (int)operationResponse.Parameters[7];
			MultiplayManager.Instance.AddNewEvent(MPETypes.SHOW_SURVIVAL_GAMEUI);
			break;
		case 5:
			Hero.MyHero.SurvivalDailyTimes = (int)operationResponse.Parameters[3];
			Hero.MyHero.SurvivalVipTimes = (int)operationResponse.Parameters[4];
			MultiplayManager.Instance.AddNewEvent(MPETypes.SURVIVAL_PAY_VIP_TIMES, operationResponse.ReturnCode);
			break;
		case 6:
			Hero.MyHero.SurvivalLimitLevel = (int)operationResponse.Parameters[6];
			GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("SURVIVAL_LIMIT_LEVEL"), Hero.MyHero.SurvivalLimitLevel));
			break;
		case 8:
		{
			int nCurrMonsterCount2 = (int)operationResponse.Parameters[9];
			int nTotalWaveMonsterCount2 = (int)operationResponse.Parameters[10];
			// Parameter 12 updates NianClose before the panel refresh, in sub-code 8 only.
			Hero.MyHero.NianClose = (int)operationResponse.Parameters[12];
			UIYearPanelAction.Instance.SetNianData(nCurrMonsterCount2, nTotalWaveMonsterCount2);
			break;
		}
		case 9:
		{
			int nCurrMonsterCount = (int)operationResponse.Parameters[9];
			int nTotalWaveMonsterCount = (int)operationResponse.Parameters[10];
			UIYearPanelAction.Instance.SetNianData(nCurrMonsterCount, nTotalWaveMonsterCount);
			if (operationResponse.ReturnCode != 1)
			{
				// Panel data is refreshed first; a failure message follows unless ReturnCode is 1.
				GameUIMessageBox.DoMessageBox(GameConfig.GetString("SURVIVAL_PAY_FAIL"), null, false);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Parameter 1 is the sub-code; price tables in parameter 3 use byte keys 1, 2 and 3 for the
	/// 1-, 7- and 30-day prices.
	/// </summary>
	private void RoleSoulOpProcess(OperationResponse operationResponse)
	{
		switch ((byte)operationResponse.Parameters[1])
		{
		case 4:
		{
			Hashtable hashtable3 = (Hashtable)operationResponse.Parameters[3];
			Hero.MyHero.SoulPriceMaxUp1Day = (int)hashtable3[(byte)1];
			Hero.MyHero.SoulPriceMaxUp7Day = (int)hashtable3[(byte)2];
			Hero.MyHero.SoulPriceMaxUp30Day = (int)hashtable3[(byte)3];
			// The request flag is set before ROLE_SOUL_PRICE is posted so listeners see it.
			Hero.MyHero.SoulPriceMaxUpRequest = true;
			MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SOUL_PRICE);
			break;
		}
		case 5:
		{
			Hashtable hashtable2 = (Hashtable)operationResponse.Parameters[3];
			Hero.MyHero.SoulPriceRemain1Day = (int)hashtable2[(byte)1];
			Hero.MyHero.SoulPriceRemain7Day = (int)hashtable2[(byte)2];
			Hero.MyHero.SoulPriceRemain30Day = (int)hashtable2[(byte)3];
			Hero.MyHero.SoulPriceRemainRequest = true;
			MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SOUL_PRICE);
			break;
		}
		case 6:
		{
			int num2 = (int)operationResponse.Parameters[3];
			Hero.MyHero.SoulCleanCDPrice = num2;
			MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_CLEANCD_OPEN);
			break;
		}
		case 9:
		{
			int num = (int)operationResponse.Parameters[3];
			Hero.MyHero.SoulPriceFreeCD = num;
			MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_FREECD_OPEN);
			break;
		}
		case 8:
			MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SOULFREE_GETOK);
			break;
		}
	}

	/// <summary>
	/// A tap on an NPC needs both ends of a touch: a start not over a UI collider records the NPC
	/// under the finger, and an end or cancel over that same NPC sends it OnClick. Each end or
	/// cancel clears the stored NPC.
	/// </summary>
	private void UpdateHitNpc()
	{
		m_touchCount = Input.touchCount;
		m_i = 0;
		while (m_i < m_touchCount)
		{
			m_curTouch = Input.GetTouch(m_i);
			bool flag = m_curTouch.phase == TouchPhase.Began;
			bool flag2 = m_curTouch.phase == TouchPhase.Ended || m_curTouch.phase == TouchPhase.Canceled;
			// A touch that starts over a UI collider does not pick an NPC, so taps on UI above an
			// NPC go to the UI only.
			if (flag && UICamera.lastHit.collider == null)
			{
				m_curHittedNpc = ProcessHit(m_curTouch.position);
			}
			else if (m_curHittedNpc != null && flag2)
			{
				// Releasing over a different NPC or empty ground clears the candidate without a
				// click.
				if (m_curHittedNpc == ProcessHit(m_curTouch.position))
				{
					// DontRequireReceiver keeps SendMessage from logging an error when no
					// component handles OnClick.
					m_curHittedNpc.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
				m_curHittedNpc = null;
			}
			m_i++;
		}
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point, up to 100 units, and returns the
	/// first hit carrying an NpcController, or null when there is no main camera or no such hit.
	/// </summary>
	private NpcController ProcessHit(Vector3 pos)
	{
		if (Camera.main == null)
		{
			return null;
		}
		m_ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit[] array = Physics.RaycastAll(m_ray, 100f);
		// Hits are checked in array order, which Physics.RaycastAll does not sort by distance, so
		// with two NPCs on the ray either may be returned.
		foreach (RaycastHit raycastHit in array)
		{
			NpcController component = raycastHit.collider.gameObject.GetComponent<NpcController>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// Return codes matching what RoleLookOpProcess compares as numbers: 1 success, 0 offline.
	/// </summary>
	private enum ROLE_LOOK_RETURN_CODE : short
	{
		OFFLINE = 0,
		SUCCESS = 1,
		NO_EQUIP = 2
	}
}
