/*
 * Runs the login scene as a stage machine. SetStatus records the current stage, switches the
 * updater, login, server-selector and character panels, and for connecting stages starts a network
 * connection. Network outcomes arrive in OnMPEventHandler, which reads the current stage to decide
 * whether a connect, auth or disconnect event belongs to the login server or the game server. Each
 * connection attempt is watched by a one-second repeating timeout and, on failure, a ten-step
 * reconnect countdown, both run by name through Unity's Invoke. The load panel being visible is
 * what keeps that countdown going. After a successful game-server auth, the account and server are
 * saved in PlayerPrefs so a later login-server visit can go straight back to that server.
 */
using UnityEngine;

public class GameLoginRoot : MonoBehaviour
{
	/// <summary>
	/// Default login-server address, used only when the LOGIN_SERVER_ADDRESS environment variable
	/// is unset.
	/// </summary>
	public const string LOGINSERVERIP = "203.0.113.10:4530";
	public string gameServerIp = string.Empty;
	public string gameServerName = string.Empty;
	public string loginServerIp = string.Empty;
	public string accountName = string.Empty;
	public string accountPassword = string.Empty;
	/// <summary>
	/// The last* fields are reloaded from PlayerPrefs on each TryStartLogin call and compared there
	/// with the current account or SDK user id.
	/// </summary>
	public string lastServerAC = string.Empty;
	public string lastServerName = string.Empty;
	public string lastServerIP = string.Empty;
	public string lastServerUserID = string.Empty;

	/// <summary>
	/// SetStatus has a case for every member; display stages switch panels, and the ENTER and
	/// LOADING stages start work.
	/// </summary>
	public enum E_STATUS
	{
		E_NONE,
		E_UPDATER,
		E_LOGIN_PC,
		E_LOGIN_YYY,
		E_ENTER_LOGIN_SERVER,		
		E_SERVER_SELECTOR,
		E_LOADING_GAME_RES,
		E_ENTER_GAME_SERVER,
		E_CHARACTER_SELECTOR,
	}

	/// <summary>
	/// OnMPEventHandler, ButtonCancel and DoReconnect read this to route events, so it must be set
	/// before any connection starts.
	/// </summary>
	public E_STATUS m_curStatus = E_STATUS.E_NONE;

	public bool m_bMobileDevice = false;
	public GameObject m_loadPanel;
	public UILabel m_loadLabel;
	public GameObject m_loadButton;
	  
	/// <summary>
	/// Static, so it outlives this component and GameConfigLoader is added at most once per
	/// process.
	/// </summary>
	public static bool ms_finishLoad;

	public int gameServerID = 0;
	public int lastServerID = 0;

	/// <summary>
	/// Countdown value shown in the reconnect text. StartReconnect resets it to 10 and TryReconnect
	/// lowers it once per second.
	/// </summary>
	int nReconnectSec = 10;

	// 10 second timeout for connection
	float kLOGINTIMEOUT = 10f;

	/// <summary>
	/// Time.time when the current connection attempt began; RefreshTimeout measures elapsed time
	/// from here.
	/// </summary>
	float m_loginStartTime;

	private static GameLoginRoot mInstance = null;

