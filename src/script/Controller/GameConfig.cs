/*
 * Builds and holds one lazily created shared instance that owns every game data table. The
 * constructor runs Init, which creates each database or config object, calls Init on most of them,
 * and ends with a garbage collection. After construction, CreateInstance restores the graphics
 * quality and frame-rate cap from PlayerPrefs, applies them to Unity's QualitySettings and
 * Application, and writes any change back. The read-only properties hand out the loaded tables.
 * Static helpers such as GetString build display text from the strings table through Instance, so
 * calling one may trigger the full load.
 */
using UnityEngine;

public class GameConfig
{
    /// <summary>
    /// Stored as its int value under the SAV_GRAPHIC PlayerPrefs key. E_NONE is only the starting
    /// value of m_quality; SetCurQuality accepts it but applies and saves nothing for it.
    /// </summary>
    public enum E_GRAPHIC_QUALITY
    {
        E_NONE = -1,
        E_LOW = 0,
        E_MID = 1,
        E_HIGH = 2,
    }

    /// <summary>
    /// The values are indexes, not frame rates: SetCurFps maps E_30 (0) to 30, E_40 (1) to 40 and
    /// E_INFINITE (2) to -1, and saves the enum's int under SAV_FPS. E_NONE is only the starting
    /// value.
    /// </summary>
    public enum E_FPS_LIMIT
    {
        E_NONE = -1,
        E_30 = 0,
        E_40 = 1,
        E_INFINITE = 2,
    }

    // index in IconSet.m_AtlasData (strIcons): the NPC faces are in "NpcIcon_Atlas"
    public enum E_ICONSET_ITEM
    {
        E_LARGEICON = 14,
    }

    /// <summary>
    /// Shared instance; it is null until Instance or CreateInstance first runs, and null again
    /// after DestroyInstance.
    /// </summary>
    private static GameConfig mInstance;

    private ItemDatabase mItemDatabase;
    private IconSet mIconSet;
    private SkillDatabase m_SkillDatabase;
    private DropRuleManager m_DropMgr;
    private BuffDatabase m_BuffDatabase;
    private EnhanceConfig_Q m_EhDatabase_Q;
    private KiteSkillConfig m_KiteSkillDataBase;
    private EnhanceConfig_L m_EhDatabase_L; 

     private upgradeItemConfig m_UgDatabase; 

    private UnLockConfig m_UnlockDatabase;
    private Gaqia_Price m_Gaqiabase;

    private EnhancePercent m_EhDatabase_P;

    private UITIPS m_TipsDatabase;

    private StoneCombine m_stonecombine;

    private EquipChipConfig m_equipchip;

    public SensitiveWords m_SW_Database { get; set; }

    private SensitiveWords m_senwords;

    private SensitiveCreateRoleWorlds m_senwords2;

    private ActionDatabase m_ActionDatabase;

    private TalentDatabase m_TalentDatabse;

    private StringsDatabase m_StringsDatabase;

    private HlepInfoDatabase m_HelpInfoDatabase;

    private SuitManager m_SuitMgr;

    private BlacksmithDatabase m_blacksmithDB;

    private StoryModeDatabase m_storymodeDB;

    private NpcDatabase m_npcDB;

    private NpcDialogDatabase m_npcDialogDB;

    private GuildPurviewDateBase m_GuildPurviewDB;

    #region 工会地图Config
        private GuildMapConfig m_GuildMapConfig;
    #endregion

    #region 主界面及其他Config
        private UnlockbagDatabase m_UnlockbagDB;
    #endregion

    #region 生存竞技场
        private SurvivalRewardDatabase m_SurvivalRewardDB;
    #endregion

    private MapDatabase m_mapDB;

    private WpEffectConfiger m_wpeffectDB;

    private SummonConfiger m_SummonDB;

    private EffectDatabase m_EffectDB;
    private StorySectionDatabase m_storySectionDB;

    private SceneInfoConfig m_SceneInfoConfigs;
    private CSPDatabase m_cspDB;

    private GameMapDatabase m_gameMapDB;

    private WildRoomConfiger m_WildRoomConfiger;

