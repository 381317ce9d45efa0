/*
 * Runs the login-time character screen. It switches between a select panel that lists existing
 * roles and a create panel that previews one of eight downloaded character models. Select, create
 * and delete requests go out through the Game singleton. Showing the root picks create mode when
 * there is no login data and select mode otherwise. The chosen role type, sex and face are kept in
 * fields that RefreshLocker maps to one model index. Server replies arrive through the multiplayer
 * event handler, which redraws slots, returns to select mode after a create, reports failures and
 * enters the map once role info loads.
 */
using System.Text;
using System;

using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GameUICharacter : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after
	/// destruction.
	/// </summary>
	private static GameUICharacter mInstance;

    public enum E_UISTATUS
    {
        E_STATUS_SELECT = 0,
        E_STATUS_CREATE,
        E_STATUS_NONE,
    }


    public GameObject m_rootUI;
    public GameObject m_face_table;
    public GameObject m_panelCreateRole;
    public GameObject m_panelSelectRole;
    public UILabel m_VIPGOLD;
    public UILabel m_CharacterExplain;
	
	/// <summary>
	/// True once all preview models are loaded; after that StartInitCreateRoleUI only reinitialises
	/// the role-type button.
	/// </summary>
	public bool IsFinish;
	/// <summary>
	/// Throttle flag: OnBtnCreateRole sets it and CreateRole_Dely clears it four seconds later.
	/// </summary>
	private bool CreateRoleDely;
	

	
	
	
	
	
    public List<GameObject> characters;

    public GameObject ob_character;
	/// <summary>
	/// Hidden preview models are parked at this local position instead of being deactivated.
	/// </summary>
	private Vector3 m_farawayPos = new Vector3(99, 99, (-1) * 99);
	
    public Camera m_mainCamera;
    public GameObject m_sceneAll;		
	
	public UIDraggablePanel mCharatersPanel = null;
	
	public E_UISTATUS mCurStatus;

    // ui
    public UILabel mRoleName;
    public CharacterGrid m_charGrid;
	
	
	/// <summary>
	/// Eight preview instances under m_RolePanel, indexed by (roleType - 1) * 2 + sex.
	/// </summary>
	GameObject[] mLockers;
	
	/// <summary>
	/// The prefabs loaded from the bundles, kept so BeforeLoadNewScene can destroy them as assets.
	/// </summary>
	GameObject[] mWWWLockers;
	/// <summary>
	/// Local positions captured right after instantiation and restored when a model is shown.
	/// </summary>
	Vector3[] m_oldLockersPosition;
	/// <summary>
	/// Index of the model now shown, or -1 when none is shown; RefreshLocker uses it to skip work
	/// when nothing changed.
	/// </summary>
	int m_RoleIndex = -1;
	
	
	public UISprite m_sexMale;
	public UISprite m_sexFemale;
	
	
	public GameObject m_RolePanel;
	
	
	
