/*
 * Drives one monster's behaviour. Each Update first runs the timed side effects: falling fire and
 * scripted forward moves. A non-master copy in a network game then only mirrors its master through
 * UpdateShadow. Otherwise the state machine runs, chosen by m_AiAction (idle, patrol,
 * follow-attack, stand-attack, move-to, back), and each step is gated by the current animation id
 * in m_curAniState. Animation callbacks such as SkillAni0End, SkillAni1End, AttackAniEnd,
 * HurtedAniEnd and DieAniEnd move the skill, hurt and death phases forward. Configured m_Events
 * turn triggers (time, HP loss, hate, hurt, attack, death) into actions such as unlocking or
 * casting skills and scaling. The master instance sends AI changes, nav destinations, stops,
 * animations, skill indices and positions, and the other instances apply them through the NetGet
 * and Sync methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MonsterAI : MonoBehaviour
{
    const int m_PatrolCD = 2;
    const int m_PatrolRandCD = 4;
    /// <summary>
    /// Upper bound for random angles in radians passed to Mathf.Cos and Mathf.Sin when patrol,
    /// wander and jump points are picked; 6.28 stops just short of a full turn.
    /// </summary>
    const float m_2pi = 6.28f;
    /// <summary>
    /// Bit mask, not a layer index, passed to Physics.OverlapSphere when stand-attack monsters look
    /// for targets and when BuffArround collects players.
    /// </summary>
    const int m_playerLayer = 256;
    /// <summary>
    /// Bit mask for the raycasts that stop knockback sliding, test line of sight in
    /// IsObstractInView and shorten jumps.
    /// </summary>
    const int m_ObstructLayer = 2048;
    /// <summary>
    /// Seconds after a hurt animation ends before DoHurted may play another; HurtedAniEnd adds it
    /// to m_Timer to set m_NextHurtCDTime.
    /// </summary>
    public const float m_HurtCDTime = 1f;
    const int COUNTER_EFFECT_ID = 0;

    /// <summary>
    /// Every animation change goes through SetAnimationStateId or SetStandLocal, which both call
    /// SetAniState on this component.
    /// </summary>
    public PlayerAnimation m_AniScript;
    public int m_MonsterType;
    /// <summary>
    /// Animation ids also serve as AI states: m_curAniState stores the last id set, and
    /// CanCurAniUpdate lets the AI think only while it equals the stand, move, run or sleep id.
    /// </summary>
    public int m_AniIdStand;
    [HideInInspector]
    public int m_AttackPow;
    /// <summary>
    /// True when the skill in slot 0, the normal attack, shoots (m_nShoot &gt; 0). Shooters need a
    /// tighter facing cosine (0.9 instead of 0.8) and circle the target while their attack is on
    /// cooldown.
    /// </summary>
    bool m_AttackShoot;
    NavMeshAgent m_NavAgent;
    DestroyObject m_DestroyObj;
    [HideInInspector]
    public Health m_Health;
    Transform m_localTrans;
    NavMeshPath m_NavMeshPathFind;
    MstAiAction m_AiAction;
    int m_curAniState;
    /// <summary>
    /// Captured on every OnEnable; patrol points are picked on a ring around it and AiAct_Back runs
    /// back to it.
    /// </summary>
    Vector3 m_PosBorn;
    /// <summary>
    /// Set by BeginDie and cleared by DieAniEnd. While it is true, SetAnimationStateId and most
    /// skill and buff methods return early.
    /// </summary>
    public bool m_bDieing;
    /// <summary>
    /// Knockback direction in the XZ plane; the force below counts the frames left to slide, and
    /// the step shrinks as it counts down.
    /// </summary>
    Vector3 m_HitFlyMoveDir;
    int m_HitFlyMoveForce;
    /// <summary>
    /// Raised by HpLost so that the next CheckEvent evaluates the HP-based events once, then
    /// cleared.
    /// </summary>
    bool m_bHealthEvent;
    /// <summary>
    /// Absolute time before which a patrolling monster keeps standing after reaching a patrol
    /// point; 0 means no wait is pending.
    /// </summary>
    float m_PatrolIdleTime;
    bool m_bPatrolArrived;
    int m_PatrolRandRange;
    int m_PatrolRange2;
    float m_PatrolRandDegree;
    Transform m_Target;
    /// <summary>
    /// Absolute time (Time.time) when the next normal attack is allowed; 0 means no cooldown is
    /// pending.
    /// </summary>
    float m_AtkInterval;
    /// <summary>
    /// Frame counter that every Nav_Destination resets; UpdateAiFollowAttack_BK re-plans the chase
    /// once it reaches 15.
    /// </summary>
    int m_intTmp;
    /// <summary>
    /// Calls since the last sight scan; CheckEvent scans only when it reaches 5, which is every
    /// sixth call.
    /// </summary>
    int m_ViewTick;
    [HideInInspector]
    public bool m_bIsMasterMonster;
    bool m_bNetGame;
    [HideInInspector]
    public int m_nMonsterID;
    Vector3 vdir_t1;
    /// <summary>
    /// Set by DoDie; Update turns it into a BeginDie call on its next run and clears it.
    /// </summary>
    bool m_bDieSignal;
    /// <summary>
    /// Loop index over m_Events stored as a field and shared by CheckEvent, HpLost,
    /// ImmediateCheckEvent and ClearOnDie, so none of these loops may run nested inside another.
    /// </summary>
    int m_nj;
    public MonsterEvent[] m_Events;
    /// <summary>
    /// Skill phase: 0 none, 1 first animation (Ani0) playing, 2 main phase (Ani1) with an optional
    /// hold timer, 3 closing animation (Ani2). PerformSkillById sets 1, SkillAni0End sets 2,
    /// SkillAni1End sets 3 and AttackAniEnd sets 0.
    /// </summary>
    int m_SkState;
    /// <summary>
    /// Absolute time at which Update ends a held skill's main phase, or -1 for none.
    /// </summary>
    float m_CurrentSkEndHoldTime;
    /// <summary>
    /// Non-pooled bullet created in SkillAni0End, kept so that CancleSkill can destroy it.
    /// </summary>
    GameObject m_CurrentSkBullet;
    /// <summary>
    /// Objects forced inactive on every OnEnable.
    /// </summary>
    public GameObject[] m_ObjUnactiveList;
    /// <summary>
    /// Table that maps effect ids (m_nId) to effect asset ids and spawn points; ShowHitEffect and
    /// PrepareESAsset look ids up here.
    /// </summary>
    public KeyParticleInfo[] m_HitEffect;
    /// <summary>
    /// Scale event state: 1 starts the scale animation, 2 changes the scale by m_ScaleSpeed per
    /// frame until m_ScaleDst is reached, 0 idle.
    /// </summary>
    int m_ScaleState;
    float m_ScaleSpeed;
    Vector3 m_ScaleDst;
    float m_ScaleVal;
    RaycastHit m_hitInfo;
    public Renderer[] m_BodyRenders;
    bool m_disappearing;
    /// <summary>
    /// Transparent shader swapped onto every body material while the corpse fades.
    /// </summary>
    Shader shader2;
    /// <summary>
    /// Current alpha during the fade, counting down from 0.7 to 0.
    /// </summary>
    float m_tmpa;
    Color m_tmpColor;
    bool m_Fainting;
    /// <summary>
    /// Faint end: 0 none, -1 lasts until EndFaint, otherwise the absolute time the stun ends.
    /// </summary>
    float m_FaintEnd;
    public bool m_Sleepby;
    /// <summary>
    /// Set when the wake-up animation ends; a sleeping stand-attack monster does nothing before
    /// that.
    /// </summary>
    bool m_SleepActive;
    /// <summary>
    /// One-frame skip: when set, UpdateAiMoveTo and UpdateAiBack only clear it, so
    /// remainingDistance is not read in the same frame the destination was given.
    /// </summary>
    int m_moveTick;
    public HateControl m_hateControl;
    public BuffController m_buffCtrl;
    public SkillInfo[] m_SkillInfos;
    /// <summary>
    /// Index into m_SkillInfos of the skill in progress, -1 for none; slot 0 is the normal attack.
    /// </summary>
    int m_nSkIdx;
    SkillData m_CurSkillData;
    bool m_bSkillSilence;
    float m_NextHurtCDTime;
    public GameObject m_BeTargetFlag;
    public GameObject m_Blob;
    float m_Timer;
    M5009SkillCfg m_skillcfg;
    /// <summary>
    /// When positive, Start uses it as the stopping distance instead of the attack range.
    /// </summary>
    public float m_StopDist;
    /// <summary>
    /// DoSummon places minions m_BodyR + 4 units away, so a body radius of 2 puts them 6 units out.
    /// </summary>
    public int m_BodyR;
    public GameObject m_Spear;
    bool m_IsTreasure;
    bool m_IsStand;
    /// <summary>
    /// True once Start has run; OnEnable restores shaders only after Start has backed them up.
    /// </summary>
    bool m_AllreadyStart;
    /// <summary>
    /// UpdateAI waits 20 calls after each enable before acting.
    /// </summary>
    int m_EnableTick;
    /// <summary>
    /// In-range results of the previous and current call of UpdateAiFollowAttack_BK, compared to
    /// detect entering or leaving attack range.
    /// </summary>
    bool m_preInAttackDist;
    bool m_curInAttackDist;
    int m_NoTargetTick;
    /// <summary>
    /// Sub-state of the timed follow-attack machine in UpdateAiFollowAttack; HurtedAniEnd and
    /// EndFaint reset it to EAIS_BEGIN.
    /// </summary>
    E_AISTATE m_AiState;
    float m_AiIdleEndTime;
    int m_AiRandNum;
    bool m_Skilled;
    /// <summary>
    /// Skill casting is tried on every eleventh call of UpdateAiFollowAttack_BK: the counter climbs
    /// from 0 to 10, then the check runs and resets it.
    /// </summary>
    int m_CheckSkillTick;
    /// <summary>
    /// Turning state for FaceToTarget in its immediate mode, with the target rotation and its
    /// forward vector.
    /// </summary>
    bool m_Faceing;
    Quaternion m_FaceTargetRot;
    Vector3 m_FaceTragetRotVector;
    /// <summary>
    /// Set by AttackAniEnd and consumed by the EAIS_ATTACK state.
    /// </summary>
    bool m_bAttackEnd;
    /// <summary>
    /// Set when a skill starts; while it is true, the AI paths that pick skills do not start
    /// another. PerformNormalAttack clears it.
    /// </summary>
    bool m_PreCastSkill;
    /// <summary>
    /// True while a ranged monster circles its target during attack cooldown.
    /// </summary>
    bool m_ArroundMoving;
    /// <summary>
    /// True while GotoNewPos walks around an obstruction toward the target.
    /// </summary>
    bool m_Gotoing;
    /// <summary>
    /// Earliest time for the next position message; NetSendPos spaces them 0.5 s apart.
    /// </summary>
    float m_nextPosTime;
    /// <summary>
    /// Facing received from the master; UpdateShadow eases toward it.
    /// </summary>
    Quaternion m_FaceRot;
    /// <summary>
    /// Scripted forward movement outside the agent's path. m_EndMoveTime 0 means it runs until
    /// DoEndMove is called.
    /// </summary>
    bool m_DoMoving;
    float m_EndMoveTime;
    /// <summary>
    /// Player picked by CheckCastRange for a retargeting skill; PerformSkillById switches m_Target
    /// to it.
    /// </summary>
    GameObject m_ObjCastRetarget;
    /// <summary>
    /// Falling-fire volley: CallFallFire arms it, and UpdateFallFire spawns one projectile per
    /// interval with the stored bullet, skill, attack type and power.
    /// </summary>
    bool m_bFallFire;
    float m_FallFireNext;
    int m_FallCount;
    int m_FallPreID;
    int m_FallAttackType;
    float m_FallPow;
    int m_FallSkillId;
    /// <summary>
    /// Z-run skill: m_zline picks one of two waypoint lines in m_skillcfg, m_zDestIdx is the
    /// current waypoint index and m_zdest its position.
    /// </summary>
    int m_zline;
    Vector3 m_zdest;
    int m_zDestIdx;
    bool m_ProcessZRuning;
    /// <summary>
    /// While true, UpdateZRunDmg hits players within damage range each frame, at most once per
    /// second per player.
    /// </summary>
    bool m_ZRunDmg;
    /// <summary>
    /// Timed turn toward a point; UpdateFaceToTarget invokes m_FuncFaceEnd by name when the turn
    /// completes.
    /// </summary>
    bool m_bFaceTarget;
    Quaternion m_FaceTargetDir;
    Vector3 m_FaceTargetDirV3;
    bool m_bRush;
    /// <summary>
    /// Hold counter: each MoveHolded(true) adds one and each MoveHolded(false) removes one. The
    /// monster stays held while the count is above zero, and m_moveSpeedBk keeps the speed to
    /// restore.
    /// </summary>
    int m_MoveHoldTick;
    bool m_bHolded;
    float m_moveSpeedBk;
    public int m_AniIdMove = 1;
    public int m_AniIdRun = 2;
    public int m_AniIdHurted = 11;
    public int m_AniIdDie = 12;
    public int m_AniIdCd = -1;
    public int m_AniIdScale = -1;
    public int m_AniIdSleep = -1;
    public int m_AniIdActive = -1;
    public int m_AniIdStun = -1;
    public float m_walkSpeed = 3.5f;
    public float m_runSpeed = 5.5f;
    /// <summary>
    /// Damage multiplier; ChageRateOfDmg adds percentages to it.
    /// </summary>
    float m_RateDmg = 1f;
    public bool m_CanPatrol = true;
    public int m_PatrolRange = 10;
    public int m_ViewRang = 10;
    public float m_AttackInterval = 1f;
    public int m_AttackRandInterval = 3;
    /// <summary>
    /// Taken from slot 0's m_DmgRange on each enable and multiplied by the scale factor when a
    /// scale event finishes.
    /// </summary>
    float m_AttackRange = 3f;
    public float m_DieMoveSpeed = 5f;
    public int m_DieMoveMaxForce = 5;
    Vector3 m_PatrolNewPos = Vector3.zero;
    /// <summary>
    /// 0 after Nav_Stop, 1 on enable or after RunNavAgent, 2 after a destination or resume. Patrol
    /// and follow-attack call Nav_Resume while it is 1.
    /// </summary>
    int m_nNavRun = 1;
    /// <summary>
    /// Extra raycast length so that knockback stops this far short of an obstacle.
    /// </summary>
    float m_testHitLen = 2f;
    public float m_DisappearSpeed = 1f;
    /// <summary>
    /// Original shaders indexed as [renderer][material], used by ResetShader and EndDisappear to
    /// undo the fade shader.
    /// </summary>
    List<Shader[]> m_ShaderBk = new List<Shader[]>();
    /// <summary>
    /// Multiplier that Nav_Speed applies to every speed it sets.
    /// </summary>
    public float m_MoveSpeedRate = 1f;
    /// <summary>
    /// Skills the AI may pick in PerformSkills. It is rebuilt on enable from slots 1 and up, and
    /// ActiveSkill extends it.
    /// </summary>
    List<SkillRate> m_aValidSkills = new List<SkillRate>();
    /// <summary>
    /// Delayed activations queued by events; UpdateNeedActiveSkill activates each one when its time
    /// arrives.
    /// </summary>
    List<SkillAndTime> m_SkillsNeedActive = new List<SkillAndTime>();
    /// <summary>
    /// Skill ids forced by Mst_ED_DoSkill events; they are tried before m_aValidSkills and removed
    /// once cast.
    /// </summary>
    List<int> m_SkillsCanCast = new List<int>();
    /// <summary>
    /// Cooldown end times by skill id; IsSkillColdDown removes an entry the first time it finds it
    /// expired.
    /// </summary>
    List<SkillAndTime> m_SkillCdData = new List<SkillAndTime>();
    /// <summary>
    /// Attack animation speed factor passed to the normal-attack animation; the buff methods below
    /// change it.
    /// </summary>
    float m_RateAtkspeed = 1f;
    /// <summary>
    /// Scratch XZ points for the sight-distance test in CheckEvent.
    /// </summary>
    Vector2 m_TestA = new Vector2(0f, 0f);
    Vector2 m_TestB = new Vector2(0f, 0f);
    /// <summary>
    /// Cleared when the MonsterSPAttr attribute with id 1 exists; BeCallByMate then ignores alerts
    /// from nearby monsters.
    /// </summary>
    bool m_bIsCallByMateWork = true;
    /// <summary>
    /// Live hit-effect instances by slot 0 to 2, kept so that HideHitEffect and DoDie can stop
    /// them.
    /// </summary>
    GameObject[] m_HitEffectObj = new GameObject[3];
    float m_DoMoveSpeed = 1f;
    /// <summary>
    /// Name of a method invoked when a timed scripted move ends.
    /// </summary>
    string m_sMoveEndFun = string.Empty;
    Vector3 m_FallOriPos = Vector3.zero;
    /// <summary>
    /// Centre for the falling-fire volley: the BossSkillCfg object's point if one exists, else this
    /// monster's start position.
    /// </summary>
    Vector3 m_SkillCenter = Vector3.zero;
    /// <summary>
    /// Players already hit during the current Z-run or rush, with the time each may be hit again.
    /// </summary>
    List<OnWatchTarget> m_OnWatchTargetList = new List<OnWatchTarget>();
    List<int> m_OnWatchTargetIdList = new List<int>();
    string m_FuncFaceEnd = string.Empty;

    /// <summary>
    /// Critical threshold: GetAttackPowValue doubles damage when a roll from 0 to 99 is at most
    /// this value, and bullets receive it too.
    /// </summary>
    public int CriticalValue { get; set; }
    public RoleData m_RoleData {get; set;}

    /// <summary>
    /// Requests bullet and effect assets in Awake, before Start and before any attack can need
    /// them.
    /// </summary>
    void Awake()
    {
        PrepareBullet();
    }
    /// <summary>
    /// onDie fires from DieAniEnd; OnDisable removes every subscriber, so listeners must subscribe
    /// again after each activation.
    /// </summary>
    public delegate void OnDie(MonsterAI ai);
    public event OnDie onDie;
    /// <summary>
    /// Every instance that has run Start and not yet been destroyed; OnDisable does not remove it.
    /// </summary>
    public static List<MonsterAI> m_Monsters = new List<MonsterAI>();
    void Start()
    {
        m_Monsters.Add(this);

        // A TreasureMonster component makes the monster passive: Update returns before any AI step
        // and its nav agent stays disabled.
        TreasureMonster teaMonster = gameObject.GetComponent<TreasureMonster>();
        if (teaMonster != null)
        {
            m_IsTreasure = true;
        }
        else
        {
            m_IsTreasure = false;
        }

        // A StandMonster never walks; it attacks from where it stands and may start asleep.
        StandMonster standMonster = gameObject.GetComponent<StandMonster>();
        if (standMonster != null)
        {
            m_Sleepby = standMonster.SleepAtBegin;
            m_IsStand = true;
        }

        m_localTrans    = transform;
        m_bNetGame      = Game.Instance.IsMultiPlayer;
        if (!m_bNetGame)
        {
            // In single player every monster runs its own AI.
            m_bIsMasterMonster = true;
        }

        m_NavAgent      = gameObject.GetComponent<NavMeshAgent>();
        // Stopping distance starts at the configured value, otherwise at the attack range, so a
        // chase stops where an attack can land.
        if (m_StopDist > 0)
        {
            Nav_StopDist(m_StopDist);
        }
        else
        {
            Nav_StopDist(m_AttackRange);
        }

        // Sleeping, treasure and stand monsters keep the agent disabled so it never moves them.
        if (m_Sleepby || m_IsTreasure || m_IsStand)
        {
            Nav_Enable(false);
        }
        else
        {
            Nav_Enable(true);
        }

        m_DestroyObj = m_localTrans.GetComponent<DestroyObject>();
        m_Health     = m_localTrans.GetComponent<Health>();

        MonsterSPAttr spAttr = GetComponent(typeof(MonsterSPAttr)) as MonsterSPAttr;
        if (spAttr != null && spAttr.IsExistedAttrInt(1))
        {
            m_bIsCallByMateWork = false;
        }

        m_NavMeshPathFind = new NavMeshPath();

        // Reading Renderer.materials gives this renderer its own material copies, so the shader
        // swaps during the fade affect only this monster.
        if(m_BodyRenders.Length > 0)
        {
            for(int i=0; i<m_BodyRenders.Length; ++i)
            {
                int nLen = m_BodyRenders[i].sharedMaterials.Length;
                if(nLen <= 0)
                {
                    continue;
                }

                Shader[] shaderBk = new Shader[nLen];
                for(int j=0; j<nLen; j++)
                {
                    shaderBk[j] = m_BodyRenders[i].materials[j].shader;
                }

                m_ShaderBk.Add(shaderBk);
            }
        }

        shader2 = Shader.Find("Transparent/Diffuse");

        // Scene-wide boss configuration found by object name; the falling-fire and Z-run skills
        // read their points and timings from it.
        GameObject objS = GameObject.Find("BossSkillCfg");
        if (objS)
        {
            m_skillcfg = objS.GetComponent<M5009SkillCfg>();
            m_SkillCenter = m_skillcfg.m_SkillCenter.position;
        }
        else
        {
            m_SkillCenter = transform.position;
        }

	    m_RoleData = gameObject.GetComponent<RoleData>();

        m_AllreadyStart = true;

        // Picks the radar marker effect asset id by whether the health component marks this as an
        // end monster.
        if (m_Health.IsEndMonster)
        {
            StartCoroutine(OnCreateRadar(59));
        }
        else
        {
            StartCoroutine(OnCreateRadar(51));
        }

        return;
    }

    /// <summary>
    /// Waits up to 180 fixed steps for the effect asset to load, then spawns it 65 units below the
    /// monster, parents it so it follows, and registers it with RadarObject. If the asset never
    /// arrives, nothing is created.
    /// </summary>
    private IEnumerator OnCreateRadar(int nid)
    {
        AssetHolder.Instance.PrepareESAsset(nid);
        short nCount = 0;
        while (AssetHolder.Instance.GetESPre(nid) == null)
        {
            nCount++;
            if (nCount > 180)
            {
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }

        GameObject pre = AssetHolder.Instance.GetESPre(nid);
        if (pre != null)
        {
            Vector3 radarPoint = transform.position;
            radarPoint.y -= 65f;
            GameObject eftObj = GameObject.Instantiate(pre, radarPoint, Quaternion.identity) as GameObject;
            eftObj.transform.parent = transform;
            RadarObject.Instance.AddRadarTransform(eftObj.transform);
        }

        yield return null;
    }

    void OnDestroy()
    {
        m_Monsters.Remove(this);
    }

    /// <summary>
    /// The count is read once. SetActive(false) only triggers OnDisable, which leaves m_Monsters
    /// alone, so the list does not shift during the loop.
    /// </summary>
    public static void DisableAllMonsters()
    {
        for (int i = m_Monsters.Count, j = 0; j < i; ++j)
        {
            if (m_Monsters[j].gameObject.activeSelf)
                m_Monsters[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as DisableAllMonsters, but end monsters stay active.
    /// </summary>
    public static void DisableNotBossMonsters()
    {
        for (int i = m_Monsters.Count, j = 0; j < i; ++j)
        {
            if (m_Monsters[j].gameObject.activeSelf && m_Monsters[j].IsEndMonster() == false)
                m_Monsters[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets per-spawn state so that a pooled monster starts fresh on each activation. Unity calls
    /// OnEnable before the first Start, so m_Health and m_NavAgent may still be unset then; the
    /// null checks and m_AllreadyStart cover that first pass.
    /// </summary>
    void OnEnable()
    {
        m_Gotoing   = false;
        m_DoMoving  = false;

        m_EnableTick    = 0;

        m_PosBorn       = transform.position;
        // Integer half of the patrol range, used as the inner radius of the patrol ring; a range
        // of 10 gives 5.
        m_PatrolRange2  = (int)m_PatrolRange / 2;

        m_AiAction      = MstAiAction.AiAct_Idle;
        m_curAniState   = 0;

        m_bDieing       = false;

        m_PatrolIdleTime    = 0;
        m_bPatrolArrived    = false;
        m_PatrolRandRange   = 0;
        m_PatrolRandDegree  = 0;
        m_PatrolNewPos      = Vector3.zero;

        m_Target        = null;

        m_AtkInterval   = 0;

        m_nNavRun       = 1;
        m_intTmp        = 0;

        m_ViewTick      = 0;

        if (m_Health)
        {
            m_Health.Revive();
        }
        
        if (m_Sleepby)
        {
            SetAnimationStateId(m_AniIdSleep, false, 1);
        }
        else
        {
            SetAnimationStateId(m_AniIdStand, false, 1);
        }
        

        m_bDieSignal = false;

        m_SkState = 0;
        m_nSkIdx = -1;
        m_CurrentSkEndHoldTime = -1;
        m_CurrentSkBullet = null;

        // Objects listed here start each life hidden; skills or effects switch them on.
        for (int i = 0; i < m_ObjUnactiveList.Length; i++)
        {
            m_ObjUnactiveList[i].SetActive(false);
        }

        m_aValidSkills.Clear();

        // Slot 0 holds the normal attack, so only slots 1 and up become candidates for
        // PerformSkills, and only if the skill is not flagged m_UnActive.
        for (int i = 1; i < m_SkillInfos.Length; i++)
        {
            SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[i].m_nSkId);
            if (sd.m_UnActive == false)
            {
                SkillRate skrate = new SkillRate();
                skrate.m_SkId = sd.m_Id;
                skrate.m_Rate = sd.m_CastRate;

                m_aValidSkills.Add(skrate);
            }
        }

        if (m_Sleepby || m_IsTreasure || m_IsStand)
        {
            Nav_Enable(false);
        }
        else
        {
            Nav_Enable(true);
        }

        m_HitFlyMoveForce = 0;

        // BeginDie disables the collider; a reused monster needs it back to be hit.
        collider.enabled = true;

        m_SleepActive = false;
        m_MoveSpeedRate = 1.0f;
        m_moveTick = 0;

        // The normal attack's damage range becomes the attack range, and its shoot flag decides
        // melee or ranged behaviour.
        if (m_SkillInfos.Length > 0)
        {
            SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[0].m_nSkId);
            m_AttackRange = sd.m_DmgRange;
            
			m_AttackShoot = (sd.m_nShoot > 0) ? true : false;
        }

        m_SkillsNeedActive.Clear();
        m_SkillsCanCast.Clear();
        m_RateAtkspeed = 1.0f;

        // A faded corpse still carries the transparent shader, so reuse restores the backed-up
        // shaders.
        if (m_AllreadyStart)
        {
            ResetShader();
        }

        m_AiState = E_AISTATE.EAIS_BEGIN;
    }
	
	/// <summary>
	/// Drops all death listeners whenever the monster is deactivated.
	/// </summary>
	public void OnDisable()
	{
		if( onDie != null )
		{
			onDie = null;
		}
	}
	
    public void SetMasterMonster( bool bl, int nMonterID)
    {
        m_bIsMasterMonster = bl;
        m_nMonsterID = nMonterID;
    }

    /// <summary>
    /// Promotes a copy to master so it starts running its own AI.
    /// </summary>
    public void ReActiveMonsterAI()
    {
        if (m_bIsMasterMonster == false)
        {
            m_bIsMasterMonster = true;
        }
    }

    /// <summary>
    /// Update order: side effects that run for every copy, then the non-master exit, then death and
    /// knockback, then the early exits for disappearing, dying, treasure, held skill, scaling and
    /// faint, and finally the event checks and the AI step.
    /// </summary>
    void Update()
    {
        // Time.time cached once per frame; every timer in this class compares against it.
        m_Timer = Time.time;

        if (m_bFallFire)
        {
            UpdateFallFire();
        }

        if (m_DoMoving)
        {
            UpdateDoMove();
        }

        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            UpdateShadow();
            return;
        }

        if (m_bFaceTarget)
        {
            UpdateFaceToTarget();
        }

        // The master broadcasts its position, except while patrolling.
        if (m_bNetGame && m_bIsMasterMonster && m_AiAction != MstAiAction.AiAct_Patrol)
        {
            NetSendPos();
        }

        if (m_bDieSignal)
        {
            BeginDie();
            m_bDieSignal = false;
            return;
        }

        // Knockback slides the monster by force × m_DieMoveSpeed × deltaTime and lowers the force
        // by one each frame. With speed 5, force 5 and 0.02 s frames, the steps are 0.5, 0.4, 0.3,
        // 0.2 and 0.1, 1.5 units in all. On a ray hit the monster stops m_testHitLen short of it
        // and the force drops to 0.
        if (m_IsTreasure == false && m_HitFlyMoveForce > 0)
        {
            Vector3 vMove = m_HitFlyMoveDir * (Time.deltaTime * m_DieMoveSpeed * m_HitFlyMoveForce);
            float flen = vMove.magnitude + m_testHitLen;
            Physics.Raycast(m_localTrans.position, -m_localTrans.forward, out m_hitInfo, flen, m_ObstructLayer);
            if (m_hitInfo.collider)
            {
                transform.position += m_HitFlyMoveDir.normalized * (m_hitInfo.distance - m_testHitLen);
                m_HitFlyMoveForce = 0;
            }
            else
            {
                transform.position += vMove;
                m_HitFlyMoveForce--;
            }
        }

        if (m_disappearing)
        {
            UpdateDisappear();
            return;
        }

        if (m_bDieing)
        {
            return;
        }

        if (m_IsTreasure)
        {
            return;
        }

        if (m_ZRunDmg)
        {
            UpdateZRunDmg();
        }

        // A held skill whose hold time has passed ends here instead of waiting for its animation.
        if (m_SkState == 2 && m_CurrentSkEndHoldTime > 0)
        {
            if (m_Timer > m_CurrentSkEndHoldTime)
            {
                SkillHoldTimeEnd();
                return;
            }
        }

        // State 1 starts the scale animation once and state 2 scales each frame; both skip the AI
        // for that frame.
        if (m_ScaleState == 1)
        {
            SetAnimationStateId(m_AniIdScale, false);
            m_ScaleState = 2;
            return;
        }
        else if (m_ScaleState == 2)
        {
            UpdateScaling();
            return;
        }

        if (m_Fainting)
        {
            // m_FaintEnd of -1 never passes this test, so such a stun lasts until EndFaint is
            // called.
            if (m_FaintEnd > 0 && m_Timer >= m_FaintEnd)
            {
                m_Fainting = false;
                m_FaintEnd = 0f;
                Nav_Resume();
            }
            else
            {
                return;
            }
        }

        // Attacks, hurt, skill and stun animations play to completion; the AI only thinks while
        // standing, moving, running or asleep.
        if (CanCurAniUpdate() == false)
        {
            return;
        }
        UpdateNeedActiveSkill();
        CheckEvent();
        UpdateAI();
    }

    /// <summary>
    /// A non-master copy turns 10% of the remaining angle toward the master's facing each frame and
    /// handles its own death and fade. Movement itself comes from Nav_NetDest and NetGetPos.
    /// </summary>
    void UpdateShadow()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, m_FaceRot, 0.1f);
        if ( m_bDieSignal)
        {
            BeginDie();
            m_bDieSignal = false;
            return;
        }

        if (m_disappearing)
        {
            UpdateDisappear();
            return;
        }

        if (m_bDieing)
        {
            return;
        }
    }

    /// <summary>
    /// Scale events change the scale each frame and stop once the x scale passes m_ScaleDst. For
    /// example, speed 0.05 from scale 1 with factor 1.5 reaches 1.5 after 10 frames, and the attack
    /// range grows from 3 to 4.5. The scale is not clamped, so it can pass the target by up to one
    /// step.
    /// </summary>
    void UpdateScaling()
    {
        transform.localScale += new Vector3(m_ScaleSpeed, m_ScaleSpeed, m_ScaleSpeed);
        if (m_ScaleSpeed > 0)
        {
            if (transform.localScale.x >= m_ScaleDst.x)
            {
                m_ScaleState = 0;
                SetStandLocal();
                m_AttackRange = m_AttackRange * m_ScaleVal;
                Nav_StopDist(m_AttackRange);
            }
        }
        else
        {
            if (transform.localScale.x <= m_ScaleDst.x)
            {
                m_ScaleState = 0;
                SetStandLocal();
                m_AttackRange = m_AttackRange * m_ScaleVal;
                Nav_StopDist(m_AttackRange);
            }
        }
    }

    bool CanCurAniUpdate()
    {
        if (m_curAniState != -1)
        {
            if (m_curAniState == m_AniIdMove || m_curAniState == m_AniIdStand || m_curAniState == m_AniIdRun || m_curAniState == m_AniIdSleep)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the event checks and state changes that decide whom to fight. Idle and patrol look for
    /// targets and fire time events. Follow-attack drops targets that left the hero layer. The HP
    /// and hate thresholds are checked on every call that gets past those branches.
    /// </summary>
    void CheckEvent()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (m_IsTreasure)
        {
            return;
        }

        if (m_AiAction == MstAiAction.AiAct_Patrol || m_AiAction == MstAiAction.AiAct_Idle )
        {
            // An idle monster that may roam switches to patrol and returns; the sight scan starts
            // on the following calls.
            if (m_Sleepby == false && m_IsStand == false &&  m_AiAction == MstAiAction.AiAct_Idle && m_CanPatrol )
            {
                m_AiAction = MstAiAction.AiAct_Patrol;
                Nav_StopDist(1);
                if (m_bNetGame)
                {
                    NetSendAIChange(m_AiAction, 0);
                }

                return;
            }
                        
            if (m_ViewTick >= 5)
            {
                m_ViewTick = 0;

                // A tower NPC from a survival or Nian mode takes priority over players; if both
                // controllers exist, the Nian tower wins.
                if (SurvivalController.Instance != null || NianController.Instance != null)
                {
                    GameObject tower = null;

                    if (SurvivalController.Instance != null)
                    {
                        tower = SurvivalController.Instance.GetTowerNPC();
                    }

                    if (NianController.Instance != null)
                    {
                        tower = NianController.Instance.GetTowerNPC();
                    }

                    if (tower != null)
                    {
                        if (m_hateControl != null)
                        {
                            m_hateControl.AddHateBySee(tower);
                        }

                        ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_HateBegin, 0);
                        if (m_bNetGame == false || m_bIsMasterMonster == true)
                        {
                            CallMate(tower);
                        }

                        // BeCallByMate is called on this monster itself to lock onto the tower,
                        // because the monster is still in idle or patrol here.
                        BeCallByMate(tower);
                        return;
                    }
                }


                // Players are scanned in list order, and the first living one on the hero layer
                // within m_ViewRang on the XZ plane becomes the target.
                foreach (PlayerController player in PlayerController.m_Players)
                {
                    if (player == null || player.gameObject.layer != LayerDefine.HeroLayer)
                        continue;

                    if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0)
                    {
                        m_TestA.x = transform.position.x;
                        m_TestA.y = transform.position.z;
                        m_TestB.x = player.transform.position.x;
                        m_TestB.y = player.transform.position.z;

                        // Distance ignores height. With m_ViewRang 10, a player at XZ offset (6,
                        // 8) is exactly 10 away and still seen.
                        if (Vector2.Distance(m_TestA, m_TestB) <= m_ViewRang)
                        {
                            m_Target = player.transform;

                            // A sleeper switches to stand-attack and plays its wake animation. A
                            // stand monster switches to stand-attack. Others run at the target and
                            // follow-attack with the stopping distance set to the attack range.
                            if (m_Sleepby == true)
                            {
                                m_AiAction = MstAiAction.AiAct_StandAttack;
                                SetAnimationStateId(m_AniIdActive, false, 1);
                            }
                            else if (m_IsStand == true)
                            {
                                m_AiAction = MstAiAction.AiAct_StandAttack;
                                SetAnimationStateId(m_AniIdStand, false, 1);
                            }
                            else
                            {
                                Nav_Destination(m_Target.position, m_runSpeed, true, 1);
                                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
                                m_AiAction = MstAiAction.AiAct_FollowAttack;
                                Nav_StopDist(m_AttackRange);
                            }

                            // Peers receive the new state together with the target's role id, or
                            // -1 when the target has no RoleData.
                            if (m_bNetGame)
                            {
                                RoleData pdata = m_Target.gameObject.GetComponent<RoleData>();
                                if (pdata)
                                {
                                    NetSendAIChange(m_AiAction, pdata.RoleID);
                                }
                                else
                                {
                                    NetSendAIChange(m_AiAction, -1);
                                }
                            }

                            if (m_hateControl != null)
                            {
                                m_hateControl.AddHateBySee(player.gameObject);
                            }

                            ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_HateBegin, 0);
                            if (m_bNetGame == false || m_bIsMasterMonster == true)
                            {
                                CallMate(player.gameObject);
                            }
                            return;
                        }
                    }
                }
            }
            else
            {
                m_ViewTick++;
            }

            // Time-interval events advance only while idle. An m_ecValue of 0 is replaced by the
            // current time, so an event with m_Value0 5 first seen at t = 10 fires after t = 15,
            // and a looping one fires about every 5 s after that.
            if (m_AiAction == MstAiAction.AiAct_Idle)
            {
                for (m_nj = 0; m_nj < m_Events.Length; m_nj++)
                {
                    if (m_Events[m_nj].IsDo)
                    {
                        continue;
                    }

                    if (m_Events[m_nj].m_ec == MonsterEvtCheck.Mst_EC_TimeInterval)
                    {
                        if (m_Events[m_nj].m_ecValue == 0)
                        {
                            m_Events[m_nj].m_ecValue = m_Timer;
                        }

                        if (m_Timer - m_Events[m_nj].m_ecValue > m_Events[m_nj].m_Value0)
                        {
                            m_Events[m_nj].m_ecValue = m_Timer;
                            TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);

                            if (m_Events[m_nj].m_Loop == false)
                            {
                                m_Events[m_nj].IsDo = true;
                            }
                        }
                    }
                }
            }
            return;
        }
        else if (m_AiAction == MstAiAction.AiAct_FollowAttack)
        {
            // A target that left the hero layer is handed to the hate control, which may name the
            // next target; the chase then continues toward it at once.
            if (m_Target != null && m_Target.gameObject.layer != LayerDefine.HeroLayer)
            {
                if (m_hateControl)
                {
                    GameObject tmpTarget = m_hateControl.OnTargetLost(m_Target.gameObject);
                    if (tmpTarget != null )
                    {
                        m_Target = tmpTarget.transform;
                        Nav_Destination( m_Target.position, m_runSpeed, true, 1);
                        SetAnimationStateId(m_AniIdRun, false, 1, false, false);

                        RoleData pdata = tmpTarget.GetComponent<RoleData>();
                        
                        if(pdata)
                        {
                            NetSendNewTarget(pdata.RoleID);
                        }
                        else
                        {
                            print("NetSendNewTarget but Target no RoleData!!");
                        }
                        return;
                    }
                    else
                    {
                        m_Target = null;
                    }
                }
                else
                {
                    m_Target = null;
                }
            }

            // With no target left, the monster runs home at double speed and gains the buff that
            // Invincible adds until UpdateAiBack removes it on arrival.
            if (!m_Target)
            {
                Nav_Destination(m_PosBorn, m_runSpeed * 2.0f, true, 1);
                m_moveTick = 1;
                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
                m_AiAction = MstAiAction.AiAct_Back;

                if (IsEndMonster())
                {
                    Invincible();
                }
                else
                {
                    Invincible();
                }

                if (m_bNetGame)
                {
                    NetSendAIChange(m_AiAction, 0);
                }
                return;
            }
        }

        // HP-loss events fire once their accumulated damage exceeds m_Value0 and then reset. With
        // a threshold of 100, hits of 60 and 50 reach 110 and fire. HP-low events fire when the
        // normalized health is at or below m_Value0.
        if (m_bHealthEvent)
        {
            m_bHealthEvent = false;
            for (m_nj = 0; m_nj < m_Events.Length; m_nj++)
            {
                if (m_Events[m_nj].IsDo)
                {
                    continue;
                }

                if (m_Events[m_nj].m_ec == MonsterEvtCheck.Mst_EC_HpLost)
                {
                    Debug.Log("Check.Mst_EC_HpLost m_ecValue " + m_Events[m_nj].m_ecValue);

                    if (m_Events[m_nj].m_ecValue > m_Events[m_nj].m_Value0)
                    {
                        m_Events[m_nj].m_ecValue = 0;
                        TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);

                        if (m_Events[m_nj].m_Loop == false)
                        {
                            m_Events[m_nj].IsDo = true;
                        }
                    }
                }
                else if (m_Events[m_nj].m_ec == MonsterEvtCheck.Mst_EC_HpLow)
                {
                    if (m_Health.normalizedHealth() <= m_Events[m_nj].m_Value0)
                    {
                        TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);

                        if (m_Events[m_nj].m_Loop == false)
                        {
                            m_Events[m_nj].IsDo = true;
                        }
                    }
                }
            }
        }

        // Hate thresholds are tested on every call that reaches this point, including while idle
        // or patrolling when no target was found.
        for (m_nj = 0; m_nj < m_Events.Length; m_nj++)
        {
            if (m_Events[m_nj].IsDo)
            {
                continue;
            }

            if (m_Events[m_nj].m_ec == MonsterEvtCheck.Mst_EC_HateReach)
            {
                if (m_hateControl && m_hateControl.GetMaxHate() >= m_Events[m_nj].m_Value0)
                {
                    TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);

                    if (m_Events[m_nj].m_Loop == false)
                    {
                        m_Events[m_nj].IsDo = true;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Maps an event's action to its effect, with Val1 and Val2 as action arguments: unlock a skill
    /// now or Val2 seconds later, force a skill into the cast list, scale by factor Val2 at speed
    /// Val1, unlock and try to cast at once, or select a skill slot.
    /// </summary>
    void TriggerEvent(MonsterEvtDo ed, float Val1, float Val2)
    {
        if (ed == MonsterEvtDo.Mst_ED_ActiveSkill)
        {
            if (Val2 > 0)
            {
                SkillAndTime skat = new SkillAndTime();
                skat.m_SkId = (int)Val1;
                skat.m_Time = m_Timer + Val2;
                m_SkillsNeedActive.Add(skat);
            }
            else
            {
                ActiveSkill((int)Val1);
            }
        }
        else if (ed == MonsterEvtDo.Mst_ED_DoSkill)
        {
            AddCanSkill((int)Val1);
        }
        else if (ed == MonsterEvtDo.Mst_ED_Scale)
        {
            if (Val1 != 0)
            {
                m_ScaleState = 1;
                m_ScaleSpeed = Val1;
                m_ScaleDst = transform.localScale * Val2;
                m_ScaleVal = Val2;
            }
        }
        else if (ed == MonsterEvtDo.Mst_ED_CastSkillWithoutStatus)
        {
            // PerformSkills then casts the first ready skill in m_aValidSkills, which may be a
            // different one from Val1.
            ActiveSkill((int)Val1);
            PerformSkills();
        }
        else if (ed == MonsterEvtDo.Mst_ED_UseSkill)
        {
            // Only selects the slot and its skill data; no animation starts here.
            for (int i = 0; i < m_SkillInfos.Length; i++)
            {
                if (m_SkillInfos[i].m_nSkId == (int)Val1)
                {
                    m_nSkIdx = i;
                    m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[i].m_nSkId);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Adds a skill to the AI's candidates once. Ids already present or unknown to the skill
    /// database are ignored, and the cast rate is copied from the skill data.
    /// </summary>
    void ActiveSkill(int skid)
    {
        foreach (SkillRate srX in m_aValidSkills)
        {
            if (srX.m_SkId == skid)
            {
                return;
            }
        }

        SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(skid);
        if (sd == null)
        {
            return;
        }

        SkillRate skrate = new SkillRate();
        skrate.m_SkId = skid;
        skrate.m_Rate = sd.m_CastRate;

        m_aValidSkills.Add(skrate);
    }

    /// <summary>
    /// After 20 warm-up calls per enable, dispatches to the handler for the current action.
    /// Follow-attack uses the range-and-cooldown variant _BK.
    /// </summary>
    void UpdateAI()
    {
        if (m_EnableTick < 20)
        {
            m_EnableTick++;
            return;
        }

        switch (m_AiAction)
        {
            case MstAiAction.AiAct_MoveTo:
                UpdateAiMoveTo();
                break;

            case MstAiAction.AiAct_Patrol:
                UpdateAiPatrol();
                break;

            case MstAiAction.AiAct_FollowAttack:
                UpdateAiFollowAttack_BK();
                break;

            case MstAiAction.AiAct_StandAttack:
                UpdateAiStandAttack();
                break;

            case MstAiAction.AiAct_Back:
                UpdateAiBack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Once the agent is within stopping distance of its destination, goes back to patrol (or idle
    /// when it may not roam) and stands.
    /// </summary>
    void UpdateAiMoveTo()
    {
        if (m_moveTick > 0)
        {
            m_moveTick = 0;
            return;
        }

        if (Nav_Remaining())
        {
            if (m_CanPatrol)
            {
                m_AiAction = MstAiAction.AiAct_Patrol;
                Nav_StopDist(1);
                m_bPatrolArrived = true;
            }
            else
            {
                m_AiAction = MstAiAction.AiAct_Idle;
            }
            SetAnimationStateId(m_AniIdStand, false, 1);
        }
    }

    /// <summary>
    /// On reaching home, removes the invincibility buff and restores the normal run speed, which
    /// was doubled for the return. The master then resumes patrol or idle and reports the new
    /// state.
    /// </summary>
    void UpdateAiBack()
    {
        if (m_moveTick > 0)
        {
            m_moveTick = 0;
            return;
        }

        if (Nav_Remaining())
        {
            UnInvincible();
            Nav_Speed(m_runSpeed);
            if (m_bNetGame == false || m_bIsMasterMonster == true)
            {
                if (m_CanPatrol)
                {
                    m_AiAction = MstAiAction.AiAct_Patrol;
                    Nav_StopDist(1);
                    m_bPatrolArrived = true;
                }
                else
                {
                    m_AiAction = MstAiAction.AiAct_Idle;
                }
                SetAnimationStateId(m_AniIdStand, false, 1);
                NetSendAIChange(m_AiAction, 0);
            }
        }
    }

    /// <summary>
    /// Patrol loop: pick a point on the ring around the spawn, walk there, stand 2 to 5 s, repeat.
    /// A copy that is not master only keeps its agent resumed and its move animation on.
    /// </summary>
    void UpdateAiPatrol()
    {
        if (m_nNavRun == 1)
        {
            Nav_Resume();
            SetAnimationStateId(m_AniIdMove);
        }

        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (m_PatrolIdleTime > 0 && m_Timer < m_PatrolIdleTime)
        {
            return;
        }

        // With m_PatrolRange 10 the radius is an integer from 5 to 9, and the angle is a float
        // from 0 to 6.28 radians. If no path exists, m_bPatrolArrived stays true and a new point
        // is tried next frame.
        if (m_bPatrolArrived)
        {
            m_PatrolIdleTime = 0;
            //近点和远点的最小距离
            m_PatrolRandRange = UnityEngine.Random.Range(m_PatrolRange2, m_PatrolRange);
            //随机角度
            m_PatrolRandDegree = UnityEngine.Random.Range(0, m_2pi);

            m_PatrolNewPos.x = m_PosBorn.x + m_PatrolRandRange * Mathf.Cos(m_PatrolRandDegree);
            m_PatrolNewPos.y = m_PosBorn.y;
            m_PatrolNewPos.z = m_PosBorn.z + m_PatrolRandRange * Mathf.Sin(m_PatrolRandDegree);

            if (m_NavAgent.CalculatePath(m_PatrolNewPos, m_NavMeshPathFind))
            {
                Nav_Destination(m_PatrolNewPos, m_walkSpeed, true);
                SetAnimationStateId(m_AniIdMove);
                m_bPatrolArrived = false;
            }

            return;
        }

        if (Nav_Remaining())
        {
            m_bPatrolArrived = true;
            SetAnimationStateId(m_AniIdStand, false, 1, false, false);
            Nav_Stop(1);
            // Integer Random.Range(0, 4) adds 0 to 3 seconds, so the pause lasts 2 to 5 s.
            m_PatrolIdleTime = m_Timer + 2.0f + UnityEngine.Random.Range(0, 4);
        }
    }

    /// <summary>
    /// Timed melee loop: an optional pause, then attack if in range or chase, and after each attack
    /// a 3 to 5 s pause followed by a 50% chance to wander elsewhere. Ranged monsters go to the _BK
    /// variant instead.
    /// </summary>
    void UpdateAiFollowAttack()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (!m_Target)
        {
            m_NoTargetTick++;
            return;
        }
        m_NoTargetTick = 0;

        if (m_AttackShoot)
        {
            UpdateAiFollowAttack_BK();
            return;
        }

        switch (m_AiState)
        {
            case E_AISTATE.EAIS_BEGIN:
                m_AiRandNum = UnityEngine.Random.Range(0, 100);
                // A roll of 0 to 32 out of 0 to 99 gives a 33% chance to pause 2 to 4 s before
                // engaging.
                if (m_AiRandNum < 33)
                {
                    AiActionIdle(2.0f, 2.0f);
                    m_AiState = E_AISTATE.EAIS_IDLE1;
                }
                else
                {
                    m_AiState = E_AISTATE.EAIS_A_F;
                }
                break;
            case E_AISTATE.EAIS_IDLE1:
                if (m_AiIdleEndTime < m_Timer)
                {
                    m_AiState = E_AISTATE.EAIS_A_F;
                }
                break;
            case E_AISTATE.EAIS_A_F:
                if (DistOf2D(transform.position, m_Target.position) <= m_AttackRange)
                {
                    AiActionAttack();
                    m_AiState = E_AISTATE.EAIS_ATTACK;
                }
                else
                {
                    AiActionFollow();
                    m_AiState = E_AISTATE.EAIS_FOLLOW;
                }
                break;
            case E_AISTATE.EAIS_ATTACK:
                if (m_bAttackEnd)
                {
                    m_bAttackEnd = false;
                    AiActionIdle(3.0f, 2.0f);
                    m_AiState = E_AISTATE.EAIS_IDLE3;
                }
                break;
            case E_AISTATE.EAIS_FOLLOW:
                if (Nav_Remaining())
                {
                    if (DistOf2D(transform.position, m_Target.position) <= m_AttackRange)
                    {
                        AiActionAttack();
                        m_AiState = E_AISTATE.EAIS_ATTACK;
                    }
                    else
                    {
                        AiActionIdle(1.0f, 1.0f);
                        m_AiState = E_AISTATE.EAIS_IDLE2;
                    }
                }
                break;
            case E_AISTATE.EAIS_IDLE2:
                if (m_AiIdleEndTime < m_Timer)
                {
                    m_AiState = E_AISTATE.EAIS_A_F;
                }
                break;
            case E_AISTATE.EAIS_IDLE3:
                if (m_AiIdleEndTime < m_Timer)
                {
                    m_AiRandNum = UnityEngine.Random.Range(0, 100);
                    if (m_AiRandNum < 50)
                    {
                        AiActionGoOther();
                        m_AiState = E_AISTATE.EAIS_GOOTHER;
                    }
                    else if (m_AtkInterval > 0f && m_Timer < m_AtkInterval)
                    {
                        m_AiState = E_AISTATE.EAIS_A_CD;
                    }
                    else
                    {
                        m_AiState = E_AISTATE.EAIS_A_F;
                    }
                }
                break;
            case E_AISTATE.EAIS_GOOTHER:
                if (Nav_Remaining())
                {
                    AiActionIdle(2.0f, 2.0f);
                    m_AiState = E_AISTATE.EAIS_IDLE1;
                }
                break;
            case E_AISTATE.EAIS_A_CD:
                if (m_Timer < m_AtkInterval)
                {
                    m_AiState = E_AISTATE.EAIS_A_F;
                }
                break;

            default:
                m_AiRandNum = UnityEngine.Random.Range(0, 100);
                if (m_AiRandNum < 33)
                {
                    AiActionIdle(2.0f, 2.0f);
                    m_AiState = E_AISTATE.EAIS_IDLE1;
                }
                else
                {
                    m_AiState = E_AISTATE.EAIS_A_F;
                }
                break;
        }
    }

    /// <summary>
    /// Stops and stands until m_Timer passes fmin plus a random 0 to fmax seconds; AiActionIdle(3,
    /// 2) waits 3 to 5 s.
    /// </summary>
    void AiActionIdle(float fmin, float fmax)
    {
        Nav_Stop(1);
        m_AiIdleEndTime = m_Timer + fmin + UnityEngine.Random.Range(0.0f, fmax);
        SetAnimationStateId(m_AniIdStand, false, 1, false, false);
    }

    /// <summary>
    /// Chases with a stopping distance of 1 so the monster closes in fully.
    /// </summary>
    void AiActionFollow()
    {
        Nav_StopDist(1);
        Nav_Destination(m_Target.position, m_runSpeed, true, 1);
        SetAnimationStateId(m_AniIdRun, false, 1, false, false);
    }

    /// <summary>
    /// Tries a forced skill, then a ready skill, and falls back to the normal attack; in every case
    /// the monster then turns toward the target.
    /// </summary>
    void AiActionAttack()
    {
        Nav_Stop(0);
        m_nSkIdx = -1;

        bool bPerfomSkill = false;

        if (m_bSkillSilence == false && m_PreCastSkill == false)
        {
            bPerfomSkill = PerformCanSkill();

            if (bPerfomSkill == false)
            {
                bPerfomSkill = PerformSkills();
            }
        }

        if (bPerfomSkill == false)
        {
            PerformNormalAttack();
        }

        BeginFaceToTarget(m_Target.position, string.Empty);
    }

    /// <summary>
    /// Picks a point on the same ring as patrol but around the current position and runs there; if
    /// no path exists it only logs.
    /// </summary>
    void AiActionGoOther()
    {
        int nRandrange = UnityEngine.Random.Range(m_PatrolRange2, m_PatrolRange);
        float fDegree = UnityEngine.Random.Range(0, m_2pi);
        Vector3 vTo = transform.position;
        vTo.x += nRandrange * Mathf.Cos(fDegree);
        vTo.z += nRandrange * Mathf.Sin(fDegree);

        if (m_NavAgent.CalculatePath(vTo, m_NavMeshPathFind))
        {
            Nav_StopDist(1);
            Nav_Destination(vTo, m_runSpeed, true, 1);
            SetAnimationStateId(m_AniIdRun, false, 1, false, false);
        }
        else
        {
            print("AiActionGoOther CalculatePath false");
        }
    }

    /// <summary>
    /// Main chase-and-attack loop: periodic skill attempts, attack cooldown handling, path refresh
    /// every 15 calls, and in range either a line-of-sight detour or a normal attack once facing
    /// the target.
    /// </summary>
    void UpdateAiFollowAttack_BK()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (!m_Target)
        {
            return;
        }

        if (m_nNavRun == 1)
        {
            Nav_Resume();
        }

        m_Skilled = false;

        if (m_CheckSkillTick >= 10)
        {
            m_Skilled = AiCheckPerformSkill();
            m_CheckSkillTick = 0;
        }
        else
        {
            m_CheckSkillTick++;
        }

        // A skill just started, so the agent stops and this frame does nothing else.
        if (m_Skilled)
        {
            Nav_Stop(0);
            return;
        }

        m_curInAttackDist = InAttackDist();

        // During attack cooldown a ranged monster circles the target and a melee monster turns
        // toward it.
        if (m_AtkInterval > 0f && m_Timer < m_AtkInterval)
        {
            if (m_AttackShoot)
            {
                UpdateArroundTarget();
            }
            else
            {
                FaceToTarget(m_Target, true);
            }
            m_preInAttackDist = m_curInAttackDist;
            return;
        }

        m_AtkInterval = 0;

        // Circling ends once the previous call found the target out of range.
        if (m_ArroundMoving)
        {
            if (m_preInAttackDist == false)
            {
                m_ArroundMoving = false;
            }
        }

        m_intTmp++;

        // Every 15 calls the path is refreshed: stop on entering range, otherwise re-aim at the
        // target's current position. Speed -1 leaves the agent speed unchanged, because
        // Nav_Destination only sets speeds above 0.
        if (m_intTmp >= 15 && m_ArroundMoving == false && m_Gotoing == false)
        {
            m_intTmp = 0;
            if (m_curInAttackDist)
            {
                if (m_preInAttackDist == false)
                {
                    Nav_Stop(1);
                    SetAnimationStateId(m_AniIdStand, false, 1, false, false);
                }
            }
            else
            {
                Nav_Destination(m_Target.position, -1f, true, 1);
                if (m_preInAttackDist)
                {
                    SetAnimationStateId(m_AniIdRun, false, 1, false, false);
                }
            }
            return;
        }

        if (m_curInAttackDist)
        {
            // A wall between monster and target sends it walking toward the target until the line
            // clears.
            if (IsObstractInView(m_Target.position))
            {
                if (m_Gotoing == false)
                {
                    GotoNewPos();
                }
                return;
            }
            else
            {
                Nav_StopDist(m_AttackRange);

                m_Gotoing = false;

                // The facing cosine 0.8 allows about 37° off the forward direction, and 0.9 for
                // shooters about 26°.
                float fdot = 0.8f;
                if (m_AttackShoot)
                {
                    fdot = 0.9f;
                }
                
				if (AInfrontB(m_Target, m_localTrans, fdot))
				{
                    Nav_Stop(0);
                    PerformNormalAttack();
				}
				else
				{
					Nav_Stop(1);
					SetAnimationStateId(m_AniIdStand, false, 1, false, false);
					FaceToTarget(m_Target, false);
				}	
            }
        }
        else
        {
            // Out of range while standing, so the chase starts again.
            if (m_curAniState == m_AniIdStand && !m_curInAttackDist)
            {
                Nav_Destination(m_Target.position, m_runSpeed, true, 1);
                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
            }            
        }

        m_preInAttackDist = m_curInAttackDist;
    }

    /// <summary>
    /// Clears the skill slot, then tries forced skills and ready skills unless silenced or already
    /// casting; returns whether one started.
    /// </summary>
    bool AiCheckPerformSkill()
    {
        m_nSkIdx = -1;

        bool bPerfomSkill = false;

        if (m_bSkillSilence == false && m_PreCastSkill == false)
        {
            bPerfomSkill = PerformCanSkill();

            if (bPerfomSkill == false)
            {
                bPerfomSkill = PerformSkills();
            }
        }

        return bPerfomSkill;
    }

    /// <summary>
    /// Fight logic for monsters that never move. ncheck 1 means a target is in attack range: cast a
    /// skill or attack when facing it. ncheck 2 means only in view: turn toward it. ncheck 0 means
    /// nothing to do.
    /// </summary>
    void UpdateAiStandAttack()
    {
        if (m_Sleepby && m_SleepActive == false)
        {
            return;
        }

        int ncheck = 0;

		// Targets that left the hero layer are dropped, so the overlap scans below pick a new one.
		if (m_Target != null && m_Target.gameObject.layer != LayerDefine.HeroLayer)
		{
			m_Target = null;
		}
		
        if (m_Target)
        {
            float fdist = DistToTarget(m_Target, true);
            if (fdist <= m_AttackRange)
            {
                ncheck = 1;
            }
            else if (fdist < m_ViewRang)
            {
                // A tracked target beyond attack range is replaced by the first player collider
                // within attack range, if any.
                Collider[] dets = Physics.OverlapSphere(m_localTrans.position, m_AttackRange, m_playerLayer);
                if (dets.Length > 0)
                {
                    m_Target = dets[0].transform;
                    ncheck = 1;
                }
                else
                {
                    ncheck = 2;
                }
            }
        }
        else
        {
            Collider[] dets = Physics.OverlapSphere(m_localTrans.position, m_AttackRange, m_playerLayer);
            if (dets.Length > 0)
            {
                m_Target = dets[0].transform;
                ncheck = 1;
            }
            else
            {
                Collider[] det2 = Physics.OverlapSphere(m_localTrans.position, m_ViewRang, m_playerLayer);
                if (det2.Length > 0)
                {
                    m_Target = det2[0].transform;
                    ncheck = 2;
                }
                else
                {
                    ncheck = 0;
                }
            }
        }

        if (ncheck == 2)
        {
            FaceToTarget(m_Target, false);
        }
        else if (ncheck == 1)
        {
            bool bSkilled = false;

            if (m_bSkillSilence == false)
            {
                bSkilled = PerformCanSkill();

                if (bSkilled == false)
                {
                    bSkilled = PerformSkills();
                }
            }

            if (bSkilled == true)
            {
                return;
            }

            float fdot = 0.8f;
            if (m_AttackShoot)
            {
                fdot = 0.9f;
            }

            // The normal attack here sets slot 0 and plays its animation directly, without the
            // skill-index message that PerformNormalAttack sends.
            if (AInfrontB(m_Target, m_localTrans, fdot))
            {
                if (m_AtkInterval > 0f && m_Timer < m_AtkInterval)
                {
                    return;
                }

                m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[0].m_nSkId);
                m_nSkIdx = 0;
                SetAnimationStateId(m_SkillInfos[0].m_Ani0Id, true);
                // With m_AttackInterval 1 and m_AttackRandInterval 3, integer Random.Range adds 0
                // to 2, so the next attack comes 1 to 3 s later.
                m_AtkInterval = m_Timer + m_AttackInterval + UnityEngine.Random.Range(0, m_AttackRandInterval);
            }
            else
            {
                FaceToTarget(m_Target, false);
            }
        }
    }

    void RunNavAgent()
    {
        if (m_nNavRun == 0)
        {
            m_nNavRun = 1;
        }
    }

    /// <summary>
    /// Dot product of Tb's forward with the unit direction from Tb to Ta, height included; fdot 0.8
    /// accepts Ta within about 37° of straight ahead.
    /// </summary>
    public bool AInfrontB(Transform Ta, Transform Tb, float fdot)
    {
        Vector3 v2T = Ta.transform.position - Tb.position;
        v2T.Normalize();

        Vector3 vForward = Tb.forward;
        vForward.Normalize();
        if (Vector3.Dot(vForward, v2T) >= fdot)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same idea as InAttackDist plus a facing test, but it uses a strict less-than against the
    /// attack range.
    /// </summary>
    bool CanAttack()
    {
        if (!m_Target)
        {
            return false;
        }

        if (m_bDieing)
        {
            return false;
        }

        Vector3 vecTarget = m_Target.position;
        vecTarget.y = 0;

        Vector3 vecMe = m_localTrans.position;
        vecMe.y = 0;

        float fdist = DistOf2D(vecTarget, vecMe);

        if (fdist < m_AttackRange)
        {
            float fdot = 0.8f;
            if (m_AttackShoot)
            {
                fdot = 0.9f;
            }

            if (AInfrontB(m_Target, m_localTrans, fdot))
            {
                return true;
            }

            return false;
        }

        return false;
    }

    bool InAttackDist()
    {
        if (!m_Target)
        {
            return false;
        }

        if (m_bDieing)
        {
            return false;
        }

        float fdist = DistOf2D(m_Target.position, m_localTrans.position);

        if (fdist <= m_AttackRange)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// XZ distance from this monster to m_Target.
    /// </summary>
    float DistToTarget(Transform tr, bool IgnoreY)
    {
        Vector3 vecTarget = m_Target.position;
        if (IgnoreY)
        {
            vecTarget.y = 0;
        }

        Vector3 vecMe = m_localTrans.position;
        if (IgnoreY)
        {
            vecMe.y = 0;
        }

        return DistOf2D(vecTarget, vecMe);
    }

    /// <summary>
    /// Applies the current skill's attack. Shooting skills spawn a pooled bullet: type 3 at the
    /// target, type 2 unrotated at the bullet point, others along the monster's forward. Other
    /// skills test players directly with CheckHitted. m_nSkIdx must point at a valid slot.
    /// </summary>
    public void AttackTarget()
    {
        if (m_Target == null)
        {
            return;
        }

        if (m_CurSkillData != null && m_CurSkillData.m_nShoot > 0)
        {
            GameObject ObjShoot = GetBulletPre(m_SkillInfos[m_nSkIdx].m_BulletId);

            if (ObjShoot != null)
            {
                Vector3 vFrom;
                Quaternion vDir = Quaternion.identity;

                if (m_CurSkillData.m_nShoot == 3)
                {
                    vDir = Quaternion.identity;
                    vFrom = m_Target.transform.position;
                }
                else if (m_CurSkillData.m_nShoot == 2)
                {
                    vDir = Quaternion.identity;
                    if (m_SkillInfos[m_nSkIdx].m_BulletPos)
                    {
                        vFrom = m_SkillInfos[m_nSkIdx].m_BulletPos.position;
                    }
                    else
                    {
                        vFrom = m_localTrans.position;
                        vFrom.y += 0.6f;
                    }
                }
                else
                {
                    vDir = Quaternion.LookRotation(m_localTrans.forward, Vector3.up);
                    if (m_SkillInfos[m_nSkIdx].m_BulletPos)
                    {
                        vFrom = m_SkillInfos[m_nSkIdx].m_BulletPos.position;
                    }
                    else
                    {
                        vFrom = m_localTrans.position;
                        vFrom.y += 0.6f;
                    }
                }

                // CreateObject with -1 leaves the bullet to its own FireThing settings instead of
                // a timed return to the pool.
                GameObject objB = ObjectPool.poolHandle.CreateObject(ObjShoot, vFrom, vDir, -1);

                FireThing myFire = objB.GetComponent<FireThing>();
                if (myFire)
                {
                    myFire.m_bPlayer = false;
                    myFire.m_Shooter = this.gameObject;
                    myFire.m_AutoDestroy = false;
                    myFire.CriticalValue = this.CriticalValue;
                    myFire.AttackType = m_CurSkillData.m_AttackType;

                    myFire.m_pow = GetAttackPowValue();
                    myFire.m_AutoAim = m_CurSkillData.m_BulletAuto;

                    myFire.m_shootObjId = m_RoleData.RoleID;
                    myFire.m_skid = m_CurSkillData.m_Id;

                    if (m_Target != null)
                    {
                        myFire.SetFaceTarget(m_Target.gameObject);
                    }
                }
            }

            return;
        }
        else
        {
            if (m_Target && m_CurSkillData != null)
            {
                CheckHitted(m_CurSkillData.m_DmgRangeType, m_CurSkillData.m_DmgRange, m_CurSkillData.m_FanCos);
            }
        }
    }

    /// <summary>
    /// Finds living players in the skill's area. Type 1 is a cone within nDist and cosine
    /// nFanDegree; type 2 a circle; type 3 a strip ahead whose full width is m_FanCos; any other
    /// type a cone of cosine 0.6. Each player hit may be knocked back and buffed, and the master
    /// reports all hit ids in one message.
    /// </summary>
    public void CheckHitted(int nType, int nDist, float nFanDegree)
    {
        List<int> lstIDS = new List<int>();

        if (nType == 1)
        {
            Vector3 vSelf = transform.forward;
            float fdotV = 0f;
            Vector3 vPlayerSelf = Vector3.zero;

            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player == null)
                    continue;

                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0 && player.gameObject.layer != 0 && DistOf2D(transform.position, player.transform.position) <= nDist)
                {
                    vPlayerSelf  = player.transform.position - gameObject.transform.position;
                    vPlayerSelf.Normalize();
                    fdotV        =  Vector3.Dot(vSelf, vPlayerSelf);
                    if (fdotV >= nFanDegree)
                    {
                        if (m_CurSkillData.m_HitFlyForce > 0)
                        {
                            player.BeHitFly(this.gameObject, m_CurSkillData.m_HitFlyForce);
                        }
                        if (player.m_RoleData != null)
                        {
                            lstIDS.Add(player.m_RoleData.RoleID);
                        }

                        if (m_bIsMasterMonster && m_CurSkillData.m_BuffOnAttack && m_CurSkillData.m_BuffId > 0)
                        {
                            BuffController tBc = player.gameObject.GetComponent<BuffController>();
                            if (tBc)
                            {
                                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true);
                            }
                        }
                    }
                }
            }
        }
        else if (nType == 2)
        {
            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0 && player.gameObject.layer != 0 && DistOf2D(transform.position, player.transform.position) <= nDist)
                {
                    if (m_CurSkillData.m_HitFlyForce > 0)
                    {
                        player.BeHitFly(this.gameObject, m_CurSkillData.m_HitFlyForce);
                    }
                    if (player.m_RoleData != null)
                    {
                        lstIDS.Add(player.m_RoleData.RoleID);
                    }

                    if (m_bIsMasterMonster && m_CurSkillData.m_BuffOnAttack && m_CurSkillData.m_BuffId > 0)
                    {
                        BuffController tBc = player.gameObject.GetComponent<BuffController>();
                        if (tBc)
                        {
                            tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true);
                        }
                    }
                }
            }
        }
        else if (nType == 3)
        {
            Vector3 vSelf = transform.forward;
            vSelf.Normalize();
            float fdotV = 0f;
            Vector3 vPlayerSelf = Vector3.zero;

            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0 && player.gameObject.layer != 0)
                {
                    vPlayerSelf = player.transform.position - gameObject.transform.position;
                    vPlayerSelf.Normalize();
                    fdotV = Vector3.Dot(vSelf, vPlayerSelf);

                    if (fdotV < 0)
                    {
                        continue;
                    }

                    // For the strip: a player 4 units away with cosine 0.8 lies 3.2 ahead and 2.4
                    // to the side, so it is hit when the length is at least 2.7 (3.2 ≤ nDist +
                    // 0.5) and the width at least 4.8.
                    float fdistMM = DistOf2D(transform.position, player.transform.position);
                    float fdistDoc = fdistMM * fdotV;
                    if (fdistDoc > nDist + 0.5f)
                    {
                        continue;
                    }

                    float fdistLine = Mathf.Sqrt(fdistMM * fdistMM - fdistDoc * fdistDoc);

                    if (fdistLine * 2  <= m_CurSkillData.m_FanCos)
                    {
                        if (m_CurSkillData.m_HitFlyForce > 0)
                        {
                            player.BeHitFly(this.gameObject, m_CurSkillData.m_HitFlyForce);
                        }
                        if (player.m_RoleData != null)
                        {
                            lstIDS.Add(player.m_RoleData.RoleID);
                        }

                        if (m_bIsMasterMonster && m_CurSkillData.m_BuffOnAttack && m_CurSkillData.m_BuffId > 0)
                        {
                            BuffController tBc = player.gameObject.GetComponent<BuffController>();
                            if (tBc)
                            {
                                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Vector3 vSelf = transform.forward;
            float fdotV = 0f;
            Vector3 vPlayerSelf = Vector3.zero;

            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0 && player.gameObject.layer != 0 && DistOf2D(transform.position, player.transform.position) <= nDist)
                {
                    vPlayerSelf = player.transform.position - gameObject.transform.position;
                    vPlayerSelf.Normalize();
                    fdotV = Vector3.Dot(vSelf, vPlayerSelf);
                    if (fdotV >= 0.6)
                    {
                        if (m_CurSkillData.m_HitFlyForce > 0)
                        {
                            player.BeHitFly(this.gameObject, m_CurSkillData.m_HitFlyForce);
                        }
                        if (player.m_RoleData != null)
                        {
                            lstIDS.Add(player.m_RoleData.RoleID);
                        }

                        if (m_bIsMasterMonster && m_CurSkillData.m_BuffOnAttack && m_CurSkillData.m_BuffId > 0)
                        {
                            BuffController tBc = player.gameObject.GetComponent<BuffController>();
                            if (tBc)
                            {
                                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true);
                            }
                        }
                    }
                }
            }
        }

        // Only the master reports hits and fires attack events.
        if (!m_bIsMasterMonster)
        {
            return;
        }

        if (lstIDS.Count > 0)
        {
            NetSendAttackEvent(lstIDS, m_CurSkillData.m_Id, m_SkillInfos[m_nSkIdx].m_ShoujiEffectID);
            ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_Attack, 0);
        }
    }

    /// <summary>
    /// Damage = (base + random 0 to m_RndDmgValue) × m_AttackPow / 100 × m_RateDmg, doubled on a
    /// critical roll. The first product is integer division, so 111 × 50 / 100 gives 55. A roll of
    /// 0 to 99 at most CriticalValue crits, so 10 doubles on 11 of 100 rolls.
    /// </summary>
    public float GetAttackPowValue()
    {
        int nRand = m_CurSkillData.m_DmgValue + UnityEngine.Random.Range(0, m_CurSkillData.m_RndDmgValue + 1);
        float fValue = nRand * m_AttackPow / 100 * m_RateDmg;

        int nCritical = UnityEngine.Random.Range(0, 100);
        if (nCritical <= CriticalValue)
        {
            fValue *= 2;
        }

        return fValue;
    }
	
	/// <summary>
	/// Non-immediate mode turns 30% of the remaining angle per call. Immediate mode starts turning
	/// only once the target is more than about 72° off (cosine 0.3 or less), then keeps turning
	/// each call until forward matches. Vector3 equality in Unity is approximate, so the turn does
	/// end.
	/// </summary>
	public void FaceToTarget( Transform targetCur, bool Immid = false)
	{
		if (!Immid)
		{
			m_Faceing = false;
			vdir_t1 = targetCur.position - m_localTrans.position;
			vdir_t1.y = 0;
			vdir_t1.Normalize();

			if (m_localTrans.forward != vdir_t1)
			{
				m_localTrans.rotation = Quaternion.Slerp(m_localTrans.rotation, Quaternion.LookRotation(vdir_t1), 0.3f);
			}
		}
		else
		{
			Vector3 vDir = targetCur.position - transform.position;
			vDir.y = 0;
			vDir.Normalize();

			m_FaceTragetRotVector = vDir;
			m_FaceTargetRot = Quaternion.LookRotation(vDir);

			if (m_Faceing)
			{
				m_localTrans.rotation = Quaternion.Slerp(m_localTrans.rotation, m_FaceTargetRot, 0.3f);
				if (m_localTrans.forward == m_FaceTragetRotVector)
				{
					m_Faceing = false;
				}
			}
			else
			{				
				float fdotV = Vector3.Dot(vDir, transform.forward);
				if (fdotV <= 0.3)
				{
					m_Faceing = true;
				}
			}
		}
	}

    /// <summary>
    /// Fires hurt events on every hit. The hurt animation plays only when the attacker is the
    /// current target or there is none, the hurt cooldown has passed, and the monster is standing,
    /// moving or running; it then also stops the agent and cancels detours and scripted moves.
    /// </summary>
    public void DoHurted()
    {
        if (m_bDieing)
        {
            return;
        }

        ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_Hurted, 0);

        if (m_Target != null && m_Target.gameObject != m_Health.m_Attacker)
        {
            return;
        }

        if (m_Timer < m_NextHurtCDTime)
        {
            return;
        }

        if (m_curAniState == m_AniIdRun || m_curAniState == m_AniIdStand || m_curAniState == m_AniIdMove)
        {
            if (m_AniScript != null && m_AniIdHurted >= 0)
            {
                SetAnimationStateId(m_AniIdHurted, false);
                Nav_Stop(0);
                m_Gotoing = false;
                m_DoMoving = false;
            }
        }
    }

    /// <summary>
    /// Only raises the signal; the death itself starts in BeginDie on the next Update. Active hit
    /// effects are hidden and buffs cleared right away.
    /// </summary>
    public void DoDie()
    {
        m_bDieSignal = true;
        for (int i = 0; i < 3;++i )
        {
            if (m_HitEffectObj[i] != null && m_HitEffectObj[i].activeSelf)
            {
                m_HitEffectObj[i].SetActive(false);
            }
        }

        if (m_buffCtrl)
        {
            m_buffCtrl.ClearAll();
        }

    }

    /// <summary>
    /// Starts death: no more hits, death events, death animation, agent stopped and disabled, and a
    /// knockback direction away from the last attacker. m_bDieing is set after SetAnimationStateId,
    /// because that method ignores calls once it is true.
    /// </summary>
    public void BeginDie()
    {
        collider.enabled = false;
        
		// stop chase
		m_DoMoving = false;

        ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_OnDie, 0);
        SetAnimationStateId(m_AniIdDie);
        Nav_Stop(0);
        Nav_Enable(false);

        if (m_Health.m_Attacker)
        {
            Vector3 vFrFrom = transform.position - m_Health.m_Attacker.transform.position;
            vFrFrom.y = 0;
            m_HitFlyMoveDir = vFrFrom.normalized;
        }

        m_bDieing = true;

        // A prepared bullet object for a shooting skill in its main phase is hidden so it does not
        // outlive the caster.
        if (m_nSkIdx > 0 && m_SkState == 2 && m_CurSkillData.m_nShoot > 0 && m_SkillInfos[m_nSkIdx].m_BulletIsObj && m_SkillInfos[m_nSkIdx].m_preBullet)
        {
            m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(false);
        }

		// Outside survival and Nian modes an end monster's death runs in slow motion at 0.2.
		// Invoke counts scaled time, so the 3 s reset takes about 15 real seconds unless DieAniEnd
		// resets the scale first.
		if ( m_Health != null && m_Health.IsEndMonster && SurvivalController.Instance == null && NianController.Instance == null )
		{            
            Time.timeScale = 0.2f;
            
            Invoke( "ReSetTimeScale", 3.0f );
		}
    }

    void ReSetTimeScale()
    {
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// true stops the knockback, false starts the full m_DieMoveMaxForce slide.
    /// </summary>
    public void ResetDieMoveForce(bool bZero)
    {
        if (bZero)
        {
            m_HitFlyMoveForce = 0;
        }
        else
        {
            m_HitFlyMoveForce = m_DieMoveMaxForce;
        }
    }

    /// <summary>
    /// End of an attack or skill animation. Sets the end flag for the timed follow-attack loop,
    /// hides a prepared bullet, clears the skill state and returns to stand. When the attack is
    /// still on cooldown and a cooldown animation exists, that animation plays instead on a 1 in 5
    /// roll.
    /// </summary>
    public void AttackAniEnd()
    {
        m_bAttackEnd = true;

        if (m_bDieing)
        {
            return;
        }

        if (m_Fainting)
        {
            return;
        }

        if (m_SkillInfos[m_nSkIdx].m_BulletIsObj && m_SkillInfos[m_nSkIdx].m_preBullet)
        {
            m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(false);
        }

        m_SkState = 0;
        m_CurrentSkBullet = null;
        m_nSkIdx = -1;
        m_CurSkillData = null;

        if (m_Timer < m_AtkInterval)
        {
            if (m_AniIdCd > 0)
            {
                int nrand = UnityEngine.Random.Range(0, 5);
                if (nrand == 0)
                {
                    SetAnimationStateId(m_AniIdCd);
                }
                else
                {
                    SetStandLocal();
                }
            }
            else
            {
                SetStandLocal();
            }
        }
        else
        {
            SetStandLocal();
        }
    }

    /// <summary>
    /// Starts the hurt cooldown and restarts the timed follow-attack loop from its first state.
    /// </summary>
    public void HurtedAniEnd()
    {
        if (m_bDieing)
        {
            return;
        }

        m_NextHurtCDTime = m_Timer + m_HurtCDTime;
        SetStandLocal();
        m_AiState = E_AISTATE.EAIS_BEGIN;
    }

    /// <summary>
    /// Order matters: clear the dying flag, restore time scale, notify onDie, fade or signal
    /// destruction, then re-arm one-shot events so a pooled reuse starts with all events live.
    /// </summary>
    public void DieAniEnd()
    {
        m_bDieing = false;

		if ( m_Health != null && m_Health.IsEndMonster )
		{			
            Time.timeScale = 1.0f;
		}

        if (onDie != null)
        {
            onDie(this);
        }

        if (m_BodyRenders.Length > 0)
        {
            m_AniScript.Stop();
            BeginDisappear();
        }
        else if (m_DestroyObj != null)
        {
            m_DestroyObj.OnSignal();
        }

        ClearOnDie();
    }

    /// <summary>
    /// Swaps every body material to the transparent shader at alpha 0.7; UpdateDisappear lowers it
    /// to 0.
    /// </summary>
    public void BeginDisappear()
    {
        m_disappearing = true;
        m_tmpa = 0.7f;

        for (int i = 0; i < m_BodyRenders.Length;++i )
        {
            for (int j = 0; j < m_BodyRenders[i].sharedMaterials.Length; j++)
            {
                m_BodyRenders[i].materials[j].shader = shader2;
            }
        }
    }

    /// <summary>
    /// Restores alpha 1 and the original shaders before signalling destruction, so a pooled monster
    /// looks normal when reused.
    /// </summary>
    public void EndDisappear()
    {
        m_disappearing = false;

        for (int i = 0; i < m_BodyRenders.Length; ++i)
        {
            for (int j = 0; j < m_BodyRenders[i].sharedMaterials.Length; j++)
            {
                m_tmpColor   = m_BodyRenders[i].materials[j].color;
                m_tmpColor.a = 1.0f;
                m_BodyRenders[i].materials[j].color = m_tmpColor;
                m_BodyRenders[i].materials[j].shader = m_ShaderBk[i][j];
            }
        }

        if (m_BeTargetFlag)
        {
            m_BeTargetFlag.SetActive(false);
        }

        if (m_DestroyObj != null)
        {
            m_DestroyObj.OnSignal();
        }
    }

    public void ResetShader()
    {
        for (int i = 0; i < m_BodyRenders.Length; ++i)
        {
            for (int j = 0; j < m_BodyRenders[i].sharedMaterials.Length; j++)
            {
                m_BodyRenders[i].materials[j].shader = m_ShaderBk[i][j];
            }
        }
    }

    /// <summary>
    /// Alpha drops by m_DisappearSpeed per second, clamped at 0; with speed 1 the 0.7 start takes
    /// 0.7 s, and EndDisappear runs on the next call.
    /// </summary>
    public void UpdateDisappear()
    {
        if (m_tmpa <= 0)
        {
            EndDisappear();
            return;
        }

        m_tmpa -= Time.deltaTime * m_DisappearSpeed;
        if (m_tmpa < 0)
        {
            m_tmpa = 0;
        }

        for (int i = 0; i < m_BodyRenders.Length; ++i)
        {
            for (int j = 0; j < m_BodyRenders[i].sharedMaterials.Length; j++)
            {
                m_tmpColor = m_BodyRenders[i].materials[j].color;
                m_tmpColor.a = m_tmpa;
                m_BodyRenders[i].materials[j].color = m_tmpColor;
            }
        }
    }

    public void BeginHurtMove()
    {
        if (m_bDieing)
        {
            return;
        }

        RaycastHit hinfo;
        Physics.Raycast(m_localTrans.position, -m_localTrans.forward, out hinfo, 2);
        if (hinfo.collider && hinfo.collider.gameObject.layer != LayerDefine.MonsterLayer)
        {
            return;
        }
    }

    public void EndHurtMove()
    {
    }

    /// <summary>
    /// After the cooldown animation the monster switches to running.
    /// </summary>
    public void CdAniEnd()
    {
        if (m_bDieing)
        {
            return;
        }

        SetAnimationStateId(m_AniIdRun);
    }

    /// <summary>
    /// Fires the current skill's bullet. A bullet object placed on the model is switched on and
    /// armed. Otherwise a pooled prefab is spawned at the bullet point or 0.6 above the monster,
    /// facing forward unless the skill's shoot type is 2. Chain-lightning bullets get the target's
    /// damage effect point.
    /// </summary>
    public void ShootBullet()
    {

        if (m_nSkIdx == -1)
        {
            return;
        }

        if (m_SkillInfos[m_nSkIdx].m_BulletIsObj)
        {
            if (m_SkillInfos[m_nSkIdx].m_preBullet == null)
            {
                return;
            }

            m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(true);

            FireThing myFire = m_SkillInfos[m_nSkIdx].m_preBullet.GetComponent<FireThing>();
            if (myFire)
            {
                myFire.m_bPlayer      = false;
                myFire.m_Shooter      = this.gameObject;
                myFire.m_AutoDestroy  = false;
                myFire.m_pow          = GetAttackPowValue();
                myFire.CriticalValue  = this.CriticalValue;
                myFire.AttackType     = m_CurSkillData.m_AttackType;
                myFire.m_AutoAim      = m_CurSkillData.m_BulletAuto;

                myFire.m_shootObjId = m_RoleData.RoleID;
                myFire.m_skid = m_SkillInfos[m_nSkIdx].m_nSkId;
            }
            return;
        }

        GameObject ObjShoot = GetBulletPre(m_SkillInfos[m_nSkIdx].m_BulletId);
        if (ObjShoot != null)
        {
            Quaternion vDir;

            if (m_CurSkillData.m_nShoot == 2)
            {
                vDir = Quaternion.identity;
            }
            else
            {
                vDir = Quaternion.LookRotation(m_localTrans.forward, Vector3.up);
            }

            Vector3 vFrom;
            if (m_SkillInfos[m_nSkIdx].m_BulletPos)
            {
                vFrom = m_SkillInfos[m_nSkIdx].m_BulletPos.position;
            }
            else
            {
                vFrom = m_localTrans.position;
                vFrom.y += 0.6f;
            }

            GameObject objB = ObjectPool.poolHandle.CreateObject(ObjShoot, vFrom, vDir, -1);

            FireThing myFire = objB.GetComponent<FireThing>();
            if (myFire)
            {
                myFire.m_bPlayer     = false;
                myFire.m_Shooter     = this.gameObject;
                myFire.m_AutoDestroy = false;
                myFire.CriticalValue       = this.CriticalValue;

                myFire.AttackType = m_CurSkillData.m_AttackType;
                myFire.m_AutoAim = m_CurSkillData.m_BulletAuto;

                myFire.m_pow = GetAttackPowValue();
                myFire.m_shootObjId = m_RoleData.RoleID;
                myFire.m_skid = m_CurSkillData.m_Id;
                if (m_Target != null)
                {
                    myFire.SetFaceTarget(m_Target.gameObject);
                }

                // LightLink bullets aim at the target's damage effect transform when its Health
                // provides one, else at the target itself, and restart their chain count.
                LightLink ll = myFire.GetComponent<LightLink>();
                if (ll && m_Target != null)
                {
                    Transform tTr = m_Target;
                    Health thealth = m_Target.gameObject.GetComponent<Health>();
                    if (thealth && thealth.damageEffectTransform)
                    {
                        tTr = thealth.damageEffectTransform;
                    }

                    ll.SetTarget(m_Target.gameObject, tTr);
                    ll.m_PreSender = null;

                    ll.ResetCount();
                }
            }
        }
        else
        {
            print("enemy no bullet prefab!");
        }
    }

    public void PlayAttackEffect()
    {
        ShowHitEffect(m_SkillInfos[m_nSkIdx].m_HitEId1, 1);
    }

    public void StopAttackEffect()
    {
        HideHitEffect(1);
    }

    /// <summary>
    /// Halts navigation and scripted movement only; the stun itself is started by BeginFaint.
    /// </summary>
    public void DoFaint(float ftTime)
    {
        Nav_Stop(0);
        m_DoMoving = false;
    }

    /// <summary>
    /// Master only. Spawns m_PreCount minions, each of a random type when the list has more than
    /// one. The level is rolled around this monster's level: level 10 with offsets -1 and 2 gives 9
    /// to 11, since the integer Random.Range excludes its upper bound. Each minion is placed on the
    /// nav mesh near a point m_BodyR + 4 away.
    /// </summary>
    public void DoSummon()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (m_CurSkillData == null || m_CurSkillData.m_SummonInfo == null)
        {
            return;
        }

        int nPreCount = m_CurSkillData.m_SummonInfo.m_PreCount;
        int nType = 0;
        int nTypeCount = m_CurSkillData.m_SummonInfo.m_IdList.Length;
        for (int i = 0; i < nPreCount; ++i)
        {
            nType = 0;
            if (nTypeCount > 1)
            {
                nType = UnityEngine.Random.Range(0, nTypeCount);
            }

            nType = m_CurSkillData.m_SummonInfo.m_IdList[nType];
            Vector3 v3 = GetArroundPoint(m_BodyR + 4);
            if (RegionManager.Instance != null)
            {
                SummonData summonData = GameConfig.Instance.SummonDB.GetDataByID(nType);
                int nLevel = m_Health.MonsterLevel;
                nLevel = UnityEngine.Random.Range(nLevel + summonData.m_levelOffset1, nLevel + summonData.m_levelOffset2);

                RegionManager.Instance.CreateSummonMonster(v3, nType, m_bNetGame, nLevel
                    , m_nMonsterID, m_CurSkillData.m_SummonInfo.m_MaxActiveCount);
            }
        }
    }

    /// <summary>
    /// Central animation switch: ignored once dying, a negative id means stand, run and move are
    /// refused while held, and the master broadcasts changes when bSync is true. m_curAniState is
    /// updated here because the AI gates on it.
    /// </summary>
    public void SetAnimationStateId(int nId, bool bStop = false, float speedrate = 1, bool breset = false, bool bSync = true)
    {
        if (m_bDieing)
        {
            return;
        }

        if (nId < 0)
        {
            nId = m_AniIdStand;
        }

        if (m_bHolded)
        {
            if (nId == m_AniIdRun || nId == m_AniIdMove)
            {
                return;
            }
        }

        if (m_curAniState != nId && bSync && m_bNetGame && m_bIsMasterMonster)
        {
            NetSendNewAni(nId);
        }

        m_curAniState = nId;

        m_AniScript.SetAniState(nId, bStop, breset, speedrate);
    }

    /// <summary>
    /// Casts the first skill, in list order, that is off cooldown and passes both range checks.
    /// Checking cooldowns also removes expired cooldown entries.
    /// </summary>
    bool PerformSkills()
    {
        if (m_bDieing)
        {
            return false;
        }

        if (m_aValidSkills.Count <= 0)
        {
            return false;
        }

        foreach (var skX in m_aValidSkills)
        {
            if (IsSkillColdDown(skX.m_SkId) == false)
            {
                continue;
            }

            SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(skX.m_SkId);

            if (CheckCastRange(sd) == false)
            {
                continue;
            }

            if (CheckInSkillRange(sd) == false)
            {
                continue;
            }

            PerformSkillById(skX.m_SkId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same checks over the forced list; a forced skill is removed once it has been cast.
    /// </summary>
    bool PerformCanSkill()
    {
        if (m_bDieing)
        {
            return false;
        }

        for (int i = 0; i < m_SkillsCanCast.Count; i++)
        {
            if (IsSkillColdDown(m_SkillsCanCast[i]) == false)
            {
                continue;
            }

            SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillsCanCast[i]);

            if (CheckCastRange(sd) == false)
            {
                continue;
            }

            if (CheckInSkillRange(sd) == false)
            {
                continue;
            }

            PerformSkillById(m_SkillsCanCast[i]);
            m_SkillsCanCast.Remove(m_SkillsCanCast[i]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs slot 0. With an animation the monster faces the target and plays it at the attack-speed
    /// rate; without one the hit lands at once through AttackTarget. Either way attack events fire
    /// and the cooldown restarts.
    /// </summary>
    void PerformNormalAttack()
    {
        m_ArroundMoving = false;
        m_PreCastSkill = false;
        m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[0].m_nSkId);
        m_nSkIdx = 0;
        NetSendSkillIdx(0);
        if (m_SkillInfos[0].m_Ani0Id >= 0)
        {
            FaceToTarget(m_Target, false);
            SetAnimationStateId(m_SkillInfos[0].m_Ani0Id, true, m_RateAtkspeed, true);
        }
        else
        {
            AttackTarget();
        }

        ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_DoNormalAttack, 0);
       
        m_AtkInterval = m_Timer + m_AttackInterval + UnityEngine.Random.Range(0, m_AttackRandInterval);
    }

    /// <summary>
    /// Starts the skill at a given slot; m_ColdDown is in milliseconds, so 5000 gives 5 s.
    /// </summary>
    void PerformSkill(int idx)
    {
        if (idx < 0 || idx >= m_SkillInfos.Length)
        {
            print("PerformSkill out of Index " + idx + " length " + m_SkillInfos.Length);
            return;
        }

        m_nSkIdx = idx;
        m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[idx].m_nSkId);
        SetAnimationStateId(m_SkillInfos[idx].m_Ani0Id, true, 1, true);

        m_SkState = 1;
        AddSkillCold(m_SkillInfos[idx].m_nSkId, m_CurSkillData.m_ColdDown / 1000f);
    }

    /// <summary>
    /// Uses the first slot holding the skill id. Retargeting skills switch m_Target to the player
    /// CheckCastRange chose. The index is broadcast, the first animation started, phase 1 set and
    /// the cooldown recorded.
    /// </summary>
    void PerformSkillById(int id)
    {
        for (int i = 0; i < m_SkillInfos.Length; i++)
        {
            if (m_SkillInfos[i].m_nSkId == id)
            {
                m_nSkIdx        = i;
                m_CurSkillData  = GameConfig.Instance.SkillDB.GetSkillByID(id);
                if (m_CurSkillData.m_CastRetarget)
                {
                    if (m_ObjCastRetarget != null)
                    {
                        m_Target = m_ObjCastRetarget.transform;
                        print("PerformSkillById m_CastRetarget " + m_ObjCastRetarget.name);
                    }
                    else
                    {
                        print("PerformSkillById m_CastRetarget None");
                    }
                }

                m_PreCastSkill  = true;    //cast skill just canot move
                NetSendSkillIdx(i);
				SetAnimationStateId(m_SkillInfos[i].m_Ani0Id, true, 1, true);

                m_SkState = 1;
                AddSkillCold(id, m_CurSkillData.m_ColdDown / 1000f);
                return;
            }
        }
    }

    /// <summary>
    /// Ends the first skill animation. Only the master or a single-player monster picks the next
    /// animation; other copies get it through NetGetNewAni. Shooting skills spawn their bullet or
    /// show the prepared one, and a hold time of 3 s makes Update end the main phase 3 s later.
    /// </summary>
    void SkillAni0End()
    {
        if (m_nSkIdx == -1)
        {
            print("wrong call SkillAni0End when attack !");
            SetStandLocal();
            m_SkState = 0;
            return;
        }

        if (m_bNetGame == false)
        {
            SetAnimationStateId(m_SkillInfos[m_nSkIdx].m_Ani1Id, false);
        }
        else
        {
            if (m_bIsMasterMonster == true)
            {
                SetAnimationStateId(m_SkillInfos[m_nSkIdx].m_Ani1Id, false);
            }
        }

        m_SkState = 2;

        if (m_CurSkillData.m_nShoot > 0)
        {
            if (m_SkillInfos[m_nSkIdx].m_BulletIsObj == false)
            {
                GameObject ObjShoot = GetBulletPre(m_SkillInfos[m_nSkIdx].m_BulletId);
                if (ObjShoot != null)
                {
                    Vector3 vFrom = m_localTrans.position;
                    vFrom.y += 0.6f;
                    if (m_SkillInfos[m_nSkIdx].m_BulletPos)
                    {
                        vFrom = m_SkillInfos[m_nSkIdx].m_BulletPos.position;
                    }
                    m_CurrentSkBullet = Instantiate(ObjShoot, vFrom, Quaternion.identity) as GameObject;
                }
            }
            else
            {
                if (m_SkillInfos[m_nSkIdx].m_preBullet)
                {
                    m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(true);
                }
            }
        }

        if (m_CurSkillData.m_HoldTime > 0)
        {
            m_CurrentSkEndHoldTime = m_Timer + m_CurSkillData.m_HoldTime;
        }
        else
        {
            m_CurrentSkEndHoldTime = -1;
        }
    }

    /// <summary>
    /// Ends the main phase: closing animation, prepared bullet hidden, any rush stopped, phase 3.
    /// </summary>
    void SkillAni1End()
    {
        if (m_nSkIdx == -1)
        {
            SetStandLocal();
            m_SkState = 0;
            return;
        }

        if (m_bNetGame == false)
        {
            SetAnimationStateId(m_SkillInfos[m_nSkIdx].m_Ani2Id, false);
        }
        else
        {
            if (m_bIsMasterMonster == true)
            {
                SetAnimationStateId(m_SkillInfos[m_nSkIdx].m_Ani2Id, false);
            }
        }

        if (m_SkillInfos[m_nSkIdx].m_BulletIsObj && m_SkillInfos[m_nSkIdx].m_preBullet)
        {
            m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(false);
        }

        if (m_bRush)
        {
            EndRush();
        }

        m_SkState = 3;
    }

    /// <summary>
    /// Ends a held skill locally and tells the other copies, which run the same end through
    /// NetGetHoldSkillEnd.
    /// </summary>
    void SkillHoldTimeEnd()
    {
        SkillAni1End();
        if (m_bNetGame && m_bIsMasterMonster)
        {
            NetSendHoldSkillEnd();
        }
    }

    /// <summary>
    /// Destroys the non-pooled skill bullet, then ends the main phase.
    /// </summary>
    void CancleSkill()
    {
        if (m_CurrentSkBullet != null)
        {
            Destroy(m_CurrentSkBullet);
        }

        SkillAni1End();
    }

    public void HitEffect()
    {
        if (m_nSkIdx < 0 || m_nSkIdx > m_SkillInfos.Length)
        {
            return;
        }

        if (m_SkillInfos[m_nSkIdx].m_HitEId1 > 0)
        {
            ShowHitEffect(m_SkillInfos[m_nSkIdx].m_HitEId1, 0);
        }
    }

    public void HitEffect2()
    {
        if (m_nSkIdx < 0 || m_nSkIdx > m_SkillInfos.Length)
        {
            return;
        }

        if (m_SkillInfos[m_nSkIdx].m_HitEId2 > 0)
        {
            ShowHitEffect(m_SkillInfos[m_nSkIdx].m_HitEId2, 1);
        }

        return;
    }

    /// <summary>
    /// Spawns the first m_HitEffect entry whose m_nId matches, at its show point or on the monster,
    /// parented when m_IsObj is set, and stores it in slot idx. A missing asset ends the call.
    /// </summary>
    public void ShowHitEffect(int nId, int idx)
    {
        foreach (KeyParticleInfo kp in m_HitEffect )
        {
            if( kp.m_nId == nId )
            {
                GameObject prefab = GetESPre(kp.m_ESId);
                if (prefab == null)
                {
                    return;
                }

                GameObject showObj = ObjectPool.poolHandle.CreateObject(prefab, Vector3.zero, Quaternion.identity, 1);
                if (showObj != null)
                {
                    m_HitEffectObj[idx] = showObj;

                    if (kp.m_ShowPos != null)
                    {
                        showObj.transform.position = kp.m_ShowPos.position;
                        showObj.transform.rotation = kp.m_ShowPos.rotation;
                    }
                    else
                    {
                        showObj.transform.position = transform.position;
                        showObj.transform.rotation = transform.rotation;
                    }
                    if (kp.m_IsObj)
                    {
                        showObj.transform.parent = kp.m_ShowPos;
                    }
                    showObj.SetActive(true);

                    ParticleSystem pstem = showObj.GetComponentInChildren<ParticleSystem>();
                    if (pstem)
                    {   
                        pstem.Play();
                    }
                }

                break;
            }
        }

        return;
    }

    /// <summary>
    /// Stops and clears the slot's particles and returns the object to the pool.
    /// </summary>
    public void HideHitEffect(int nId)
    {
        if (nId < 0 || nId >= 3)
        {
            return;
        }

        if (m_HitEffectObj[nId] != null)
        {
            ParticleSystem pstem = m_HitEffectObj[nId].GetComponentInChildren<ParticleSystem>();
            if (pstem)
            {
                pstem.Stop();
                pstem.Clear();
            }

            ObjectPool.poolHandle.DestroyObject(m_HitEffectObj[nId]);
        }

        return;
    }


    /// <summary>
    /// Reacts to a new top-hate target. From idle or patrol it engages like a first sighting and
    /// alerts nearby monsters. In stand-attack it only swaps the target. Otherwise it chases the
    /// new target, or drops the target when given null.
    /// </summary>
    public void OnHateChange(GameObject newTag)
    {
        if (m_AiAction == MstAiAction.AiAct_Patrol || m_AiAction == MstAiAction.AiAct_Idle)
        {
            if (m_IsTreasure)
            {
                return;
            }

            m_Target = newTag.transform;
            if (m_Sleepby == true)
            {
                m_AiAction = MstAiAction.AiAct_StandAttack;
                SetAnimationStateId(m_AniIdActive, false);
            }
            else if (m_IsStand == true)
            {
                m_AiAction = MstAiAction.AiAct_StandAttack;
                SetAnimationStateId(m_AniIdStand, false);
            }
            else
            {
                Nav_Destination(m_Target.position, m_runSpeed, true, 1);
                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
                m_AiAction = MstAiAction.AiAct_FollowAttack;
                Nav_StopDist(m_AttackRange);
            }

            if (m_bNetGame)
            {
                RoleData pdata = m_Target.gameObject.GetComponent<RoleData>();
                if (pdata)
                {
                    NetSendAIChange(m_AiAction, pdata.RoleID);
                }
                else
                {
                    NetSendAIChange(m_AiAction, -1);
                }
            }

            ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_HateBegin, 0);
            if (m_bNetGame == false || m_bIsMasterMonster == true)
            {
                CallMate(newTag);
            }

            return;
        }
        else if (m_AiAction == MstAiAction.AiAct_StandAttack)
        {
            m_Target = newTag.transform;
            return;
        }

        if (newTag == null)
        {
            m_Target = null;
        }
        else
        {
            m_Target = newTag.transform;
            Nav_Destination(m_Target.position, m_runSpeed, true, 1);
            SetAnimationStateId(m_AniIdRun, false, 1, false, false);
        }
    }

    public void OnHateClear()
    {
        m_Target = null;
    }

    /// <summary>
    /// Only monsters with a stun animation can be stunned.
    /// </summary>
    public bool CanFaint()
    {
        if (m_AniIdStun > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Scripted moves and Z-runs cannot be frozen.
    /// </summary>
    public bool CanBeHold()
    {
        if (m_DoMoving)
        {
            return false;
        }

        if (m_ProcessZRuning)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stuns for tm seconds, or until EndFaint when tm is 0 or less. An invincible monster or one
    /// without a stun animation ignores it.
    /// </summary>
    public void BeginFaint(float tm)
    {
        if (m_Health.Invincible)
        {
            return;
        }

        if (m_AniIdStun <= 0)
        {
            return;
        }

        SetAnimationStateId(m_AniIdStun, false);
        Nav_Stop(0);

        m_Fainting = true;
        m_Gotoing = false;
        m_DoMoving = false;

        if (tm > 0)
        {
            m_FaintEnd = m_Timer + tm;
        }
        else
        {
            m_FaintEnd = -1;
        }
    }

    /// <summary>
    /// Ends the stun early; a living monster stands and restarts its timed follow-attack loop.
    /// </summary>
    public void EndFaint()
    {
        if (m_Fainting == false)
        {
            return;
        }

        m_Fainting = false;
        m_FaintEnd = 0;

        if (m_bDieing == false)
        {
            SetStandLocal();
            m_AiState = E_AISTATE.EAIS_BEGIN;
        }
    }

    /// <summary>
    /// End of the wake-up animation; UpdateAiStandAttack acts only after this.
    /// </summary>
    public void ActiveAniEnd()
    {
        m_SleepActive = true;
        SetStandLocal();
    }

    public void AgentRunOrMove(bool bRun)
    {
        if (bRun)
        {
            Nav_Speed(m_runSpeed);
        }
        else
        {
            Nav_Speed(m_walkSpeed);
        }
    }

    public void ChageRateOfMove(int nVal)
    {

    }

    /// <summary>
    /// Adds buff id 7 with duration -1; UnInvincible removes the same id, so the two must stay
    /// paired.
    /// </summary>
    public void Invincible()
    {
        if (m_buffCtrl)
        {
            m_buffCtrl.AddBuff(7, -1, m_RoleData.RoleID, true);
        }
    }

    public void UnInvincible()
    {
        if (m_buffCtrl)
        {
            m_buffCtrl.RemoveBuff(7, true);
        }
    }

    /// <summary>
    /// Adds damage to every armed HP-loss event and flags CheckEvent to test them. For example, 40
    /// and then 70 damage leave 110 on each such event.
    /// </summary>
    public void HpLost(int nVal)
    {
        m_bHealthEvent = true;
        for (m_nj = 0; m_nj < m_Events.Length; m_nj++)
        {
            if (m_Events[m_nj].IsDo)
            {
                continue;
            }

            if (m_Events[m_nj].m_ec == MonsterEvtCheck.Mst_EC_HpLost)
            {
                m_Events[m_nj].m_ecValue += nVal;
            }
        }
    }

    /// <summary>
    /// Fires armed events of the given type. Hurted, Attack and DoNormalAttack events fire when a
    /// roll from 0 to 99 is below m_Value0, so 30 means 30%. HateBegin and OnDie events always
    /// fire.
    /// </summary>
    void ImmediateCheckEvent(MonsterEvtCheck mec, float val)
    {
        for (m_nj = 0; m_nj < m_Events.Length; m_nj++)
        {
            if (m_Events[m_nj].IsDo)
            {
                continue;
            }

            if (m_Events[m_nj].m_ec == mec)
            {
                if (mec == MonsterEvtCheck.Mst_EC_Hurted)
                {
                    int nRand = UnityEngine.Random.Range(0, 100);
                    if (nRand < m_Events[m_nj].m_Value0)
                    {
                        TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);
                        if (m_Events[m_nj].m_Loop == false)
                        {
                            m_Events[m_nj].IsDo = true;
                        }
                    }
                }
                else if (mec == MonsterEvtCheck.Mst_EC_Attack)
                {
                    int nRand = UnityEngine.Random.Range(0, 100);
                    if (nRand < m_Events[m_nj].m_Value0)
                    {
                        TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);
                        if (m_Events[m_nj].m_Loop == false)
                        {
                            m_Events[m_nj].IsDo = true;
                        }
                    }
                }
                else if (mec == MonsterEvtCheck.Mst_EC_HateBegin)
                {
                    TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);
                    if (m_Events[m_nj].m_Loop == false)
                    {
                        m_Events[m_nj].IsDo = true;
                    }
                }
                else if (mec == MonsterEvtCheck.Mst_EC_DoNormalAttack)
                {
                    int nRand = UnityEngine.Random.Range(0, 100);
                    if (nRand < m_Events[m_nj].m_Value0)
                    {
                        TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);
                        if (m_Events[m_nj].m_Loop == false)
                        {
                            m_Events[m_nj].IsDo = true;
                        }
                    }
                }
                else if (mec == MonsterEvtCheck.Mst_EC_OnDie)
                {
                    TriggerEvent(m_Events[m_nj].m_ed, m_Events[m_nj].m_Value1, m_Events[m_nj].m_Value2);
                    if (m_Events[m_nj].m_Loop == false)
                    {
                        m_Events[m_nj].IsDo = true;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Adds a forced skill once; repeats are ignored.
    /// </summary>
    void AddCanSkill(int nId)
    {
        foreach (int i in m_SkillsCanCast)
        {
            if (i == nId)
            {
                return;
            }
        }

        m_SkillsCanCast.Add(nId);

        return;
    }

    /// <summary>
    /// Walks backward so that removing a due entry does not skip the next one.
    /// </summary>
    void UpdateNeedActiveSkill()
    {
        for (int i = m_SkillsNeedActive.Count-1; i >= 0; --i)
        {
            if (m_SkillsNeedActive[i].m_Time <= m_Timer)
            {
                ActiveSkill(m_SkillsNeedActive[i].m_SkId);
                m_SkillsNeedActive.Remove(m_SkillsNeedActive[i]);
            }
        }
    }

    /// <summary>
    /// Records or refreshes when a skill becomes ready again.
    /// </summary>
    void AddSkillCold(int nId, float tm)
    {
        int nf = 0;
        for (nf = 0; nf < m_SkillCdData.Count; nf++)
        {
            if (m_SkillCdData[nf].m_SkId == nId)
            {
                m_SkillCdData[nf].m_Time = m_Timer + tm;
                return;
            }
        }

        SkillAndTime skat = new SkillAndTime();
        skat.m_SkId = nId;
        skat.m_Time = m_Timer + tm;
        m_SkillCdData.Add(skat);
    }

    /// <summary>
    /// Returns true when the skill is ready: no entry, or an expired one, which is removed.
    /// </summary>
    bool IsSkillColdDown(int nId)
    {
        for (int i = 0; i < m_SkillCdData.Count; ++i)
        {
            if (m_SkillCdData[i].m_SkId == nId)
            {
                if (m_SkillCdData[i].m_Time <= m_Timer)
                {
                    m_SkillCdData.Remove(m_SkillCdData[i]);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Knocks the monster back from the attacker: force 0 means the full m_DieMoveMaxForce, and
    /// Update slides it along the returned direction. Needs a hurt animation; a prepared bullet of
    /// an active shooting skill is hidden.
    /// </summary>
    public void BeHitFly(GameObject Attacker, int nforce = 0)
    {
        if (m_AniIdHurted < 0)
        {
            return;
        }

        if (m_SkState > 0 && m_CurSkillData != null && m_nSkIdx >= 0 && m_CurSkillData.m_nShoot > 0 && m_SkillInfos[m_nSkIdx].m_BulletIsObj && m_SkillInfos[m_nSkIdx].m_preBullet)
        {
            m_SkillInfos[m_nSkIdx].m_preBullet.SetActive(false);
        }

        if (nforce == 0)
        {
            m_HitFlyMoveForce = m_DieMoveMaxForce;
        }
        else
        {
            m_HitFlyMoveForce = nforce;
        }
        SetAnimationStateId(m_AniIdHurted);
        Vector3 vFrFrom = transform.position - Attacker.transform.position;
        vFrFrom.y = 0;
        m_HitFlyMoveDir = vFrFrom.normalized;
    }

    /// <summary>
    /// Adds a percentage: 20 turns a rate of 1 into 1.2 and -20 brings it back.
    /// </summary>
    public void ChageRateOfDmg(int nVal)
    {
        if (nVal != 0)
        {
            m_RateDmg += nVal / 100f;
        }
    }

    public void Silence(bool bVal)
    {
        m_bSkillSilence = bVal;
    }

    /// <summary>
    /// Picks a point beside the target, 45° to 90° either way from the target-to-monster line, 1 to
    /// 1.5 attack ranges from the target, snapped to the nav mesh within 3 ranges. A new point is
    /// picked only when circling starts or the last one is reached. Agent rotation is off so the
    /// monster keeps facing the target.
    /// </summary>
    public void UpdateArroundTarget()
    {
        if (m_Target == null)
        {
            return;
        }

        if (m_ArroundMoving == false || m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance)
        {
            NavMeshHit hitNav;
            Vector3 vNewPoint = m_Target.position;
            vNewPoint.y = transform.position.y;
            Vector3 vSelfToNew = transform.position - vNewPoint;
            // Integer Random.Range gives -45 to 44; shifting by 45 away from zero yields 45 to 89
            // or -90 to -46 degrees.
            float fAngle = UnityEngine.Random.Range(-45, 45);
            if (fAngle >= 0)
            {
                fAngle += 45;
            }
            else
            {
                fAngle -= 45;
            }
            Vector3 vTo = Quaternion.AngleAxis(fAngle, Vector3.up) * vSelfToNew;
            vTo.Normalize();
            vNewPoint = vNewPoint + vTo * m_AttackRange * UnityEngine.Random.Range(1.0f, 1.5f);
            if (NavMesh.SamplePosition(vNewPoint, out hitNav, m_AttackRange * 3f, 9))
            {
                Nav_Destination(hitNav.position, m_walkSpeed, false);
                SetAnimationStateId(m_AniIdMove, false, 1, false, false);
            }            
        }
        m_ArroundMoving = true;
        m_NavAgent.updateRotation = false;
        FaceToTarget(m_Target);
    }

    /// <summary>
    /// True when an obstruction lies on the straight line to the point; zero distance also counts
    /// as blocked.
    /// </summary>
    bool IsObstractInView(Vector3 destPos)
    {
        float flen = DistOf2D(m_localTrans.position, destPos);
        if (flen <= 0 )
        {
            return true;
        }


        Vector3 vfrom = destPos - m_localTrans.position;
        vfrom.Normalize();

        Physics.Raycast(m_localTrans.position, vfrom, out m_hitInfo, flen , m_ObstructLayer);
        if (m_hitInfo.collider)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs straight at the target with stopping distance 1 to get around the obstruction.
    /// </summary>
    void GotoNewPos()
    {
        m_Gotoing = true;
        Nav_StopDist(1);
        Nav_Destination(m_Target.position, m_runSpeed, true, 0);
        SetAnimationStateId(m_AniIdMove, false, 1, false, false);
    }

    #region ControllerDef

    /// <summary>
    /// True once the agent is within its stopping distance of the destination.
    /// </summary>
    bool Nav_Remaining()
    {
        return m_NavAgent.remainingDistance <= m_NavAgent.stoppingDistance;
    }

    /// <summary>
    /// Stops a live agent. In a network game the master sends the stop and leaves the stand
    /// animation to the message; otherwise nStand 1 switches to stand locally.
    /// </summary>
    void Nav_Stop(int nStand)
    {
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_nNavRun = 0;
            m_NavAgent.Stop(true);
            if (m_bNetGame && m_bIsMasterMonster)
            {
                NetSendNavStop(nStand);
            }
            else
            {
                if (nStand == 1)
                {
                    SetAnimationStateId(m_AniIdStand, false, 1, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Copies that are not master never resume on their own.
    /// </summary>
    void Nav_Resume()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        m_nNavRun = 2;
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_NavAgent.Resume();
        }
    }

    void Nav_StopDist(float fdist)
    {
        if (m_NavAgent != null)
        {
            m_NavAgent.stoppingDistance = fdist;
        }
    }

    void Nav_Enable(bool val)
    {
        if (m_NavAgent != null)
        {
            m_NavAgent.enabled = val;
        }
    }

    bool Nav_Enabled()
    {
        if (m_NavAgent != null)
        {
            return m_NavAgent.enabled;
        }

        return false;
    }

    /// <summary>
    /// Sets the agent's destination and rotation mode, applies speed only when positive, resets the
    /// path refresh counter, resumes and broadcasts. Copies that are not master ignore it.
    /// </summary>
    void Nav_Destination( Vector3 pos, float sp, bool updateRot, int nMoveOrRun = 0)
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (m_NavAgent == null)
        {
            return;
        }

        m_NavAgent.destination = pos;
        m_NavAgent.updateRotation = updateRot;
        if (sp > 0)
        {
            Nav_Speed(sp);
        }
        m_intTmp = 0;
        m_nNavRun = 2;
        m_NavAgent.Resume();

        NetSendNavDest(pos, sp, updateRot, nMoveOrRun);
    }

    /// <summary>
    /// Receiver side of a nav destination: moves the local agent and plays the walk or run
    /// animation named by nMoveOrRun.
    /// </summary>
    void Nav_NetDest(Vector3 pos, float sp, int nRot, int nMoveOrRun)
    {
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_NavAgent.destination = pos;
            if (nRot == 0)
            {
                m_NavAgent.updateRotation = false;
            }
            else
            {
                m_NavAgent.updatePosition = true;
            }
            if (sp > 0)
            {
                Nav_Speed(sp);
            }
            m_NavAgent.Resume();
        }

        if (m_bDieing == false)
        {
            if (nMoveOrRun == 0)
            {
                SetAnimationStateId(m_AniIdMove, false, 1, false, false);
            }
            else
            {
                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
            }
        }

        m_intTmp = 0;
        m_nNavRun = 2;
    }

    /// <summary>
    /// Stores speed × m_MoveSpeedRate; while held, the value is only kept and MoveHolded applies it
    /// on release.
    /// </summary>
    public void Nav_Speed(float sp)
    {
        m_moveSpeedBk = sp * m_MoveSpeedRate;
        if (!m_bHolded && m_NavAgent != null && m_NavAgent.enabled)
        {
            m_NavAgent.speed = m_moveSpeedBk;
        }
    }

    #endregion

    #region Net

    /// <summary>
    /// Each message here has the same shape: an event type under key 244 and a Hashtable payload
    /// under key 245, whose byte keys the matching NetGet method reads back.
    /// </summary>
    void NetSendNewAni(int nId)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MONSTER_ANI);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)80, nId);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    public void NetGetNewAni(int newAniId)
    {
        if (m_bDieing)
        {
            return;
        }

        SetAnimationStateId(newAniId, false);
    }

    public void NetSendAttackPlayer(int heroID, int amount, int nbeAttackType, int nHitType)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_PLAYER_HP);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, heroID);
        hashtable.Add((byte)81, amount);
        hashtable.Add((byte)88, nbeAttackType);
        hashtable.Add((byte)106, nHitType);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Single-target attack report; the target id is a key in the nested target table.
    /// </summary>
    public void NetSendAttackEvent(int ntarget, int nskillid, int nshouji)
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, (byte)CMD_EVENT.CMDEVENT_ATTACK);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)E_DataHashtable.EDH_RoleID, m_RoleData.RoleID);
        hashtable.Add((byte)E_DataHashtable.EDH_SkillId, nskillid);
        hashtable.Add((byte)E_DataHashtable.EDH_ShoujiEffectId, nshouji);

        Hashtable hashtableList = new Hashtable();
        hashtableList.Add(ntarget, 0);

        hashtable.Add((byte)E_DataHashtable.EDH_TagList, hashtableList);
        dic.Add(245, hashtable);

        Game.Instance.SendToServer(177, dic, true);
    }

    /// <summary>
    /// Role ids become Hashtable keys, so the list must not repeat an id: Hashtable.Add throws on a
    /// duplicate key.
    /// </summary>
    public void NetSendAttackEvent(List<int> taglist, int nskillid, int nshouji)
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        if (taglist.Count > 0)
        {
            Dictionary<byte, object> dic = new Dictionary<byte, object>();

            dic.Add(244, (byte)CMD_EVENT.CMDEVENT_ATTACK);

            Hashtable hashtable = new Hashtable();
            hashtable.Add((byte)E_DataHashtable.EDH_RoleID, m_RoleData.RoleID);
            hashtable.Add((byte)E_DataHashtable.EDH_SkillId, nskillid);
            hashtable.Add((byte)E_DataHashtable.EDH_ShoujiEffectId, nshouji);

            Hashtable hashtableList = new Hashtable();
            for (int i = 0; i < taglist.Count; ++i)
            {
                hashtableList.Add(taglist[i], i);
            }

            hashtable.Add((byte)E_DataHashtable.EDH_TagList, hashtableList);
            dic.Add(245, hashtable);

            Game.Instance.SendToServer(177, dic, true);
        }
    }

    public void NetSendAIChange(MstAiAction nowAi, int nTargetId)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MONSTER_AIEVENT);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)84, (byte)nowAi);
        hashtable.Add((byte)86, nTargetId);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Applies the master's AI change on a copy, only when the action differs. A follow-attack
    /// whose target cannot be resolved returns with the new action set and the old target kept.
    /// </summary>
    public void SyncMonsterAI(Hashtable ht)
    {
        if (m_bDieing)
        {
            return;
        }

        byte ai = (byte)ht[(byte)84];
        int target = (int)ht[(byte)86];

        if ((byte)m_AiAction != ai)
        {
            m_AiAction = (MstAiAction)ai;
            switch (m_AiAction)
            {
                case MstAiAction.AiAct_Idle:
                    Nav_Stop(0);
                    break;

                case MstAiAction.AiAct_MoveTo:
                    m_moveTick = 1;
                    SetAnimationStateId(m_AniIdRun);
                    break;

                case MstAiAction.AiAct_Back:
                    m_moveTick = 1;
                    SetAnimationStateId(m_AniIdRun);
                    break;

                case MstAiAction.AiAct_Patrol:
                    m_bPatrolArrived = false;
                    Nav_Resume();

                    if (m_NavAgent != null)
                    {
                        AgentRunOrMove(false);
                        Nav_StopDist(1);
                    }

                    break;

                case MstAiAction.AiAct_FollowAttack:
                    Transform tf = RoleTransformDict.Instance.GetRoleTransform(target);
                    if (tf)
                    {
                        m_Target = tf;
                    }
                    else
                    {
                        return;
                    }
                    Nav_StopDist(m_AttackRange);

                    SetAnimationStateId(m_AniIdRun);

                    if (m_bIsMasterMonster)
                    {
                        if (m_hateControl)
                        {
                            m_hateControl.AddHateBySee(m_Target.gameObject); 
                        }
                    }

                    break;
            }
        }
    }

    public void SyncMonsterPatrol(Hashtable ht)
    {
    }

    public void NetSendNewTarget(int nTagId)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add(244, E_EV_TYPE.EV_MONSTER_NEWTARGET);
        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)86, nTagId);
        dic.Add(245, hashtable);
        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Takes the master's new target and switches to running.
    /// </summary>
    public void NetGetNewTarget(int nId)
    {
        if (m_bDieing)
        {
            return;
        }

        Transform tf = RoleTransformDict.Instance.GetRoleTransform(nId);
        if (tf)
        {
            m_Target = tf;
        }
        else
        {
            return;
        }
        SetAnimationStateId(m_AniIdRun);
    }

    /// <summary>
    /// The target id is included only when there is a target, and it is 0 when the target has no
    /// RoleData.
    /// </summary>
    void NetSendSkillIdx(int idx)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add(244, E_EV_TYPE.EV_MONSTER_SKILLID);
        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)89, idx);
        int nTarget = 0;
        if(m_Target != null )
        {
            RoleData pdata = m_Target.gameObject.GetComponent<RoleData>();
            if (pdata != null)
            {
                nTarget = pdata.RoleID;
            }
            hashtable.Add((byte)86, nTarget);
        }

        dic.Add(245, hashtable);
        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Mirrors the master's chosen skill slot after validating the index; the phase is set to 1 so
    /// the animation callbacks treat it as a cast.
    /// </summary>
    public void NetGetSkillIdx(int idx, int nTarget)
    {
        if (idx < 0)
        {
            return;
        }

        if (idx >= m_SkillInfos.Length)
        {
            return;
        }

        if (nTarget != 0)
        {
            GameObject tf = RoomObjectController.Instance.GetObjectGameObject(nTarget);
            if (tf != null)
            {
                m_Target = tf.transform;
            }
        }

        m_nSkIdx        = idx;
        m_SkState       = 1;
        m_CurSkillData  = GameConfig.Instance.SkillDB.GetSkillByID(m_SkillInfos[idx].m_nSkId);
    }

    /// <summary>
    /// Master position sync at most every 0.5 s, skipped when neither position nor facing changed
    /// by 0.01 or more since the values last stored in Game.Instance.m_MonsterSendPosData. A
    /// skipped send does not push the timer back, so the check repeats each frame.
    /// </summary>
    void NetSendPos()
    {
        if (m_Timer >= m_nextPosTime)
        {
            if (CheckSameInt(Game.Instance.m_MonsterSendPosData, transform.position, transform.forward))
            {
                return;
            }
            m_nextPosTime = m_Timer + 0.5f;
            Game.Instance.m_MonsterSendPosData[0] = transform.position.x;
            Game.Instance.m_MonsterSendPosData[1] = transform.position.z;
            Game.Instance.m_MonsterSendPosData[2] = transform.forward.x;
            Game.Instance.m_MonsterSendPosData[3] = transform.forward.z;

            Dictionary<byte, object> dic = new Dictionary<byte, object>();

            dic.Add(244, E_EV_TYPE.EV_MST_TRANS);

            Hashtable hashtable = new Hashtable();
            hashtable.Add((byte)85, m_nMonsterID);
            hashtable.Add((byte)93, transform.position.x);
            hashtable.Add((byte)94, transform.position.z);

            hashtable.Add((byte)95, transform.forward.x);
            hashtable.Add((byte)96, transform.forward.z);

            dic.Add(245, hashtable);

            Game.Instance.SendToServer(253, dic, false);
        }
    }

    /// <summary>
    /// Differences are scaled by 100 and truncated, so 0.009 counts as the same and 0.011 as
    /// changed.
    /// </summary>
    bool CheckSameInt(float[] SendData, Vector3 vPos, Vector3 vForward)
    {
        if ((int)((SendData[0] - vPos.x) * 100) != 0)
        {
            return false;
        }
        if ((int)((SendData[1] - vPos.z) * 100) != 0)
        {
            return false;
        }

        if ((int)((SendData[2] - vForward.x) * 100) != 0)
        {
            return false;
        }

        if ((int)((SendData[3] - vForward.z) * 100) != 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Snaps the position only when it is more than 5 units off in XZ; smaller drift is left to nav
    /// sync. The facing becomes the rotation target for UpdateShadow.
    /// </summary>
    public void NetGetPos(Hashtable ht)
    {
        Vector3 v3 = transform.position;
        v3.x = (float)ht[(byte)93];
        v3.z = (float)ht[(byte)94];

        if (DistOf2D(v3, transform.position) > 5f)
        {
            transform.position = v3;
        }

        v3 = transform.forward;
        v3.x = (float)ht[(byte)95];
        v3.z = (float)ht[(byte)96];
        m_FaceRot = Quaternion.LookRotation(v3);
    }

    void NetSendNavDest(Vector3 v3, float sp, bool updateRot, int nMoveOrRun)
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MST_NAVDEST);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)93, v3.x);
        hashtable.Add((byte)94, v3.y);
        hashtable.Add((byte)95, v3.z);
        hashtable.Add((byte)96, sp);

        if (updateRot)
        {
            hashtable.Add((byte)83, 1);
        }
        else
        {
            hashtable.Add((byte)83, 0);
        }

        hashtable.Add((byte)46, nMoveOrRun);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Unpacks a nav destination message and applies it through Nav_NetDest.
    /// </summary>
    public void NetGetNavDest(Hashtable ht)
    {
        Vector3 v3 = Vector3.zero;
        v3.x = (float)ht[(byte)93];
        v3.y = (float)ht[(byte)94];
        v3.z = (float)ht[(byte)95];

        float sp = (float)ht[(byte)96];
        int nMoveOrRun = (int)ht[(byte)46];

        int nRot = (int)ht[(byte)83];

        Nav_NetDest(v3, sp, nRot, nMoveOrRun);
    }

    void NetSendNavStop(int nStand)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MST_NAVSTOP);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)46, nStand);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Receiver side of Nav_Stop: a living copy stands only when the master asked for it.
    /// </summary>
    public void NetGetNavStop(Hashtable htdata)
    {
        int nStant = (int)htdata[(byte)46];
        if (m_NavAgent != null && m_NavAgent.enabled)
        {
            m_nNavRun = 0;
            m_NavAgent.Stop(true);
            if (m_bDieing == false && nStant == 1)
            {
                SetAnimationStateId(m_AniIdStand, false, 1, false, false);
            }
        }
    }

    public void NetSendAddBuff(int nid, float tm, int nVal, int nReleaser)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MST_BUFF_ADD);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)97, nid);
        hashtable.Add((byte)98, 0);
        hashtable.Add((byte)103, nVal);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Applies a buff sent by the master, without resending it.
    /// </summary>
    public void NetGetAddBuff(Hashtable ht)
    {
        int nid = (int)ht[(byte)97];
        int tim = (int)ht[(byte)98];
        int nVal = (int)ht[(byte)103];

        if (m_buffCtrl)
        {
            m_buffCtrl.AddBuff(nid, tim, 0, false, nVal);
        }
    }

    public void NetSendRemoveBuff(int nid)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MST_BUFF_REMOVE);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)97, nid);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Removes a buff the master removed, without resending it.
    /// </summary>
    public void NetGetRemoveBuff(Hashtable ht)
    {
        int nid = (int)ht[(byte)97];

        if (m_buffCtrl)
        {
            m_buffCtrl.RemoveBuff(nid, false);
        }
    }
    #endregion End Net

    #region Buff

    /// <summary>
    /// abs replaces the rate and otherwise adds to it: 50 gives 0.5, or adds 0.5. A value of 0
    /// changes nothing in either mode.
    /// </summary>
    public void ChageRateOfAtkspeed(int nVal, bool abs = false)
    {
        if (abs)
        {
            if (nVal != 0)
            {
                m_RateAtkspeed = nVal / 100f;
            }
        }
        else
        {
            if (nVal != 0)
            {
                m_RateAtkspeed += nVal / 100f;
            }
        }
    }

    public void ResetRateOfAtkspeed()
    {
        m_RateAtkspeed = 1f;
    }

    /// <summary>
    /// Applies the current skill's buff to this monster.
    /// </summary>
    public void PefromBuff()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_buffCtrl)
        {
            m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID);
        }
    }

    /// <summary>
    /// Master only: buffs every monster collider within the skill's damage range.
    /// </summary>
    public void PerformBuffToTeam()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_CurSkillData.m_BuffId <= 0)
        {
            return;
        }

        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        Collider[] dets = Physics.OverlapSphere(transform.position, m_CurSkillData.m_DmgRange, 1 << LayerDefine.MonsterLayer);
        foreach (Collider det in dets)
        {
            BuffController tBc = det.gameObject.GetComponent<BuffController>();
            if (tBc)
            {
                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true);
            }
        }
    }

    /// <summary>
    /// Buffs the target only when it is within damage range and about 37° of straight ahead.
    /// </summary>
    public void BuffEnemy()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_CurSkillData.m_BuffId <= 0)
        {
            return;
        }

        if (m_Target != null && DistOf2D(transform.position, m_Target.position) <= m_CurSkillData.m_DmgRange 
            && AInfrontB(m_Target, transform, 0.8f))
        {
            BuffController tBc = m_Target.gameObject.GetComponent<BuffController>();

            if (tBc)
            {
                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID);
            }
        }
    }

    /// <summary>
    /// Buffs every player collider within the skill's damage range.
    /// </summary>
    public void BuffArround()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_CurSkillData.m_BuffId <= 0)
        {
            return;
        }

        Collider[] dets = Physics.OverlapSphere(transform.position, m_CurSkillData.m_DmgRange, m_playerLayer);
        for (int i = 0; i < dets.Length; i++)
        {
            BuffController tBc = dets[i].gameObject.GetComponent<BuffController>();
            if (tBc)
            {
                tBc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID);
            }
        }
    }
    #endregion End Buff

    #region Skill

    /// <summary>
    /// Teleports forward by the jump distance, stopping short of a wall by 1 / cos(angle) + 0.01. A
    /// head-on wall 4 away leaves 2.99, and at cosine 0.5 it leaves 1.99. No move when the result
    /// is 0 or less.
    /// </summary>
    public void JumpForward()
    {
        if (m_bDieing)
        {
            return;
        }

        float fJumpDist = m_CurSkillData.m_JumpDist;
        RaycastHit hinfo;
        Physics.Raycast(transform.position, transform.forward, out hinfo, fJumpDist, m_ObstructLayer);
        if (hinfo.collider)
        {
            float fra = 1;
            float fdot = Vector3.Dot(transform.forward, -hinfo.normal);
            if (fdot != 0)
            {
                fJumpDist = hinfo.distance - fra / fdot - 0.01f;
            }
            else
            {
                fJumpDist = hinfo.distance;
            }
        }

        if (fJumpDist > 0)
        {
            Vector3 vNewPos = transform.position + transform.forward * fJumpDist;
            transform.position = vNewPos;
        }
    }

    /// <summary>
    /// Mirror of JumpForward toward the back.
    /// </summary>
    public void JumpBackward()
    {
        if (m_bDieing)
        {
            return;
        }

        float fJumpDist = m_CurSkillData.m_JumpDist;
        RaycastHit hinfo;
        Physics.Raycast(transform.position, -transform.forward, out hinfo, fJumpDist, m_ObstructLayer);
        if (hinfo.collider)
        {
            float fra = 1;
            float fdot = Vector3.Dot(-transform.forward, -hinfo.normal);
            if (fdot != 0)
            {
                fJumpDist = hinfo.distance - fra / fdot - 0.01f;
            }
            else
            {
                fJumpDist = hinfo.distance;
            }
        }

        if (fJumpDist > 0)
        {
            Vector3 vNewPos = transform.position + -transform.forward * fJumpDist;
            transform.position = vNewPos;
        }
    }

    /// <summary>
    /// Teleports the jump distance in a random direction, snapped to the nav mesh within that
    /// distance; no move when sampling fails.
    /// </summary>
    public void JumpRandom()
    {
        if (m_bDieing)
        {
            return;
        }


        float forwardAngle = m_2pi;
        forwardAngle = UnityEngine.Random.Range(0, forwardAngle);
        Vector3 vNewPos = transform.position;
        vNewPos.x = vNewPos.x + m_CurSkillData.m_JumpDist * Mathf.Cos(forwardAngle);
        vNewPos.z = vNewPos.z + m_CurSkillData.m_JumpDist * Mathf.Sin(forwardAngle);

        NavMeshHit hitNav;
        if (NavMesh.SamplePosition(vNewPos, out hitNav, m_CurSkillData.m_JumpDist, 9))
        {
            transform.position = hitNav.position;
        }
    }

    /// <summary>
    /// Starts a scripted forward move at the animation's walk factor × agent speed, lasting until
    /// DoEndMove.
    /// </summary>
    public void DoMove()
    {
        m_DoMoveSpeed = m_AniScript.GetLastAniWalkSpeedFactor() * m_NavAgent.speed;
        m_DoMoving = true;
        m_EndMoveTime = 0;
    }

    public void DoEndMove()
    {
        m_DoMoveSpeed = 1;
        m_DoMoving = false;
        m_NavAgent.Stop();
    }

    /// <summary>
    /// Resume, Move, Stop lets the agent slide the monster along its forward while staying on the
    /// nav mesh without following its own path. A timed move ends here and then invokes the stored
    /// callback by name.
    /// </summary>
    void UpdateDoMove()
    {
        Vector3 vmove = transform.forward * m_DoMoveSpeed * Time.deltaTime;
        m_NavAgent.Resume();
        m_NavAgent.Move(vmove);
        m_NavAgent.Stop();

        if (m_EndMoveTime > 0 && m_EndMoveTime <= m_Timer)
        {
            DoEndMove();
            m_EndMoveTime = 0;

            if (m_sMoveEndFun != string.Empty)
            {
                string sFun = m_sMoveEndFun;
                m_sMoveEndFun = string.Empty;
                Invoke(sFun, 0);
            }
        }
    }

    /// <summary>
    /// Alerts every other monster collider within view range; alerted monsters do not alert further
    /// ones, so calls spread one hop.
    /// </summary>
    void CallMate(GameObject target)
    {
        Collider[] dets = Physics.OverlapSphere(m_localTrans.position, m_ViewRang, 1 << LayerDefine.MonsterLayer);
        foreach (Collider det in dets)
        {
            if (det.gameObject == this.gameObject)
            {
                continue;
            }

            MonsterAI ma = det.gameObject.GetComponent<MonsterAI>();
            if (ma)
            {
                ma.BeCallByMate(target);
            }
        }
    }

    /// <summary>
    /// Joins a fight when idle or patrolling, like a sighting, unless this is a treasure monster or
    /// alerts are disabled by its special attribute.
    /// </summary>
    public void BeCallByMate(GameObject newTag)
    {
        if (m_AiAction == MstAiAction.AiAct_Patrol || m_AiAction == MstAiAction.AiAct_Idle)
        {
            if (m_IsTreasure)
            {
                return;
            }

            if (false == m_bIsCallByMateWork)
                return;

            m_Target = newTag.transform;
            if (m_Sleepby == true)
            {
                m_AiAction = MstAiAction.AiAct_StandAttack;
                SetAnimationStateId(m_AniIdActive, false);
            }
            else if(m_IsStand == true)
            {
                m_AiAction = MstAiAction.AiAct_StandAttack;
                SetAnimationStateId(m_AniIdStand, false);
            }
            else
            {
                Nav_Destination(m_Target.position, m_runSpeed, true, 1);
                SetAnimationStateId(m_AniIdRun, false, 1, false, false);
                m_AiAction = MstAiAction.AiAct_FollowAttack;
                Nav_StopDist(m_AttackRange);
            }

            if (m_bNetGame)
            {
                RoleData pdata = m_Target.gameObject.GetComponent<RoleData>();
                if (pdata)
                {
                    NetSendAIChange(m_AiAction, pdata.RoleID);
                }
                else
                {
                    NetSendAIChange(m_AiAction, -1);
                }
            }

            if (m_hateControl != null)
            {
                m_hateControl.AddHateBySee(newTag);
            }
            ImmediateCheckEvent(MonsterEvtCheck.Mst_EC_HateBegin, 0);

            return;
        }
    }

    /// <summary>
    /// Returns to stand directly, without the dying and hold checks or a network message.
    /// </summary>
    private void SetStandLocal()
    {
        if (m_AniScript)
        {
            m_AniScript.SetAniState(m_AniIdStand, false, false, 1);
        }
        m_curAniState = m_AniIdStand;
    }

    public void BeTarget(bool bTarget)
    {
        if(m_BeTargetFlag)
        {
            m_BeTargetFlag.SetActive(bTarget);
        }
    }

    /// <summary>
    /// Cast distance test. A non-positive maximum means no limit. Retargeting skills pick the first
    /// other living player within [min, max], else fall back to the current target. Other skills
    /// need min ≤ distance &lt; max; with min 3 and max 8, a target at 8 fails.
    /// </summary>
    private bool CheckCastRange(SkillData sd)
    {
        if (sd.m_CastRangeMax <= 0)
        {
            return true;
        }

        if (sd.m_CastRetarget)
        {
            m_ObjCastRetarget = null;
            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player.transform == m_Target)
                    continue;

                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0)
                {
                    float fdist = DistOf2D(transform.position, player.transform.position);

                    if (fdist <= sd.m_CastRangeMax && fdist >= sd.m_CastRangeMin)
                    {
                        m_ObjCastRetarget = player.gameObject;
                        print("CheckCastRange m_CastRetarget " + m_ObjCastRetarget.name);
                        return true;
                    }
                }
            }

            if (m_Target != null)
            {
                m_ObjCastRetarget = m_Target.gameObject;
                return true;
            }

            print("CheckCastRange m_CastRetarget None");

            return false;
        }
        else
        {
            if (m_Target == null)
            {
                return false;
            }

            float fdist = DistOf2D(transform.position, m_Target.position);
            if (fdist >= sd.m_CastRangeMin && fdist < sd.m_CastRangeMax)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A non-zero target type needs a target within m_CastRate when that is positive, else within
    /// m_DmgRange. Type 1 areas also need the target inside the skill's cone.
    /// </summary>
    private bool CheckInSkillRange(SkillData sd)
    {
        if (sd.m_TargetType == 0)
        {
            return true;
        }

        if (m_Target == null)
        {
            return false;
        }

        float fdist = DistOf2D(transform.position, m_Target.position);
        if (sd.m_CastRate > 0)
        {
            if (fdist > sd.m_CastRate)
            {
                return false;
            }
        }
        else
        {
            if (fdist > sd.m_DmgRange)
            {
                return false;
            }
        }

        if (sd.m_DmgRangeType == 1)
        {
            Vector3 vTarget = m_Target.position - transform.position;
            vTarget.y = 0;
            vTarget.Normalize();

            float fdotV = Vector3.Dot(transform.forward, vTarget);

            if (fdotV >= sd.m_FanCos)
            {
                return true;
            }
        }
        else if (sd.m_DmgRangeType == 2)
        {
            return true;
        }
        else if (sd.m_DmgRangeType == 3)
        {
            if ( sd.m_DmgRangeType == 0 )
            {
                Vector3 vTarget = m_Target.position - transform.position;
                vTarget.y = 0;
                vTarget.Normalize();

                float fdotV = Vector3.Dot(transform.forward, vTarget);
                if (fdotV >= 0.8)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    #region Malais

    /// <summary>
    /// Turns toward the target; MoveFlyOn does the move.
    /// </summary>
    public void BeginFlyOn()
    {
        if (m_Target == null)
        {
            return;
        }

        BeginFaceToTarget(m_Target.position, string.Empty);
    }

    /// <summary>
    /// Covers the distance minus 1 in 0.4 s: 9 units gives 20 units per second. The move runs until
    /// DoEndMove.
    /// </summary>
    public void MoveFlyOn()
    {
        if (m_Target == null)
        {
            return;
        }

        float fdist = DistOf2D(transform.position, m_Target.position) - 1f;
        float fTime = (0.4f);
        m_DoMoveSpeed = fdist / fTime;
        m_DoMoving = true;
        m_EndMoveTime = 0;
    }

    void ShootThreeArrow()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_Fainting)
        {
            return;
        }

        DoScatter(3);
    }

    void ShootThreeArrowAim()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_Fainting)
        {
            return;
        }

        DoScatter(3);
    }

    public void ScatterShoot()
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_Fainting)
        {
            return;
        }

        DoScatter(m_CurSkillData.m_ScatterNum);
    }

    /// <summary>
    /// Fires nNum bullets in a fan centred on the forward direction. Three shots at 15° apart start
    /// at -15° and give -15°, 0° and 15°.
    /// </summary>
    public void DoScatter(int nNum)
    {
        if (m_bDieing)
        {
            return;
        }

        if (m_Fainting)
        {
            return;
        }

        GameObject ObjShoot = GetBulletPre(m_SkillInfos[m_nSkIdx].m_BulletId);
        if (ObjShoot == null)
        {
            return;
        }

        float fDMM = (nNum - 1) * m_CurSkillData.m_ScatterDegree * -0.5f;
        Vector3 vFrom;

        if (m_SkillInfos[m_nSkIdx].m_BulletPos)
        {
            vFrom = m_SkillInfos[m_nSkIdx].m_BulletPos.position;
        }
        else
        {
            vFrom = transform.position;
            vFrom.y += 0.6f;
        }

        Quaternion vDir = Quaternion.LookRotation(transform.forward, Vector3.up);
        Quaternion vFinalDir;
        for (int i = 0; i < nNum; ++i)
        {
            vFinalDir = vDir * Quaternion.AngleAxis((((float)m_CurSkillData.m_ScatterDegree) * i + fDMM), transform.up);

            GameObject objB = ObjectPool.poolHandle.CreateObject(ObjShoot, vFrom, vFinalDir, -1);

            FireThing myFire = objB.GetComponent<FireThing>();
            if (myFire)
            {
                myFire.m_AutoAim = m_CurSkillData.m_BulletAuto;

                myFire.m_AutoDestroy = false;
                myFire.m_bPlayer = false;
                myFire.m_Shooter = this.gameObject;
                myFire.AttackType = m_CurSkillData.m_AttackType;
                myFire.m_pow = GetAttackPowValue();
                myFire.CriticalValue = this.CriticalValue;

                myFire.m_shootObjId = m_RoleData.RoleID;
                myFire.m_skid = m_CurSkillData.m_Id;

                if (m_Target != null)
                {
                    myFire.SetFaceTarget(m_Target.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Arms a five-shot volley from the boss config's timings; the power is rolled once and shared
    /// by all shots.
    /// </summary>
    void CallFallFire()
    {
        m_bFallFire = true;

        m_FallCount = 0;
        m_FallFireNext = m_Timer + m_skillcfg.m_FallFireStar;
        m_FallPreID = m_SkillInfos[m_nSkIdx].m_BulletId;
        m_FallSkillId = m_SkillInfos[m_nSkIdx].m_nSkId;
        m_FallAttackType = m_CurSkillData.m_AttackType;

        m_FallPow = GetAttackPowValue();
    }

    /// <summary>
    /// Each due shot falls from 10 units above a point up to 9 units off the skill centre on each
    /// axis, since integer Random.Range(-9, 10) gives -9 to 9. It points straight down, and the
    /// volley stops after the fifth count.
    /// </summary>
    void UpdateFallFire()
    {
        if (m_Timer >= m_FallFireNext)
        {
            m_FallCount++;

            GameObject ObjShoot = GetBulletPre(m_FallPreID);
            if (ObjShoot == null)
            {
                return;
            }

            Quaternion vDir = Quaternion.LookRotation(Vector3.down, Vector3.up);
            m_FallOriPos = m_SkillCenter;
            m_FallOriPos.y += 10.0f;
            m_FallOriPos.x += UnityEngine.Random.Range(-9, 10);
            m_FallOriPos.z += UnityEngine.Random.Range(-9, 10);

            GameObject objB = ObjectPool.poolHandle.CreateObject(ObjShoot, m_FallOriPos, vDir, -1);

            FireThing myFire = objB.GetComponent<FireThing>();
            if (myFire)
            {
                myFire.m_AutoAim = false;
                myFire.m_bPlayer = false;
                myFire.m_Shooter = this.gameObject;
                myFire.m_AutoDestroy = false;
                myFire.CriticalValue = this.CriticalValue;
                myFire.AttackType = m_FallAttackType;

                myFire.m_pow = m_FallPow;

                myFire.m_shootObjId = m_RoleData.RoleID;
                myFire.m_skid = m_FallSkillId;

                if (m_Target != null)
                {
                    myFire.SetFaceTarget(m_Target.gameObject);
                }
            }

            SimpleBullet sb = objB.GetComponent<SimpleBullet>();
            if (sb)
            {
                sb.m_EndStyle = 4;
                sb.m_EndValue = m_FallOriPos.y;
            }

            if (m_FallCount >= 5)
            {
                m_bFallFire = false;
                return;
            }

            m_FallFireNext = m_Timer + m_skillcfg.m_FallFireInterval;
        }
    }

    void DoBackToZCenter()
    {
        BeginFaceToTarget(m_PosBorn, string.Empty);
    }

    /// <summary>
    /// Sets the speed so the distance to spawn minus 1 is covered in the configured frame count at
    /// 30 frames per second: 15 frames is 0.5 s, so 11 units gives 20 units per second.
    /// </summary>
    void DoMoveToZCenter()
    {
        float fdist = DistOf2D(transform.position, m_PosBorn) - 1f;
        float ft = m_skillcfg.m_FrameOfFlymoveSky / (30f);
        m_DoMoveSpeed = fdist / ft;
        m_DoMoving = true;
        m_EndMoveTime = 0;
    }

    void BeginZRun()
    {
        if (m_bNetGame && m_bIsMasterMonster == false)
        {
            return;
        }

        m_ProcessZRuning = true;

        SetAnimationStateId(m_SkillInfos[m_nSkIdx].m_Ani1Id, true, 1, true);
        m_zline = UnityEngine.Random.Range(0, 2);
        m_zDestIdx = 0;
        if (m_zline == 0)
        {
            m_zdest = m_skillcfg.m_ZRunLine0[m_zDestIdx].position;
        }
        else
        {
            m_zdest = m_skillcfg.m_ZRunLine1[m_zDestIdx].position;
        }

        BeginFaceToTarget(m_zdest, "RunZRun");

        if (m_bNetGame && m_bIsMasterMonster)
        {
            NetSendZRun(m_zline);
        }
    }

    /// <summary>
    /// Runs to the current waypoint and times the arrival: 12 units at 6 units per second ends in 2
    /// s with ZRunArrived. The hit list starts empty for each leg.
    /// </summary>
    void RunZRun()
    {
        float fdist = DistOf2D(m_zdest, transform.position);
        m_DoMoveSpeed = m_AniScript.GetLastAniWalkSpeedFactor() * m_NavAgent.speed;
        m_DoMoving = true;
        m_EndMoveTime = m_Timer + fdist / m_DoMoveSpeed;
        m_sMoveEndFun = "ZRunArrived";

        m_ZRunDmg = true;
        m_OnWatchTargetList.Clear();

        if (m_bNetGame && m_bIsMasterMonster)
        {
            NetSendRunZRun(m_zdest);
        }
    }

    /// <summary>
    /// Advances through m_LinePosCount waypoints; after the last one, hides effects and ends the
    /// attack.
    /// </summary>
    void ZRunArrived()
    {
        m_ZRunDmg = false;
        if (m_zDestIdx >= m_skillcfg.m_LinePosCount - 1)
        {
            HideHitEffect(0);
            HideHitEffect(1);
            HideHitEffect(2);

            AttackAniEnd();

            m_ProcessZRuning = false;

            return;
        }

        m_zDestIdx++;

        if (m_zline == 0)
        {
            m_zdest = m_skillcfg.m_ZRunLine0[m_zDestIdx].position;
        }
        else
        {
            m_zdest = m_skillcfg.m_ZRunLine1[m_zDestIdx].position;
        }

        BeginFaceToTarget(m_zdest, "RunZRun");
    }

    /// <summary>
    /// Hits each player within damage range at most once per second and reports all ids hit this
    /// frame in one message.
    /// </summary>
    void UpdateZRunDmg()
    {
        if (m_ZRunDmg && m_CurSkillData != null)
        {
            m_OnWatchTargetIdList.Clear();
            foreach (PlayerController player in PlayerController.m_Players)
            {
                if (player.gameObject.activeSelf && player.m_MainHealth.realHealth > 0 && player.gameObject.layer != 0 
                    && DistOf2D(transform.position, player.transform.position) <= m_CurSkillData.m_DmgRange && ZRunDmgTargetAdd(player.gameObject))
                {

                    if (player.m_RoleData != null)
                    {
                        m_OnWatchTargetIdList.Add(player.m_RoleData.RoleID);
                    }

                    if (m_CurSkillData.m_HitFlyForce > 0)
                    {
                        player.BeHitFly(this.gameObject, m_CurSkillData.m_HitFlyForce);
                    }
                }
            }

            if (m_OnWatchTargetIdList.Count > 0)
            {
                NetSendAttackEvent(m_OnWatchTargetIdList, m_CurSkillData.m_Id, m_SkillInfos[m_nSkIdx].m_ShoujiEffectID);
            }
        }
    }

    /// <summary>
    /// Returns true when the player may be hit now, and then blocks it for the next second.
    /// </summary>
    bool ZRunDmgTargetAdd(GameObject objtarget)
    {
        foreach (OnWatchTarget ow in m_OnWatchTargetList)
        {
            if (ow.TargetObj == objtarget)
            {
                if (ow.OnWatchTime <= m_Timer)
                {
                    ow.OnWatchTime = m_Timer + 1;
                    return true;
                }

                return false;
            }
        }

        OnWatchTarget owNew = new OnWatchTarget();
        owNew.OnWatchTime = m_Timer + 1;
        owNew.DoHurtTime = 0;
        owNew.TargetObj = objtarget;
        m_OnWatchTargetList.Add(owNew);

        return true;
    }

    /// <summary>
    /// Starts a timed turn toward a point on the XZ plane, with an optional method name to invoke
    /// when the turn finishes.
    /// </summary>
    public void BeginFaceToTarget(Vector3 pos, string funcForCall)
    {
        m_bFaceTarget = true;
        m_FuncFaceEnd = funcForCall;

        Vector3 vDir = pos - transform.position;
        vDir.y = 0;
        vDir.Normalize();

        m_FaceTargetDirV3 = vDir;
        m_FaceTargetDir = Quaternion.LookRotation(vDir);
    }

    /// <summary>
    /// Turns 40% of the remaining angle per frame until forward approximately equals the target
    /// direction, then invokes the stored callback.
    /// </summary>
    public void UpdateFaceToTarget()
    {
        if (m_bFaceTarget)
        {
            m_localTrans.rotation = Quaternion.Slerp(m_localTrans.rotation, m_FaceTargetDir, 0.4f);
            if (m_localTrans.forward == m_FaceTargetDirV3)
            {
                m_bFaceTarget = false;
                if (m_FuncFaceEnd != string.Empty)
                {
                    Invoke(m_FuncFaceEnd, 0);
                }
                m_FuncFaceEnd = string.Empty;
            }
        }
    }

    float DistOf2D(Vector3 p1, Vector3 p2)
    {
        float ftx = p1.x - p2.x;
        float ftz = p1.z - p2.z;
        return Mathf.Sqrt(ftx * ftx + ftz * ftz);
    }

    public void HideSpear()
    {
        if (m_Spear != null)
            m_Spear.SetActive(false);
    }

    public void ShowSpear()
    {
        if (m_Spear != null)
            m_Spear.SetActive(true);
    }
    #endregion

    #region Prepare Bullet

    /// <summary>
    /// Requests bullet and effect assets for every skill slot. Hit effect ids go through the
    /// m_HitEffect table, while the ShoujiEffectID is passed as an asset id directly.
    /// </summary>
    void PrepareBullet()
    {
        for (int i = 0; i < m_SkillInfos.Length; i++)
        {
            if (m_SkillInfos[i].m_BulletId > 0)
            {
                AssetHolder.Instance.PrepareBulletAsset(m_SkillInfos[i].m_BulletId);
            }

            if (m_SkillInfos[i].m_HitEId1 > 0)
            {
                PrepareESAsset(m_SkillInfos[i].m_HitEId1);
            }

            if (m_SkillInfos[i].m_HitEId2 > 0)
            {
                PrepareESAsset(m_SkillInfos[i].m_HitEId2);
            }

            if (m_SkillInfos[i].m_HitEId3 > 0)
            {
                PrepareESAsset(m_SkillInfos[i].m_HitEId3);
            }
			if (m_SkillInfos[i].m_ShoujiEffectID > 0)
            {
				AssetHolder.Instance.PrepareESAsset(m_SkillInfos[i].m_ShoujiEffectID);
            }
        }
        return;
    }

    GameObject GetBulletPre(int nid)
    {
        return AssetHolder.Instance.GetBulletPre(nid);
    }

    /// <summary>
    /// Translates an m_HitEffect id into its effect asset id and requests that asset; several
    /// matching entries each request theirs.
    /// </summary>
    void PrepareESAsset(int nid)
    {
        foreach(KeyParticleInfo prt in m_HitEffect  )
        {
            if (prt == null)
            {
                continue;
            }

            if (prt.m_nId == nid)
            {
                if (prt.m_ESId > 0)
                {
                    AssetHolder.Instance.PrepareESAsset(prt.m_ESId);
                }
            }
        }
    }

    GameObject GetESPre(int nid)
    {
        return AssetHolder.Instance.GetESPre(nid);
    }
    #endregion

    #region Public function for out call

    public bool IsEndMonster()
    {
        if (m_Health != null)
        {
            return m_Health.IsEndMonster;
        }

        return false;
    }

    /// <summary>
    /// Picks a point fdist away at a random whole-degree angle from 0 to 359 and snaps it to the
    /// nav mesh within 3 attack ranges, falling back to the monster's own position.
    /// </summary>
    public Vector3 GetArroundPoint(float fdist)
    {
        NavMeshHit hitNav;
        Vector3 vNewPoint = transform.position;
        Vector3 vSelfTo = new Vector3(1, 0, 0);

        float fAngle = UnityEngine.Random.Range(0, 360);

        Vector3 vTo = Quaternion.AngleAxis(fAngle, Vector3.up) * vSelfTo;
        vTo.Normalize();

        vNewPoint = vNewPoint + vTo * fdist;

        if (NavMesh.SamplePosition(vNewPoint, out hitNav, m_AttackRange * 3f, 9))
        {
            return hitNav.position;
        }

        return transform.position;
    }
		
    /// <summary>
    /// Starts a scripted dash that damages players on contact like the Z-run; SkillAni1End ends it
    /// through EndRush.
    /// </summary>
    public void RushForward()
    {
        m_bRush = true;
        DoMove();

        m_ZRunDmg = true;
        m_OnWatchTargetList.Clear();
    }

    public void EndRush()
    {
        DoEndMove();

        m_ZRunDmg = false;
        m_bRush = false;
    }
    #endregion

    #region CHECK LocalControl, Some Function For Change Data From Net

    /// <summary>
    /// True when this client decides the monster's behaviour.
    /// </summary>
    public bool IsLocalMonster()
    {
        if (!m_bNetGame || m_bIsMasterMonster)
        {
            return true;
        }

        return false;
    }

    public void NetSendHoldSkillEnd()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add(244, E_EV_TYPE.EV_MST_HOLDSKILL_END);
        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        dic.Add(245, hashtable);
        Game.Instance.SendToServer(253, dic, true);
    }

    public void NetGetHoldSkillEnd()
    {
        SkillHoldTimeEnd();
    }

    public void NetSendZRun(int nIdex)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add(244, E_EV_TYPE.EV_MST_ZRUN);
        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)86, nIdex);
        dic.Add(245, hashtable);
        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Receiver side of BeginZRun: uses the master's line and faces its first waypoint.
    /// </summary>
    public void NetGetZRun(Hashtable ht)
    {
        m_zline = (int)ht[(byte)86];
        m_zDestIdx = 0;
        if (m_zline == 0)
        {
            m_zdest = m_skillcfg.m_ZRunLine0[m_zDestIdx].position;
        }
        else
        {
            m_zdest = m_skillcfg.m_ZRunLine1[m_zDestIdx].position;
        }

        BeginFaceToTarget(m_zdest, "RunZRun");
    }

    public void NetSendRunZRun(Vector3 vec3)
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();

        dic.Add(244, E_EV_TYPE.EV_MST_RUNZRUN);

        Hashtable hashtable = new Hashtable();
        hashtable.Add((byte)85, m_nMonsterID);
        hashtable.Add((byte)93, vec3.x);
        hashtable.Add((byte)94, vec3.z);

        dic.Add(245, hashtable);

        Game.Instance.SendToServer(253, dic, true);
    }

    /// <summary>
    /// Takes the master's waypoint in XZ, keeping the local height, and runs to it.
    /// </summary>
    public void NetGetRunZRun(Hashtable ht)
    {
        m_zdest.x = (float)ht[(byte)93];
        m_zdest.z = (float)ht[(byte)94];

        RunZRun();
    }

    #endregion

    /// <summary>
    /// Counts holds so that overlapping sources each need their own release: two holds need two
    /// releases. Releasing restores the stored speed and restarts an interrupted Z-run leg, and the
    /// first hold zeroes the speed and stands.
    /// </summary>
    public void MoveHolded(bool bhold)
    {
        if (bhold)
        {
            m_MoveHoldTick++;
        }
        else
        {
            m_MoveHoldTick--;
            if (m_MoveHoldTick < 0)
            {
                m_MoveHoldTick = 0;
            }
        }

        if (m_bHolded && m_MoveHoldTick <= 0)
        {
            m_bHolded = false;

            if (m_NavAgent)
            {
                m_NavAgent.speed = m_moveSpeedBk;
            }

            if (m_ProcessZRuning && m_DoMoving)
            {
                RunZRun();
            }
        }
        else if (m_bHolded == false && m_MoveHoldTick > 0)
        {
            m_bHolded = true;

            if (m_NavAgent)
            {
                m_NavAgent.speed = 0;
                SetStandLocal();
            }
        }
    }

    public SkillData GetCurSkillData()
    {
        return m_CurSkillData;
    }

    /// <summary>
    /// Re-arms every one-shot event so the next life of a pooled monster can fire them again.
    /// </summary>
    void ClearOnDie()
    {
        m_nj = 0;
        while (m_nj < m_Events.Length)
        {
            m_Events[m_nj].IsDo = false;
            m_nj++;
        }
    }
    #endregion Public function for out call 

}