	public static GameLoginRoot Instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		// The instance created last wins; OnDestroy clears the static reference again.
		mInstance = this;
	}
	
	void Start()
	{
		Game.Instance.yyy_clientsdk = AppServerController.Instance.GetSDK();
		Game.Instance.yyy_isAppstore = Game.Instance.yyy_clientsdk == "AppStore";
		
		m_bMobileDevice = Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android;

		// Casting the long tick count to int keeps only its low 32 bits, which is enough for a
		// varying seed.
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;

		// The default of -1 means nothing is saved, so useTcp is left unchanged; a saved 1 sets
		// useTcp to false.
		if (PlayerPrefs.GetInt("SAV_NETUDP", -1) != -1)
		{
			Game.Instance.useTcp = !(PlayerPrefs.GetInt("SAV_NETUDP") == 1);
		}

		accountName = PlayerPrefs.GetString("SAV_AC");
		accountPassword = GameUILogin.ms_savedPassword;
		
		GameConfig.CreateInstance();
		
		// First guess at the screen. CheckRightStatus refines it moments later, for example
		// replacing E_LOGIN_YYY with E_UPDATER on mobile.
		if (!Game.Instance.IsEnterLoginYYY)
		{
			if (m_bMobileDevice)
			{
				SetStatus(E_STATUS.E_LOGIN_YYY);
			}
			else
			{
				SetStatus(E_STATUS.E_LOGIN_PC);
			}
		}
		else
		{
			SetStatus(E_STATUS.E_NONE);
		}
		HideLoad();

		// Runs CheckRightStatus after a 1 ms delay, so it acts after this Start has finished
		// rather than inside it.
		Invoke("CheckRightStatus", 1f / 1000f);		
	}
	
	void OnDestroy()
	{
		// Unsubscribing keeps the manager from calling into a destroyed component.
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}

	/// <summary>
	/// Chooses the screen from Game's flags. Without an SDK login it goes to the updater or the PC
	/// login. After reaching a game server it shows the character selector. Otherwise it shows the
	/// server selector and reconnects to the login server.
	/// </summary>
	public void CheckRightStatus()
	{
		if (!Game.Instance.IsEnterLoginYYY)
		{
			if (m_bMobileDevice)
			{
				SetStatus(E_STATUS.E_UPDATER);
			}
			else
			{
				SetStatus(E_STATUS.E_LOGIN_PC);
			}
		}
		else
		{
			if (Game.Instance.IsEnterGameServer)
			{
				SetStatus(E_STATUS.E_CHARACTER_SELECTOR);
			}
			else
			{
                GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_NONE);
                GameUIServerSelector.Instance.SetShow(true);
                GameUICharacter.Instance.SetShow(false);
				SetStatus(GameLoginRoot.E_STATUS.E_ENTER_LOGIN_SERVER);
			}
		}
	}

	/// <summary>
	/// The stage is stored before the switch so that anything these calls trigger already sees the
	/// new stage. The connection stages leave the panels as they are.
	/// </summary>
	public void SetStatus(E_STATUS curStatus)
	{
		m_curStatus = curStatus;
		
		switch(m_curStatus)
		{
			case E_STATUS.E_NONE:
				GameUIUpdater.Instance.SetShow(false);
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_NONE);
				GameUIServerSelector.Instance.SetShow(false);
				GameUICharacter.Instance.SetShow(false);			
				HideLoad();
                break;
            case E_STATUS.E_UPDATER:
                GameUIUpdater.Instance.SetShow(true);
                GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_INPUTMOBILE);
                GameUIServerSelector.Instance.SetShow(false);
                GameUICharacter.Instance.SetShow(false);			
				HideLoad();
				AppServerController.Instance.RunUpdater();
				break;
			case E_STATUS.E_LOGIN_YYY:
				// Clearing both flags makes Start and CheckRightStatus treat the player as logged
				// out again.
				Game.Instance.IsEnterLoginYYY = false;
				Game.Instance.IsEnterLoginServer = false;
				GameUIUpdater.Instance.SetShow(false);
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_INPUTMOBILE);
				GameUIServerSelector.Instance.SetShow(false);
				GameUICharacter.Instance.SetShow(false);
				break;
			case E_STATUS.E_LOGIN_PC:
				Game.Instance.IsEnterLoginYYY = false;
				Game.Instance.IsEnterLoginServer = false;
				GameUIUpdater.Instance.SetShow(false);
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_INPUTACCOUNT);
				GameUIServerSelector.Instance.SetShow(false);
				GameUICharacter.Instance.SetShow(false);
				HideLoad();
				break;
			case E_STATUS.E_SERVER_SELECTOR:
				GameUIUpdater.Instance.SetShow(false);
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_NONE);
				GameUIServerSelector.Instance.SetShow(true);
				GameUICharacter.Instance.SetShow(false);				
				HideLoad();
				AppServerController.Instance.StayAtServerSelect();
				break;
			case E_STATUS.E_CHARACTER_SELECTOR:
				GameUIUpdater.Instance.SetShow(false);
				GameUILogin.Instance.SetCurStatue(GameUILogin.E_UISTATUS.E_NONE);
				GameUIServerSelector.Instance.SetShow(false);
				GameUICharacter.Instance.SetShow(true);								
				HideLoad();
				GameUIMessageBox.HideWaitingBox();
				break;
			case E_STATUS.E_ENTER_LOGIN_SERVER:
				StartConnectLoginServer();
				break;
			case E_STATUS.E_ENTER_GAME_SERVER:
				StartConnectGameServer();
				break;
			case E_STATUS.E_LOADING_GAME_RES:
				StartLoadGameRes();
				break;
		}
	}

	void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
			case MPETypes.CONNECTSERVER_START:
				if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
				{
				}
				else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
				{
				}
				break;
			case MPETypes.CONNECTSERVER_OK:
				if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
				{
					OnGameServerOK();
				}
				else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
				{
					OnLoginServerOK();
				}
				break;
			// A game-server failure wipes the saved last server so TryStartLogin won't return to
			// it automatically; both stages then count down and retry.
			case MPETypes.CONNECTSERVER_FAIL:
				if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
				{
					LoginGameServerInfoClear();
					StartReconnect();
				}
				else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
				{
					StartReconnect();
				}
				else
				{
					HideLoad();
				}
				break;
			case MPETypes.AUTH_FAIL:
				// Here UID carries a result code. Each listed code picks its own message key, and
				// any other code gets the generic account error.
				if (args.UID == 3)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOGIN_ERR_ID"),null);
				}
				else if (args.UID == 2)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOGIN_ERR_PSW"),null);
				}
				else if (args.UID == 8)
				{
					// The OK callback of this box quits the application.
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAME_VERSION_MSG"),
                        delegate()
                        {
                            Application.Quit();
                            return true;
                        });
				}
				else if (args.UID == 5 || args.UID == 6)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOGIN_ERR_LOCK"),null);
				}
				else
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOGINACCOUNTERROR"), null);
				}
				HideLoad();
				break;
			// The same AUTH_OK event serves both servers; the current stage picks which finish
			// handler runs.
			case MPETypes.AUTH_OK:
				ShowLoad(GameConfig.GetString("LOGINSUCCESS"));
				if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
				{
					OnGameServerFinish();
				}
				else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
				{
					OnLoginFinish();
				}
				break;
			case MPETypes.DISCONNECT:
				if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
				{
					StartReconnect();
				}
				else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
				{
					StartReconnect();
				}
				else if (m_curStatus == E_STATUS.E_CHARACTER_SELECTOR)
				{
					GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LOST_CONNECTION"),
						HandleBackToLoginServer);
				}
				break;
			case MPETypes.NETWORKERROR:
				break;
			case MPETypes.SERVER_QUEUE_UP:
				ShowServerQueueInfo();
				break;
			case MPETypes.GET_ROLE_LIST_OK:
				// Marking the game server as entered lets CheckRightStatus restore the character
				// selector later.
				Game.Instance.IsEnterGameServer = true;
				SetStatus(E_STATUS.E_LOADING_GAME_RES);				
				break;
			case MPETypes.YYY_LOGIN_OK:
				Game.Instance.IsEnterLoginYYY = true;
				SetStatus(E_STATUS.E_ENTER_LOGIN_SERVER);
				break;
			case MPETypes.LOGIN_SERVER_LAST_SERVER:
				// Last-server info is used only while the selector is showing; TryStartLogin may
				// then jump straight to the game server.
				if (m_curStatus == E_STATUS.E_SERVER_SELECTOR)
				{
					TryStartLogin();
				}
				break;
			case MPETypes.YYY_LOGIN_FAIL:
				GameUIMessageBox.DoMessageOKBox("Login failed,please try again", null);
				break;
			case MPETypes.SERVER_GAME_VERSION:
				OnGameServerCheckVer();
				break;
			case MPETypes.YYYUPDATER_FINISH:
				SetStatus(E_STATUS.E_LOGIN_YYY);
				break;
			default:
				break;
		}
	}

	public void ShowLoad(string loadtext)
	{
		// The panel's active state also acts as the flag that TryReconnect checks each tick.
		m_loadLabel.text = loadtext;
		m_loadButton.SetActive(true);
		m_loadPanel.SetActive(true);
	}

	public void HideLoad()
	{
		m_loadPanel.SetActive(false);
	}

	/// <summary>
	/// Stops both timers, then steps back one level: a game-server attempt returns to the login
	/// server, and a login-server attempt returns to account entry.
	/// </summary>
	public void ButtonCancel()
	{
		// Stop the retry connect or timeout
		CancelInvoke("TryReconnect");
		CancelInvoke("RefreshTimeout");
		
		LoginGameServerInfoClear();
		HideLoad();

		if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
		{
			SetStatus(E_STATUS.E_ENTER_LOGIN_SERVER);
		}
		else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
		{
			ReturnAccountLogin();			
		}
	}

	public void WebLogin()
	{

	}

	public void PCLogin()
	{
		Game.Instance.IsEnterLoginYYY = true;
		GameUILogin.Instance.SaveAccount();
		accountName = GameUILogin.Instance.mTxtAcount.text;
		accountPassword = GameUILogin.Instance.mTxtPassword.text;
		SetStatus(E_STATUS.E_ENTER_LOGIN_SERVER);
	}

	/// <summary>
	/// Returns true only when it started a game-server connection. &amp;&amp; binds tighter than
	/// ||, so it matches in two ways: on PC when the saved account equals accountName, or on mobile
	/// when the saved user id equals yyy_uid. The saved IP must be non-empty in both cases.
	/// </summary>
	public bool TryStartLogin()
	{
		lastServerAC = PlayerPrefs.GetString("SAV_LAST_AC");
		lastServerIP = PlayerPrefs.GetString("SAV_LAST_IP");
		lastServerName = PlayerPrefs.GetString("SAV_LAST_SER_NAME");
		lastServerUserID = PlayerPrefs.GetString("SAV_LAST_USER_ID");
		lastServerID = PlayerPrefs.GetInt("SAV_LAST_SER_ID", 0);
		if (lastServerIP!=string.Empty)
		{
			if (lastServerAC != string.Empty && !m_bMobileDevice && accountName==lastServerAC || lastServerUserID!=string.Empty && m_bMobileDevice && lastServerUserID==Game.Instance.yyy_uid.ToString())
			{
				ServerItem serveritem = ServerManager.Instance.GetLastServer();
				if (serveritem == null)
					return false;

				// The address comes from ServerManager's last-server entry; the saved SAV_LAST_IP
				// only acts as a gate.
				gameServerIp = serveritem.strServerIP;

				gameServerID = lastServerID;
				SetStatus(E_STATUS.E_ENTER_GAME_SERVER);
				return true;
			}
		}		
		return false;
	}

	/// <summary>
	/// Clearing the IP alone is enough to make TryStartLogin return false, because it checks the IP
	/// first.
	/// </summary>
	public void LoginGameServerInfoClear()
	{
		PlayerPrefs.SetString("SAV_LAST_AC", string.Empty);
		PlayerPrefs.SetString("SAV_LAST_IP", string.Empty);		
		PlayerPrefs.SetInt("SAV_LAST_SER_ID", 0);
		PlayerPrefs.SetString("SAV_LAST_USER_ID", "0");
	}

	public void StartLoadGameRes()
	{
		if (!ms_finishLoad)
		{
			// The loader component does the actual loading; RefreshLoadGameRes polls its static
			// flags every 0.1 s.
			gameObject.AddComponent(typeof(GameConfigLoader));
			ms_finishLoad = true;
		}
		ShowLoad(GameConfig.GetString("GAME_RES_INIT"));
		InvokeRepeating("RefreshLoadGameRes",0.1f,0.1f);
	}

	/// <summary>
	/// Success and a config error both lead to the character selector, but an error also shows a
	/// message. Polling stops once either happens or once the stage has changed.
	/// </summary>
	public void RefreshLoadGameRes()
	{
		if (m_curStatus == E_STATUS.E_LOADING_GAME_RES)
		{
			if (GameConfigLoader.IsFinish)
			{
				SetStatus(E_STATUS.E_CHARACTER_SELECTOR);
				CancelInvoke("RefreshLoadGameRes");
				return;
			}
			if (GameConfigLoader.ms_configError)
			{
				SetStatus(E_STATUS.E_CHARACTER_SELECTOR);
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAME_RES_LOAD_ERR"), null);
				CancelInvoke("RefreshLoadGameRes");
				return;
			}
		}
		else
		{
			CancelInvoke("RefreshLoadGameRes");
		}
	}

	public void StartConnectLoginServer()
	{
		// A one-shot flag: it is cleared here and skips exactly one connect.
		if (LoginSDKButton.isReturnAccountServer)
		{
			LoginSDKButton.isReturnAccountServer = false;
			return;
		}
		ShowLoad(GameConfig.GetString("LOGINGETSERVER"));
		loginServerIp = System.Environment.GetEnvironmentVariable("LOGIN_SERVER_ADDRESS") ?? LOGINSERVERIP;
		Game.Instance.StartNewConnect(loginServerIp, "LoginServer");
		RoleLoginDataHandle.Instance.ClearData();
		// The timeout clock starts only after the connect request has been issued.
		StartCheckTimeout();
	}

	public void OnLoginServerOK()
	{
		CancelInvoke("RefreshTimeout");
		
		// A value of 0 means no server is stored. Otherwise the request's reply comes back as
		// LOGIN_SERVER_LAST_SERVER while the selector is showing.
		int nServer = GetOftenServer();
		if (nServer != 0)
			Game.Instance.GetServerLastInfo(nServer, Game.Instance.yyy_uid, Game.Instance.yyy_isAppstore);
        SetStatus(E_STATUS.E_SERVER_SELECTOR);
	}

	public void OnLoginFinish()
	{
		Game.Instance.IsEnterLoginServer = true;
	}

	public void StartConnectGameServer()
	{
		ShowLoad(GameConfig.GetString("LOGINCONNECT"));
		Game.Instance.StartNewConnect(gameServerIp, "Lite");
		StartCheckTimeout();
	}

	public void OnGameServerOK()
	{		
		CancelInvoke("RefreshTimeout");
		// The reply comes back as SERVER_GAME_VERSION and is handled in OnGameServerCheckVer.
		Game.Instance.QueryGameVersion();		
		ServerManager.Instance.CurServerID = gameServerID;
	}

	public void OnGameServerCheckVer()
	{
		// Despite its name, valid == true means the client is out of date. Example: on Android
		// with yyy_clientver 5 and gs_apkVer 6, 5 < 6 gives true, so the update box shows and auth
		// never runs.
		bool valid = false;
		if (m_bMobileDevice)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Game.Instance.yyy_clientver < Game.Instance.gs_apkVer)
				{
					valid = true;
				}
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(Game.Instance.yyy_clientver < Game.Instance.gs_iosVer)
				{
					valid = true;
				}
			}
		}

		if ((Game.Instance.gs_unityVer) > (8))
		{
			valid = true;
		}

		if (valid)
		{
			HideLoad();
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAME_VERSION_INVALID"),HandleGotoUpdateTheGame);
			AppServerController.Instance.VersionLow();
			return;
		}
		
		int cl_ver = 0;
		// If CLIENT_VERSION doesn't parse, cl_ver stays 0 and auth still proceeds.
		int.TryParse(GameConfig.GetString("CLIENT_VERSION"), out cl_ver);
		Game.Instance.AuthAccount(accountName, accountPassword, 
		                          string.Empty,string.Empty,
		                          Game.Instance.yyy_uid, 
		                          Game.Instance.yyy_clientsdk,
		                          cl_ver, 8);
	}

	public void OnGameServerFinish()
	{
		// Saved only after auth succeeds; PlayerPrefs.Save writes it out now rather than on exit.
		// GetRoleListInfo's reply arrives as GET_ROLE_LIST_OK.
		PlayerPrefs.SetString("SAV_LAST_AC", accountName);
		PlayerPrefs.SetString("SAV_LAST_IP", gameServerIp);
		PlayerPrefs.SetInt("SAV_LAST_SER_ID", gameServerID);
		PlayerPrefs.SetString("SAV_LAST_USER_ID", Game.Instance.yyy_uid.ToString());
		PlayerPrefs.Save();
		Game.Instance.GetRoleListInfo();		
		AddOftenServer(gameServerID);
		AppServerController.Instance.SelectServer(gameServerID);
	}

	public void StartReconnect()
	{
		// Cancelling the timeout and any running countdown first prevents two repeating invokes
		// from racing.
		CancelInvoke("RefreshTimeout"); 		
		nReconnectSec = 10;
		ShowLoad(string.Format(GameConfig.GetString("LOGIN_RECONNECT"),nReconnectSec));
		CancelInvoke("TryReconnect");
		InvokeRepeating("TryReconnect",1f,1f);
	}
	
	public void TryReconnect()
	{
		// Any HideLoad call, for example from Cancel or an auth failure, silently ends the
		// countdown.
		if (!m_loadPanel.activeSelf)
		{
			CancelInvoke("TryReconnect");
			return;
		}
		
		// Example: starting from 10, the ticks at 1 s through 10 s show 9 down to 0, and the tenth
		// tick reconnects.
		ShowLoad(string.Format(GameConfig.GetString("LOGIN_RECONNECT"),--nReconnectSec));
		if (nReconnectSec == 0)
		{
			CancelInvoke("TryReconnect");
			DoReconnect();
		}
	}
	
	/// <summary>
	/// Re-entering the same stage makes SetStatus start a fresh connection. In any other stage
	/// nothing happens.
	/// </summary>
	public void DoReconnect()
	{
		if (m_curStatus == E_STATUS.E_ENTER_GAME_SERVER)
		{
			SetStatus(E_STATUS.E_ENTER_GAME_SERVER);
		}
		else if (m_curStatus == E_STATUS.E_ENTER_LOGIN_SERVER)
		{
			SetStatus(E_STATUS.E_ENTER_LOGIN_SERVER);
		}
	}
	
	public void StartCheckTimeout()
	{
		m_loginStartTime = Time.time;
		CancelInvoke("RefreshTimeout");
		InvokeRepeating("RefreshTimeout",1f,1f);		
	}

	public void RefreshTimeout()
	{
		// Example: with a start at 3.0 s, the checks at 4.0 through 12.0 each append a dot, and
		// the check at 13.0 reaches 10 s and times out.
		if ((Time.time - m_loginStartTime) >= kLOGINTIMEOUT )
		{
			CancelInvoke("RefreshTimeout");
			ShowLoad(GameConfig.GetString("UI_TIMEOUT"));
			Game.Instance.Disconnect();		
			StartReconnect();
		}
		else
		{
			m_loadLabel.text += ".";
		}
	}

	public void ReturnTitle()
	{
		LoginGameServerInfoClear();
		Game.Instance.Disconnect();
		
		SetStatus(E_STATUS.E_ENTER_LOGIN_SERVER);
		
		// Resets the time scale to normal speed when going back to the login server.
		Time.timeScale = 1f;
		if (CharacterFacegrids.Instance != null)
			CharacterFacegrids.Instance.ClearFace();
		if (GameUICharacter.Instance != null)
		{
			GameUICharacter.Instance.ClearLocker();
		}	
	}

	public void ReturnAccountLogin()
	{
		LoginGameServerInfoClear();		
		if (m_bMobileDevice)
		{
			SetStatus(E_STATUS.E_LOGIN_YYY);
		}
		else
		{
			SetStatus(E_STATUS.E_LOGIN_PC);
		}
	}
	
	public void EnterGameServer(string serverIP, string serverName, int serverID)
	{
		// The target is stored before SetStatus, because StartConnectGameServer reads
		// gameServerIp.
		gameServerID = serverID;
		gameServerName = serverName;
		gameServerIp = serverIP;		
		SetStatus(GameLoginRoot.E_STATUS.E_ENTER_GAME_SERVER);
	}

	public bool HandleBackToLoginServer()
	{
		// Returns true because message-box callbacks return bool.
		if (Game.Instance != null)
		{
			Game.Instance.InitializeRolePanelData();
		}
		ReturnTitle();
		return true;
	}

	public void ShowServerQueueInfo()
	{
		string strDes = string.Format(GameConfig.GetString("SERVER_QUEUE_UP"), 
		                              ServerManager.Instance.QueueMemberCount, 
		                              GameConfig.GetLeftTimeString(ServerManager.Instance.QueueLeftTime));
		ShowLoad(strDes);
	}
	
	public bool HandleQuitTheGame()
	{
		Game.Instance.GameAppExit();
		return true;
	}

	public bool HandleGotoUpdateTheGame()
	{
		Game.Instance.GameAppExit();		
		return true;
	}

	// 常用服务器 操作
	public void AddOftenServer(int nServer)
	{
		// Only one server is kept, and each call overwrites it.
		PlayerPrefs.SetString("SAV_OFTEN_SERVER", nServer.ToString());
	}
	
	public int GetOftenServer()
	{
		// A missing or unparsable value yields 0, which OnLoginServerOK reads as no stored server.
		string str = PlayerPrefs.GetString("SAV_OFTEN_SERVER");
		int n = 0;
		if (int.TryParse(str, out n))
			return n;
		else
			return 0;
	}
	
}