public UISprite[] face_check;
public UISprite[] herofaces;

    
    public UILabel m_NowServer;
	
	public GameObject Btn_role1;

	
	
    public static GameUICharacter Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Acts only when the active state really changes, so repeated calls with the same value do not
    /// reset the mode.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (m_rootUI.activeSelf != bValue)
        {
            m_rootUI.SetActive(bValue);
   
            if (bValue)
            {
                if (RoleLoginDataHandle.Instance.LoginDataCount == 0)
                    SetCurStatue(E_UISTATUS.E_STATUS_CREATE);
                else
                    SetCurStatue(E_UISTATUS.E_STATUS_SELECT);
            }
            else
            { 
                SetCurStatue(E_UISTATUS.E_STATUS_NONE);
            }
        }       
    }

    void Awake()
    {
        mInstance = this;
    }

	UILoadingRoot m_loadingUIRoot;
	
    void Start()
    {
        SetShow(false);
		
		CreateRoleDely			= false;
		
		GameSceneManager.AddReceiver(this.gameObject);

    }

    /// <summary>
    /// The first call shows the loading text, spawns a UILoadingRoot from Resources and starts the
    /// download coroutine. Later calls only reinitialise the role-type button.
    /// </summary>
    public void StartInitCreateRoleUI()
	{
		if (!IsFinish)
		{
			GameLoginRoot.Instance.ShowLoad(GameConfig.GetString("GAME_RES_INIT"));
			
			GameObject tmp_gobj = UnityEngine.Object.Instantiate(Resources.Load("UILoadingRoot")) as GameObject;
			m_loadingUIRoot = tmp_gobj.GetComponent(typeof(UILoadingRoot)) as UILoadingRoot;
			
			StartCoroutine(InitCreateRole()); 	
		}
		else
		{
			Btn_role1.GetComponent<LockerRoomButtonRoleType>().Initialize();
		}		
	}
	IEnumerator InitCreateRole()
	{
        GameLoginRoot.Instance.HideLoad();
		IsFinish = false;
	
        mLockers = new GameObject[8];
        mWWWLockers = new GameObject[8];
        m_oldLockersPosition = new Vector3[mLockers.Length];

        for (int i = 0; i < m_oldLockersPosition.Length; i++)
        {
            // Index 0 builds the bundle name RO1031 and index 7 builds RO1038. The prefab inside
            // each bundle is loaded under that same name.
            string strName = "RO" + (i + 1031).ToString();
            string strPath = ResourcePath.GetPath() + "RO/";
			
			string url = strPath + strName + ".assetBundle";

			WWW tmp_www = new WWW(url);
			yield return tmp_www;
			if (tmp_www.error != null)
            {
				Debug.LogError(url + " : " + tmp_www.error);
				m_loadingUIRoot.StartHideEffect();
				GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAME_RES_LOAD_ERR"), null);
				tmp_www.Dispose();
				tmp_www = null;
				yield break;
			}
			AssetBundle tmp_assetBundle = tmp_www.assetBundle;
			tmp_www.Dispose();
			tmp_www = null;

            GameObject assetObj = tmp_assetBundle.Load(strName, typeof(GameObject)) as GameObject;
			// Unload(false) frees the bundle but keeps the loaded prefab, which mWWWLockers goes
			// on referencing.
			tmp_assetBundle.Unload(false);			
			
            mWWWLockers[i] = assetObj;
						
            GameObject GObject = (GameObject)Instantiate(assetObj, Vector3.zero, Quaternion.identity);

			GObject.transform.parent = m_RolePanel.transform;
			GObject.transform.localScale = Vector3.one;
			GObject.transform.localPosition = Vector3.zero;
			
			// LookRotation(Vector3.forward) is the identity rotation, so each model keeps its
			// prefab facing.
			GObject.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
			mLockers[i] = GObject;
			
            if (mLockers[i])
            {
                m_oldLockersPosition[i] = mLockers[i].transform.localPosition;
            }
        }
        // The default preview is type 1 with sex 0, which is model 0. SetLockerSex also updates
        // the sex sprites and refreshes the preview.
        mLockerRoleType = 1;
        SetLockerSex(0);
		
		
		// All models were spawned at the origin. ClearLocker parks them and resets m_RoleIndex to
		// -1, so the RefreshLocker below shows model 0 again instead of returning early.
		ClearLocker();	
        m_loadingUIRoot.StartHideEffect();

			
        RefreshLocker();
        IsFinish = true;
		
		Btn_role1.GetComponent<LockerRoomButtonRoleType>().Initialize();
        yield return null;
    }

    void AdjustSlot()
    {
			mCharatersPanel.FocusStopAtIndexOfItem(1, true);		
    }

    /// <summary>
    /// The handler is removed only in OnDestroy.
    /// </summary>
    void OnEnable()
    {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }


    /// <summary>
    /// NONE only keeps the scene active and leaves both panels as they were.
    /// </summary>
    public void SetCurStatue(E_UISTATUS curStatus)
    {
        mCurStatus = curStatus;
        switch (mCurStatus)
        {
        case E_UISTATUS.E_STATUS_SELECT:
            m_sceneAll.SetActive(true);

            m_panelCreateRole.SetActive(false);
            m_panelSelectRole.SetActive(true);
            // Redraws the slot grid; the server name is shown only when a ServerManager exists.
            LoadCharacters();
			
		

            if (ServerManager.Instance != null)
                m_NowServer.text = ServerManager.Instance.GetCurServerName();
            break;
        case E_UISTATUS.E_STATUS_CREATE:
            m_sceneAll.SetActive(true);

            m_panelCreateRole.SetActive(true);
            m_panelSelectRole.SetActive(false);
			StartInitCreateRoleUI();
            break;
        case E_UISTATUS.E_STATUS_NONE:
            m_sceneAll.SetActive(true);

            break;
        default:
            return;
        }
    }
    

    void LoadCharacters()
    {
        m_charGrid.RefreshSlots(Hero.MyHero.GetCountOfShownSlot());
    }

	
	
    void OnMPEventHandler(MPEventArgs args)
    {
        MPETypes mpType = args.Type;

        switch (mpType)
        {
            case MPETypes.UNLOCK_SLOT_OK:
                // The local slot count is raised before the redraw so that the grid includes the
                // unlocked slot.
                Hero.MyHero.MaxCountOfAvailableSlot++;
                LoadCharacters();
                break;
            case MPETypes.CREATE_ROLE_OK:
                // Switching to select mode reloads the grid, and ClearLocker then parks the
                // preview models.
                CharacterFacegrids.Instance.faceNew=true;
                Instance.SetCurStatue(E_UISTATUS.E_STATUS_SELECT);
                Instance.ClearLocker();
                AppServerController.Instance.NotiCreateRole();
                break;
            case MPETypes.CREATE_ROLE_FAIL:
                // UID holds the failure code: 3 shows the name-exists text, 4 the illegal-name
                // text, and any other value the generic failure text.
                if (args.UID == 3)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_NAMEEXISTED"), null);
                }
                else if (args.UID == 4)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_ILLEGAL"), null);
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLEFAIL"), null);
                }

                // If the player has no characters but the screen is in select mode, it goes back
                // to create mode.
                if (CharacterFacegrids.Instance.characterNum == 0 && Instance.mCurStatus == E_UISTATUS.E_STATUS_SELECT)
                {
                    Instance.SetCurStatue(E_UISTATUS.E_STATUS_CREATE);
                }
                break;

            case MPETypes.LOAD_ROLE_INFO:
                if (Hero.MyHero.LastLoginMapID == 0)
                {
                    // 第一次进入游戏，到小镇
                    Game.Instance.RequestEnterRoom(101);
                }
                else
                {
                    // The request uses the stored map first. Only afterwards does a positive
                    // LoginPublicMapID replace LastLoginMapID, and it is then reset to 0.
                    Game.Instance.RequestEnterRoom(Hero.MyHero.LastLoginMapID);
                    if (Hero.MyHero.LoginPublicMapID > 0)
                    {
                        Hero.MyHero.LastLoginMapID = Hero.MyHero.LoginPublicMapID;
                        Hero.MyHero.LoginPublicMapID = 0;
                    }
                }
                AppServerController.Instance.NotiEnterGame();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A null argument is ignored. Otherwise it resets the hero, copies type, sex and face from the
    /// login data, sends the select request, shows the loading text and clears the per-session
    /// tutorial, reward and activity state.
    /// </summary>
    public void SelectCharacter(RoleLoginData loginData)
    {
        if(loginData!=null)
        {
            Hero.MyHero.ClearData();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            Hero.MyHero.RoleType = loginData.RoleType;
            Hero.MyHero.Sex = loginData.Sex;
            Hero.MyHero.HeroFace = loginData.Face;

            Hero.MyHero.InitRoleData();

            Game.Instance.SelectRole(loginData.RoleID);


            ShowLoadingPanel();

            EveryDayRewardData.instance.Clear();
            UITeachingMain.ClearStatus();
            UITeachingData.instance.clear();
            ActivityData.FirstSendActivityList = true;
        }

    }

    int m_tryDelRoleID;

    /// <summary>
    /// Stores the id and confirms at once; no prompt is shown here.
    /// </summary>
    public void DeleteCharacter(int roleID)
    {
        m_tryDelRoleID = roleID;

        ConfirmDeleteCharacter();
    }

    /// <summary>
    /// An id of 0 is ignored. The entry is removed locally and the grid redrawn right after the
    /// request, without waiting for a reply.
    /// </summary>
    public void ConfirmDeleteCharacter()
    {
        if (m_tryDelRoleID != 0)
        {
            Game.Instance.RquestDeleteRole(m_tryDelRoleID);
            RoleLoginDataHandle.Instance.RemoveLoginData(m_tryDelRoleID);
            LoadCharacters();
        }
    }


    #region
    public int GetCurShowRoleType()
    {
        return mLockerRoleType;
    }

    public int GetCurShowRoleSex()
    {
        return mLockerRoleSex;
    }
    public bool SetLockerRoleType(int roleType)
    {

        mLockerRoleType = roleType;
        RefreshLocker();
        return true;
    }
	
	/// <summary>
	/// Only stores the face sent by OnBtnCreateRole; each model change in RefreshLocker resets it
	/// to 0.
	/// </summary>
	public bool SetLockerFace(int face)
    {

        mHeroFace= face;
        return true;
    }



    public bool SetLockerSex(int roleSex)
    {
        mLockerRoleSex = roleSex;
		
		
// A value of 1 gives the _s sprite name to the female sprite; any other value, including 0, gives
// it to the male sprite.
if(mLockerRoleSex==1)
	{
	m_sexMale.spriteName="CharMale";
	m_sexFemale.spriteName="CharFemale_s";
	}
else
	{
	m_sexMale.spriteName="CharMale_s";
	m_sexFemale.spriteName="CharFemale";	
	}			
		
        RefreshLocker();
        return true;
    }

    /// <summary>
    /// Safe to call before loading because of the null check. It parks each model, plays its
    /// disable animation and resets the shown index to -1.
    /// </summary>
    public void ClearLocker()
    {
        if (mLockers == null) return;
        for (int i = 0; i < mLockers.Length; ++i)
        {
            if (mLockers[i] == null) continue;
			mLockers[i].transform.localPosition = m_farawayPos;
			mLockers[i].GetComponentInChildren<LockerAnimation>().PlayAnimationDisable();
        }
        m_RoleIndex = -1;
    }

    private int mLockerRoleType = 0;
    private int mLockerRoleSex = 0;
	private int mHeroFace = 0;
    /// <summary>
    /// Type 3 with sex 1 gives (3 - 1) * 2 + 1 = 5. An index outside 0 to 7 leaves every model
    /// parked and m_RoleIndex at -1, while the faces are still refreshed.
    /// </summary>
    public bool RefreshLocker()
    {
        int role = (mLockerRoleType - 1) * 2 + mLockerRoleSex;
        if (role == m_RoleIndex) return true;
        ClearLocker();

        if (role < mLockers.Length && role >= 0)
        {
			mLockers[role].transform.localPosition = m_oldLockersPosition[role];
            m_RoleIndex = role;
            mLockers[role].GetComponentInChildren<LockerAnimation>().PlayAnimationAgain();
			
        }
		
		
		// Face icons reload and the face resets to 0 only when the shown model changes, not on the
		// early return.
		RefreshFace(mLockerRoleType,mLockerRoleSex);
		SetLockerFace(0);
		
        return true;
    }
	
	