    private TeleporterDatabase m_teleporterDB;

    private MonsterNameDatabase m_monsternameDB;

    private GiftDatabase m_giftDB;

    private GaqiaSmallManager m_gaqiasmallDB;

    private DayEventDatabase m_DayEvent_DB;

    private GaqiaBigManager m_gaqiabigDB;

    private LotteryAwardManager m_lotteryAwardDB;
    private VipConfig m_Vipconfiger;

    private JPVIPConfig m_jpVipconfiger;
    private JPVIPGiftConfig m_jpVipGiftconfiger;

    private Activetaskconfig m_activetaskconfiger;
    private GiftStringConfig m_giftStringConfig;
    private EquipSoulDataManager m_EquipSoulManager;

    private TipsConfiger m_TipsConfiger;

    private OreToGemConfiger m_OreToGemFormula;

    private GodBlessConfig m_GodBless;

    public UnlockwarehouseDatabase m_UnlockwarehouseDB;
    public UnlockroleDatabase m_UnlockroleDB;

    public HeroExpDatabase m_ExpDB;

    #region 玩家b行恿ω
        public DayEventDatabase m_DayEventDB;
    #endregion

    /// <summary>
    /// Set only as Init's last step, so a second Init call on the same object returns at once. If a
    /// table load throws part way, the flag stays false and a later Init starts over from the first
    /// table.
    /// </summary>
    bool m_bInit = false;

	/// <summary>
	/// Starting at E_NONE means the first SetCurQuality call with a real level differs from the
	/// current value, so its settings are applied at least once; m_fps works the same way.
	/// </summary>
	private E_GRAPHIC_QUALITY m_quality = E_GRAPHIC_QUALITY.E_NONE;
	private E_FPS_LIMIT m_fps = E_FPS_LIMIT.E_NONE;

    /// <summary>
    /// Every table loads here, synchronously, so the first Instance access pays the full load cost.
    /// </summary>
    public GameConfig()
    {
        Init();
    }

