/*
 * Keeps the player character's client-side state in one lazily created singleton. That state
 * covers role data, attributes, stats derived from equipment, talents and skills, tasks, friends,
 * auctions, combo and level statistics, skill cooldowns and auto-pathing. Most setters write a
 * field or the shared RoleDataRaw and then raise onAttrDataChanged with an E_ATTR_DATA tag, so UI
 * code subscribes instead of polling. Server replies come in through the ...ByServer and Load...
 * methods, while the Request and Send calls push changes out through Game.Instance. Derived values
 * depend on each other in a fixed order: RefreshTalentAddition fills TalentValue, which
 * RefreshEquipValue reads, and attaching heroObj runs the talent, equipment, skill and statistics
 * steps in that order. Bonus values pass through WaterRule, which treats small numbers as flat
 * tenths and large ones as percentages.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Hero
{
    /// <summary>
    /// Raised through BoardCastItemChanged when backpack contents change, when the backpack is
    /// sorted, or when the shown backpack page changes.
    /// </summary>
    public delegate void OnHeroItemChanged();
    public event OnHeroItemChanged onHeroItemChanged;

    /// <summary>
    /// Raised through BoardCastWarehouseChanged when the warehouse is sorted or its shown page
    /// changes.
    /// </summary>
    public delegate void OnHeroWarehouseChanged();
    public event OnHeroWarehouseChanged onHeroWarehouseChanged;

    /// <summary>
    /// Tags passed to onAttrDataChanged so one subscriber can tell which part of the hero changed;
    /// several setters share a tag, for example every base and guild attribute setter raises
    /// ROLEATTRIBUTES.
    /// </summary>
    public enum E_ATTR_DATA
    {
        HP = 0,
        MP = 1,
        EXP = 2,
        LEVEL = 3,
        GOLD = 4,
        EQUIPMENT = 5,
        TALENT = 6,
        BACKPACK = 7,
        VIPGOLD = 8,
        SKILLENABLE = 9,
        BOSSHPLINE = 10,
        TASKINFO = 11,
        ROLEATTRIBUTES = 12,
        REVIVE = 13,
        HEROCONTROLLER = 14,
        TARGETNAME = 15,
        SKILLINFO = 16,
        SOULPOINT = 17,
        SPRITE_SHOW = 18,
    };
    public delegate void OnAttrDataChanged(E_ATTR_DATA type);
    public event OnAttrDataChanged onAttrDataChanged;

    /// <summary>
    /// Payload for onSetAttrWithEffect. Only one instance, m_TmpArrtEventArg, is reused for every
    /// call, so a listener must copy what it needs before the next HP, MP or gold change overwrites
    /// it.
    /// </summary>
    public class AttrEventArg
    {
        public E_ATTR_DATA type;
        public int oldValue;
        public int newValue;
        public bool isCritical;
    }
    public delegate void OnSetAttrChanged(AttrEventArg arg);
    /// <summary>
    /// When a listener is attached, SetHPWithEffect, SetMPWithEffect and SetGoldWithEffect hand the
    /// change to it; without a listener they simply assign the property.
    /// </summary>
    public event OnSetAttrChanged onSetAttrWithEffect;

    public const int CONST_DEFAULT_EQUIPID = 101;
    public const int MaxCountOfShownSlot = 10;
    public const int kHitArmorDurabilityValue = 1;
    public const int kHitWeaponDurabilityValue = 1;
    public const int kDieDurabilityValue = 10;

    /// <summary>
    /// Shared scratch argument reused by the WithEffect methods, so no new object is created per
    /// change.
    /// </summary>
    private AttrEventArg m_TmpArrtEventArg = new AttrEventArg();

    public int m_CurrentNPCnum { get; set; }

    /// <summary>
    /// Assigning heroObj runs OnHeroObjAttach, which links the scene RoleData component to
    /// myRoleData and rebuilds derived stats; the hook reads components from the object, so the
    /// setter expects a non-null object.
    /// </summary>
    private GameObject mHeroObj;
    public GameObject heroObj
    {
        get
        {
            return mHeroObj;
        }
        set
        {
            mHeroObj = value;
            OnHeroObjAttach();
        }
    }

    public enum E_HERO_EVENT
    {
        ONDODGE = 0,
    };

    public enum iGuildSkillsType
    {
        ADD_QIANGHUA_SUCCPER = 0,
    };

    public delegate void OnHeroEvent(E_HERO_EVENT type);
    public event OnHeroEvent onHeroEvent;

    public delegate void OnComboInc();
    public event OnComboInc onComboInc;

    /// <summary>
    /// Becomes shared with the RoleData component on heroObj once attached. Many members read it
    /// without a null check (DressingModels, the Gold setter, TestRoleLimit, the durability
    /// methods), so they require it to be set first.
    /// </summary>
    public RoleDataRaw myRoleData;

    private int mHeroFace;
    /// <summary>
    /// While myRoleData exists, reads and writes go through its FaceID and the local field is only
    /// mirrored; before that, mHeroFace alone holds the value. RoleType and Sex follow the same
    /// pattern.
    /// </summary>
    public int HeroFace
    {
        get
        {
            if (myRoleData != null)
            {
                return myRoleData.FaceID;
            }
            return mHeroFace;
        }
        set
        {
            if (myRoleData != null)
            {
                mHeroFace = myRoleData.FaceID = value;
            }
            else
            {
                mHeroFace = value;
            }
        }
    }

    public static Hero mInstance = null;
    /// <summary>
    /// Creates the instance on first access; mInstance is public, so code that reads it directly
    /// can still see null before any MyHero or CreateInstance call.
    /// </summary>
    public static Hero MyHero
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new Hero();
        }
    }

    /// <summary>
    /// Resets state held here and in several singletons: auto-path, shortcuts, talents, the equip
    /// value table, tasks, team, mail, all eight chat channels, skill cooldowns, buffs, day events,
    /// soul price request flags and unlock data. The backpack, warehouse, friend lists, auction
    /// lists and myRoleData are left as they are.
    /// </summary>
    public void ClearData()
    {
        VIPStableInfo.Instance.ShowMoney = 0;
        RechargeAmount = 0;
		
        CleanAutoWayInfo();
        heroShortCut.CleanDatas();
        LearntTalentList.Clear();
        
        m_tmpEquipItem = null;
        // Zeroes the per-property equipment totals so old bonuses do not linger until the next
        // RefreshEquipValue.
        ClearHeroEquipValue();
        
        
        m_CompleteTask.Clear();
        m_TaskList.Clear();
        m_FutureTask.Clear();
        m_curTeam = null;
        m_CurrentNPCnum = 0;
        
        m_MailBox.ClearData();
        
        m_Chat0History.ClearData();
        m_Chat1History.ClearData();
        m_Chat2History.ClearData();
        m_Chat3History.ClearData();
        m_Chat4History.ClearData();
        m_Chat5History.ClearData();
        m_Chat6History.ClearData();
        m_Chat7History.ClearData();
        
        ClearSkillCD();
        
        BuffManager.Instance.Clear();

        m_dayEventData.Clear();

        nGMLevel = 0;
		
        MeleeMsgHandler.Instance.Clear();
        // Clearing these lets CheckSoulPriceMaxUpServer and CheckSoulPriceRemainServer ask the
        // server for prices again.
        SoulPriceMaxUpRequest = false;
        SoulPriceRemainRequest = false;
		
        SkillSoulDic.Clear();
        UIFlashFlag.Instance.ClearAll();
        HP_Suck = 0;
        Attr_PVP = 0;
        GuildAdd_PVP = 0;
        LoginPublicMapID = 0;
        KakaoManager.Instance.InitKakaoData();
		
		UnLock_Datas.Instance.ClearAllUnlocks();
        WorldBossMsgHandler.Instance.ClearData();
        JPVIPNetMsg.Instance.ClearData();
        UIGiftNetMsg.Instance.ClearData();
        
        m_RequestActions = false;
    }

    /// <summary>
    /// Load flags; each TryGet method that checks one skips its request once it is true, and
    /// InitRoleData resets all six to false.
    /// </summary>
    public bool m_bFinishLoadTaskData;
    public bool m_bFinishLoadSkillData;
    public bool m_bFinishLoadTalentData;
    public bool m_bFinishLoadFriendData;
    public bool m_bFinishLoadTaskDailyData;
    public bool m_bFinishLoadWarehouseData;

    public int LastLoginMapID;
    public int SizeOfSkillSlot;

    private HeroBackpack mHeroBackpack;
    public HeroWarehouse mHeroWarehouse;
    /// <summary>
    /// Fallback role type used until myRoleData exists; starts at 1.
    /// </summary>
    private int mRoleType = 1;
    private int mSex;


    /// <summary>
    /// Fixed three-slot award tray where null marks a free slot; see AddAwardItem and
    /// PickupAwardItem.
    /// </summary>
    private InvGameItem[] m_awardItems = new InvGameItem[3];

    private HeroAttrData m_AttrData;

    /// <summary>
    /// HP, MP and the boss HP line are floats; RefreshEquipValue clamps m_fHP and m_fMP to MaxHP
    /// and MaxMP by writing these fields, which skips the broadcast in the HP and MP setters.
    /// </summary>
    private float m_fHP;
    private float m_fMP;
    private float m_fBossHPLine;

    public int MaxHP;
    public int MaxMP;

    private int m_vipGold;
    private int m_curCSP;
    private int m_mf;
    public int CSPRecove;
    /// <summary>
    /// CSP capacity; UseItem shows a message instead of using an item of type 118 while CurCSP
    /// equals MaxCSP.
    /// </summary>
    public int MaxCSP = 100;
    public int CSPMaxTime = 12;

    private int m_attackPower;
    private int m_defPower;
    private int m_str;
    private int m_vit;
    private int m_int;
    private int m_agi;

    private int m_dodge;
    private int m_critical;
    private int m_critical_GuildAdd;
    private int m_defpower_GuildAdd;
    private int m_herododge_GuildAdd;
    private int m_heroSTR_GuildAdd;
    private int m_HeroINT_GuildAdd;
    private int m_atkpower_GuildAdd;
    private int m_HeroAGI_GuildAdd;
    private int m_VIT_GuildAdd;
    private int m_mf_GuildAdd;
    private int m_pvp_GuildAdd;

    private PlayerController m_Controller;

    public List<TalentBase> LearntTalentList = new List<TalentBase>();
    public Dictionary<int, int> SkillSoulDic = new Dictionary<int, int>();

    private int m_UpLevelNeedExp;
    private InvGameItem m_tmpEquipItem;

    /// <summary>
    /// Static, so the alternate-hit counter in HitEnemy is shared by every Hero instance and
    /// survives ClearData.
    /// </summary>
    private static int m_HitEnemyTick;

    /// <summary>
    /// Indexed by talent type: RefreshTalentAddition stores in entry i the Param1 of the
    /// highest-level learnt talent whose TalentType is i, so only types 0 to 62 feed this table.
    /// </summary>
    public int[] TalentValue = new int[63];
    /// <summary>
    /// Unspent talent points; RefreshRemainTalentPoint recomputes it from level and LearnTalent
    /// spends it.
    /// </summary>
    public int RemainTalentPoint = 0;

    public HeroShortCut heroShortCut = new HeroShortCut();

    /// <summary>
    /// Outputs of RefreshEquipValue: total armour defence and weapon attack after every bonus has
    /// been applied.
    /// </summary>
    public int m_nSumEquipDef;
    public int m_nWeaponAtk;

    private List<SkillSlotInfo> m_SkillList = new List<SkillSlotInfo>();

    /// <summary>
    /// Indexed by equipment property ID; RefreshEquipValue sums item and suit properties into it,
    /// so every property ID must be below 42 or the indexing throws.
    /// </summary>
    public int[] HeroEquipValue = new int[42];

    /// <summary>
    /// Suit ID mapped to the number of equipped, non-broken pieces of that suit; rebuilt by
    /// RefreshEquipValue.
    /// </summary>
    public Dictionary<int, int> m_HeroSuit = new Dictionary<int, int>();

    public Dictionary<int, int> m_levelStatus = new Dictionary<int, int>();
    /// <summary>
    /// Story ID used before anything assigns CurStoryID.
    /// </summary>
    private int m_curStoryID = 10101;

    /// <summary>
    /// Combo state: a hit within kComboInterval seconds of the previous one extends the count, and
    /// m_maxComboCount only grows while statistics are running.
    /// </summary>
    private int m_comboCount;
    private int m_maxComboCount;
    private float m_lastComboTime;
    private const float kComboInterval = 5f;
    /// <summary>
    /// After kComboEffect seconds without a hit the combo display is reported as fading, until
    /// kComboInterval ends the combo; see GetComboFadeEffect.
    /// </summary>
    private const float kComboEffect = 3.3f;
    private int m_totalAmountOfDamage;
    private int m_totalAmountOfInflicted;

    /// <summary>
    /// Start time of the running statistics segment; SetLevelPause and SetLevelFinish add the
    /// elapsed segment into m_resultTimePassed.
    /// </summary>
    private float m_levelStartTime;
    public bool m_curLevelFinish = false;
    private int m_resultMaxCombo;
    private int m_resultTotalAmountOfDamage;
    private int m_resultTotalAmountOfInflicted;
    private float m_resultTimePassed;

    /// <summary>
    /// True after SetLevelStart until SetLevelPause or SetLevelReset; damage totals and the max
    /// combo only accumulate while it is set.
    /// </summary>
    private bool m_startStatistics = false;

    public int m_curStorySectionIndex;

    public List<int> m_storySectionList = new List<int>();
    /// <summary>
    /// Task bookkeeping: IDs of finished non-daily tasks, active tasks by ID (daily tasks stay here
    /// and carry a status), and IDs that can be accepted next.
    /// </summary>
    public List<int> m_CompleteTask = new List<int>();
    public Dictionary<int, RoleTaskData> m_TaskList = new Dictionary<int, RoleTaskData>();
    public List<int> m_FutureTask = new List<int>();

    public int CurRegionSectionID;
    public int CurDialogNpcID;

    /// <summary>
    /// Bloodthirsty stack state used by HitByCritical and GetCriticalValue; the stack expires
    /// kBLOODTHIRSTYTIME seconds after the last critical hit.
    /// </summary>
    private float m_lastHitByCriticalTime = 0f;
    private int m_talentBloodThirstyLevel = 0;

    private float kBLOODTHIRSTYTIME = 10f;

    public int m_ScoreLive = 0;
    public int m_ScoreChallenge = 0;

    public int m_KillMonsterNum;
    public int m_KillMonsterDay;

    public int m_GoldGainDay;

    /// <summary>
    /// Search results grouped by auction type; InitSearchAuctionByType must create a type's list
    /// before AddAuctionItem can add to it.
    /// </summary>
    public Dictionary<int, List<InvAuctionItem>> m_auctionItems = new Dictionary<int, List<InvAuctionItem>>();
    public List<AuctionRecord> m_myAuctionItems = new List<AuctionRecord>();
    public List<InvAuctionItem> m_myBidItems = new List<InvAuctionItem>();
    public List<InvAuctionItem> m_mySellItems = new List<InvAuctionItem>();

    /// <summary>
    /// Item currently being put up for auction, with m_tryAuctionItemAmont as the offered amount;
    /// FinishAuctionItem settles it.
    /// </summary>
    private InvGameItem m_tryAuctionItem = null;
    public int m_tryAuctionItemAmont = 0;
    public int DealCount = 0;

    /// <summary>
    /// Friends are kept in two separate lists by online state; FriendOnlineChange moves entries
    /// between them.
    /// </summary>
    private List<cFriendInfo> m_FriendOnlineList = new List<cFriendInfo>();
    private List<cFriendInfo> m_FriendOfflineList = new List<cFriendInfo>();
    /// <summary>
    /// Name and online state of the friend most recently moved by FriendOnlineChange.
    /// </summary>
    public string m_TempFriendName = string.Empty;
    public int m_TempFriendOnline = 0;
    private List<cFriendNotify> m_FriendNotifies = new List<cFriendNotify>();

    public Team m_curTeam = null;
    public List<int> m_teamStoryList = new List<int>();
    public List<string> ServerNotification = new List<string>();

    /// <summary>
    /// The SceneMapId setter keeps m_SceneInfo in step with m_SceneMapId, and the GameMapId setter
    /// does the same for m_MapInfo.
    /// </summary>
    private SceneInfo m_SceneInfo;
    private int m_SceneMapId;
    private int m_GameMapId;

    private GameMapBase m_MapInfo;
    private float m_reviveLeftTime = 0;

    /// <summary>
    /// Auto-path state: the remaining teleporter route, the final map and NPC, and the teleporter
    /// currently being walked to.
    /// </summary>
    private Vector2 autoWayPos = new Vector2();
    private List<TeleporterBase> m_curTeleporterList = new List<TeleporterBase>();
    private int autoTargetMapID = 0;
    private int autoWayFindNpc = 0;
    private int autoWayFindTeleporter = 0;

    public HeroMailBox m_MailBox = new HeroMailBox();

    public RoleLookInfo m_RoleLookInfo = new RoleLookInfo();

    private GuildPublicInfo m_MyGuild;
    public Dictionary<int, int> m_GuildSkill = new Dictionary<int, int>();
    private PlayerRoleGuildInfo roleGuildInfo;

    private int _RechargeAmount;

    public int UIJumpToStoryID = 0;
    public int UIJumpToTaskID = 0;


    /// <summary>
    /// Eight chat histories; ClearData clears every one of them.
    /// </summary>
    public ChatHistory m_Chat0History = new ChatHistory();
    public ChatHistory m_Chat1History = new ChatHistory();
    public ChatHistory m_Chat2History = new ChatHistory();
    public ChatHistory m_Chat3History = new ChatHistory();
    public ChatHistory m_Chat4History = new ChatHistory();
    public ChatHistory m_Chat5History = new ChatHistory();
    public ChatHistory m_Chat6History = new ChatHistory();
    public ChatHistory m_Chat7History = new ChatHistory();

    private bool searchingquickteam = false;

    public class SurvivalSkillBase
    {
        public int Cost;
        public int Effect;

        public SurvivalSkillBase(int nCost, int nEffect)
        {
            Cost = nCost;
            Effect = nEffect;
        }
    }

    public int SurvivalDailyTimes;
    public int SurvivalVipTimes;
    public int SurvivalVipPrice;
    public int SurvivalSkItemBaseID;
    public int SurvivalLimitLevel;
    public int SurvivalFinishedWave;

    /// <summary>
    /// Three survival-mode skills, each with a cost and an effect value.
    /// </summary>
    public SurvivalSkillBase[] SurvivalSkills = new SurvivalSkillBase[3];

    public List<InvGameItem> SurvivalCurWaveItems = new List<InvGameItem>();
    public List<InvGameItem> SurvivalNextWaveItems = new List<InvGameItem>();
    public List<InvGameItem> SurvivalGetRewardItems = new List<InvGameItem>();
    public bool m_Rule_CanUseHpDrug = true;
    public int m_ShowCountDown = 0;

    public int nGMLevel = 0;

    /// <summary>
    /// Skill ID mapped to its cooldown record. m_CDTime is the Time.time at which the cooldown
    /// started, with 0 meaning cleared, and m_CDFullTime is the length in milliseconds.
    /// </summary>
    Dictionary<int, SkillCDData> m_SkillsCD = new Dictionary<int, SkillCDData>();

    public class SkillCDData
    {
        public int m_SkillID;
        public float m_CDTime;
        public int m_CDFullTime;
    }

    public Dictionary<int, List<StoryRewardBase>> m_storyRewardData = new Dictionary<int, List<StoryRewardBase>>();

    /// <summary>
    /// Reward entry for a story; ShowItem builds its display item on first access and then reuses
    /// it.
    /// </summary>
    public class StoryRewardBase
    {
        public int ItemID;
        public string ShowTitle;

        private InvGameItem m_tmpItem;
        public InvGameItem ShowItem
        {
            get
            {
                if(m_tmpItem == null)
                {
                    m_tmpItem = InvGameItem.createNewItem(ItemID, 0, true);
                }
                return m_tmpItem;
            }
        }

        public StoryRewardBase(int nItemID, string showTitle)
        {
            ItemID = nItemID;
            ShowTitle = showTitle;
        }
    }


    public List<DayEventItem> m_dayEventData = new List<DayEventItem>();

    /// <summary>
    /// The constructor fills only ItemBase, from the day-event table; the ID, phase and completion
    /// fields are left for the creator to set.
    /// </summary>
    public class DayEventItem
    {
        public DayEventBase ItemBase;

        public int DayEventID;
        public int Phase;
        public bool IsComplete;

        public DayEventItem(int nID)
        {
            ItemBase = GameConfig.Instance.m_DayEventDB.FindByID(nID);
        }
    }

    public Dictionary<int, StoryLadderRole> StoryLadderData = new Dictionary<int, StoryLadderRole>();

    public class StoryLadderRole
    {
        public int StoryID;
        public string RoleName;
        public long TimeTick;
        public int Level;
    }

    /// <summary>
    /// Soul point state; the end-time fields hold local clock times computed from the seconds
    /// passed to the Set...LeftSec methods.
    /// </summary>
    private int m_soulPoint;
    private int m_soulMaxPoint;
    public int SoulMaxUpPoint;
    public int SoulNextMaxPoint;
    private System.DateTime m_soulMaxUpEndTime;
    private System.DateTime m_soulRemainEndTime;
    private System.DateTime m_soulCDEndTime;
    private System.DateTime m_soulFreeEndTime;
    public int SoulPriceFreeCD;

    public bool SoulPriceMaxUpRequest;
    public int SoulPriceMaxUp1Day;
    public int SoulPriceMaxUp7Day;
    public int SoulPriceMaxUp30Day;

    public bool SoulPriceRemainRequest;
    public int SoulPriceRemain1Day;
    public int SoulPriceRemain7Day;
    public int SoulPriceRemain30Day;

    public int SoulCleanCDPrice;
    public int nFestivalData = 0;

    /// <summary>
    /// Both hours stay -1 until festival hours are assigned.
    /// </summary>
    public int nFestivalStartHour = -1;
    public int nFestivalEndHour = -1;


    /// <summary>
    /// Items thrown by this player, taken out again by PopThrownItemByUID.
    /// </summary>
    private List<InvGameItem> PlayerThrownItem = new List<InvGameItem>();

    /// <summary>
    /// Lower bound used by GetCountOfShownSlot when there are fewer login roles than this.
    /// </summary>
    private int m_MaxCountOfAvailableSlot = 2;

    public bool m_RequestActions;
    /// <summary>
    /// Creates the backpack, warehouse and attribute holders. myRoleData stays null until it is
    /// assigned or adopted from heroObj, and ContinueLoginDays starts at 1.
    /// </summary>
    public Hero()
    {
        myRoleData = null;
        mHeroBackpack = new HeroBackpack();
        mHeroWarehouse = new HeroWarehouse();
        mRoleType = 1;
        m_AttrData = new HeroAttrData();
        m_levelStatus = new Dictionary<int, int>();
        m_awardItems = new InvGameItem[3];
        ContinueLoginDays = 1;
    }

    /// <summary>
    /// Prepares per-role state once myRoleData is set. Both bag pages go back to 0, which raises
    /// the change events if they were on another page. Attribute and experience data are loaded
    /// from the role data, all load flags are cleared and no talents are learnt.
    /// </summary>
    public void InitRoleData()
    {
        CurIndexOfBagForBackpack = 0;
        CurIndexOfBagForWarehouse = 0;
        InitAttrData();
        InitExpData();
        m_bFinishLoadTaskData = false;
        m_bFinishLoadSkillData = false;
        m_bFinishLoadTalentData = false;
        m_bFinishLoadFriendData = false;
        m_bFinishLoadTaskDailyData = false;
        m_bFinishLoadWarehouseData = false;
        LearntTalentList.Clear();
    }

    /// <summary>
    /// Sends the initial data requests; the task, talent, friend and daily-task requests are
    /// skipped when their flags already mark them loaded, while the daily award request is always
    /// sent.
    /// </summary>
    public void DelayRequestImportantData()
    {
        TryGetTaskData();
        TryGetTalentData();
        TryGetFriendData();
        TryGetTaskDailyData();
        EveryDayRewardData.instance.RequestDailyAward();
    }

    public void TryGetTaskData()
    {
        if (!m_bFinishLoadTaskData)
        {
            Game.Instance.RequestTask(TASK_OP_CODE.REQUEST_LIST, 0);
        }
    }

    /// <summary>
    /// Has no load flag, so the skill list is requested on every call.
    /// </summary>
    public void TryGetSkillData()
    {
        Game.Instance.RequestSkill(SKILL_OP_CODE.REQUEST_LIST, 0);
    }

    public void TryGetTalentData()
    {
        if (!m_bFinishLoadTalentData)
        {
            Game.Instance.RequestTalent(TALENT_OP_CODE.REQUEST_LIST, 0);
        }
    }

    public void TryGetFriendData()
    {
        if (!m_bFinishLoadFriendData)
        {
            Game.Instance.RequestFriendData();
        }
    }

    public void TryGetTaskDailyData()
    {
        if (!m_bFinishLoadTaskData)
        {
            Game.Instance.RequestTask(TASK_OP_CODE.REQUEST_DAILY_LIST, 0);
        }
    }

    public void TryGetWarehouseData()
    {
        if (!m_bFinishLoadWarehouseData)
        {
            Game.Instance.RequestItem(ITEM_OP_CODE.WAREHOUSE_DATA, 0);
        }
    }

    public int RoleType
    {
        get
        {
            if (myRoleData != null)
            {
                return myRoleData.RoleType;
            }
            return mRoleType;
        }

        set
        {
            if (myRoleData != null)
            {
                mRoleType = myRoleData.RoleType = value;
            }
            else
            {
                mRoleType = value;
            }
        }
    }

    /// <summary>
    /// Returns the fixed name "Player" until role data exists.
    /// </summary>
    public string HeroName
    {
        get
        {
            if (myRoleData != null)
            {
                return myRoleData.RoleName;
            }
            return "Player";
        }
    }

    public int Sex
    {
        get
        {
            if (myRoleData != null)
            {
                return myRoleData.Sex;
            }
            return mSex;
        }

        set
        {
            if (myRoleData != null)
            {
                mSex = myRoleData.Sex = value;
            }
            else
            {
                mSex = value;
            }
        }
    }

    public int LoginPublicMapID { get; set; }

    /// <summary>
    /// Network actor ID of this hero, read from MultiplayManager on each access; used as the owner
    /// in SendPickUpSelf and by IsTeamLeader.
    /// </summary>
    public int MPActorID
    {
        get
        {
            return MultiplayManager.Instance.GetHeroActorID();
        }
    }

    /// <summary>
    /// Makes the scene component and this object share one RoleDataRaw. If none is held yet, the
    /// component's is adopted; otherwise ours replaces the component's. Talents are refreshed
    /// before equipment because RefreshEquipValue reads TalentValue, then the skill list is rebuilt
    /// and level statistics start.
    /// </summary>
    private void OnHeroObjAttach()
    {
        RoleData rData = mHeroObj.GetComponent(typeof(RoleData)) as RoleData;
        if (rData)
        {
            if (myRoleData == null)
            {
                myRoleData = rData.DataRaw;
            }
            else
            {
                rData.DataRaw = myRoleData;
            }
        }
        RefreshTalentAddition();
        RefreshPlayerEquipment();
        RefreshSkillList();
        SetLevelStart();
    }

    /// <summary>
    /// In multiplayer only, broadcasts the eight dressing model IDs. Parameter 244 carries the
    /// event type and 245 the payload table, sent with operation 253 as reliable. Payload keys do
    /// not follow array order: key 1 holds DressingModels[5] and key 2 holds DressingModels[0]. The
    /// other Send methods below use the same 244/245/253 layout.
    /// </summary>
    public void SendDressingData()
    {
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<byte, object> paras = new Dictionary<byte, object>();

            paras.Add((byte)244, E_EV_TYPE.EV_PLAYER_DRESS);
            Hashtable evData = new Hashtable();


            evData.Add(3, DressingModels[1]);

            evData.Add(4, DressingModels[2]);

            evData.Add(2, DressingModels[0]);

            evData.Add(5, DressingModels[3]);

            evData.Add(6, DressingModels[4]);

            evData.Add(1, DressingModels[5]);

            evData.Add(7, DressingModels[6]);

            evData.Add(8, DressingModels[7]);



            paras.Add((byte)245, evData);

            Game.Instance.SendToServer(253, paras, true);
        }
    }

    /// <summary>
    /// Pushes the current model IDs to the PlayerDress component; does nothing when there is no
    /// hero object or no such component.
    /// </summary>
    public void RefreshPlayerModel()
    {
        if (heroObj != null)
        {
            PlayerDress pd = heroObj.GetComponent(typeof(PlayerDress)) as PlayerDress;
            if (pd)
            {
                pd.ChangeDressingItems(DressingModels);
            }
        }
    }

    /// <summary>
    /// Copies the current level and model IDs into the selected login role entry, if one is
    /// selected.
    /// </summary>
    public void RefreshInfoToLoginData()
    {
        RoleLoginData data = RoleLoginDataHandle.Instance.GetSelectedRoleData();
        if (data != null)
        {
            //refresh data
            data.Level = Level;
            data.ModelIDs = MyHero.DressingModels;
        }
    }

    /// <summary>
    /// For each of the eight dressing parts, converts the EquipPart to a 1-based equipment slot and
    /// stores the equipped item's base ID in myRoleData.DressingModels, or 0 for an empty slot.
    /// Equipment stats are then recomputed and the model is refreshed.
    /// </summary>
    public void RefreshPlayerEquipment()
    {
        if (myRoleData == null)
        {
            return;
        }
        //Model
        for (int i = 0; i < 8; ++i)
        {
            int index = (int)ItemBase.ConvertFromEPart((EquipPart)i);
            InvGameItem item = myRoleData.Equipments[index - 1];
            if (item == null)
            {
                myRoleData.DressingModels[i] = 0;
            }
            else
            {
                myRoleData.DressingModels[i] = item.baseItem.uid;
            }
        }


        RefreshEquipValue();


        RefreshPlayerModel();
    }

    public void BoardCastEquipmentChanged()
    {
        BoardCastAttrDataChanged(E_ATTR_DATA.EQUIPMENT);
    }
    /// <summary>
    /// Builds a new array on every read with the same part-to-slot mapping as
    /// RefreshPlayerEquipment, so writing into the returned array changes nothing; requires
    /// myRoleData.
    /// </summary>
    public int[] DressingModels
    {
        get
        {
            int count = 8;
            int[] ret = new int[count];
            for (int i = 0; i < count; ++i)
            {
                int index = (int)ItemBase.ConvertFromEPart((EquipPart)i);
                InvGameItem item = myRoleData.Equipments[index - 1];
                if (item == null)
                {
                    ret[i] = 0;
                }
                else
                {
                    ret[i] = item.baseItem.uid;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// A null item counts as equippable. Otherwise the role bitmask must allow this role and, when
    /// checkLevel is set, the hero level must reach limitlevel.
    /// </summary>
    public bool TestToEquip(InvGameItem item, bool checkLevel = true)
    {
        if (item == null)
        {
            return true;
        }
        if (!TestRoleLimit(item.baseItem.limitrole))
        {
            return false;
        }
        if (checkLevel && Level < item.baseItem.limitlevel)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// limitrole holds one bit per role at position RoleType - 1: RoleType 2 tests 0x2, so
    /// limitrole 5 (binary 101) rejects it and limitrole 6 (binary 110) accepts it.
    /// </summary>
    public bool TestRoleLimit(int limitrole)
    {
        if ((((0x1 << (myRoleData.RoleType - 1)) & limitrole)) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares references, so only this exact item instance counts; a copy with the same base ID
    /// does not (HasEquippedByType checks by base ID).
    /// </summary>
    public bool HasEquipped(InvGameItem item)
    {
        if (myRoleData.Equipments != null)
        {
            for (int i = 0, imax = myRoleData.Equipments.Length; i < imax; ++i)
            {
                if (myRoleData.Equipments[i] == item)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HasEquippedByType(int itemTypeUID)
    {
        if (myRoleData.Equipments != null)
        {
            for (int i = 0, imax = myRoleData.Equipments.Length; i < imax; ++i)
            {
                if (myRoleData.Equipments[i] != null && myRoleData.Equipments[i].baseItem.uid == itemTypeUID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void BoardCastItemChanged()
    {
        if (onHeroItemChanged != null)
        {
            onHeroItemChanged.Invoke();
        }
    }

    public HeroBackpack HeroBackpack
    {
        get
        {
            return mHeroBackpack;
        }
    }

    private int m_curIndexOfBagForBackpack = 0;
    /// <summary>
    /// Changing the shown backpack page raises onHeroItemChanged; assigning the current value again
    /// raises nothing.
    /// </summary>
    public int CurIndexOfBagForBackpack
    {
        get
        {
            return m_curIndexOfBagForBackpack;
        }
        set
        {
            if (m_curIndexOfBagForBackpack != value)
            {
                m_curIndexOfBagForBackpack = value;
                BoardCastItemChanged();
            }
        }
    }

    public void BoardCastWarehouseChanged()
    {
        if (onHeroWarehouseChanged != null)
        {
            onHeroWarehouseChanged.Invoke();
        }
    }

    private int m_curIndexOfBagForWarehouse = 0;
    public int CurIndexOfBagForWarehouse
    {
        get
        {
            return m_curIndexOfBagForWarehouse;
        }
        set
        {
            if (m_curIndexOfBagForWarehouse != value)
            {
                m_curIndexOfBagForWarehouse = value;
                BoardCastWarehouseChanged();
            }
        }
    }

    /// <summary>
    /// Searches only the backpack. Each backpack entry is dereferenced without a null check, so
    /// that list must hold no nulls.
    /// </summary>
    public InvGameItem GetBackpackItemByUID(int uID)
    {
        if (myRoleData == null)
        {
            return null;
        }
        foreach (InvGameItem item in myRoleData.BackpackItems)
        {
            if (item.ItemUID == uID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the backpack, then equipment, then the warehouse, and returns the first item whose
    /// UID matches.
    /// </summary>
    public InvGameItem GetItemByUID(int uID)
    {
        if (myRoleData == null)
        {
            return null;
        }
        foreach (InvGameItem item in myRoleData.BackpackItems)
        {
            if (item.ItemUID == uID)
            {
                return item;
            }
        }
        foreach (InvGameItem item in myRoleData.Equipments)
        {
            if (item != null && item.ItemUID == uID)
            {
                return item;
            }
        }
        foreach (InvGameItem item in myRoleData.WarehouseItems)
        {
            if (item != null && item.ItemUID == uID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Only predicts whether a pickup can succeed and changes nothing. A stackable item fits if
    /// some backpack stack with the same base ID has at least its count of free room; failing that,
    /// any free backpack slot is enough.
    /// </summary>
    public bool TryPickupDropItem(InvGameItem item)
    {
        if (item == null)
        {
            return false;
        }
        if (item.IsStackable())
        {
            InvGameItem target = null;
            for (int i = 0, imax = HeroBackpack.MaxCountOfBackpack; i < imax; ++i)
            {
                target = HeroBackpack.GetItemByIndex(i);
                if (target != null && target.baseItem.uid == item.baseItem.uid && target.LeftCountOfStack >= item.CountOfStack)
                {
                    return true;
                }
            }
        }
        return !HeroBackpack.IsFull();
    }
    /// <summary>
    /// Rejects an item whose UID is already in the backpack, or any item when the backpack is full;
    /// otherwise puts it in the backpack and raises onHeroItemChanged. An item of type 100 also
    /// fills the first empty one of the two item shortcut slots, unless the other slot already
    /// holds the same base ID.
    /// </summary>
    public bool PickupDropItem(InvGameItem item, bool bNeedSaveItem = true)
    {
        if (HeroBackpack.GetItemByUID(item.ItemUID) != null)
        {
            return false;
        }
        if (HeroBackpack.IsFull())
        {
            return false;
        }
        item.m_Postion = InvGameItem.E_ITEM_POSITION.E_BACKPACK;
        HeroBackpack.AddItem(item, bNeedSaveItem);

        if (item.baseItem.type == 100)
        {
            if (heroShortCut.GetShortCutValue(false, 0) == 0)
            {
                if (item.baseItem.uid != heroShortCut.GetShortCutValue(false, 1))
                {
                    heroShortCut.SetShortCutValue(false, 0, item.baseItem.uid);
                }
            }
            else if (heroShortCut.GetShortCutValue(false, 1) == 0)
            {
                if (item.baseItem.uid != heroShortCut.GetShortCutValue(false, 0))
                {
                    heroShortCut.SetShortCutValue(false, 1, item.baseItem.uid);
                }
            }
        }

        this.BoardCastItemChanged();

        return true;
    }

    /// <summary>
    /// Counts units, not entries: a stackable entry adds its stack size and any other entry adds 1,
    /// so stacks of 5 and 3 plus one unstackable copy give 9.
    /// </summary>
    public int GetItemCountByBaseItemUID(int baseUID)
    {
        int iRet = 0;
        foreach (InvGameItem item in myRoleData.BackpackItems)
        {
            if (item.baseItem.uid == baseUID)
            {
                if (item.IsStackable())
                {
                    iRet += item.CountOfStack;
                }
                else
                {
                    iRet++;
                }
            }

        }
        return iRet;
    }

    /// <summary>
    /// Counts the same way as GetItemCountByBaseItemUID, but only entries with BindFlag 1 when
    /// isBing is true and BindFlag 0 otherwise.
    /// </summary>
    public int GetBingItemCountByBaseItemUID(int baseUID, bool isBing=true)
    {
        int iRet = 0;
        if (isBing)
        {
            foreach (InvGameItem item in myRoleData.BackpackItems)
            {
                if (item.baseItem.uid == baseUID && item.BindFlag == 1)
                {
                    if (item.IsStackable())
                    {
                        iRet += item.CountOfStack;
                    }
                    else
                    {
                        iRet++;
                    }
                }

            }
        }
        else
        {
            foreach (InvGameItem item in myRoleData.BackpackItems)
            {
                if (item.baseItem.uid == baseUID && item.BindFlag == 0)
                {
                    if (item.IsStackable())
                    {
                        iRet += item.CountOfStack;
                    }
                    else
                    {
                        iRet++;
                    }
                }

            }
        }

        return iRet;
    }

    /// <summary>
    /// The Remove inside the foreach is followed at once by return, so the enumerator is never
    /// advanced after the list changes.
    /// </summary>
    public InvGameItem PopThrownItemByUID(int uID)
    {
        foreach (InvGameItem item in PlayerThrownItem)
        {
            if (item.ItemUID == uID)
            {
                InvGameItem ret = item;
                PlayerThrownItem.Remove(item);
                return ret;
            }
        }
        return null;
    }

    /// <summary>
    /// Sends a request to throw one unit; local backpack state is not changed here.
    /// </summary>
    public void ThrowItem(InvGameItem item)
    {
        Game.Instance.RequestThrowItem(item.ItemUID, 1);
    }

    public void SendThrownItemInfo(InvGameItem item)
    {
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<byte, object> paras = new Dictionary<byte, object>();
            paras.Add((byte)244, E_EV_TYPE.EV_PLAYER_THROWITEM);


            Hashtable evData = new Hashtable();
            evData.Add((byte)1, item.ItemUID);
            evData.Add((byte)4, item.baseItem.uid);

            paras.Add((byte)245, evData);

            Game.Instance.SendToServer(253, paras, true);
        }
    }

    public void SendPickupThrownItem(int uid, int ownerID)
    {
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<byte, object> paras = new Dictionary<byte, object>();
            paras.Add((byte)244, E_EV_TYPE.EV_PLAYER_PICKUPTHROWITEM);


            Hashtable evData = new Hashtable();
            evData.Add((byte)1, uid);
            evData.Add((byte)254, ownerID);

            paras.Add((byte)245, evData);

            Game.Instance.SendToServer(253, paras, true);
        }
    }

    public void SendItemToOthers(InvGameItem item, int newOwnerID)
    {
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<byte, object> paras = new Dictionary<byte, object>();
            paras.Add((byte)244, E_EV_TYPE.EV_PLAYER_THROWITEMPICKED);


            Hashtable evData = new Hashtable();
            evData.Add((byte)254, newOwnerID);
            evData.Add((byte)1, item.ItemUID);
            evData.Add((byte)4, item.GenerateNetItem());

            paras.Add((byte)245, evData);

            Game.Instance.SendToServer(253, paras, true);
        }
    }

    public void SendPickUpSelf(int uid)
    {
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<byte, object> paras = new Dictionary<byte, object>();
            paras.Add((byte)244, E_EV_TYPE.EV_PLAYER_PICKUPSELF);


            Hashtable evData = new Hashtable();
            evData.Add((byte)254, MPActorID);
            evData.Add((byte)1, uid);

            paras.Add((byte)245, evData);

            Game.Instance.SendToServer(253, paras, true);
        }
    }

    public void ClearAwardItem()
    {
        for (int i = 0; i < m_awardItems.Length; ++i)
        {
            m_awardItems[i] = null;
        }
    }

    public int GetAwardItemCount()
    {
        int iRet = 0;
        for (int i = 0; i < m_awardItems.Length; ++i)
        {
            if (m_awardItems[i] != null)
            {
                ++iRet;
            }
        }
        return iRet;
    }

    /// <summary>
    /// An index of 3 or more returns null; a negative index is not checked and throws.
    /// </summary>
    public InvGameItem GetAwardItemByIndex(int nIndex)
    {
        if (nIndex < m_awardItems.Length)
        {
            return m_awardItems[nIndex];
        }
        return null;
    }

    /// <summary>
    /// Fills the first free slot; when all three slots are taken, the item is not stored.
    /// </summary>
    public void AddAwardItem(InvGameItem item)
    {
        for (int i = 0; i < m_awardItems.Length; ++i)
        {
            if (m_awardItems[i] == null)
            {
                m_awardItems[i] = item;
                break;
            }
        }
    }

    /// <summary>
    /// Empties the slot and returns what it held, which may be null; the index is not
    /// range-checked.
    /// </summary>
    public InvGameItem PickupAwardItem(int nIndex)
    {
        InvGameItem item = m_awardItems[nIndex];
        m_awardItems[nIndex] = null;
        return item;
    }

    public void SortBackpack()
    {
        HeroBackpack.SortItems();
        BoardCastItemChanged();
    }

    public void SortWarehouse()
    {
        mHeroWarehouse.SortItems();
        BoardCastWarehouseChanged();
    }

    /// <summary>
    /// Raises onHeroItemChanged only when an item was actually taken out.
    /// </summary>
    public InvGameItem RemoveItem(int nItemUID)
    {
        InvGameItem item = HeroBackpack.PickupBackpackItemByUID(nItemUID);
        if (item != null)
        {
            BoardCastItemChanged();
        }
        return item;
    }

    /// <summary>
    /// Sends the sale request only when nCount does not exceed the stack; nothing is changed
    /// locally.
    /// </summary>
    public void SellItem(InvGameItem item, int nCount)
    {
        if (nCount <= item.CountOfStack)
        {
            Game.Instance.RequestSellItem(item.ItemUID, nCount);
        }
    }

    public int MaxCountOfAvailableSlot
    {
        set
        {
            m_MaxCountOfAvailableSlot = value;
        }
        get
        {
            return m_MaxCountOfAvailableSlot;
        }
    }

    /// <summary>
    /// Shows one more slot than the larger of the login role count and the available slot count,
    /// capped at MaxCountOfShownSlot: 3 roles and 2 available slots give 4, while 12 roles give 10.
    /// </summary>
    public int GetCountOfShownSlot()
    {
        int nMaxSlotIndex = Mathf.Max(RoleLoginDataHandle.Instance.LoginDataCount, MaxCountOfAvailableSlot);
        return Mathf.Min(nMaxSlotIndex + 1, MaxCountOfShownSlot);
    }

    /// <summary>
    /// Calls every subscriber synchronously with the changed tag; with no subscribers it does
    /// nothing.
    /// </summary>
    public void BoardCastAttrDataChanged(E_ATTR_DATA type)
    {
        if (onAttrDataChanged != null)
        {
            onAttrDataChanged(type);
        }
    }

    public void BoardCastHeroEvent(E_HERO_EVENT type)
    {
        if (onHeroEvent != null)
        {
            onHeroEvent(type);
        }
    }

    public HeroAttrData AttrData
    {
        get
        {
            return m_AttrData;
        }
    }

    public float HP
    {
        set
        {
            m_fHP = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.HP);
        }
        get
        {
            return m_fHP;
        }
    }

    public float MP
    {
        set
        {
            m_fMP = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.MP);
        }
        get
        {
            return m_fMP;
        }
    }

    public float BossHPLine
    {
        set
        {
            m_fBossHPLine = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.BOSSHPLINE);
        }
        get
        {
            return m_fBossHPLine;
        }
    }

    private string m_attackTargetName = string.Empty;
    public string AttackTargetName
    {
        set
        {
            m_attackTargetName = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.TARGETNAME);
        }
        get
        {
            return m_attackTargetName;
        }
    }

    /// <summary>
    /// An increase is also added to m_GoldGainDay (raising 500 to 800 adds 300), while decreases
    /// leave it unchanged. The setter writes myRoleData without a null check, whereas the getter
    /// returns 0 when role data is missing.
    /// </summary>
    public int Gold
    {
        set
        {
            if (value > myRoleData.Gold)
            {
                m_GoldGainDay += value - myRoleData.Gold;
            }
            myRoleData.Gold = value;

            BoardCastAttrDataChanged(E_ATTR_DATA.GOLD);
        }
        get
        {
            if (myRoleData != null)
            {
                return myRoleData.Gold;
            }
            return 0;
        }
    }

    public float MoveSpeed { get; set; }

    /// <summary>
    /// The HP percentage is truncated to an int before comparing: HP 33.9 out of 100 gives 33, so
    /// TestHPLower(34) is true and TestHPHigh(33) is false.
    /// </summary>
    public bool TestHPLower(int nPercent)
    {
        float fHP = 100.0f * HP / MaxHP;
        return ((int)fHP) < nPercent;
    }

    public bool TestHPHigh(int nPercent)
    {
        float fHP = 100.0f * HP / MaxHP;
        return ((int)fHP) > nPercent;
    }

    /// <summary>
    /// Loads the attribute table for the role type and copies the current level into it; returns
    /// false when there is no role data or the table fails to load.
    /// </summary>
    public bool InitAttrData()
    {
        if (myRoleData != null && m_AttrData.InitHeroAttrData(myRoleData.RoleType))
        {
            m_AttrData.HeroLevel = myRoleData.Level;
            return true;
        }

        return false;
    }

    public int VipGold
    {
        set
        {
            m_vipGold = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.VIPGOLD);
        }
        get
        {
            return m_vipGold;
        }
    }

    public int VipLevel { get; set; }

    public int CurCSP
    {
        set
        {
            m_curCSP = value;
        }
        get
        {
            return m_curCSP;
        }
    }

    public int MF
    {
        set
        {
            m_mf = value;
        }
        get
        {
            return m_mf;
        }
    }

    /// <summary>
    /// Remaining time is the configured maximum minus the recovered amount, for example 12 - 5 = 7.
    /// </summary>
    public int CSPLeftTime
    {
        get
        {
            return CSPMaxTime - CSPRecove;
        }
    }

    /// <summary>
    /// This setter and every base and guild attribute setter below raise the same ROLEATTRIBUTES
    /// tag, so a listener cannot tell which value changed.
    /// </summary>
    public int HeroAttackPower
    {
        set
        {
            m_attackPower = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_attackPower;
        }
    }
    public int GuildAdd_PVP
    {
        set
        {
            m_pvp_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_pvp_GuildAdd;
        }
    }
    public int GuildAdd_MF
    {
        set
        {
            m_mf_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_mf_GuildAdd;
        }
    }

    public int HeroDefPower
    {
        set
        {
            m_defPower = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_defPower;
        }
    }
    public int HeroSTR
    {
        set
        {
            m_str = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_str;
        }
    }
    public int HeroVIT
    {
        set
        {
            m_vit = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_vit;
        }
    }
    public int HeroINT
    {
        set
        {
            m_int = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_int;
        }
    }
    public int HeroAGI
    {
        set
        {
            m_agi = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_agi;
        }
    }
    public int HeroDodge
    {
        set
        {
            m_dodge = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_dodge;
        }
    }
    public int HeroCritical
    {
        set
        {
            m_critical = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_critical;
        }
    }
    public int GuildAdd_HeroCritical
    {
        set
        {
            m_critical_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_critical_GuildAdd;
        }
    }
    public int GuildAdd_HeroDodge
    {
        set
        {
            m_herododge_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_herododge_GuildAdd;
        }
    }
    public int GuildAdd_DefPower
    {
        set
        {
            m_defpower_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_defpower_GuildAdd;
        }
    }
    public int GuildAdd_HeroSTR
    {
        set
        {
            m_heroSTR_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_heroSTR_GuildAdd;
        }
    }
    public int GuildAdd_AtkPower
    {
        set
        {
            m_atkpower_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_atkpower_GuildAdd;
        }
    }
    public int GuildAdd_HeroVIT
    {
        set
        {
            m_VIT_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_VIT_GuildAdd;
        }
    }
    public int GuildAdd_HeroINT
    {
        set
        {
            m_HeroINT_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_HeroINT_GuildAdd;
        }
    }
    public int GuildAdd_HeroAGI
    {
        set
        {
            m_HeroAGI_GuildAdd = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.ROLEATTRIBUTES);
        }
        get
        {
            return m_HeroAGI_GuildAdd;
        }
    }

    public PlayerController heroController
    {
        get
        {
            return m_Controller;
        }
    }

    /// <summary>
    /// Levelup and HeroRevive call the controller without a null check, so it must be set before
    /// they run; CanUseItem, the revive methods and the auto-path methods do check it.
    /// </summary>
    public void SetPlayerController(PlayerController pcl)
    {
        m_Controller = pcl;
        BoardCastAttrDataChanged(E_ATTR_DATA.HEROCONTROLLER);
    }

    /// <summary>
    /// Caches the experience needed for the next level. Below level 70 it reads level + 1 from the
    /// experience table; at 70 or above the cached value stays as it was. Returns true whenever
    /// role data exists.
    /// </summary>
    public bool InitExpData()
    {
        if (myRoleData != null)
        {
            int nLevel = Level;
            if (nLevel < 70)
            {
                m_UpLevelNeedExp = GameConfig.Instance.m_ExpDB.GetUpExpByLevel(nLevel + 1);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the role data first, then broadcasts LEVEL, and only then updates AttrData.HeroLevel,
    /// so LEVEL listeners that read AttrData still see the old level. The getter never returns less
    /// than 1.
    /// </summary>
    public int Level
    {
        set
        {
            if (myRoleData == null)
            {
                Debug.Log("Hero.Level Set Error");
                return;
            }
            myRoleData.Level = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.LEVEL);
            m_AttrData.HeroLevel = value;
            if (ShowTipsXX.Instance != null)
            {
                ShowTipsXX.Instance.OnHeroLevelUp();
            }
        }

        get
        {
            if (myRoleData == null)
            {
                return 1;
            }
            return Math.Max(myRoleData.Level, 1);
        }
    }

    public int Exp
    {
        set
        {
            // A negative value is stored as 0; requires myRoleData.
            myRoleData.Exp = Math.Max(value, 0);
            BoardCastAttrDataChanged(E_ATTR_DATA.EXP);
        }
        get
        {
            if (myRoleData == null)
            {
                return 0;
            }
            return myRoleData.Exp;
        }
    }

    /// <summary>
    /// With a listener, HP is not assigned here and oldValue is always 0; the listener receives the
    /// target value and applies it. Without a listener, HP is set directly.
    /// </summary>
    public void SetHPWithEffect(int newValue, bool isCritical)
    {
        if (onSetAttrWithEffect != null)
        {
            m_TmpArrtEventArg.type = E_ATTR_DATA.HP;
            m_TmpArrtEventArg.newValue = newValue;
            m_TmpArrtEventArg.oldValue = 0;

            m_TmpArrtEventArg.isCritical = isCritical;


            onSetAttrWithEffect(m_TmpArrtEventArg);
        }
        else
        {
            HP = newValue;
        }
    }

    /// <summary>
    /// Unlike the HP case, MP is assigned before the listener runs, and oldValue holds the previous
    /// MP truncated to an int.
    /// </summary>
    public void SetMPWithEffect(int newValue)
    {
        if (onSetAttrWithEffect != null)
        {
            m_TmpArrtEventArg.type = E_ATTR_DATA.MP;
            m_TmpArrtEventArg.newValue = newValue;
            m_TmpArrtEventArg.oldValue = (int)MP;

            MP = newValue;

            onSetAttrWithEffect(m_TmpArrtEventArg);
        }
        else
        {
            MP = newValue;
        }
    }

    /// <summary>
    /// Adds the bonus in TalentValue[19] through WaterRule and sums in long so the addition cannot
    /// overflow before SetGoldWithEffect. AddGold(1000) with TalentValue[19] = 50 adds 1005.
    /// </summary>
    public void AddGold(int nGold)
    {
        SetGoldWithEffect((long)Gold + (long)WaterRule(nGold, TalentValue[19]));
    }
    /// <summary>
    /// With a listener, the new value is clamped to int.MaxValue and Gold is assigned, which also
    /// updates m_GoldGainDay. The listener is then given the old and new values.
    /// </summary>
    public void SetGoldWithEffect(long newValue)
    {
        if (onSetAttrWithEffect != null)
        {
            m_TmpArrtEventArg.type = E_ATTR_DATA.GOLD;
            if (newValue > int.MaxValue)
            {
                m_TmpArrtEventArg.newValue = int.MaxValue;
            }
            else
            {
                m_TmpArrtEventArg.newValue = (int)newValue;
            }
            m_TmpArrtEventArg.oldValue = Gold;
            Gold = m_TmpArrtEventArg.newValue;
            onSetAttrWithEffect(m_TmpArrtEventArg);
        }
        else
        {
            Gold = (int)newValue;
        }
    }

    /// <summary>
    /// Plays the level-up effect through the controller, so the controller must be set. It then
    /// refreshes the experience needed for the next level, and reaching exactly level 20 reports
    /// the tutorial as finished.
    /// </summary>
    public void Levelup()
    {
        m_Controller.PlayUpLevelEffect();
        m_UpLevelNeedExp = GameConfig.Instance.m_ExpDB.GetUpExpByLevel(Level + 1);

        if (Level == 20)
        {
            AppServerController.Instance.FinishTutorial();
        }
    }

    /// <summary>
    /// A cost of zero or less does nothing. Random.Range(1, 100) with ints yields 1 to 99, and when
    /// the roll exceeds the percentage from TalentValue[27], the cost is cut by the percentage from
    /// TalentValue[26]. For example, a cost of 50 with TalentValue[26] = 200 (shown as 20) pays 40.
    /// The amount paid is subtracted locally and sent with operation 170.
    /// </summary>
    public void CastMP(int nCostValue)
    {
        if (nCostValue <= 0)
        {
            return;
        }
        int iTemp = WaterRuleShowDigital(TalentValue[27]);
        int mpCheck = nCostValue;

        if (UnityEngine.Random.Range(1, 100) > iTemp)
        {
            if (TalentValue[26] != 0)
            {
                mpCheck = mpCheck - mpCheck * WaterRuleShowDigital(TalentValue[26]) / 100;
            }
        }


        MP -= mpCheck;
        Dictionary<byte, object> PK = new Dictionary<byte, object>();
        PK.Add((byte)0, mpCheck);
        Game.Instance.SendToServer(170, PK, true);

    }
    /// <summary>
    /// Sends the fixed value 4, as a short, under the same operation 170 that CastMP uses; local MP
    /// is not changed.
    /// </summary>
    public void HoldSkillCastMP()
    {
        Dictionary<byte, object> PK = new Dictionary<byte, object>();
        PK.Add((byte)0, (short)4);
        Game.Instance.SendToServer(170, PK, true);
    }

    public int GetUpLevelExp()
    {
        return m_UpLevelNeedExp;
    }

    /// <summary>
    /// Does nothing while FreezeDurability is true. Takes one durability from each equipped item in
    /// slots 2 to 11 except slots 7 and 8, skipping items already at 0 and items with property 22.
    /// Equipment stats are recomputed only if one of them has just reached 0.
    /// </summary>
    public void HitFromEnemy()
    {
        if (FreezeDurability())
        {
            return;
        }
        bool bchanged = false;
        for (int i = 2; i <= 11; ++i)
        {
            m_tmpEquipItem = myRoleData.Equipments[i - 1];
            if (m_tmpEquipItem != null && m_tmpEquipItem.CurDurability != 0)
            {
                if (i != 8 && i != 7)
                {
                    if (!m_tmpEquipItem.EquipProperty.ContainsKey(22))
                    {
                        --m_tmpEquipItem.CurDurability;
                        if (m_tmpEquipItem.CurDurability == 0)
                        {
                            bchanged = true;
                        }
                    }
                }
            }
        }
        if (bchanged)
        {
            RefreshEquipValue();
        }
    }

    /// <summary>
    /// Checks slots 1 to 6: returns false if any equipped one has zero durability, and also false
    /// if none of them is equipped.
    /// </summary>
    public bool checkNotZeroDurability()
    {
        InvGameItem item = null;
        bool bNoDur = true;
        for (int i = 1; i <= 6; ++i)
        {
            item = myRoleData.Equipments[i - 1];
            if (item != null)
            {
                bNoDur = false;
                if (item.CurDurability == 0)
                {
                    return false;
                }
            }
        }
        return (true && !bNoDur);
    }

    public bool checkEixtsPhoton()
    {
        foreach (InvGameItem item in myRoleData.BackpackItems)
        {
            if (item.GetItemType() == 100)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unless durability is frozen or the weapon has property 22, takes one weapon durability on
    /// every second hit (ticks 2, 4, 6 and so on). The tick counter resets at 100000, and stats are
    /// recomputed only when durability reaches 0.
    /// </summary>
    public void HitEnemy()
    {
        if (FreezeDurability())
        {
            return;
        }
        m_tmpEquipItem = myRoleData.Equipments[0];
        if (m_tmpEquipItem != null)
        {
            if (m_tmpEquipItem.EquipProperty.ContainsKey(22))
            {
                return;
            }
            if (!m_tmpEquipItem.EquipProperty.ContainsKey(22))
            {
                m_HitEnemyTick++;
                if (m_HitEnemyTick % 2 == 0)
                {
                    if (m_HitEnemyTick >= 100000)
                    {
                        m_HitEnemyTick = 0;
                    }
                    --m_tmpEquipItem.CurDurability;
                    if (m_tmpEquipItem.CurDurability == 0)
                    {
                        RefreshEquipValue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unless durability is frozen, each equipped item in slots 1 to 6 loses 10 percent of its base
    /// durability, rounded down (base 55 loses 5), and the combo count is reset.
    /// </summary>
    public void Die()
    {
        if(FreezeDurability())
        {
            return;
        }
        for (int i = 1; i <= 6; ++i)
        {
            m_tmpEquipItem = myRoleData.Equipments[i - 1];
            if (m_tmpEquipItem != null)
            {
                m_tmpEquipItem.CurDurability -= m_tmpEquipItem.baseItem.durabilityValue * 10 / 100;
            }
        }
        m_comboCount = 0;
    }

    /// <summary>
    /// Refuses while the hero is dying and for items that are not usable. Also refuses action type
    /// 1 when the room rule forbids HP drugs, and any item whose action is still on cooldown.
    /// </summary>
    public bool CanUseItem(InvGameItem item)
    {
        if (m_Controller != null && m_Controller.m_bDieing)
        {
            return false;
        }
        if (!item.IsUseable())
        {
            return false;
        }

        ActionBase tmpaction = GameConfig.Instance.ActionDB.FindActionByID(item.baseItem.actionID);
        if (tmpaction != null && tmpaction.ActionType == 1 && !m_Rule_CanUseHpDrug)
        {
            return false;
        }

        if (!ActionManager.Instance.IsCDFinishedByActID(item.baseItem.actionID))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true whenever CanUseItem passes, even if the action then fails to play. The use
    /// request is sent only after the action plays, and an item of type 118 shows a message instead
    /// while CSP is full.
    /// </summary>
    public bool UseItem(InvGameItem item)
    {
        if (CanUseItem(item))
        {
            if (ActionManager.Instance.PlayAction(item.baseItem.actionID))
            {
                if (item.GetItemType() == 118 && MyHero.CurCSP == MyHero.MaxCSP)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CSP_IS_FULL"), null);
                }
                else
                {
                    Game.Instance.RequestItem(ITEM_OP_CODE.USE_ITEM, item.ItemUID);
                }
            }
            return true;
        }
        return false;
    }

    public bool HadRevivePotion()
    {
        foreach (InvGameItem item in myRoleData.BackpackItems)
        {
            if (item.IsRevivePotion())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only sends the potion revive request, and only while the hero is dying.
    /// </summary>
    public bool UseRevivePotion()
    {
        if (m_Controller != null && m_Controller.m_bDieing)
        {
            Game.Instance.HeroRevive(1, 0);    //potion
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires the controller to be set.
    /// </summary>
    public void HeroRevive()
    {
        m_Controller.DoRevive();
    }

    /// <summary>
    /// Requires at least 300 VIP gold and a dying hero; no gold is deducted locally.
    /// </summary>
    public bool PayAndRevive()
    {
        if (VipGold >= 300 && m_Controller != null && m_Controller.m_bDieing)
        {
            Game.Instance.HeroRevive(2, 300);  //vip
            return true;
        }
        return false;
    }

    /// <summary>
    /// Talents with no entry give 0.
    /// </summary>
    public int GetSkillSoulByID(int talentID)
    {
        if (SkillSoulDic.ContainsKey(talentID))
        {
            return SkillSoulDic[talentID];
        }

        return 0;
    }

    //被动天赋
    public void RefreshTalentAddition()
    {
        // Every entry is rewritten, so types no longer learnt drop back to 0. Call this after any
        // change to LearntTalentList and before RefreshEquipValue, which reads TalentValue[14] and
        // TalentValue[15].
        for (int i = 0, imax = TalentValue.Length; i < imax; ++i)
        {
            TalentValue[i] = GetTalentValueByType(i);
        }
    }

    /// <summary>
    /// One point per two levels, rounded up as (Level + 1) / 2, minus one for each learnt talent
    /// that is not a skill slot. Level 9 gives 5 points, and with 3 such talents learnt, 2 remain.
    /// </summary>
    public void RefreshRemainTalentPoint()
    {
        int iSCount = (Level + 1) / 2;
        foreach ( TalentBase tmpTalent in LearntTalentList)
        {
            if (!tmpTalent.IsSkillSlot())
            {
                --iSCount;
            }
        }
        RemainTalentPoint = iSCount;
    }

    /// <summary>
    /// Returns null for an already learnt or unknown ID. A type 62 talent first pulls in the talent
    /// named by its Param1. After adding itself, a talent also adds, recursively, each precondition
    /// that is either not a skill slot or of type 1001.
    /// </summary>
    public TalentBase AddTalent(int talentID)
    {
        if (IsTalentLearnt(talentID, LearntTalentList))
        {
            return null;
        }
        TalentBase item = GameConfig.Instance.TalentDB.FindTalentByID(talentID);
        if (item == null)
        {
            return null;
        }
        if (item.TalentType == 62)
        {
            AddTalent(item.Param1);   
        }
        if (!LearntTalentList.Contains(item))
        {
            LearntTalentList.Add(item);
        }
        if (item.Preconditions != null)
        {
            TalentBase tmpTalent;
            foreach (int preTalentID in item.Preconditions)
            {
                tmpTalent = GameConfig.Instance.TalentDB.FindTalentByID(preTalentID);
                if (!tmpTalent.IsSkillSlot() || tmpTalent.TalentType == 1001)
                {
                    AddTalent(preTalentID);
                }
            }
        }
        return item;
    }

    public static bool IsTalentLearnt(int talentID, List<TalentBase> learntList)
    {
        foreach (TalentBase item in learntList)
        {
            if (talentID == item.TalentID)
            {
                return true;
            }
        }

        return false;
    }

    public int GetTalentValueByType(int talentType)
    {
        TalentBase item = GetTalentByType(talentType);
        if (item == null)
        {
            return 0;
        }
        return item.Param1;
    }

    /// <summary>
    /// Picks the highest Level among learnt talents of the given type; on equal levels the first
    /// one in the list wins, and null means none is learnt.
    /// </summary>
    public TalentBase GetTalentByType(int talentType)
    {
        int iMaxLevel = -1;
        TalentBase talent = null;
        foreach (TalentBase item in LearntTalentList)
        {
            if (talentType == item.TalentType)
            {
                if (item.Level > iMaxLevel)
                {
                    talent = item;
                    iMaxLevel = item.Level;
                }
            }
        }

        return talent;
    }

    /// <summary>
    /// The role must equal RoleLimit exactly, the hero level must reach LimitLevel, and every
    /// precondition must already be learnt; with no preconditions, only role and level are checked.
    /// </summary>
    public static bool IsAbleToLearnTalent(int talentID, List<TalentBase> learntList)
    {
        TalentBase item = GameConfig.Instance.TalentDB.FindTalentByID(talentID);
        if (item == null)
        {
            return false;
        }
        if (Hero.MyHero.RoleType != item.RoleLimit)
        {
            return false;
        }
        if (Hero.MyHero.Level < item.LimitLevel)
        {
            return false;
        }
        if (item.Preconditions == null)
        {
            return true;
        }
        foreach (int preTalentID in item.Preconditions)
        {
            if (!IsTalentLearnt(preTalentID, learntList))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Spends one point and adds the talent locally, with preconditions pulled in by AddTalent,
    /// then recomputes TalentValue; no request is sent from here.
    /// </summary>
    public bool LearnTalent(int talentID)
    {
        if (RemainTalentPoint <= 0)
        {
            return false;
        }
        if (!IsAbleToLearnTalent(talentID, LearntTalentList))
        {
            return false;
        }

        --RemainTalentPoint;
        AddTalent(talentID);
        RefreshTalentAddition();
        return true;
    }

    /// <summary>
    /// Keeps only skill-slot talents, but type 1002 talents are always dropped and their IDs are
    /// cleared from the six skill shortcut slots. After the reset request, points, the skill list,
    /// talent values and equipment stats are recomputed in that order, so RefreshEquipValue sees
    /// the new TalentValue.
    /// </summary>
    public void ResetTalentAndSkill()
    {
        TalentBase[] talentArray = LearntTalentList.ToArray();
        LearntTalentList.Clear();
        for (int i = 0, imax = talentArray.Length; i < imax; ++i)
        {
            if (talentArray[i].TalentType == 1002)
            {
                for (int j = 0; j < 6; ++j)
                {
                    if (talentArray[i].TalentID == heroShortCut.GetShortCutValue(true, j))
                    {
                        heroShortCut.CleanShortCut(true, j);
                    }
                }
            }
            else if (talentArray[i].IsSkillSlot())
            {
                LearntTalentList.Add(talentArray[i]);
            }
        }
        Game.Instance.RequestTalent(TALENT_OP_CODE.RESET, 0);

        RefreshRemainTalentPoint();
        RefreshSkillList();
        RefreshTalentAddition();
        RefreshEquipValue();
    }

    /// <summary>
    /// Serialises the shortcut array as integers separated by semicolons, for example 12;0;7.
    /// </summary>
    public string GetShortCutSaveData()
    {
        string strRet = string.Empty;
        for (int i = 0; i < heroShortCut.shortCutSet.Length; ++i)
        {
            if (strRet != string.Empty)
            {
                strRet += ";";
            }
            strRet += heroShortCut.shortCutSet[i].ToString();
        }
        return strRet;
    }

    /// <summary>
    /// Ignores null or empty input. Slots with no matching value keep their old contents and extra
    /// values are ignored, while int.Parse throws on any non-numeric entry.
    /// </summary>
    public void LoadShortCutSaveData(string strContent)
    {
        if (strContent == null || strContent == string.Empty)
        {
            return;
        }
        string[] strArray = strContent.Split(new char[] { ';' });
        for (int i = 0; i < heroShortCut.shortCutSet.Length; ++i)
        {
            if (i < strArray.Length)
            {
                heroShortCut.shortCutSet[i] = int.Parse(strArray[i]);
            }
        }
    }

    /// <summary>
    /// Saves only when the shortcut bar reports a change, then clears that flag.
    /// </summary>
    public void CheckSaveShortcutToServer()
    {
        if (heroShortCut.m_bChanged)
        {
            Game.Instance.RequestSaveShortCut(GetShortCutSaveData());
            heroShortCut.m_bChanged = false;
        }
    }

    public int GetSkillSlotCount()
    {
        return m_SkillList.Count;
    }
    /// <summary>
    /// An index out of range returns null.
    /// </summary>
    public SkillSlotInfo GetSkillSlotByIndex(int index)
    {
        if (index < 0 || index >= m_SkillList.Count)
        {
            return null;
        }
        return m_SkillList[index];
    }
    public SkillSlotInfo GetSkillByID(int ID)
    {
        foreach (SkillSlotInfo item in m_SkillList)
        {
            if (item.talentItem.TalentID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Builds a new list from every skill talent for this role. An unlearnt skill is listed only
    /// for types 1001 and 1003, and a learnt one only with a valid precondition chain. For soul
    /// skills a single entry per TalentSlot survives: an equal or higher level replaces earlier
    /// entries, and a lower one is skipped. Type 1005 is never listed, and the result is sorted by
    /// levelLimit ascending.
    /// </summary>
    public List<SkillSlotInfo> GetSkillShowList()
    {
        List<SkillSlotInfo> retList = new List<SkillSlotInfo>();
        SkillSlotInfo skillSlot = null;
        foreach (TalentBase item in GameConfig.Instance.TalentDB.AllTalents)
        {
            if (item.IsSkillSlot() && item.RoleLimit == RoleType)
            {
                skillSlot = new SkillSlotInfo(item);

                skillSlot.IsLearnt = IsTalentLearnt(item.TalentID, LearntTalentList);
                if (!skillSlot.IsLearnt)
                {
                    if (skillSlot.GetSkillType() == 1001 || skillSlot.GetSkillType() == 1003)
                    {
                        if (skillSlot.GetSkillType() != 1005)
                        {
                            retList.Add(skillSlot);
                        }
                    }
                    continue;
                }
                else
                {
                    bool bAdd = true;
                    if (skillSlot.IsSoulSkill())
                    {
                        for (int j = retList.Count - 1; j >= 0; --j)
                        {
                            if (retList[j].talentItem.TalentSlot == skillSlot.talentItem.TalentSlot)
                            {
                                if (skillSlot.talentItem.Level >= retList[j].talentItem.Level)
                                {
                                    retList.RemoveAt(j);
                                }
                                else
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (bAdd && CheckSkillValid(skillSlot.talentItem.TalentID))
                    {
                        if (skillSlot.GetSkillType() != 1005)
                        {
                            retList.Add(skillSlot);
                        }
                    }
                }
            }
        }

        retList.Sort(SortSkill);

        return retList;
    }

    /// <summary>
    /// Maps a skill shortcut slot to the SkillID of the learnt skill it holds; returns 0 when the
    /// slot is empty or unknown or the SkillID is not positive.
    /// </summary>
    public int GetSlotSkillId(int nSlotIdx)
    {
        int shortcutID = heroShortCut.GetShortCutValue(true, nSlotIdx);
        SkillSlotInfo curslotSkill = GetSkillByID(shortcutID);
        if (curslotSkill != null)
        {
            if (curslotSkill.SkillID > 0)
            {
                return curslotSkill.SkillID;
            }
        }

        return 0;
    }

    /// <summary>
    /// Rebuilds m_SkillList from learnt skills for this role that have a valid precondition chain.
    /// For each TalentSlot only the highest-level soul skill is kept, and an equal level replaces
    /// the earlier one. Type 1005 is kept here, which GetBaohunSoulSkill relies on, and the rebuild
    /// ends by broadcasting SKILLINFO.
    /// </summary>
    public void RefreshSkillList()
    {
        m_SkillList.Clear();
        SkillSlotInfo skillSlot = null;
        foreach (TalentBase item in GameConfig.Instance.TalentDB.AllTalents)
        {
            if (item.IsSkillSlot() && item.RoleLimit == RoleType)
            {
                skillSlot = new SkillSlotInfo(item);
                skillSlot.IsLearnt = IsTalentLearnt(item.TalentID, LearntTalentList);
                if (skillSlot.IsLearnt && CheckSkillValid(skillSlot.talentItem.TalentID))
                {
                    bool bAdd = true;
                    if (skillSlot.IsSoulSkill())
                    {
                        for (int j = m_SkillList.Count - 1; j >= 0; --j)
                        {
                            if (m_SkillList[j].talentItem.TalentSlot == skillSlot.talentItem.TalentSlot)
                            {
                                if (skillSlot.talentItem.Level >= m_SkillList[j].talentItem.Level)
                                {
                                    m_SkillList.RemoveAt(j);
                                }
                                else
                                {
                                    bAdd = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (bAdd)
                    {
                        m_SkillList.Add(skillSlot);
                    }
                }
            }
        }

        BoardCastAttrDataChanged(E_ATTR_DATA.SKILLINFO);
    }

    /// <summary>
    /// True only if the talent is learnt and every precondition is valid in turn: if A needs B and
    /// B needs C, C missing makes both B and A invalid.
    /// </summary>
    private bool CheckSkillValid(int nID)
    {
        TalentBase nowTalent = null;
        foreach (TalentBase item in LearntTalentList)
        {
            if (nID == item.TalentID)
            {
                nowTalent = item;
                break;
            }
        }
        if (nowTalent == null)
        {
            return false;
        }
        if (nowTalent.Preconditions == null)
        {
            return true;
        }
        for (int i = 0; i < nowTalent.Preconditions.Length; ++i)
        {
            if (!CheckSkillValid(nowTalent.Preconditions[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Orders entries by ascending levelLimit.
    /// </summary>
    public static int SortSkill(SkillSlotInfo a, SkillSlotInfo b)
    {
        return a.levelLimit - b.levelLimit;
    }

    public bool LearnSkillByServer(int nID)
    {
        if (!IsTalentLearnt(nID, LearntTalentList))
        {
            AddTalent(nID);
            RefreshSkillList();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lists only learnt, valid soul skills other than type 1005, one per TalentSlot. An existing
    /// entry survives only if its level is strictly higher, so a later equal or higher level
    /// replaces it. The order follows the talent table and is not sorted.
    /// </summary>
    public List<SkillSlotInfo> GetSoulSkillList()
    {
        List<SkillSlotInfo> retList = new List<SkillSlotInfo>();
        bool bAdd = false;
        foreach (TalentBase item in GameConfig.Instance.TalentDB.AllTalents)
        {
            SkillSlotInfo skillSlot = null;
            if (item.IsSkillSlot() && item.RoleLimit == RoleType)
            {
                skillSlot = new SkillSlotInfo(item);
                skillSlot.IsLearnt = IsTalentLearnt(item.TalentID, LearntTalentList);
            }
            else
            {
                continue;
            }
            if (skillSlot.IsSoulSkill() && skillSlot.IsLearnt)
            {
                bAdd = true;
                for (int j = retList.Count - 1; j >= 0; --j)
                {
                    SkillSlotInfo checkInfo = retList[j];
                    if (checkInfo.talentItem.TalentSlot == skillSlot.talentItem.TalentSlot)
                    {
                        if (checkInfo.talentItem.Level > skillSlot.talentItem.Level)
                        {
                            bAdd = false;
                            break;
                        }
                        retList.RemoveAt(j);
                    }
                }
                if (bAdd && CheckSkillValid(skillSlot.talentItem.TalentID) && skillSlot.GetSkillType() != 1005)
                {
                    retList.Add(skillSlot);
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// Returns the highest-level type 1005 entry of m_SkillList, or null; depends on
    /// RefreshSkillList having run.
    /// </summary>
    public SkillSlotInfo GetBaohunSoulSkill()
    {
        SkillSlotInfo bestSkill = null;
        foreach (SkillSlotInfo item in m_SkillList)
        {
            if (item.GetSkillType() == 1005)
            {
                if (bestSkill == null || bestSkill.talentItem.Level < item.talentItem.Level)
                {
                    bestSkill = item;
                }
            }
        }
        return bestSkill;
    }

    /// <summary>
    /// The first pass covers slots 1 to 10 with nonzero durability. The weapon in slot 1 adds its
    /// attack raised by its own property 8, other slots add defence raised by their property 10,
    /// other properties are summed into HeroEquipValue, and suit pieces are counted. Suit bonuses
    /// are added next. The remaining bonuses are applied in order: [9] on total defence, [7] on
    /// weapon attack, then [10] and TalentValue[15] on raw armour defence, then [8] and
    /// TalentValue[14] on raw weapon attack.
    /// </summary>
    public void RefreshEquipValue()
    {
        if (myRoleData == null)
        {
            return;
        }
        m_nSumEquipDef = 0;
        m_nWeaponAtk = 0;

        ClearHeroEquipValue();
        m_HeroSuit.Clear();

        float equipSum = 0;
        float weaponAtk = 0;

        for (int i = 1; i < 11; ++i)
        {
            m_tmpEquipItem = myRoleData.Equipments[i - 1];
            if (m_tmpEquipItem == null || m_tmpEquipItem.CurDurability == 0)
            {
                continue;
            }
            if (i == 1)
            {
                // The weapon's own property 8 is applied here, and the property loop below skips
                // IDs 8 and 10, so HeroEquipValue[8] and HeroEquipValue[10] end up holding only
                // suit bonuses.
                if (m_tmpEquipItem.EquipProperty.ContainsKey(8))
                {
                    weaponAtk += WaterRule(m_tmpEquipItem.Atkvalue, m_tmpEquipItem.EquipProperty[8]);
                }
                else
                {
                    weaponAtk += m_tmpEquipItem.Atkvalue;
                }
            }
            else
            {
                if (m_tmpEquipItem.EquipProperty.ContainsKey(10))
                {
                    equipSum += WaterRule(m_tmpEquipItem.DefValue, m_tmpEquipItem.EquipProperty[10]);
                }
                else
                {
                    equipSum += m_tmpEquipItem.DefValue;
                }
            }

            foreach (int propID in m_tmpEquipItem.m_EquipProperty.Keys)
            {
                if (propID == 10 || propID == 8)
                {
                    continue;
                }
                HeroEquipValue[propID] += m_tmpEquipItem.m_EquipProperty[propID];
            }

            int nSuitID = SuitManager.GetEquipSuit(m_tmpEquipItem.baseItem.uid);
            if (nSuitID != 0)
            {
                if (m_HeroSuit.ContainsKey(nSuitID))
                {
                    m_HeroSuit[nSuitID]++;
                }
                else
                {
                    m_HeroSuit.Add(nSuitID, 1);
                }
            }
        }
        foreach (int suitID in m_HeroSuit.Keys)
        {
            Dictionary<int, int> suitProps = SuitManager.GetSuitProperty(suitID, m_HeroSuit[suitID]);
            if (suitProps != null && suitProps.Count > 0)
            {
                foreach (int psID in suitProps.Keys)
                {
                    HeroEquipValue[psID] += suitProps[psID];
                }
            }
        }

        // Example: total defence 200 with HeroEquipValue[9] = 150000 becomes 200 + 200 * 150000 /
        // 10000000 = 203.
        if (HeroEquipValue[9] != 0)
        {
            equipSum = WaterRule(equipSum, HeroEquipValue[9]);
        }
        if (HeroEquipValue[7] != 0)
        {
            weaponAtk = WaterRule(weaponAtk, HeroEquipValue[7]);
        }

        float iT = 0;
        // Re-sums the raw DefValue of slots 2 to 10 so the remaining bonuses scale from unmodified
        // armour and are added as differences, not compounded onto the already boosted total.
        for (int i = 2; i < 11; ++i)
        {
            m_tmpEquipItem = myRoleData.Equipments[i - 1];
            if (m_tmpEquipItem == null || m_tmpEquipItem.CurDurability == 0)
            {
                continue;
            }
            iT += m_tmpEquipItem.DefValue;
        }
        if (HeroEquipValue[10] != 0)
        {
            equipSum += WaterRule(iT, HeroEquipValue[10]) - iT;
        }

        equipSum += WaterRule(iT, TalentValue[15]) - iT;

        m_tmpEquipItem = myRoleData.Equipments[0];
        if (m_tmpEquipItem != null && m_tmpEquipItem.CurDurability != 0)
        {
            if (HeroEquipValue[8] != 0)
            {
                weaponAtk += WaterRule(m_tmpEquipItem.Atkvalue, HeroEquipValue[8]) - m_tmpEquipItem.Atkvalue;
            }
            weaponAtk += WaterRule(m_tmpEquipItem.Atkvalue, TalentValue[14]) - m_tmpEquipItem.Atkvalue;
        }

        m_nWeaponAtk = (int)weaponAtk;
        m_nSumEquipDef = (int)equipSum;

        // Clamps current HP and MP to their maxima by writing the fields directly, so no HP or MP
        // change is broadcast.
        m_fHP = Math.Min(m_fHP, MaxHP);
        m_fMP = Math.Min(m_fMP, MaxMP);
    }

    /// <summary>
    /// Counts equipped, non-broken pieces of the given suit across slots 1 to 10.
    /// </summary>
    public int GetSuitEquipedCount(int nSuitID)
    {
        int iC = 0;
        for (int i = 1; i <= 10; ++i)
        {
            m_tmpEquipItem = myRoleData.Equipments[i - 1];
            if (m_tmpEquipItem == null || m_tmpEquipItem.CurDurability == 0)
            {
                continue;
            }
            if (SuitManager.GetEquipSuit(m_tmpEquipItem.baseItem.uid) == nSuitID)
            {
                ++iC;
            }
        }
        return iC;
    }

    /// <summary>
    /// Monster types 1 to 4 each select an equipment property whose total in HeroEquipValue is
    /// applied through WaterRule; any other type returns the input unchanged.
    /// </summary>
    public float AtkMonsterTypeAdjust(float fInputAtk, int nMonsterType)
    {
        EQUIP_PROPERTY ep = EQUIP_PROPERTY.EQUIP_PROPERTY_END;
        switch (nMonsterType)
        {
            case 1:
                {
                    ep = EQUIP_PROPERTY.EQUIP_PROPERTY_HUMANOID;
                } break;
            case 2:
                {
                    ep = EQUIP_PROPERTY.EQUIP_PROPERTY_ELEMENT;
                } break;
            case 3:
                {
                    ep = EQUIP_PROPERTY.EQUIP_PROPERTY_UNDEAD;
                } break;
            case 4:
                {
                    ep = EQUIP_PROPERTY.EQUIP_PROPERTY_ANIMAL;
                } break;
            default:
                {
                    return fInputAtk;
                }
        }

        return WaterRule(fInputAtk, HeroEquipValue[(int)ep]);
    }

    private void ClearHeroEquipValue()
    {
        for (int i = 0; i < HeroEquipValue.Length; ++i)
        {
            HeroEquipValue[i] = 0;
        }
    }

    public Dictionary<int, int> StoryStatus
    {
        get { return m_levelStatus; }
    }

    /// <summary>
    /// True if any story on the map with this difficulty is available.
    /// </summary>
    public bool GetDifficultAvailable(int mapID, int difficult)
    {
        List<StoryModeBase> list = GameConfig.Instance.StorymodeDB.GetStoryIDsByID(mapID);
        foreach (StoryModeBase item in list)
        {
            if (item.difficulty == difficult)
            {
                if (GetStoryAvailable(item.uid))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //mapID
    public bool GetMapAvailable(int mapID, bool isStory)
    {
        // For story maps only entries whose difficulty is not 10 count, and for other maps only
        // entries of difficulty 10; in both cases the entry must also be available.
        List<StoryModeBase> list = GameConfig.Instance.StorymodeDB.GetStoryIDsByID(mapID);
        foreach (StoryModeBase item in list)
        {
            if (GetStoryAvailable(item.uid))
            {
                if (isStory)
                {
                    if (item.difficulty != 10)
                    {
                        return true;
                    }
                }
                else if (item.difficulty == 10)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //StoryID
    public bool GetStoryAvailable(int storyid)
    {
        // Checks only the first precondition task: the story opens once that task is either
        // completed or merely accepted (present in m_TaskList). An unknown story ID returns false.
        StoryModeBase modeconfig = GameConfig.Instance.StorymodeDB.FindConfigByID(storyid);
        if (modeconfig != null)
        {
            if (modeconfig.preconditions == null)
            {
                return true;
            }
            int preTask = modeconfig.preconditions[0];
            if (m_CompleteTask.Contains(preTask))
            {
                return true;
            }
            if (m_TaskList.ContainsKey(preTask))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A hit within 5 seconds of the previous one increments the count; otherwise the count
    /// restarts at 1. The max combo updates only while statistics run. Hits at 10, 13 and 19
    /// seconds give 1, 2 and then 1.
    /// </summary>
    public void IncComboCount()
    {
        float fCurTime = Time.time;
        if (fCurTime - m_lastComboTime < kComboInterval)
        {
            ++m_comboCount;
            if (m_startStatistics)
            {
                m_maxComboCount = Mathf.Max(m_comboCount, m_maxComboCount);
            }
        }
        else
        {
            m_comboCount = 1;   //start with 1
        }
        m_lastComboTime = fCurTime;

        if (onComboInc != null)
        {
            onComboInc();
        }
    }

    /// <summary>
    /// True in the window between 3.3 and 5 seconds after the last hit.
    /// </summary>
    public bool GetComboFadeEffect()
    {
        float timedelta = (Time.time - m_lastComboTime);
        if (timedelta > kComboEffect && timedelta < kComboInterval)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zeroes the count on read once more than 5 seconds have passed, so callers see 0 without any
    /// timer.
    /// </summary>
    public int GetComboCount()
    {
        float fCurTime = Time.time;
        if (fCurTime - m_lastComboTime > kComboInterval)
        {
            m_comboCount = 0;
        }
        return m_comboCount;
    }

    /// <summary>
    /// Thresholds: white below 20, blue below 30, yellow below 50, one custom colour below 80 and
    /// another below 100, red at 100 or more.
    /// </summary>
    public Color GetComboColor()
    {
        int nCombo = GetComboCount();
        if (nCombo < 20)
        {
            return Color.white;
        }
        if (nCombo < 30)
        {
            return Color.blue;
        }
        if (nCombo < 50)
        {
            return Color.yellow;
        }
        if (nCombo < 80)
        {
            return NGUIMath.HexToColor(0x9933ffff);
        }
        if (nCombo < 100)
        {
            return NGUIMath.HexToColor(0xff8f33ff);
        }
        return Color.red;
    }

    /// <summary>
    /// Uses the same thresholds as GetComboColor: 45 hits give 1.3 and 120 hits give 2.
    /// </summary>
    public float GetComboAward()
    {
        int nCombo = GetComboCount();
        if (nCombo < 20)
        {
            return 1f;
        }
        if (nCombo < 30)
        {
            return 1.2f;
        }
        if (nCombo < 50)
        {
            return 1.3f;
        }
        if (nCombo < 80)
        {
            return 1.5f;
        }
        if (nCombo < 100)
        {
            return 1.6f;
        }
        return 2f;
    }

    public void IncAmountOfDamage(int nValue)
    {
        if (m_startStatistics)
        {
            m_totalAmountOfDamage += nValue;
        }
    }

    public void IncAmountOfInflicted(int nValue)
    {
        if (m_startStatistics)
        {
            m_totalAmountOfInflicted += nValue;
        }
    }

    public int CurStoryID
    {
        set
        {
            m_curStoryID = value;
        }
        get
        {
            return m_curStoryID;
        }
    }

    public int ResultMaxCombo
    {
        get { return m_resultMaxCombo; }
    }

    public int ResultTotalAmountOfDamage
    {
        get { return m_resultTotalAmountOfDamage; }
    }

    public int ResultTotalAmountOfInflicted
    {
        get { return m_resultTotalAmountOfInflicted; }
    }

    public float ResultTimePassed
    {
        get { return m_resultTimePassed; }
    }

    /// <summary>
    /// Called from OnHeroObjAttach; starts a timing segment without clearing earlier totals, which
    /// only SetLevelReset does.
    /// </summary>
    public void SetLevelStart()
    {
        m_startStatistics = true;
        m_levelStartTime = Time.time;
    }

    /// <summary>
    /// Adds the running segment to the result time and stops accumulating damage and max combo.
    /// </summary>
    public void SetLevelPause()
    {
        m_startStatistics = false;
        m_resultTimePassed += Time.time - m_levelStartTime;
    }

    public void SetLevelReset()
    {
        m_startStatistics = false;
        m_resultMaxCombo = 0;
        m_resultTotalAmountOfDamage = 0;
        m_resultTotalAmountOfInflicted = 0;
        m_levelStartTime = Time.time;
        m_totalAmountOfDamage = 0;
        m_totalAmountOfInflicted = 0;
        m_resultTimePassed = 0f;
        m_maxComboCount = 0;
    }

    /// <summary>
    /// Copies the running totals into the result fields and adds the last segment's time; it does
    /// not stop statistics.
    /// </summary>
    public void SetLevelFinish()
    {
        m_resultMaxCombo = m_maxComboCount;
        m_resultTotalAmountOfDamage = m_totalAmountOfDamage;
        m_resultTotalAmountOfInflicted = m_totalAmountOfInflicted;
        m_resultTimePassed += Time.time - m_levelStartTime;
    }

    public bool IsLevelStarted()
    {
        return m_startStatistics;
    }

    public int CurStorySectionIndex
    {
        set
        {
            m_curStorySectionIndex = value;
        }
        get
        {
            return m_curStorySectionIndex;
        }
    }

    public void JumpToNextSection()
    {
        ++m_curStorySectionIndex;
    }


    public int nTaskCount { get { return m_TaskList.Count; } }

    /// <summary>
    /// Replaces any existing entry for the ID.
    /// </summary>
    public void InitTask(int nTaskID, RoleTaskData taskdata)
    {
        m_TaskList.Remove(nTaskID);
        m_TaskList.Add(nTaskID, taskdata);
    }

    public void AddCompleteTask(int nTaskID)
    {
        m_CompleteTask.Add(nTaskID);
    }


    /// <summary>
    /// Requests completion when the task is of type 8 or its current phase has reached the task's
    /// phase count. True means only that the request was sent; the local lists change in
    /// TaskCompleteByServer.
    /// </summary>
    public bool TaskComplete(int nTaskID)
    {
        RoleTaskData taskStatus = new RoleTaskData();
        if (m_TaskList.TryGetValue(nTaskID, out taskStatus))
        {
            if (taskStatus.TaskData.nTaskType == 8
                || taskStatus.nCurrentPhase >= taskStatus.TaskData.nTaskPhase)
            {
                Game.Instance.RequestTask(TASK_OP_CODE.TASK_COMPLETE, nTaskID);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A non-daily task moves to m_CompleteTask, adds its follow-up tasks to m_FutureTask and
    /// leaves m_TaskList. A daily task stays listed with status 3 and its phase set to the final
    /// phase.
    /// </summary>
    public void TaskCompleteByServer(int nTaskID)
    {
        if (!m_TaskList.ContainsKey(nTaskID))
        {
            return;
        }
        if (!m_TaskList[nTaskID].TaskData.bDailyTask)
        {
            m_CompleteTask.Add(nTaskID);
            AddFutureTask(nTaskID);
            m_TaskList.Remove(nTaskID);
        }
        else
        {
            m_TaskList[nTaskID].nTaskStatus = 3;
            m_TaskList[nTaskID].nCurrentPhase = m_TaskList[nTaskID].TaskData.nTaskPhase;
        }
        BoardCastAttrDataChanged(E_ATTR_DATA.TASKINFO);
    }

    public bool IsCompleteTask(int nTaskID)
    {
        foreach (int item in m_CompleteTask)
        {
            if (item == nTaskID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the phase only for an active task, then broadcasts TASKINFO and posts a
    /// NEW_TASK_PHASE event carrying the task ID.
    /// </summary>
    public void TaskPhaseByServer(int nTaskID, int nCurPhase)
    {
        if (m_TaskList.ContainsKey(nTaskID))
        {
            m_TaskList[nTaskID].nCurrentPhase = nCurPhase;
            BoardCastAttrDataChanged(E_ATTR_DATA.TASKINFO);

            MultiplayManager.Instance.AddNewEvent(MPETypes.NEW_TASK_PHASE, nTaskID);
        }
    }

    /// <summary>
    /// Refuses a task that is active, already completed, or unknown to TaskManager (ID -1);
    /// otherwise asks the server to start it, and the list is updated in TaskNewByServer.
    /// </summary>
    public bool NewTask(int nTaskID)
    {
        if (m_TaskList.ContainsKey(nTaskID))
        {
            return false;
        }
        if (m_CompleteTask.Contains(nTaskID))
        {
            return false;
        }

        RoleTaskData newTask = TaskManager.GetTaskData(nTaskID);
        if (newTask.TaskData.nTaskID == -1)
        {
            return false;
        }
        Game.Instance.NewTask(nTaskID, newTask.nCurrentPhase);
        return true;
    }
    /// <summary>
    /// nTaskID must already be in m_TaskList, since the dictionary indexer throws for a missing
    /// key; only a daily task with status 1 is requested.
    /// </summary>
    public bool NewTaskDaily(int nTaskID)
    {
        RoleTaskData newTask = m_TaskList[nTaskID];
        if (newTask == null || newTask.TaskData.nTaskID == -1)
        {
            return false;
        }
        if (newTask.TaskData.bDailyTask && newTask.nTaskStatus == 1)
        {
            Game.Instance.NewTask(nTaskID, newTask.nCurrentPhase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A daily task already sits in m_TaskList and just moves to status 2 with the given phase. Any
    /// other task is added, and Add throws if the ID is already present; it is then removed from
    /// the future list.
    /// </summary>
    public void TaskNewByServer(int nTaskID, int nTaskPhase)
    {
        RoleTaskData newTask = TaskManager.GetTaskData(nTaskID);
        if (newTask.TaskData.nTaskID == -1)
        {
            return;
        }
        if (newTask.TaskData.bDailyTask)
        {
            m_TaskList[nTaskID].nTaskStatus = 2;
            m_TaskList[nTaskID].nCurrentPhase = nTaskPhase;
        }
        else
        {
            newTask.nCurrentPhase = nTaskPhase;
            m_TaskList.Add(nTaskID, newTask);
            DelFutureTask(nTaskID);
        }
        BoardCastAttrDataChanged(E_ATTR_DATA.TASKINFO);
    }

    /// <summary>
    /// Only sends the request; the local lists change in DelTaskByServer.
    /// </summary>
    public void DelTask(int nTaskID)
    {
        if (m_TaskList.ContainsKey(nTaskID))
        {
            Game.Instance.RequestTask(TASK_OP_CODE.TASK_DELTASK, nTaskID);
        }
    }

    /// <summary>
    /// A daily task must already be listed; it is reset to status 1 and phase 0 and stays in the
    /// list. Any other task leaves m_TaskList and goes back to m_FutureTask, so it can be accepted
    /// again.
    /// </summary>
    public bool DelTaskByServer(int nTaskID)
    {
        RoleTaskData newTask = TaskManager.GetTaskData(nTaskID);
        if (newTask.TaskData.nTaskID == -1)
        {
            return false;
        }
        if (newTask.TaskData.bDailyTask)
        {
            m_TaskList[nTaskID].nTaskStatus = 1;
            m_TaskList[nTaskID].nCurrentPhase = 0;
            BoardCastAttrDataChanged(E_ATTR_DATA.TASKINFO);
            return true;
        }
        if (m_TaskList.ContainsKey(nTaskID))
        {
            m_TaskList.Remove(nTaskID);
            m_FutureTask.Add(nTaskID);
            BoardCastAttrDataChanged(E_ATTR_DATA.TASKINFO);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the acceptable list from scratch: follow-ups of task 0 plus those of every
    /// completed task, then drops IDs that are already completed or active. The index advances only
    /// when nothing was removed, so each element that shifts down is still checked.
    /// </summary>
    public void InitFutureTask()
    {
        m_FutureTask.Clear();
        TaskManager.GetFutureTask(0, ref m_FutureTask);
        for (int i = 0; i < m_CompleteTask.Count; ++i)
        {
            TaskManager.GetFutureTask(m_CompleteTask[i], ref m_FutureTask);
        }
        int iFutureIndex = 0;
        while (iFutureIndex < m_FutureTask.Count)
        {
            if (m_CompleteTask.Contains(m_FutureTask[iFutureIndex])
                || m_TaskList.ContainsKey(m_FutureTask[iFutureIndex]))
            {
                m_FutureTask.Remove(m_FutureTask[iFutureIndex]);
            }
            else
            {
                ++iFutureIndex;
            }
        }
    }

    public void AddFutureTask(int nCompleteTaskID)
    {
        TaskManager.GetFutureTask(nCompleteTaskID, ref m_FutureTask);
    }

    public void DelFutureTask(int nDelTaskID)
    {
        m_FutureTask.Remove(nDelTaskID);
    }

    /// <summary>
    /// Appends to TaskList, without clearing it first, the static data of every future task that
    /// TaskManager links to this NPC.
    /// </summary>
    public void GetNpcTask(int nNpcID, ref List<StaticTaskData> TaskList)
    {
        for (int i = 0; i < m_FutureTask.Count; ++i)
        {
            StaticTaskData staticTask = new StaticTaskData();
            if (TaskManager.GetTaskDataByNpc(m_FutureTask[i], nNpcID, ref staticTask))
            {
                TaskList.Add(staticTask);
            }
        }
    }

    /// <summary>
    /// Counts active tasks that are neither daily nor main tasks.
    /// </summary>
    public int GetCurMinorTaskCount()
    {
        int count = 0;
        foreach (KeyValuePair<int, RoleTaskData> item in m_TaskList)
        {
            if (item.Value.TaskData.bDailyTask) { continue; }
            if (item.Value.TaskData.bMainTask) { continue; }
            ++count;
        }
        return count;
    }

    /// <summary>
    /// Acts only when TaskValue[61] is nonzero. A critical hit more than 10 seconds after the
    /// previous one restarts the stack, and each hit adds one level up to TalentValue[61]: with a
    /// cap of 3, four quick hits leave 3.
    /// </summary>
    public void HitByCritical()
    {
        if (TalentValue[61] != 0)
        {
            if ((Time.time - m_lastHitByCriticalTime) >= kBLOODTHIRSTYTIME)
            {
                m_talentBloodThirstyLevel = 0;
            }
            m_talentBloodThirstyLevel = Mathf.Min(m_talentBloodThirstyLevel + 1, TalentValue[61]);
            m_lastHitByCriticalTime = Time.time;
        }
    }

    /// <summary>
    /// Adds 5 per active bloodthirsty level, dropping the stack once 10 seconds have passed since
    /// the last critical hit, plus the displayed value of HeroEquipValue[14]. A base of 20, 3
    /// levels and 50 in that entry give 20 + 15 + 5 = 40.
    /// </summary>
    public int GetCriticalValue()
    {
        int iRet = AttrData.GetHeroCriticalValue();
        if (m_talentBloodThirstyLevel > 0)
        {
            if ((Time.time - m_lastHitByCriticalTime) >= kBLOODTHIRSTYTIME)
            {
                m_talentBloodThirstyLevel = 0;
            }
            iRet += m_talentBloodThirstyLevel * 5;
        }
        iRet += WaterRuleShowDigital(HeroEquipValue[14]);
        return iRet;
    }

    /// <summary>
    /// Integer form that truncates the float result: WaterRule(150, 150000) gives 150 + 2.25 =
    /// 152.25, returned as 152.
    /// </summary>
    public static int WaterRule(int nInputSrc, int nWaterValue)
    {
        return (int)WaterRule((float)nInputSrc, nWaterValue);
    }

    /// <summary>
    /// A value below 100000 adds a flat value / 10 using integer division, so 55 adds 5. A value of
    /// 100000 or more adds a percentage where 100000 means 1 percent: 200 with 200000 gives 200 +
    /// 200 * 200000 / 10000000 = 204.
    /// </summary>
    public static float WaterRule(float nInputSrc, int nWaterValue)
    {
        if (nWaterValue < 100000)
        {
            nInputSrc += (nWaterValue / 10);
        }
        else if (nWaterValue >= 100000)
        {
            nInputSrc += (nInputSrc * nWaterValue / 10000000.0f);
            //100000:1%
        }
        return nInputSrc;
    }
    //水系属性显示（根据服务器数据显示界面）

    public static int WaterRuleShowDigital(int nWaterValue)
    {
        // Converts a bonus value to the number shown in the UI: below 100000 it is value / 10,
        // otherwise whole percents as value / 100000. So 250 shows 25 and 350000 shows 3.
        float fT = nWaterValue;
        if (nWaterValue < 100000)
        {
            return (int)fT / 10;
        }
        else if (nWaterValue >= 100000)
        {
            return (int)fT / 100000;
            //100000:1%
        }
        else
        {
            return nWaterValue;
        }
    }

    //用于经验值的加成。
    public static int WaterRuleAdd(int nWaterValue1, int nWaterValue2)
    {
        // If either value exceeds 100000 the two are added raw; otherwise the second is divided by
        // 10 first, so 50 and 30 give 53. The test is strictly greater, so exactly 100000 takes
        // the second branch.
        if (nWaterValue1 > 100000 || nWaterValue2 > 100000)
        {
            return nWaterValue1 + nWaterValue2;
        }
        else
        {
            return nWaterValue1 + nWaterValue2 / 10;
        }
    }

    /// <summary>
    /// Increments both the lifetime and the daily counter.
    /// </summary>
    public void KillOneMonster()
    {
        ++m_KillMonsterNum;
        ++m_KillMonsterDay;
    }

    public InvGameItem GetTryAuctionItem()
    {
        return m_tryAuctionItem;
    }

    /// <summary>
    /// Stores the new pending auction item and returns the previous one, which may be null.
    /// </summary>
    public InvGameItem ReplaceAuctionItem(InvGameItem otherItem)
    {
        InvGameItem ret = m_tryAuctionItem;
        m_tryAuctionItem = otherItem;
        return ret;
    }

    public List<InvAuctionItem> GetAuctionList(int nType)
    {
        if (m_auctionItems.ContainsKey(nType))
        {
            return m_auctionItems[nType];
        }
        return null;
    }

    /// <summary>
    /// If the whole stack was offered, the item is simply dropped. Otherwise the offered amount is
    /// subtracted and the rest goes back through PickupDropItem, which refuses a UID already in the
    /// backpack or a full backpack. Either way the pending item is cleared.
    /// </summary>
    public void FinishAuctionItem()
    {
        if (m_tryAuctionItem == null)
        {
            return;
        }
        if (m_tryAuctionItem.CountOfStack == m_tryAuctionItemAmont)
        {
            m_tryAuctionItem = null;
        }
        else
        {
            m_tryAuctionItem.CountOfStack -= m_tryAuctionItemAmont;
            PickupDropItem(m_tryAuctionItem);
            m_tryAuctionItem = null;
        }
    }

    /// <summary>
    /// The list for this item's auction type must already exist (see InitSearchAuctionByType),
    /// since the indexer throws otherwise.
    /// </summary>
    public void AddAuctionItem(InvAuctionItem item)
    {
        m_auctionItems[item.GetAuctionItemType()].Add(item);
    }

    /// <summary>
    /// Creates the list for this type if needed and empties it, ready for new search results.
    /// </summary>
    public void InitSearchAuctionByType(int nType)
    {
        if (!m_auctionItems.ContainsKey(nType))
        {
            m_auctionItems.Add(nType, new List<InvAuctionItem>());
        }
        m_auctionItems[nType].Clear();
    }

    /// <summary>
    /// Ignores a record whose deal auctionID is already stored.
    /// </summary>
    public void AddAuctionRecord(AuctionRecord record)
    {
        foreach (AuctionRecord item in m_myAuctionItems)
        {
            if (item.m_dealItem.auctionID == record.m_dealItem.auctionID)
            {
                return;
            }
        }
        m_myAuctionItems.Add(record);
    }

    public List<AuctionRecord> GetAuctionRecordList()
    {
        return m_myAuctionItems;
    }

    public void AddMyBidItem(InvAuctionItem item)
    {
        m_myBidItems.Add(item);
    }

    public void AddMySellItem(InvAuctionItem item)
    {
        m_mySellItems.Add(item);
    }

    public InvAuctionItem GetMyBidItem(long auctionID)
    {
        foreach (InvAuctionItem item in m_myBidItems)
        {
            if (item.auctionID == auctionID)
            {
                return item;
            }
        }
        return null;
    }

    public InvAuctionItem GetMySellItem(long auctionID)
    {
        foreach (InvAuctionItem item in m_mySellItems)
        {
            if (item.auctionID == auctionID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the results of every type first, then my bids, then my sales.
    /// </summary>
    public InvAuctionItem GetAuctionItemByUID(long auctionID)
    {
        foreach (KeyValuePair<int, List<InvAuctionItem>> item in m_auctionItems)
        {
            List<InvAuctionItem> its = item.Value;
            foreach (InvAuctionItem isItem in its)
            {
                if (isItem.auctionID == auctionID)
                {
                    return isItem;
                }
            }
        }
        foreach (InvAuctionItem item in m_myBidItems)
        {
            if (item.auctionID == auctionID)
            {
                return item;
            }
        }
        foreach (InvAuctionItem item in m_mySellItems)
        {
            if (item.auctionID == auctionID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses reference equality across the same three collections.
    /// </summary>
    public bool IsAuctionItem(InvGameItem item)
    {
        foreach (KeyValuePair<int, List<InvAuctionItem>> tt in m_auctionItems)
        {
            List<InvAuctionItem> its = tt.Value;
            foreach (InvAuctionItem isItem in its)
            {
                if (isItem == item)
                {
                    return true;
                }
            }
        }
        foreach (InvAuctionItem t in m_myBidItems)
        {
            if (t == item)
            {
                return true;
            }
        }
        foreach (InvAuctionItem t in m_mySellItems)
        {
            if (t == item)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a new list with online friends first, then offline ones.
    /// </summary>
    public List<cFriendInfo> GetFullFriendList()
    {
        List<cFriendInfo> retList = new List<cFriendInfo>();
        foreach (cFriendInfo pinfo in m_FriendOnlineList)
        {
            retList.Add(pinfo);
        }
        foreach (cFriendInfo pinfo in m_FriendOfflineList)
        {
            retList.Add(pinfo);
        }
        return retList;
    }

    public int GetFriendCount()
    {
        return m_FriendOnlineList.Count + m_FriendOfflineList.Count;
    }

    public int GetOnlineFriendCount()
    {
        return m_FriendOnlineList.Count;
    }

    public int GetOfflineFriendCount()
    {
        return m_FriendOfflineList.Count;
    }

    /// <summary>
    /// With bonlineOnly, idx indexes only online friends. Otherwise online and then offline friends
    /// form one range: with 3 online and 2 offline, idx 4 returns offline[1] and idx 5 returns
    /// null.
    /// </summary>
    public cFriendInfo GetFriendInfo(int idx, bool bonlineOnly)
    {
        if (bonlineOnly)
        {
            if (idx >= 0 && idx < m_FriendOnlineList.Count)
            {
                return m_FriendOnlineList[idx];
            }
            return null;
        }

        if (idx < 0)
        {
            return null;
        }
        if (idx >= 0 && idx < m_FriendOnlineList.Count)
        {
            return m_FriendOnlineList[idx];
        }
        idx = idx - m_FriendOnlineList.Count;
        if (idx < m_FriendOfflineList.Count)
        {
            return m_FriendOfflineList[idx];
        }

        return null;
    }

    public cFriendInfo GetFriendByRoleId(int roleid)
    {
        foreach (cFriendInfo item in m_FriendOnlineList)
        {
            if (item.m_RoleId == roleid)
            {
                return item;
            }
        }
        foreach (cFriendInfo item in m_FriendOfflineList)
        {
            if (item.m_RoleId == roleid)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Requires an exact, case-sensitive name match.
    /// </summary>
    public bool IsFriend(string sname)
    {
        foreach (cFriendInfo item in m_FriendOnlineList)
        {
            if (string.Equals(sname, item.m_Name))
            {
                return true;
            }
        }
        foreach (cFriendInfo item in m_FriendOfflineList)
        {
            if (string.Equals(sname, item.m_Name))
            {
                return true;
            }
        }
        return false;
    }

    public void ClearFriends()
    {
        m_FriendOnlineList.Clear();
        m_FriendOfflineList.Clear();
    }

    /// <summary>
    /// A zero or negative nAmount reports the empty list at once. Otherwise batches are appended,
    /// nothing is added once the count already reaches nAmount, and entries that fail to load are
    /// skipped. FRIEND_NET_LIST is posted when the total reaches nAmount.
    /// </summary>
    public void LoadFriendData(int nAmount, Hashtable list)
    {
        if (nAmount <= 0)
        {
            MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_LIST);
        }
        else
        {
            if (GetFriendCount() >= nAmount)
            {
                return;
            }

            foreach (DictionaryEntry items in list)
            {
                Hashtable item = (Hashtable)(items.Value);
                cFriendInfo cfi = new cFriendInfo();
                if (!cfi.LoadFromHashtable(item))
                {
                    continue;
                }
                if (cfi.m_Online == 1)
                {
                    m_FriendOnlineList.Add(cfi);
                }
                else
                {
                    m_FriendOfflineList.Add(cfi);
                }
            }

            if (GetFriendCount() >= nAmount)
            {
                MultiplayManager.Instance.AddNewEvent(MPETypes.FRIEND_NET_LIST);
            }
        }
    }

    /// <summary>
    /// Moves the friend into the list for the new state. bAlreadyHas prevents a duplicate when the
    /// target list already holds the role, yet the entry is still removed from the source list.
    /// Each loop stops right after its Remove, so iteration never continues over a changed list.
    /// </summary>
    public void FriendOnlineChange(int nRoleId, int nOnLine)
    {
        bool bAlreadyHas = false;
        if (nOnLine == 0)
        {
            foreach (cFriendInfo friend in m_FriendOfflineList)
            {
                if (friend.m_RoleId == nRoleId)
                {
                    bAlreadyHas = true;
                    break;
                }
            }

            foreach (cFriendInfo friend in m_FriendOnlineList)
            {
                if (friend.m_RoleId == nRoleId)
                {
                    if (!bAlreadyHas)
                    {
                        friend.m_Online = 0;
                        m_FriendOfflineList.Add(friend);
                    }
                    m_TempFriendName = friend.m_Name;
                    m_TempFriendOnline = nOnLine;
                    m_FriendOnlineList.Remove(friend);
                    break;
                }
            }
        }
        else
        {

            foreach (cFriendInfo friend in m_FriendOnlineList)
            {
                if (friend.m_RoleId == nRoleId)
                {
                    bAlreadyHas = true;
                    break;
                }
            }

            foreach (cFriendInfo friend in m_FriendOfflineList)
            {
                if (friend.m_RoleId == nRoleId)
                {
                    if (!bAlreadyHas)
                    {
                        friend.m_Online = 1;
                        m_FriendOnlineList.Add(friend);
                    }
                    m_TempFriendName = friend.m_Name;
                    m_TempFriendOnline = nOnLine;
                    m_FriendOfflineList.Remove(friend);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stores a clone, so later changes to the caller's object do not reach the list.
    /// </summary>
    public void AddOneFriend(cFriendInfo cfi)
    {
        cFriendInfo resultInfo = cfi.CloneFriendInfo();
        if (cfi.m_Online == 1)
        {
            m_FriendOnlineList.Add(resultInfo);
        }
        else
        {
            m_FriendOfflineList.Add(resultInfo);
        }
    }

    /// <summary>
    /// Removes the first match, checking the online list first.
    /// </summary>
    public void RemoveOneFriend(int nRoleId)
    {
        foreach (cFriendInfo friend in m_FriendOnlineList)
        {
            if (friend.m_RoleId == nRoleId)
            {
                m_FriendOnlineList.Remove(friend);
                return;
            }
        }
        foreach (cFriendInfo friend in m_FriendOfflineList)
        {
            if (friend.m_RoleId == nRoleId)
            {
                m_FriendOfflineList.Remove(friend);
                return;
            }
        }
    }

    public void ClearFriendNotify()
    {
        m_FriendNotifies.Clear();
    }

    public int GetFriendNtfCount()
    {
        return m_FriendNotifies.Count;
    }

    public cFriendNotify GetFriendNotifyByIndex(int nIdx)
    {
        if (nIdx < 0 || nIdx >= m_FriendNotifies.Count)
        {
            return null;
        }
        return m_FriendNotifies[nIdx];
    }

    /// <summary>
    /// An index out of range is ignored.
    /// </summary>
    public void RemoveFriendNotifyByIndex(int nIdx)
    {
        if (nIdx >= 0 && nIdx < m_FriendNotifies.Count)
        {
            m_FriendNotifies.Remove(m_FriendNotifies[nIdx]);
        }
    }

    /// <summary>
    /// True if a notification of the same add or remove kind already exists for this name.
    /// </summary>
    public bool HasFriendNotify(string sname, bool bAdd)
    {
        foreach (cFriendNotify nItem in m_FriendNotifies)
        {
            if (nItem.m_bAdd == bAdd)
            {
                if (string.Equals(nItem.m_Name, sname))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void AddFriendNotify(cFriendNotify cfn)
    {
        m_FriendNotifies.Add(cfn);
    }

    //TaskStatistic
    public void GetTaskStatisticData()
    {
        // The results of both calls are discarded.
        heroShortCut.HasShortCutSkill();
        HasEquip();
    }

    /// <summary>
    /// True if any slot from 2 to 10 is filled; a weapon alone in slot 1 does not count.
    /// </summary>
    public bool HasEquip()
    {
        for (int i = 1; i < 11; ++i)
        {
            InvGameItem equipItem = myRoleData.Equipments[i - 1];
            if (equipItem == null)
            {
                continue;
            }
            if (i != 1)
            {
                return true;
            }
        }
        return false;
    }

    //team
    public Team GetHeroTeam()
    {
        return m_curTeam;
    }

    /// <summary>
    /// Compares the team leader's uid with this hero's network actor ID; returns false when there
    /// is no team.
    /// </summary>
    public bool IsTeamLeader
    {
        get {
            if (GetHeroTeam() == null)
            {
                return false;
            }
            return GetHeroTeam().GetLeader().uid == this.MPActorID;
        }
    }
    public void SetTeam(Team newTeam)
    {
        m_curTeam = newTeam;
    }

    /// <summary>
    /// Applies the same rule as GetMapAvailable, but availability comes from m_teamStoryList
    /// instead of task progress.
    /// </summary>
    public bool GetTeamMapAvailable(int mapID, bool isStory)
    {
        List<StoryModeBase> list = GameConfig.Instance.StorymodeDB.GetStoryIDsByID(mapID);
        foreach (StoryModeBase item in list)
        {
            if (m_teamStoryList.Contains(item.uid))
            {
                if (isStory)
                {
                    if (item.difficulty != 10)
                    {
                        return true;
                    }
                }
                else if (item.difficulty == 10)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public SceneInfo CurrentScene
    {
        get
        {
            return m_SceneInfo;
        }
    }
    /// <summary>
    /// Setting the map ID also reloads m_SceneInfo from configuration, which IsArroundRegion and
    /// MapRegionBArroundA need.
    /// </summary>
    public int SceneMapId
    {
        get
        {
            return m_SceneMapId;
        }
        set
        {
            m_SceneMapId = value;
            m_SceneInfo = GameConfig.Instance.SceneInfoConfigs.FindSceneInfo(m_SceneMapId);
        }
    }

    public int m_SceneMapRegion { get; set; }

    /// <summary>
    /// Returns false without scene info. The current region always counts as around itself;
    /// otherwise the scene's adjacency data decides.
    /// </summary>
    public bool IsArroundRegion(int nRegion)
    {
        if (m_SceneInfo == null)
        {
            return false;
        }

        if (nRegion == m_SceneMapRegion)
        {
            return true;
        }

        return (m_SceneInfo.BArroundA(m_SceneMapRegion, nRegion));
    }

    public bool MapRegionBArroundA(int nARegion, int nBRegion)
    {
        if (m_SceneInfo == null)
        {
            return false;
        }

        if (nARegion == nBRegion)
        {
            return true;
        }

        return (m_SceneInfo.BArroundA(nARegion, nBRegion));
    }

    //地图数据
    public GameMapBase CurrentMapInfo
    {
        get
        {
            return m_MapInfo;
        }
    }
    /// <summary>
    /// Setting the ID reloads m_MapInfo, which the map-type checks below depend on.
    /// </summary>
    public int GameMapId
    {
        get
        {
            return m_GameMapId;
        }
        set
        {
            m_GameMapId = value;
            m_MapInfo = GameConfig.Instance.GameMapDB.FindByMapID(m_GameMapId);
        }
    }

    public int GetGameMapType()
    {
        if (m_MapInfo != null)
        {
            return m_MapInfo.MapType;
        }
        return 0;
    }

    /// <summary>
    /// Map types 5, 6, 7 and 10 show player health bars; returns false with no map info.
    /// </summary>
    public bool IsShowPlayerBloodGameMap()
    {
        if (m_MapInfo != null)
        {
            if (m_MapInfo.MapType == 5 || m_MapInfo.MapType == 6 || m_MapInfo.MapType == 7 ||m_MapInfo.MapType == 10)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false with no map info, the same result as for map types 6 and 10.
    /// </summary>
    public bool IsShowPDeathPanalGameMap()
    {
        if (m_MapInfo != null)
        {
            if (m_MapInfo.MapType == 6 || m_MapInfo.MapType == 10)//6竞技场,10战场 不显示回复
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    //有关位置修改
    public bool AllocHeroPos { get; set; }
    public float AllocHeroPx { get; set; }
    public float AllocHeroPz { get; set; }

    public int HeroLeader { get; set; }
    public int HeroGS { get; set; }

    /// <summary>
    /// Every assignment broadcasts REVIVE.
    /// </summary>
    public float ReviveLeftTime
    {
        set
        {
            m_reviveLeftTime = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.REVIVE);
        }

        get
        {
            return m_reviveLeftTime;
        }
    }

    /// <summary>
    /// Searches only slots 0 to 9.
    /// </summary>
    public InvGameItem GetEquipByUID(int nUID)
    {
        InvGameItem item;
        for (int i = 0, imax = 10; i < imax; ++i)
        {
            item = MyHero.myRoleData.Equipments[i];
            if (item != null && item.ItemUID == nUID)
            {
                return item;
            }
        }
        return null;
    }

    public InvGameItem GetStorageByUID(int nUID)
    {
        InvGameItem item;
        for (int i = 0, imax = MyHero.HeroBackpack.MaxCountOfBackpack; i < imax; ++i)
        {
            item = MyHero.HeroBackpack.GetItemByUID(nUID);
            if (item != null && item.ItemUID == nUID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Clears the auto-path target, the route and the UI jump targets.
    /// </summary>
    public void CleanAutoWayInfo()
    {
        autoTargetMapID = 0;
        autoWayFindTeleporter = 0;
        autoWayFindNpc = 0;
        UIJumpToStoryID = 0;
        UIJumpToTaskID = 0;
        m_curTeleporterList.Clear();
    }

    /// <summary>
    /// Walks to the next teleporter of the route if one remains, otherwise to the target NPC; if
    /// neither can be started, the auto-path state is cleared and false is returned.
    /// </summary>
    public bool AutoWayCheck()
    {
        bool bResult = false;
        if (m_curTeleporterList.Count > 0)
        {
            bResult = DoAutoWayToTeleporter(m_curTeleporterList[0].uid);
        }
        else
        {
            bResult = DoAutoWayToNpc(autoWayFindNpc);
        }

        if (bResult)
        {
            return true;
        }

        CleanAutoWayInfo();
        return false;
    }

    public int GetAutoWayNpcID()
    {
        return autoWayFindNpc;
    }

    /// <summary>
    /// An unknown NPC is ignored. On the same map the hero walks straight to the NPC; otherwise the
    /// NPC is remembered and a teleporter route to its map is planned.
    /// </summary>
    public void AutoWayToNpc(int nNpc)
    {
        NpcBase item = GameConfig.Instance.NpcDB.FindNpcByID(nNpc);
        if (item == null)
        {
            return;
        }
        if (GameMapId == item.nMapID)
        {
            DoAutoWayToNpc(nNpc);
            return;
        }
        autoWayFindNpc = nNpc;
        DoAutoWayToMap(item.nMapID);
    }

    /// <summary>
    /// Removes the head of the route only when the entered teleporter is the one being walked to.
    /// </summary>
    public void AutoWayEnterInTeleporter(int nTeleporterID)
    {
        if (autoWayFindTeleporter == nTeleporterID)
        {
            m_curTeleporterList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Needs the teleporter in the current zone and a controller; walks on the XZ plane to its
    /// position, passing 0 as the second AutoWay argument.
    /// </summary>
    public bool DoAutoWayToTeleporter(int nTeleporterID)
    {
        TeleportController tc = PublicZoneController.Instance.FindTeleportByID(nTeleporterID);
        if (tc == null)
        {
            return false;
        }
        autoWayPos = new Vector2(tc.transform.position.x, tc.transform.position.z);
        if (heroController != null)
        {
            autoWayFindTeleporter = nTeleporterID;
            heroController.AutoWay(autoWayPos, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works like the teleporter case, but the second AutoWay argument is 0 for gate NPCs and 4 for
    /// all others.
    /// </summary>
    public bool DoAutoWayToNpc(int nNpc)
    {
        NpcController nc = PublicZoneController.Instance.FindNpcByID(nNpc);
        if (nc == null)
        {
            return false;
        }
        autoWayPos = new Vector2(nc.transform.position.x, nc.transform.position.z);
        if (heroController != null)
        {
            autoWayFindNpc = nNpc;
            heroController.AutoWay(autoWayPos, nc.m_npcconfig.isGate ? 0 : 4);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Being on the target map already counts as success. Otherwise a teleporter route from the
    /// current map is searched and its first step is started.
    /// </summary>
    public bool DoAutoWayToMap(int nMapID)
    {
        if (GameMapId == nMapID)
        {
            return true;
        }
        autoTargetMapID = nMapID;

        m_curTeleporterList = GameConfig.Instance.TeleporterDB.searchRoad(GameMapId, autoTargetMapID);
        return this.AutoWayCheck();
    }

    /// <summary>
    /// Created empty on first read, so this getter never returns null; RoleGuildInfo works the same
    /// way.
    /// </summary>
    public GuildPublicInfo MyGuild
    {
        get
        {
            if (m_MyGuild == null)
            {
                m_MyGuild = new GuildPublicInfo();
            }
            return m_MyGuild;
        }
        set
        {
            m_MyGuild = value;
        }
    }

    public PlayerRoleGuildInfo RoleGuildInfo
    {
        get
        {
            if (roleGuildInfo == null)
            {
                roleGuildInfo = new PlayerRoleGuildInfo();
            }
            return roleGuildInfo;
        }
        set
        {
            roleGuildInfo = value;
        }
    }

    public int RechargeAmount
    {
        set
        {
            _RechargeAmount = value;
        }
        get
        {
            return _RechargeAmount;
        }
    }

    /// <summary>
    /// A missing skill type gives 0.
    /// </summary>
    public int GetGuildSkillValue(int nSkillType)
    {
        int val = 0;
        m_GuildSkill.TryGetValue(nSkillType, out val);
        return val;
    }

    public int SearchingTroughCopper { get; set; }
    public int SearchingTroughSilver { get; set; }
    public int SearchingTroughGold { get; set; }

    /// <summary>
    /// Sums GetEquipGS over the first 11 equipment slots, skipping empty ones.
    /// </summary>
    public int GetRoleGS()
    {
        int AMOUNT = 0;
        for (int i = 0; i < 11; ++i)
        {
            if (myRoleData.Equipments[i] != null)
                AMOUNT += myRoleData.Equipments[i].GetEquipGS();
        }
        return AMOUNT;
    }

    public eHealthGroup m_MyGroup { get; set; }

    /// <summary>
    /// Items of sort 3 always pass; every other item goes through TestToEquip with the level check.
    /// </summary>
    public bool TestTargetToWear(InvGameItem item)
    {
        if(item.GetItemSort() == 3)
            return true;
        bool bEq = TestToEquip(item, true);
        if (bEq)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds three bonuses to the base price: the VIP percentage, plus the WaterRule differences
    /// from TalentValue[31] and from guild skill 15. Base 100, VIP 10 percent and TalentValue[31] =
    /// 50 give 100 + 10 + 5 + 0 = 115.
    /// </summary>
    public int GetSellPrice(InvGameItem item)
    {
        float baseSellPrice = (float)(item.SellPrice);
        float talentPricePlus = 0;
        if (MyHero.TalentValue[31] != 0)
        {
            talentPricePlus = WaterRule(baseSellPrice, MyHero.TalentValue[31]) - baseSellPrice;
        }
        int vipnum = 0;
        float vipPricePlus = 0;
        if (GameConfig.Instance.VipConfiger.GetVipPow(MyHero.VipLevel, EVipPowType.EVPT_SELLPRICE, out vipnum))
        {
            vipPricePlus = baseSellPrice * vipnum / 100;
        }
        float guildPricePlus = (float)WaterRule(baseSellPrice, GetGuildSkillValue(15)) - baseSellPrice;
        return (int)(baseSellPrice + vipPricePlus + talentPricePlus + guildPricePlus);
    }

    public bool IsSearchingQuickTeam
    {
        set
        {
            searchingquickteam = value;
        }
        get
        {
            return searchingquickteam;
        }
    }

    /// <summary>
    /// Durability loss in HitFromEnemy, HitEnemy and Die is skipped on map type 6.
    /// </summary>
    public bool FreezeDurability()
    {
        if(MyHero.GetGameMapType() == 6) //竞技场
        {
            return true;
        }
        return false;
    }

    public void ClearRoomRule()
    {
        m_Rule_CanUseHpDrug = true;
        m_ShowCountDown = 0;
    }

    /// <summary>
    /// Keys must be boxed bytes. Key 1 carries a byte where 1 allows HP drugs; key 2 carries an int
    /// countdown, shown when positive and a countdown UI exists. Unknown keys are ignored, and
    /// absent keys keep their earlier values until ClearRoomRule resets both.
    /// </summary>
    public void SetRoomRule(Hashtable htRules)
    {
        foreach (object key in htRules.Keys)
        {
            byte nkey = (byte)key;
            switch (nkey)
            {
                case 1:
                    {
                        byte mOption = (byte)htRules[nkey];
                        m_Rule_CanUseHpDrug = (mOption == (byte)1);
                        break;
                    }
                case 2:
                    {
                        int mOption = (int)htRules[nkey];
                        m_ShowCountDown = mOption;
                        if (m_ShowCountDown > 0 && UICountDown.Instance != null)
                        {
                            UICountDown.Instance.SetCountDown(m_ShowCountDown);
                        }

                        break;
                    }
                default:
                    break;
            }
        }
    }
    
    
    /// <summary>
    /// Starts or restarts the cooldown now with the given full length, creating the record if
    /// needed.
    /// </summary>
    public void CheckIfCoolDown(int nID, int nCoolTime)
    {
        if (m_SkillsCD.ContainsKey(nID))
        {
            m_SkillsCD[nID].m_SkillID = nID;
            m_SkillsCD[nID].m_CDTime = Time.time;
            m_SkillsCD[nID].m_CDFullTime = nCoolTime;
        }
        else
        {
            SkillCDData cdData = new SkillCDData();
            cdData.m_SkillID = nID;
            cdData.m_CDTime = Time.time;
            cdData.m_CDFullTime = nCoolTime;
            m_SkillsCD[nID] = cdData;
        }
    }

    public int GetFullCDTimeBySkillID(int nID)
    {
        if(m_SkillsCD.ContainsKey(nID))
        {
            return m_SkillsCD[nID].m_CDFullTime;
        }
        return  0;
    }
    /// <summary>
    /// Remaining milliseconds are the full time minus elapsed seconds times 1000, floored at 0, and
    /// a cleared start time of 0 gives 0. A 2000 ms cooldown started 0.5 s ago leaves 1500.
    /// </summary>
    public int GetLeftCDTimeBySkillID(int nID)
    {
        if (m_SkillsCD.ContainsKey(nID))
        {
            if(m_SkillsCD[nID].m_CDTime <= 0)
            {
                return 0;
            }
            float timedelta = Time.time - m_SkillsCD[nID].m_CDTime;
            int iTemp = (int)(timedelta * 1000);
            return Mathf.Max(m_SkillsCD[nID].m_CDFullTime - iTemp, 0);
        }
        return  0;
    }

    /// <summary>
    /// Restarts the timer of an existing record. A new record takes the skill's configured
    /// cooldown, or 2000 ms when the skill is unknown. Always broadcasts SKILLENABLE.
    /// </summary>
    public void SkillNewCD(int nSkid)
    {
        if (m_SkillsCD.ContainsKey(nSkid))
        {
            m_SkillsCD[nSkid].m_CDTime = Time.time;
        }
        else
        {
            SkillCDData cdData = new SkillCDData();
            cdData.m_SkillID = nSkid;
            cdData.m_CDTime = Time.time;
            SkillData cData = GameConfig.Instance.SkillDB.GetSkillByID(nSkid);
            if (cData != null)
            {
                cdData.m_CDFullTime = cData.m_ColdDown;
            }
            else
            {
                cdData.m_CDFullTime = 2000;
            }
            m_SkillsCD[nSkid] = cdData;
        }
        BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
    }

    public void ClearSkillCD()
    {
        m_SkillsCD.Clear();
    }
    /// <summary>
    /// Clears every cooldown except that of nSkillID.
    /// </summary>
    public void ClearSkillCDWith(int nSkillID)
    {
        foreach (SkillCDData sc in m_SkillsCD.Values)
        {
            if (sc.m_SkillID == nSkillID)
            {
                continue;
            }
            else
            {
                sc.m_CDTime = 0f;
            }
        }
        BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
    }
    /// <summary>
    /// Only a known skill is cleared and broadcast.
    /// </summary>
    public void ClearSkillCD(int nSkid)
    {
        if (m_SkillsCD.ContainsKey(nSkid))
        {
            m_SkillsCD[nSkid].m_CDTime = 0;
            BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
        }
    }

    //剧情副本奖励
    public List<StoryRewardBase> GetStoryReward(int nStoryID)
    {
        if (m_storyRewardData.ContainsKey(nStoryID))
        {
            return m_storyRewardData[nStoryID];
        }

        return null;
    }

    /// <summary>
    /// Appends to any existing list for the story instead of replacing it. Keys must be boxed ints,
    /// and every item ID must exist in ItemDatabase since its name is read directly.
    /// </summary>
    public void LoadStoryReward(int nStoryID, Hashtable htData)
    {
        if (!m_storyRewardData.ContainsKey(nStoryID))
        {
            m_storyRewardData.Add(nStoryID, new List<StoryRewardBase>());
        }

        foreach (DictionaryEntry tt in htData)
        {
            int itemId = (int)tt.Key;
            string showTitle = GameConfig.Instance.ItemDatabase.FindItemByID(itemId).name;

            StoryRewardBase btmp = new StoryRewardBase(itemId, showTitle);
            m_storyRewardData[nStoryID].Add(btmp);
        }
    }

    //日常活动
    public DayEventItem GetDayEventItemByIndex(int nIndex)
    {
        // An index out of range returns null.
        if (nIndex >= 0 && nIndex < m_dayEventData.Count)
        {
            return m_dayEventData[nIndex];
        }

        return null;
    }
    public void LoadDayEventItem(Hashtable htData)
    {
    }

    public void LoadDayEventSingleItem(Hashtable htData)
    {
    }


    public int SoulPoint
    {
        set
        {
            m_soulPoint = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.SOULPOINT);
        }
        get
        {
            return m_soulPoint;
        }
    }
    public int SoulMaxPoint
    {
        set
        {
            m_soulMaxPoint = value;
            BoardCastAttrDataChanged(E_ATTR_DATA.SOULPOINT);
        }
        get
        {
            return m_soulMaxPoint;
        }
    }

    /// <summary>
    /// 0 sets the end time to now without broadcasting; any other value sets it that many seconds
    /// ahead and broadcasts SOULPOINT.
    /// </summary>
    public void SetSoulMaxUpLeftSec(int nSec)
    {
        if (nSec == 0)
        {
            m_soulMaxUpEndTime = DateTime.Now;
        }
        else
        {
            m_soulMaxUpEndTime = System.DateTime.Now.AddSeconds(nSec);
            BoardCastAttrDataChanged(E_ATTR_DATA.SOULPOINT);
        }
    }
    /// <summary>
    /// Counts days with 03:00 as the day boundary: the next boundary is today at 03:00, or
    /// tomorrow's once 03:00 has passed. An end time 2 days 9 hours after that boundary gives 2 + 1
    /// = 3, and an end time before it gives 0.
    /// </summary>
    public int GetSoulMaxUpLeftDay()
    {
        DateTime nextDay = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 3, 0, 0);
        if (System.DateTime.Now.Hour >= 3)
        {
            nextDay = nextDay.AddDays(1);
        }
        if (m_soulMaxUpEndTime > nextDay)
        {
            TimeSpan useSpan = m_soulMaxUpEndTime - nextDay;
            return (int)useSpan.TotalDays + 1;
        }
        else
        {
            return 0;
        }
    }

    public void SetSoulRemainLeftSec(int nSec)
    {
        if (nSec == 0)
        {
            m_soulRemainEndTime = DateTime.Now;
        }
        else
        {
            m_soulRemainEndTime = System.DateTime.Now.AddSeconds(nSec);
            BoardCastAttrDataChanged(E_ATTR_DATA.SOULPOINT);
        }
    }
    /// <summary>
    /// Counts the remain end time the same way as GetSoulMaxUpLeftDay.
    /// </summary>
    public int GetSoulRemainLeftDay()
    {
        DateTime nextDay = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 3, 0, 0);
        if (System.DateTime.Now.Hour >= 3)
        {
            nextDay = nextDay.AddDays(1);
        }
        if (m_soulRemainEndTime > nextDay)
        {
            TimeSpan useSpan = m_soulRemainEndTime - nextDay;
            return (int)useSpan.TotalDays + 1;
        }
        else
        {
            return 0;
        }
    }

    public System.DateTime GetSoulCDEndTime()
    {
        return m_soulCDEndTime;
    }
    /// <summary>
    /// As with the other setters, 0 means now; this value and the free CD end time below are never
    /// broadcast.
    /// </summary>
    public void SetSoulCDLeftSec(int  nSec)
    {
        if (nSec == 0)
        {
            m_soulCDEndTime = DateTime.Now;
        }
        else
        {
            m_soulCDEndTime = System.DateTime.Now.AddSeconds(nSec);
        }
    }

    public System.DateTime GetSoulFreeCDEndTime()
    {
        return m_soulFreeEndTime;
    }
    public void SetSoulFreeCDLeftSec(int nSec)
    {
        if (nSec == 0)
        {
            m_soulFreeEndTime = DateTime.Now;
        }
        else
        {
            m_soulFreeEndTime = System.DateTime.Now.AddSeconds(nSec);
        }
    }
    
    /// <summary>
    /// Asks for prices only while SoulPriceMaxUpRequest is false; ClearData resets that flag.
    /// </summary>
    public void CheckSoulPriceMaxUpServer()
    {
        if (!SoulPriceMaxUpRequest)
        {
            Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.REQUEST_MAXUP_PRICE, ROLESOUL_DAY.NONE);
        }
    }

    public void CheckSoulPriceRemainServer()
    {
        if (!SoulPriceRemainRequest)
        {
            Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.REQUEST_REMAIN_PRICE, ROLESOUL_DAY.NONE);
        }
    }

    /// <summary>
    /// For each of the six skill shortcut slots, replaces the talent with its SoulNextLevelID when
    /// that next level is in m_SkillList, one level per call. Shortcuts are then saved if any of
    /// them changed.
    /// </summary>
    public void CheckWhenLearnNewSoulSkill()
    {
        TalentBase tmpBase;
        for (int i = 0; i < 6; ++i)
        {
            int iTemp = MyHero.heroShortCut.GetShortCutValue(true, i);
            tmpBase = GameConfig.Instance.TalentDB.FindTalentByID(iTemp);
            if (tmpBase != null)
            {
                if (tmpBase.SoulNextLevelID != 0
                    && GetSkillByID(tmpBase.SoulNextLevelID) != null)
                {
                    MyHero.heroShortCut.SetShortCutValue(true, i, tmpBase.SoulNextLevelID);
                }
            }
        }
        CheckSaveShortcutToServer();
    }

    public int Guild_Protect { get; set; }
    public int HP_Suck { get; set; }
    public int Attr_PVP { get; set; }
    public int AtkSpeed { get; set; }

    /// <summary>
    /// Returns the title of the first learnable, not yet learnt type 1001 talent for this role, or
    /// null.
    /// </summary>
    public string HasCanLearnSkill()
    {
        foreach (TalentBase item in GameConfig.Instance.TalentDB.AllTalents)
        {
            if (item.TalentType == 1001 && item.RoleLimit == RoleType)
            {
                if (IsTalentLearnt(item.TalentID, LearntTalentList))
                {
                    continue;
                }
                if (IsAbleToLearnTalent(item.TalentID, LearntTalentList))
                {
                    return item.TitleName;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Counts future tasks known to TaskManager that are neither main nor daily tasks.
    /// </summary>
    public int HasCanAcceptTask()
    {
        int imax = 0;
        foreach (int item in m_FutureTask)
        {
            if (!TaskManager.m_AllTaskList.ContainsKey(item))
            {
                continue;
            }

            StaticTaskData task = TaskManager.m_AllTaskList[item];
            if (!task.bMainTask && !task.bDailyTask)
            {
                ++imax;
            }
        }
        return imax;
    }

    public bool HasCanEnhanceEquip()
    {
        return this.HeroBackpack.HasCanEnhanceEquip();
    }

    public bool HasCanIndentifyEquip()
    {
        return this.HeroBackpack.HasCanIndentifyEquip();
    }

    public bool HasCanEmbedEquip()
    {
        return this.HeroBackpack.HasCanEmbedEquip();
    }


    private int m_ContinuousAwardCount = 0;

    public int ContinuousAwardCount
    {
        get { return m_ContinuousAwardCount; }
        // Every assignment, even of an unchanged value, toggles the login flash by whether the
        // count is positive and posts a refresh event.
        set 
        { 
            m_ContinuousAwardCount = value;
            UIFlashFlag.Instance.FlashChange(E_FLASH_TYPE.EFT_LOGIN, (m_ContinuousAwardCount > 0));

            MultiplayManager.Instance.AddNewEvent(MPETypes.CONTINUOUSAWARDCOUNT_REFRESH);
        }
    }

    public int NianDailyTimes = 0;
    public int NianClose = 0;

    public int ContinueLoginDays
    { get; set; }

    /// <summary>
    /// Returns the minimum enhance level, starting from a cap of 12, over all parts except wing,
    /// fashion, ring and necklace. Returns 0 if any counted part is empty or nItemUID is not among
    /// them; levels 5, 7 and 9 with the item present give 5.
    /// </summary>
    public int GetAllEnhanceLevel(int nItemUID)
    {
        int lev = 12;

        bool bHadItem = false;

        for (EQUIP_PART i = EQUIP_PART.EPART_WEAPON; i < EQUIP_PART.EPART_END ; ++i)
        {
            InvGameItem item = MyHero.myRoleData.Equipments[(int)i - 1];
            if (item != null && i != EQUIP_PART.EPART_WING && i != EQUIP_PART.EPART_FASHION && i != EQUIP_PART.EPART_RING && i != EQUIP_PART.EPART_NECKLACE)
            {
                if (item.ItemUID == nItemUID)
                {
                    bHadItem = true;
                }
                if (item.EnhancedLevel < lev)
                    lev = item.EnhancedLevel;
            }
            else if (item == null && i != EQUIP_PART.EPART_WING && i != EQUIP_PART.EPART_FASHION && i != EQUIP_PART.EPART_RING && i != EQUIP_PART.EPART_NECKLACE)
            {
                return 0;
            }
        }
        if (!bHadItem)
        {
            return 0;
        }
        return lev;
    }

    public int StoreDiscount { get; set; }
    public int LotteryDiscount { get; set; }
    public int EnhanceDiscount { get; set; }

    private bool m_IsFirstReward = false;

    public bool IsFirstReward
    {
        get { return m_IsFirstReward; }
        set { m_IsFirstReward = value; }
    }

    private bool m_IscodeExchange = false;

    public bool IsCodeExchange
    {
        get { return m_IscodeExchange; }
        set { m_IscodeExchange = value; }
    }

    public int IsPVP = 1;
    public int IsFiveStar = 1;
    public int IsCodeAward = 1;

    /// <summary>
    /// True only when every bit of val is set in IsPVP: with IsPVP = 1, a value of 1 passes and 2
    /// fails.
    /// </summary>
    public bool IsOpen(TW_VER_OPEN val)
    {
        return (IsPVP & (int)val) == (int)val;
    }


}