/// <summary>
/// Each icon slot gets its sprite name from GameConfig, an atlas found by that name, and its slot
/// index on the button. Then only the first check mark is left enabled, which matches face 0.
/// </summary>
public void RefreshFace(int character,int sex)
{
		for(int i=0;i<herofaces.Length;i++)
		{
		string n=GameConfig.GetFace(character,sex,i);	
		herofaces[i].atlas=GameConfig.Instance.IconSet.FindAtlasBySpriteName(n);
		herofaces[i].spriteName=n;
		herofaces[i].MakePixelPerfect();	
		herofaces[i].gameObject.GetComponent<chooseFaceBtn>().m_face_num=i;
		}
		
		for(int i=0;i<GameUICharacter.Instance.face_check.Length;i++)
		{
			GameUICharacter.Instance.face_check[i].enabled=false;
		}
		GameUICharacter.Instance.face_check[0].enabled=true;
}	
	
	
    #endregion
	
	


    public void OnBtnCreateRole()
    {
        if (CreateRoleDely)
            return;

        // The throttle is armed before validation, so even a rejected name blocks the button for
        // four seconds.
        Invoke("CreateRole_Dely", 4);
        CreateRoleDely = true;

        if (mRoleName.text.Trim() == string.Empty)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLENAMEEMPTY"), null);
            return;
        }	
		
		
			// Characters at or below 0xff count 1 and others count 2. "ab中文" gives 1 + 1 + 2 + 2 =
			// 6, so at most six wide characters fit the limit of 12.
			char[] mChars = mRoleName.text.ToCharArray();
			int len=0;
			
			for(int i=0; i<mChars.Length; i++)
			{
			    if(mChars[i] <= 0xff) {len++;}
			    else {len+=2;}
			}
			
			
        if (len >12)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLENAMETOOLONG"), null);
            return;
        }
		
		// Rejects spaces, line breaks, quotes, markup and path characters, the listed curly and
		// fullwidth quotes, and anything char.IsSymbol accepts.
		for(int s=0;s<mChars.Length;s++)
		{
			if(mChars[s]==' ')
		{
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_ILLEGAL"), null);
            return;
		}
			
			
		if( mChars[s] == '\r' ||mChars[s] == '\n' ||mChars[s] == ' ' ||
          mChars[s] == '\"' ||mChars[s] == '\'' ||	
		  mChars[s] == '\u00ff' ||
          mChars[s] == '<' || mChars[s] == '>' || mChars[s] == '&' || mChars[s] == '[' || mChars[s] == ']' ||
          mChars[s] == '/' || mChars[s] == '\\' || mChars[s] == '*' || 
	     mChars[s] == char.Parse("‘") || mChars[s] == char.Parse("’") || mChars[s] == char.Parse("＇")
          || mChars[s] == '\n' || mChars[s] == '\'' || mChars[s] == '"'|| char.IsSymbol(mChars[s])
			)
			{
			GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_ILLEGAL"), null);
            return;
			}				
		}
		
		
		
		
		
		// 查脏话
		if(!class_sensitiveWords.CanCreate(mRoleName.text))
		{
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CREATEROLE_ILLEGAL"), null);
            return;			
		}
		
		
		
		
		
		
		
		
		
    	// Sent only after every check passes; the reply comes back as CREATE_ROLE_OK or
    	// CREATE_ROLE_FAIL.
    	Game.Instance.CreateRole(mRoleName.text, mLockerRoleType, mLockerRoleSex,mHeroFace);
    }

    public void ShowLoadingPanel()
    {
        GameLoginRoot.Instance.ShowLoad(GameConfig.GetString("LOADDATASERVER"));
    }

    /// <summary>
    /// Destroys the scene instances first, then the source prefabs with asset destruction allowed,
    /// then unloads unused assets. The fixed bound of 8 matches the array size.
    /// </summary>
    void BeforeLoadNewScene()
    {
        if (mLockers != null)
        {
            for (int i = 0; i < 8; i++)
            {
                if (mLockers[i] != null)
                {
                    Destroy(mLockers[i]);
                    mLockers[i] = null;
                }
            }
        }

        if (mWWWLockers != null )
        {
            for (int i = 0; i < 8; i++)
            {
                if (mWWWLockers[i] != null)
                {
                    DestroyImmediate(mWWWLockers[i], true);
                    mWWWLockers[i] = null;
                }
            }
        }
        Resources.UnloadUnusedAssets();

    }

    void CreateRole_Dely()
    {
        CreateRoleDely = false;
    }
}