    /// <summary>
    /// Each read goes through CreateInstance, so any static helper below may trigger the full table
    /// load.
    /// </summary>
    public static GameConfig Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    /// <summary>
    /// Only the first call does anything: it builds the instance, loading all tables through the
    /// constructor, and then applies the saved or default quality and frame-rate settings. Later
    /// calls leave everything as it is.
    /// </summary>
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameConfig();
			mInstance.InitQuality();
			mInstance.InitFpsLimit();
        }
    }

    /// <summary>
    /// Only drops the shared reference. QualitySettings and the frame-rate cap keep their values,
    /// and the next Instance read constructs a new object and loads every table again.
    /// </summary>
    public static void DestroyInstance()
    {
        mInstance = null;
    }

	/// <summary>
	/// A saved SAV_GRAPHIC value wins. Without one, the NvMachine flag of NvEffect.Instance picks
	/// E_HIGH, and otherwise E_MID; E_LOW is reached only from a saved value or a later
	/// SetCurQuality call.
	/// </summary>
	private void InitQuality()
	{
        if (PlayerPrefs.HasKey("SAV_GRAPHIC"))
        {
            int nData = PlayerPrefs.GetInt("SAV_GRAPHIC");
            // A saved int outside 0 to 2 casts to an undefined enum value, which the default case
            // of SetCurQuality stores without applying or saving it.
            SetCurQuality((E_GRAPHIC_QUALITY)nData);
        }
        else
        {
            if (NvEffect.Instance.NvMachine)
            {
                SetCurQuality(E_GRAPHIC_QUALITY.E_HIGH);
            }
            else
            {
                SetCurQuality(E_GRAPHIC_QUALITY.E_MID);
            }
        }
    }

	public E_GRAPHIC_QUALITY GetCurQuality()
	{
		return m_quality;
	}

	public void SetCurQuality(E_GRAPHIC_QUALITY eQuality)
	{
		// Repeating the current level does nothing, so nothing is reapplied or rewritten to
		// PlayerPrefs.
		if( m_quality == eQuality )
		{
			return;
		}
		// The field is updated before the switch, so even a level that hits the default case
		// becomes the current value.
		m_quality = eQuality;
		switch( m_quality )
		{
		case E_GRAPHIC_QUALITY.E_LOW:
			{
                // masterTextureLimit drops mipmap levels: 2 renders textures at a quarter of their
                // resolution, MID's 1 at half and HIGH's 0 at full.
                QualitySettings.masterTextureLimit = 2;
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
				QualitySettings.antiAliasing = 0;
                // HitFlash is switched off only at LOW; MID and HIGH enable it.
                HitFlash.ms_bWork = false;
				break;
			}
		case E_GRAPHIC_QUALITY.E_MID:
			{
				QualitySettings.masterTextureLimit = 1;
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
				QualitySettings.antiAliasing = 0;
                HitFlash.ms_bWork = true;
				break;
			}
		case E_GRAPHIC_QUALITY.E_HIGH:
			{
                QualitySettings.masterTextureLimit = 0;
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
				// HIGH also enables anisotropic filtering and 2x multisample anti-aliasing, both
				// of which are off at LOW and MID.
				QualitySettings.antiAliasing = 2;
                HitFlash.ms_bWork = true;
				break;
			}
		default:
			{
				// Unknown levels such as E_NONE return here and skip the save below.
				return;
			}
        }
        // Reached only after a known level was applied, so the saved value is always 0, 1 or 2.
        PlayerPrefs.SetInt("SAV_GRAPHIC", (int)m_quality);
	}

	/// <summary>
	/// Without a saved SAV_FPS value the cap defaults to E_INFINITE; unlike quality, there is no
	/// hardware check.
	/// </summary>
	private void InitFpsLimit()
	{
        if (PlayerPrefs.HasKey("SAV_FPS"))
        {
            int nData = PlayerPrefs.GetInt("SAV_FPS");
            SetCurFps((E_FPS_LIMIT)nData);
        }
        else
        {
            SetCurFps(E_FPS_LIMIT.E_INFINITE);
        }
    }

	public E_FPS_LIMIT GetCurFps()
	{
		return m_fps;
	}

	public void SetCurFps(E_FPS_LIMIT eFps)
	{
		if( m_fps == eFps )
		{
			return;
		}
		m_fps = eFps;
		switch( m_fps )
		{
		case E_FPS_LIMIT.E_30:
			{
				Application.targetFrameRate = 30;
				break;
			}
		case E_FPS_LIMIT.E_40:
			{
				Application.targetFrameRate = 40;
				break;
			}
		case E_FPS_LIMIT.E_INFINITE:
			{
				// -1 tells Unity to use the platform's default frame rate instead of a fixed cap.
				Application.targetFrameRate = -1;
				break;
			}
		default:
			{
				// An unknown value is stored in m_fps but is neither applied nor saved.
				return;
			}
        }
        PlayerPrefs.SetInt("SAV_FPS", (int)m_fps);
	}

    public ItemDatabase ItemDatabase
    {
        get
        {
            return mItemDatabase;
        }
    }

    public IconSet IconSet
    {
        get
        {
            return mIconSet;
        }
    }

    public SkillDatabase SkillDB
    {
        get
        {
            return m_SkillDatabase;
        }
    }

    public DropRuleManager DropMgr
    {
        get
        {
            return m_DropMgr;
        }
    }

    public BuffDatabase BuffDB
    {
        get
        {
            return m_BuffDatabase;
        }
    }

    public EnhanceConfig_Q EnhanceDB_Q
    {
        get
        {
            return m_EhDatabase_Q;
        }
    }

    public KiteSkillConfig KiteskillDB_Q
    {
        get
        {
            return m_KiteSkillDataBase;
        }
    }

    public EnhanceConfig_L EnhanceDB_L
    {
        get
        {
            return m_EhDatabase_L;
        }
    }


	  public upgradeItemConfig UpgradeDB
    {
        get
        {
            return m_UgDatabase;
        }
    }

      public UnLockConfig UnlockDB_L
      {
          get
          {
              return m_UnlockDatabase;
          }
      }


      public Gaqia_Price GaqiapriceDB
      {
          get
          {
              return m_Gaqiabase;
          }
      }

    public EnhancePercent EnhanceDB_P
    {
        get
        {
            return m_EhDatabase_P;
        }
    }

    public UITIPS TipsDB
    {
        get
        {
            return m_TipsDatabase;
        }
    }

    public StoneCombine stonecombineDB
    {
        get
        {
            return m_stonecombine;
        }
    }

    public EquipChipConfig equipchipDB
    {
        get
        {
            return m_equipchip;
        }
    }

    public SensitiveWords SWDB
    {
        get
        {
            return m_senwords;
        }
    }

    public SensitiveCreateRoleWorlds SWDB2
    {
        get
        {
            return m_senwords2;
        }
    }

    public ActionDatabase ActionDB
    {
        get
        {
            return m_ActionDatabase;
        }
    }

    public TalentDatabase TalentDB
    {
        get
        {
            return m_TalentDatabse;
        }
    }
     
    public StringsDatabase StringsDB
    {
        get
        {
            return m_StringsDatabase;
        }
    }

    public HlepInfoDatabase HelpInfoDB
    {
        get
        {
            return m_HelpInfoDatabase;
        }
    }
    public SuitManager SuitMgr
    {
        get
        {
            return m_SuitMgr;
        }
    }

    public BlacksmithDatabase BlacksmithDB
    {
        get
        {
            return m_blacksmithDB;
        }
    }


    public StoryModeDatabase StorymodeDB
    {
        get
        {
            return m_storymodeDB;
        }
    }


    public NpcDatabase NpcDB
    {
        get
        {
            return m_npcDB;
        }
    }

 
        /// <summary>
        /// 对话数据库
        /// </summary>
        public NpcDialogDatabase NpcDialog
        {
            get
            {
                return m_npcDialogDB;
            }
        }

    public GuildPurviewDateBase GuildPurview
    {
        get
        {
            return m_GuildPurviewDB;
        }
    }



    public MapDatabase MapDB
    {
        get
        {
            return m_mapDB;
        }
    }

    public WpEffectConfiger WpEffectDB
    {
        get 
        {
            return m_wpeffectDB;
        }
    }

    public SummonConfiger SummonDB
    {
        get
        {
            return m_SummonDB;
        }
    }




    public EffectDatabase EffectDB
    {
        get
        {
        return m_EffectDB;
        }
    }

    

    /// <summary>
    /// mark 故事情节数据库
    /// </summary>
    public StorySectionDatabase StorySectionDB
    {
        get
        {
            return m_storySectionDB;
        }
    }

    
    public SceneInfoConfig SceneInfoConfigs
    {
        get
        {
            return m_SceneInfoConfigs;
        }
    }

    public CSPDatabase CSPDB
    {
        get
        {
            return m_cspDB;
        }
    }
    /// <summary>
    /// ///MAP地图表
    /// </summary>
    public GameMapDatabase GameMapDB
    {
        get
        {
            return m_gameMapDB;
        }
    }
    public WildRoomConfiger mWildRoomConfiger
    {
        get
        {
            return m_WildRoomConfiger;
        }
    }

    public TeleporterDatabase TeleporterDB
    {
        get
        {
            return m_teleporterDB;
        }
    }


    public MonsterNameDatabase MonsterNameDB
    {
        get
        {
            return m_monsternameDB;
        }
    }


    public GiftDatabase GiftDB
    {
        get
        {
            return m_giftDB;
        }
    }

    public GaqiaSmallManager GaqiasmallDB
    {
        get
        {
            return m_gaqiasmallDB;
        }
    }

    public DayEventDatabase DayEventDB
    {
        get
        {
            return m_DayEvent_DB;
        }
    }

    public GaqiaBigManager GaqiabigDB
    {
        get
        {
            return m_gaqiabigDB;
        }
    }

    public LotteryAwardManager LotteryAwardDB
    {
        get
        {
            return m_lotteryAwardDB;
        }
    }

    public VipConfig VipConfiger
    {
        get
        {
            return m_Vipconfiger;
        }
    }

    public JPVIPConfig JpVipConfiger
    {
        get
        {
            return m_jpVipconfiger;
        }
    }

    public JPVIPGiftConfig JpVipGiftConfiger
    {
        get
        {
            return m_jpVipGiftconfiger;
        }
    }

    public Activetaskconfig Activetaskconfiger
    {
        get
        {
            return m_activetaskconfiger;
        }
    }

    public GiftStringConfig giftStringConfig
    {
        get
        {
            return m_giftStringConfig;
        }
    }
    #region 工会地图Config
        public GuildMapConfig GuildMapConfigInstance
        {
            get
            {
                return m_GuildMapConfig;
            }
        }
    #endregion

    #region 主界面及其他
            public UnlockbagDatabase UnlockbagBD
        {
            get
            {
                return m_UnlockbagDB;
            }
        }
    #endregion
    #region 生存竞技场
        public SurvivalRewardDatabase SurvivalRewardDB
        {
            get
            {
                return m_SurvivalRewardDB;
            }
        }
    #endregion
        public EquipSoulDataManager EquipSoulMgr
        {
            get
            {
                return m_EquipSoulManager;
            }
        }


        public TipsConfiger TipsConfigerInstance
        {
            get
            {
                return m_TipsConfiger;
            }
        }

        public OreToGemConfiger OreToGemFormula
        {
            get
            {
                return m_OreToGemFormula;
            }
        }

        public GodBlessConfig GodBless
        {
            get 
            {
                return m_GodBless;
            }
        }
        /// <summary>
        /// Looks keyName up in the strings table loaded by Init. On a hit, every two-character
        /// backslash-n sequence becomes a real line break, so table text can hold line breaks; for
        /// example, a stored a\nb comes back as two lines. A miss returns the literal UNKNOWN.
        /// </summary>
        public static string GetString(string keyName)
        {
            string result = string.Empty;
            if (Instance.StringsDB.AllStringSet.TryGetValue(keyName, out result))
            {
                return result.Replace("\\n", "\n");
            }

            return "UNKNOWN";
        }

        /// <summary>
        /// Same lookup, escape handling and UNKNOWN fallback as GetString, but against the
        /// help-text table.
        /// </summary>
        public static string GetHlepString(string keyName)
        {
            string result = string.Empty;
            if (Instance.HelpInfoDB.AllStringSet.TryGetValue(keyName, out result))
            {
                return result.Replace("\\n", "\n");
            }

            return "UNKNOWN";
        }

        /// <summary>
        /// Unlike GetString, there is no fallback text: the id is used directly as the DicMap
        /// index.
        /// </summary>
        public static string GetMapName(int nMapID)
        {
            return Instance.MapDB.DicMap[nMapID].mapTitle;
        }

        public static string GetMapDescription(int nMapID)
        {
            return Instance.MapDB.DicMap[nMapID].mapDescription;
        }

        public static string GetDifficultName(int nDiffcult)
        {
            // Difficulty keys are offset by 1000: difficulty 2 reads DIFFICULT1002, and difficulty
            // 0 reads DIFFICULT1000.
            int nNum = 1000 + nDiffcult;
            return GetString("DIFFICULT" + nNum.ToString());
        }

        /// <summary>
        /// Turns a role bit mask into a 1-based index of its highest set bit, then reads ROLECLASS
        /// plus that index. For example, 4 (binary 100) shifts to 2, 1, 0, counting the index up to
        /// 3, so it reads ROLECLASS3. Both 1 and 0 give ROLECLASS1, and a mask with several bits,
        /// such as 6, uses only the highest (ROLECLASS3).
        /// </summary>
        public static string GetRoleClassName(int nRoleLimit)
        {
            int nIndex = 1;
            while ((nRoleLimit = (nRoleLimit >> 1)) != 0)
            {
                ++nIndex;
            }
            return GetString("ROLECLASS" + nIndex.ToString());
        }

        /// <summary>
        /// Reads MONSTERTYPENAME followed by the type number, for example MONSTERTYPENAME3.
        /// </summary>
        public static string GetMonsterTypeName(int monsterType)
        {
            return GetString("MONSTERTYPENAME" + monsterType.ToString());
        }

        /// <summary>
        /// Builds hours, minutes and seconds text from three format strings in the strings table,
        /// each given one number. For example, 3725 seconds gives AU_HOUR with 1, AU_MIN with 2 and
        /// AU_SEC with 5, while 125 seconds gives 2 minutes and 5 seconds with no hour part.
        /// </summary>
        public static string GetLeftTimeString(int nSec)
        {
            string strResult = string.Empty;

            if (nSec >= 3600)
            {
                strResult = string.Format(GetString("AU_HOUR"), nSec / 3600);
            }

            // Minutes use the remainder after whole hours, so 3725 shows 2 rather than 62.
            if (nSec >= 60)
            {
                strResult += string.Format(GetString("AU_MIN"), (nSec % 3600) / 60);
            }

            // Any value under 60 seconds, including zero and negative values, leaves the text
            // empty, so AU_ENDING is shown instead of a seconds count.
            if (strResult == string.Empty)
            {
                strResult = GetString("AU_ENDING");
            }
            else
            {
                // Seconds are appended only after an hour or minute part, even when the remainder
                // is 0: 3600 gives 1 hour, 0 minutes, 0 seconds.
                strResult += string.Format(GetString("AU_SEC"), (nSec % 60));
            }

            return strResult;
        }

        /// <summary>
        /// Builds a face icon name from class, gender and a 0-based face index. For example,
        /// roletype 2, sex 1, face 0 gives Mage_Girl_1, and roletype 0 gives no class prefix. An
        /// index outside either array throws IndexOutOfRangeException.
        /// </summary>
        public static string GetFace(int roletype, int sex, int face)
        {
            string[] Class = { string.Empty, "Warrior_", "Mage_", "Ranger_", "Monk_" };
            string[] Gender = { "Boy_", "Girl_" };

            return Class[roletype] + Gender[sex] + (face + 1);
        }


        /// <summary>
        /// Runs every table load in one pass, and the m_bInit guard makes repeat calls on the same
        /// object return early. Unity's unused assets are released first, and a full garbage
        /// collection runs at the end, before the flag is set, to reclaim memory freed during
        /// loading.
        /// </summary>
        public void Init()
        {
           if (m_bInit)
            {
                return;
            }
           
      		Resources.UnloadUnusedAssets();
            mItemDatabase = new ItemDatabase();
            mItemDatabase.Init();

            m_SkillDatabase = new SkillDatabase();
            m_SkillDatabase.Init();

            m_DropMgr = new DropRuleManager();
            m_DropMgr.Init();

            m_BuffDatabase = new BuffDatabase();
            m_BuffDatabase.Init();

            m_senwords = new SensitiveWords();
            m_senwords.Init();

            m_senwords2 = new SensitiveCreateRoleWorlds();
            m_senwords2.Init();

            m_EhDatabase_L = new EnhanceConfig_L();
            m_EhDatabase_L.Init();

            m_UgDatabase = new upgradeItemConfig();
            m_UgDatabase.Init();

            m_UnlockDatabase = new UnLockConfig();
            m_UnlockDatabase.Init();


            m_Gaqiabase = new Gaqia_Price();
            m_Gaqiabase.Init();

            m_EhDatabase_P= new EnhancePercent();
				m_EhDatabase_P.Init();

            m_TipsDatabase = new UITIPS();
			m_TipsDatabase.Init();

            m_stonecombine = new StoneCombine();
            m_stonecombine.Init();

            m_equipchip = new EquipChipConfig();
            m_equipchip.Init();


            m_EhDatabase_Q = new EnhanceConfig_Q();
				m_EhDatabase_Q.Init();

            m_KiteSkillDataBase = new KiteSkillConfig();
            m_KiteSkillDataBase.Init();

            m_ActionDatabase = new ActionDatabase();
            m_ActionDatabase.Init();

            m_TalentDatabse = new TalentDatabase();
            m_TalentDatabse.Init();

            m_StringsDatabase = new StringsDatabase();
            m_StringsDatabase.Init();

            m_HelpInfoDatabase = new HlepInfoDatabase();
            m_HelpInfoDatabase.Init();

            m_SuitMgr = new SuitManager();
            m_SuitMgr.Init();

            m_blacksmithDB = new BlacksmithDatabase();
            m_blacksmithDB.Init();


            // StorymodeDB is only constructed here, without a call to its Init method. The same
            // holds for IconSet, CSPDB, TeleporterDB, MonsterNameDB, UnlockbagBD, the unlock
            // warehouse and role tables, ExpDB and SurvivalRewardDB.
            m_storymodeDB = new StoryModeDatabase();


            // These are loaded here but not held by this class: RoleAttrDatabase and, later,
            // PVPMapConfig are reached through their own Instance, and the TaskManager built next
            // is kept only in a local variable after its Init.
            RoleAttrDatabase.Instance.Init();
            TaskManager taskManager = new TaskManager();
            taskManager.Init();
            
            m_npcDB = new NpcDatabase();
            m_npcDB.Init();

            m_gameMapDB = new GameMapDatabase();
            m_gameMapDB.Init();
            
            m_mapDB = new MapDatabase();
            m_mapDB.Init();
            
            mIconSet = new IconSet();


            m_cspDB = new CSPDatabase();

            m_wpeffectDB = new WpEffectConfiger();
            m_wpeffectDB.Init();

            m_SummonDB = new SummonConfiger();
            m_SummonDB.Init();

            m_EffectDB = new EffectDatabase();
            m_EffectDB.Init();


            m_storySectionDB = new StorySectionDatabase();
            m_storySectionDB.Init();

            m_npcDialogDB = new NpcDialogDatabase();
            m_npcDialogDB.Init();

            m_GuildPurviewDB = new GuildPurviewDateBase();
            m_GuildPurviewDB.Init();

            m_SceneInfoConfigs = new SceneInfoConfig();
            m_SceneInfoConfigs.Init();
            m_WildRoomConfiger = new WildRoomConfiger();
            m_WildRoomConfiger.Init();

            m_teleporterDB = new TeleporterDatabase();

            m_monsternameDB = new MonsterNameDatabase();

            m_giftDB = new GiftDatabase();
            m_giftDB.Init();

            m_lotteryAwardDB = new LotteryAwardManager();
            m_lotteryAwardDB.Init();

            m_gaqiasmallDB = new GaqiaSmallManager();
            m_gaqiasmallDB.Init();

            m_gaqiabigDB = new GaqiaBigManager();
            m_gaqiabigDB.Init();

            m_Vipconfiger = new VipConfig();
            m_Vipconfiger.Init();

            m_jpVipconfiger = new JPVIPConfig();
            m_jpVipconfiger.Init();

            m_jpVipGiftconfiger = new JPVIPGiftConfig();
            m_jpVipGiftconfiger.Init();

            m_activetaskconfiger = new Activetaskconfig();
            m_activetaskconfiger.Init();

            m_giftStringConfig = new GiftStringConfig();
            m_giftStringConfig.Init();

            #region 工会地图Config
                m_GuildMapConfig = new GuildMapConfig();
                m_GuildMapConfig.Init();
            #endregion

            #region 主界面及其他Config
                m_UnlockbagDB = new UnlockbagDatabase();

                m_UnlockwarehouseDB = new UnlockwarehouseDatabase();
                m_UnlockroleDB = new UnlockroleDatabase();

                m_ExpDB = new HeroExpDatabase();
            #endregion

            #region 生存竞技场
                m_SurvivalRewardDB = new SurvivalRewardDatabase();
            #endregion

            PVPMapConfig.Instance.Init();

            m_DayEvent_DB = new DayEventDatabase();
            m_DayEvent_DB.Init();

            m_EquipSoulManager = new EquipSoulDataManager();
            m_EquipSoulManager.Init();

            m_TipsConfiger = new TipsConfiger();
            m_TipsConfiger.Init();

            m_OreToGemFormula = new OreToGemConfiger();
            m_OreToGemFormula.Init();

            m_GodBless = new GodBlessConfig();
            m_GodBless.Init();

            System.GC.Collect();
            m_bInit = true;
        }

    }
