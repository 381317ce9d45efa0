/*
 * Drives one player character: it turns local input and network messages into movement, chained
 * normal attacks and skills, applies hits to every Health in range, spawns bullets and effects,
 * and sends matching events to the server when the game is multiplayer and this instance is the
 * master. Input entry points such as MouseDown, SetMoveDirByInput and CmdSkillsByIdx/CmdSkillsById
 * lead into BeginAction, which starts an animation; public methods called from outside, such as
 * DoCast, DoAttackDmg, SkillShoot, HoldAni0End and AttackAniEnd, then deal damage and chain the
 * next command through m_NextCmd. Nearly every method shares m_CurrentCmd, m_SkillState,
 * m_CurAttackSkill and m_CurSkillData, which must be set together before an action starts. Update
 * runs the per-frame timers for hold skills, hit-fly, faint, watched targets, halos, triggered
 * skills and path finding, and CanControl blocks most actions while dying, hurt, victorious or
 * fainting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;
using System;
using Mogo.GameData;
using Mogo.Util;


public class PlayerController : MonoBehaviour
{
	//----------------------------------------------------------------------------------
	//public members
	public CharacterMovementMotor m_Motor;
	public PlayerAnimation m_PlayerAni;

	/// <summary>
	/// Registry of every live controller, shared across instances: Start adds this one and
	/// OnDestroy removes it, and RemoveArroundBadBuff scans it to find nearby players.
	/// </summary>
	public static List<PlayerController> m_Players = new List<PlayerController>();

	//----------------------------------------------------------------------------------
	public RoleData m_RoleData{get;set;}
	/// <summary>
	/// Set in Start from the RoleData component; only the master instance sends network events,
	/// drives halos and watched-target damage, and toggles PlayerInput.ms_active.
	/// </summary>
	public bool m_bIsMaster{get;set;}
	

	private bool m_NetGame = false;

	private CharacterController m_CCControl;

	/// <summary>
	/// Time (in m_Timer's clock) at which a follow-up command was queued; AttackAniEnd and
	/// AToSAniEnd only run the queued command if it is younger than m_CmdCanDelay.
	/// </summary>
	private float m_lastCmdTime = 0.0f;

	/// <summary>
	/// Queued follow-up command; ePC_idle means nothing is queued, and PerformCmd resets it to
	/// ePC_idle after running it.
	/// </summary>
	private PlayerCommond m_NextCmd = PlayerCommond.ePC_idle;
	private int m_nCmdSkillIdx = 0;

	/// <summary>
	/// Compared by enum order: a value at or below ePC_attack lets GetAttackCmd start an attack at
	/// once and SetMoveDirByInput steer, and a value below ePC_skill lets CmdSkills cast.
	/// </summary>
	private PlayerCommond m_CurrentCmd = PlayerCommond.ePC_idle;
	/// <summary>
	/// Phase of the current skill; code compares it by enum order, so eSS_Hold and later count as
	/// holding for cancel checks and anything after eSS_SelectPos counts as started.
	/// </summary>
	private eSkillState m_SkillState = eSkillState.eSS_None;
	/// <summary>
	/// Absolute end time of a timed hold, set by HoldAni0End as m_Timer + m_HoldTime; Update calls
	/// HoldSkillEnd once m_Timer reaches it.
	/// </summary>
	private float m_SkillHoldEnd = 0.0f;
	private SkillInfo m_CurAttackSkill;
	/// <summary>
	/// Position in m_Attacks of the running combo step; stays -1 until the first attack, and DoDie
	/// uses a non-negative value to know an attack was started.
	/// </summary>
	private int m_curAttackIdx = -1;
	private SkillData m_CurSkillData = null;
	/// <summary>
	/// Last direction handled by SetMoveDirByInput; BeginAction faces it when an action starts and
	/// EndOfCmd resumes movement along it.
	/// </summary>
	private Vector3 m_LastMoveDir = Vector3.zero;

	private bool m_bHurting = false;
	/// <summary>
	/// UpdateHitFly moves by m_HitFlyDir * m_HitFlyForce each frame and counts the force down, so
	/// with the defaults from BeHitFly (direction length 1/8, force 8) the steps are 1.0, 0.875 ...
	/// 0.125, about 4.5 units in total.
	/// </summary>
	private int m_HitFlyForce = 0;
	private Vector3 m_HitFlyDir = Vector3.zero;

	public int m_nStandAniId = 0;
	public int m_nRunAniId = 0;
	public int m_nMoveAniId = 0;
	public int m_nDieAniId = 0;
	public int m_nDieAniId2 = 0;
	public int m_nVicAniId = 0;
	public int m_nVicAniId2 = 0;
	public int m_nStunAniId = 0;

	public SkillInfo[] m_Attacks;
	public SkillInfo[] m_Skills;

	public KeyParticleInfo[] m_HitEffect;
	/// <summary>
	/// One live effect instance per hit-effect slot: index 0, 1 and 2 match m_HitEId1, m_HitEId2
	/// and m_HitEId3, filled by ShowHitEffect and returned to the pool by HideHitEffectByIdx.
	/// </summary>
	private GameObject[] m_HitEffectObj = new GameObject[3];

	private int m_curSkillIdx = -1;

	public GameObject m_preLoopDamage = null;

	public int m_HurtedAniId = -1;

	/// <summary>
	/// Offset below the spawn position of the plane that DoSkillPosSelect raycasts screen taps
	/// onto; the plane is built once in Start and does not follow later movement.
	/// </summary>
	public float m_playerPlaneHeight = -0.4f;
	private Plane m_playerMovementPlane;
	private Vector3 m_PosSelect;

	private float[] m_SelectPosData;

	/// <summary>
	/// Object spawned for a hold skill (by SkillShoot during eSS_Hold or by FireBlizzard), kept so
	/// CancleSkill and InteruptHoldSkill can deactivate or pool it.
	/// </summary>
	private GameObject m_BulletNewed;

	private List<OnWatchTarget> m_OnWatchTargetList = new List<OnWatchTarget>();

	private int m_gender = 1;

	/// <summary>
	/// Range override; -1 means unset. When positive it replaces m_DmgRange in DoAttackDamage and
	/// sets the particle length in SkillShoot; position-selected skills fill it and EndOfCmd resets
	/// it.
	/// </summary>
	private float m_SkillValidDist = -1f;

	/// <summary>
	/// Multipliers starting at 1.0 and changed in percent steps by the ChageRateOf* methods, for
	/// example ChageRateOfDmg(20) makes m_RateDmg 1.2.
	/// </summary>
	private float m_RateDmg = 1.0f;
	private float m_RateMove = 1.0f;
	private float m_RateAtkspeed = 1.0f;
	private float m_RateSkillDmg = 1.0f;

	/// <summary>
	/// Scales m_DmgRange only in UpdateWatchTarget and PerformBuffToTeam; other range checks use
	/// m_DmgRange directly.
	/// </summary>
	public float m_DistUnit = 1f;
	/// <summary>
	/// Window in seconds during which a queued follow-up still runs when an attack animation ends;
	/// older queued commands are dropped.
	/// </summary>
	private float m_CmdCanDelay = 0.1f;

	private bool m_AttackHitTarget;
	private int m_CurrentCostBeadNum;
	private bool m_bSendDir;
	/// <summary>
	/// Throttle for repeating the direction-input state to the server; see SetMoveDirByInput for
	/// how m_SendDirCount and this timestamp limit the repeats.
	/// </summary>
	private float m_SendDirTime;
	private int m_SendDirCount;
	private float m_LastAttackEvent;
	/// <summary>
	/// Cleared by BeginSkillPosSelect so Update polls touches for position selection only from the
	/// frame after selection begins.
	/// </summary>
	private bool mbPosSelectTime;
	private int m_WatchingTick;
	private Transform m_AutoFaceTarget;
	/// <summary>
	/// Set by FireDark and FireInterval to make Update call UpdateShoot; m_IntervalShootDark picks
	/// which spawn mode DoFireDark uses.
	/// </summary>
	private bool m_UpdateShoot;
	private float m_NextUpdateShootTime;
	private bool m_IntervalShootDark;
	
	struct SkillCDData
	{
		public int m_SkillID;
		
		public float m_CDTime;
		
		public int m_CDFullTime;
	}
	
	private SkillCDData[] m_SkillCDData = null;
	
	private int m_criticalValue;
	/// <summary>
	/// The master reads the value from the local Hero; other instances return whatever was last
	/// assigned through the setter.
	/// </summary>
	public int CriticalValue
	{
		get
		{
			if (m_bIsMaster)
			{
				return Hero.MyHero.GetCriticalValue();
			}
			else
			{
				return m_criticalValue;
			}
		}
		
		set
		{
			m_criticalValue = value;
		}
	}

	/// <summary>
	/// Reads the local Hero's attack power for every instance, master or not, and feeds
	/// GetBaseAttackValue.
	/// </summary>
	public int AttackPower
	{
		get
		{
			return Hero.MyHero.AttrData.GetHeroAttackPower();
		}
	}
	
	public float MP
	{
		get
		{
			return Hero.MyHero.MP;
		}
		
		set
		{
			Hero.MyHero.MP = value;
		}
	}

	/// <summary>
	/// Loop index used by UpdateDamageWatchTarget.
	/// </summary>
	int mi = 0;

	public GameObject[] m_UnActiveAtStart;

	public int m_HoldAttackSkId = 0;

	/// <summary>
	/// Set once the hold has lasted m_HoldEnoughTime so HoldAttackEnough fires only once from
	/// Update.
	/// </summary>
	private bool m_bHoldEnough = false;
	private float m_HoldEnoughEnd = 0f;


	private Transform m_transform;

	/// <summary>
	/// Seconds a chance-triggered skill stays castable: a trigger at m_Timer 20 expires at 30
	/// unless it is used or triggered again first.
	/// </summary>
	public const float CONST_ACTIVESKILL_LAST = 10f;
	/// <summary>
	/// Indices into Health.m_AllHealths of targets within range, rebuilt by Auto_FaceTarget as a
	/// fallback pool for random targeting.
	/// </summary>
	private List<int> m_InRangeList = new List<int>();

	private List<halo> m_haloList = new List<halo>();

	public WeaponInf m_wpInf;

	[HideInInspector]
	public bool m_bDieing = false;
	private bool m_bVictory = false;

	/// <summary>
	/// Skill id per slot (six slots); SetSlotSkill compares against it to undo the old skill's
	/// passive effect before applying the new one.
	/// </summary>
	private int[] m_SlotSkill = new int[6]
	{
		0,
		0,
		0,
		0,
		0,
		0
	};

	/// <summary>
	/// Skills with a chance to trigger in BeHitted; m_Rate is out of 10000.
	/// </summary>
	private List<SkillRate> m_RateSkills = new List<SkillRate>();

	/// <summary>
	/// Triggered skills with their expiry time; IsEnableBySkillID consults it, UpdateActiveSkill
	/// expires entries and ActiveSkillCheckOnUse consumes them.
	/// </summary>
	private List<SkillAndTime> m_ActiveSkills = new List<SkillAndTime>();

	public int m_ReceiveEffect = 0;
	public Transform m_SoundTrans;

	AudioSource m_SoundSource = null;

	[HideInInspector]
	public Health m_MainHealth = null;

	private float m_Timer;

	/// <summary>
	/// While positive, Update counts it up each frame and resets it to 0 after it passes 5, so a
	/// nonzero value lasts about six frames; SkillInput drops one incoming skill in that window and
	/// clears it.
	/// </summary>
	private int m_HoldCancleTick = 0;

	public BuffController m_buffCtrl;

	/// <summary>
	/// Buff id that DoCast treats as a bead spell instead of a real buff when the skill targets
	/// self.
	/// </summary>
	private const int m_BeadSpellBuffId = -1000;

	private bool m_skillWalk = false;

	/// <summary>
	/// Set by PretendDie, which moves the object to layer 0; HoldSkillEnd and CancleSkill clear it
	/// and put the object back on layer 8.
	/// </summary>
	private bool m_bPretendDieing = false;



	/// <summary>
	/// Chooses the damage set in GetBaseAttackValue: 0 uses m_DmgValue and m_RndDmgValue, 1 uses
	/// the m_2 variants; DoAttackDmg and DoAttack2Dmg set it.
	/// </summary>
	private int m_AttackUseDmgIdx = 0;
	private bool m_bSkillSilence = false;

	/// <summary>
	/// Whether a direction is held; changes go to the server through SendDirInput and arrive on
	/// other instances through NetDirInput.
	/// </summary>
	private bool m_bDirInput = false;

	/// <summary>
	/// Consecutive zero-direction calls seen while input is held; the release is only accepted
	/// after ten of them.
	/// </summary>
	private int m_nStandPo = 0;

	private BeadController m_BeadCtrl;

	private bool m_Fainting = false;
	/// <summary>
	/// Absolute time when the faint ends; -1 means it lasts until EndFaint is called directly, and
	/// 0 means no faint.
	/// </summary>
	private float m_FaintEnd = 0f;


	public int m_nStandAniId2 = 0;
	public int m_nRunAniId2 = 0;

	/// <summary>
	/// Stand and run animation ids actually played, chosen in Awake from the base or alternate ids.
	/// </summary>
	private int m_UseStandAniId;
	private int m_UseRunAniId;
	private bool m_disableBeHitFly = false;

	[HideInInspector]
	public Transform m_UseWpPos;

	public Transform m_WpPos;
	public Transform m_WpPosx;

	/// <summary>
	/// Chooses animation ids and weapon mount before Start runs: with a PublicZoneController
	/// present the alternate ids and m_WpPosx are preferred, otherwise the base ones, and the mount
	/// is passed to PlayerDress.
	/// </summary>
	void Awake()
	{
		if(PublicZoneController.Instance != null)
		{
			// A positive alternate id wins; 0 falls back to the base id.
			if(m_nStandAniId2 >0)m_UseStandAniId = m_nStandAniId2;
			else m_UseStandAniId = m_nStandAniId;

			if(m_nRunAniId2 >0)m_UseRunAniId = m_nRunAniId2;
			else m_UseRunAniId = m_nRunAniId;

			if(m_WpPosx != null){
				m_UseWpPos = m_WpPosx;
			}
			else m_UseWpPos = m_WpPos;
		}
		else
		{
			m_UseStandAniId = m_nStandAniId;
			m_UseRunAniId = m_nRunAniId;

			if(m_UseWpPos != m_WpPos)m_UseWpPos = m_WpPos;
		}

		// Gender from PlayerDress later selects gendered weapon effects in ShowHitEffect; it stays
		// 1 when the component is missing.
		PlayerDress pld = gameObject.GetComponent<PlayerDress>();
		if(pld != null)
		{
			m_gender = pld.m_gender;
			pld.SetWeaponUsePos(m_UseWpPos);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		m_BeadCtrl = gameObject.GetComponent<BeadController>();

		m_CurrentCmd = PlayerCommond.ePC_idle;

		if (m_SelectPosData == null)
		{
			m_SelectPosData = new float[3];
		}

		m_NetGame = Game.Instance.IsMultiPlayer;
		
		// RoleData must be read before m_bIsMaster, and both before CreateRadarPoint and
		// CreateRaiseEvent, which branch on the master flag.
		m_RoleData = gameObject.GetComponent<RoleData>();
		m_bIsMaster = m_RoleData.IsMaster;

		foreach (GameObject go in m_UnActiveAtStart)
		{
			if (go)
				go.SetActive(false);
		}

		// Horizontal plane through a point m_playerPlaneHeight below the spawn position, used to
		// turn screen taps into world points.
		m_playerMovementPlane = new Plane(transform.up, transform.position + new Vector3(0.0f, m_playerPlaneHeight, 0.0f));
		
		m_CCControl = gameObject.GetComponent<CharacterController>();

		// Weapon effects are only preloaded outside the public zone, matching SetWeaponInf.
		if (m_wpInf && (PublicZoneController.Instance == null))
		{
			PrepareWeaponEffect();
		}


		m_transform = GetComponent<Transform>();

		// A monster-style special attribute with integer id 2 makes this character immune to
		// BeHitFly.
		MonsterSPAttr m_SPAttr = GetComponent(typeof(MonsterSPAttr)) as MonsterSPAttr;
		if (m_SPAttr!=null)
		{
			if (m_SPAttr.IsExistedAttrInt(2))
			{
				m_disableBeHitFly = true;
			}
		}


		// m_transform must already be set here, since the radar coroutine reads it as soon as the
		// asset is available.
		CreateRadarPoint();
		m_MainHealth = gameObject.GetComponent<Health>();

		for (int i = 0; i < 6; ++i)
		{
			m_SlotSkill[i] = 0;
		}



		// Dedicated source for PlaySound, with linear distance rolloff.
		if (m_SoundSource == null)
		{
			m_SoundSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;

			m_SoundSource.rolloffMode = AudioRolloffMode.Linear;
		}


		CreateRaiseEvent();

		// Walking speed is applied 0.1 s later through InitAfterStart, which reads GetSpeedBackUp.
		Invoke("InitAfterStart", 0.1f);

		m_Players.Add(this);

		// Tells listeners that skill availability may have changed now that this controller
		// exists.
		Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);

		PrepareBullet();
		if(m_LastAttackEvent >0f)m_LastAttackEvent = 0f;
		if(m_RateMove >0f)m_RateMove = 0f;
		if(m_SkillCDData != null)m_SkillCDData = null;

	}

	void OnDestroy()
	{
		m_Players.Remove(this);
	}

	void CreateRaiseEvent()
	{
		if (m_NetGame && m_bIsMaster)
		{
			
		}
	}

	void InitAfterStart()
	{
		m_Motor.walkingSpeed = GetSpeedBackUp();
	}

	// Update is called once per frame
	void Update () 
	{

		// Cached once per frame; every deadline in this class (hold end, faint end, watch windows,
		// triggered skills, shoot interval) is stored in this clock.
		m_Timer = Time.time;

		// Ages a nonzero cancel tick; see m_HoldCancleTick.
		if (m_HoldCancleTick > 0)
		{
			if (m_HoldCancleTick > 5)
			{
				m_HoldCancleTick = 0;
			}
			else
			{
				m_HoldCancleTick++;
			}
		}

		if ((m_bDieing == false) && m_bHurting)
		{
			UpdateHitFly();
		}

		UpdateActiveSkill();

		if (m_bOnFindWay)
		{
			UpdateFindWay();
		}

		if (m_SkillState == eSkillState.eSS_SelectPos)
		{
			// The first frame of selection only sets the flag, so the tap that chose the skill is
			// not read as the target point.
			if (!mbPosSelectTime)
			{
				mbPosSelectTime = true;
			}
			else
			{
				UpdatePadInput();
			}
		}
		else if (m_SkillState == eSkillState.eSS_Hold)
		{

			// Fires HoldAttackEnough when a charge time is set, the flag is still clear and
			// m_Timer has passed m_HoldEnoughEnd.
			if ((m_CurSkillData.m_HoldEnoughTime > 0f) && !m_bHoldEnough && m_Timer >= m_HoldEnoughEnd)
			{
				m_bHoldEnough = true;
				HoldAttackEnough();
			}

			if (m_CurSkillData.m_bWatchDmg){
				UpdateWatchTarget();
			}

			// A hold with m_HoldTime of 0 or less has no timer here and lasts until it is
			// cancelled or interrupted.
			if (m_CurSkillData.m_HoldTime > 0f && m_Timer >= m_SkillHoldEnd)
			{
				//持续技能时间到了
				HoldSkillEnd();
			}
		}

		if (m_UpdateShoot)
		{
			UpdateShoot();
		}

		// Halos and repeated damage on watched targets run only on the master, which then reports
		// hits to the server.
		if (m_bIsMaster)
		{
			UpdateHalo();
			UpdateDamageWatchTarget();
		}

		if(m_Fainting)
		{
			// A faint with m_FaintEnd of -1 is never ended here.
			if(m_FaintEnd >0 && m_Timer >= m_FaintEnd)
				EndFaint();
		}

		RadarObject.Instance.Updata();
	}

	void UpdatePadInput()
	{
		// In a network game only the master reads touches, so remote copies never select positions
		// locally.
		if (m_NetGame)
		{
			if (!m_bIsMaster)
			{
				return;
			}
		}

		// Only a single touch in its Began phase picks the target point; multi-touch is ignored.
		if (Input.touchCount == 1)
		{
			Touch touchZero = Input.GetTouch(0);
			if (touchZero.phase == TouchPhase.Began)
			{
				DoSkillPosSelect(touchZero.position);
			}
		}
	}

	/// <summary>
	/// Applies one step of knock-back per frame; when the force reaches zero the master gets its
	/// input back.
	/// </summary>
	void UpdateHitFly()
	{
		if ((m_HitFlyForce > 0) && (m_CCControl != null))
		{
			if (m_CCControl.enabled)
				m_CCControl.Move(m_HitFlyDir * m_HitFlyForce);
			
			// The force counts down even when the CharacterController is disabled, so the
			// knock-back still ends on time.
			m_HitFlyForce--;

			if (m_HitFlyForce <= 0)
			{
				if (m_bIsMaster)
				{
					PlayerInput.ms_active = true;
				}
			}
		}
	}
	

	/// <summary>
	/// The master and other players get different radar markers, and other players get none in the
	/// public zone.
	/// </summary>
	void CreateRadarPoint()
	{
		int nradarID = 0;

		if(m_bIsMaster)
		{
			nradarID = 31;
		}
		else
		{
			nradarID = 32;

			if(PublicZoneController.Instance != null)
				return;
		}

		StartCoroutine(OnCreateRadar(nradarID));
	}

	/// <summary>
	/// Spawns effect 14 from the pool at the player and parents it so it follows the character;
	/// PrepareBullet preloads the same id.
	/// </summary>
	public void PlayUpLevelEffect()
	{
		GameObject eftObj = AssetHolder.Instance.GetESPre(14);
		
		if (eftObj != null)
		{
			GameObject eftClone = ObjectPool.poolHandle.CreateObject(eftObj, transform.position, Quaternion.identity, 1.0f);
			
			if(eftClone != null)
			{
				eftClone.SetActive(true);
				eftClone.transform.parent = transform;
				ParticleSystem ps = eftClone.GetComponent<ParticleSystem>();
				
				if (ps)
				{				
					ps.Play();
				}
			}
		}
	}

	public void PlayPotionEffect(bool isRed)
	{
		// A red potion uses effect 29, any other uses 30.
		int eftid = isRed ? 29 : 30;

		StartCoroutine(OnCreateEffect(eftid));
	}

	/// <summary>
	/// Requests the effect asset, waits until it is loaded, then spawns it from the pool at the
	/// player; the database lookup decides whether it follows the player or stays in the world.
	/// </summary>
	private IEnumerator OnCreateEffect(int nid)
	{
		bool bLorW = GameConfig.Instance.EffectDB.FindLocalEffect(nid);

		AssetHolder.Instance.PrepareESAsset(nid);
		
		short sError = 0;
		// Gives up after 181 fixed-update waits (about 3.6 s at Unity's default 0.02 s step) if
		// the asset never appears.
		while(AssetHolder.Instance.GetESPre(nid) == null)
		{
			sError++;
			
			if(sError > 180){
				yield break;
			}
			
			yield return new WaitForFixedUpdate();
		}

		
		GameObject eft = AssetHolder.Instance.GetESPre(nid);
		
		if (eft != null)
		{
			GameObject eftObj = ObjectPool.poolHandle.CreateObject(eft, m_transform.position, Quaternion.identity, -1f);

			if(bLorW)eftObj.transform.parent = m_transform;
			else eftObj.transform.parent = null;
		}

		yield return null;
	}

	/// <summary>
	/// Loads the radar marker, places it 65 units below the player on layer 15 as a child, and
	/// registers it with RadarObject, which Update refreshes every frame.
	/// </summary>
	private IEnumerator OnCreateRadar(int nid)
	{		
		AssetHolder.Instance.PrepareESAsset(nid);
		
		short sError = 0;
		while(AssetHolder.Instance.GetESPre(nid) == null)
		{
			sError++;
			
			if(sError > 180){
				yield break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		GameObject eft = AssetHolder.Instance.GetESPre(nid);
		
		if (eft != null)
		{
			Vector3 radarPoint = m_transform.position;

			radarPoint.y = radarPoint.y - 65;

			GameObject eftObj = (GameObject)Instantiate(eft, radarPoint, Quaternion.identity);

			eftObj.transform.parent = transform;

			eftObj.layer = 15;

			RadarObject.Instance.AddRadarTransform(eftObj.transform);
		}
		
		yield return null;
	}

	/// <summary>
	/// Precedence on a click: stop auto-pathing, confirm a pending position selection, cancel a
	/// hold skill whose cancel type is 1, ignore while a skill runs, otherwise lock an optional
	/// target and attack.
	/// </summary>
	public void MouseDown(int nTarget=-1)
	{
		if (!CanControl())
		{
			return;
		}

		// Clicking while auto-pathing only stops the path and does not attack.
		if(m_bOnFindWay){
			StopFindWay();
			return;
		}
		
		
		if (m_SkillState == eSkillState.eSS_SelectPos)
		{
			DoSkillPosSelect(Input.mousePosition);
			return;
		}
		
		if (m_SkillState == eSkillState.eSS_Hold && m_CurSkillData.m_CancleType == 1)
		{
			CancleSkill();
			return;
		}

		if (m_CurrentCmd == PlayerCommond.ePC_skill)
		{
			return;
		}
		
		if (m_Attacks.Length < 0)
		{
			return;
		}

		// A positive target id locks auto-facing onto that object; Auto_FaceTarget keeps it while
		// it stays valid.
		if(nTarget > 0){
			GameObject target = RoomObjectController.Instance.GetObjectGameObject(nTarget);
			if(target != null){
				m_AutoFaceTarget = target.transform;
			}
		}

		GetAttackCmd();
	}

	/// <summary>
	/// Starts the combo at index 0 immediately, or queues an attack with its timestamp when the
	/// current command is beyond ePC_attack in enum order.
	/// </summary>
	void GetAttackCmd()
	{
		// This includes an attack already running, which restarts at index 0.
		if ((int)m_CurrentCmd <= (int)PlayerCommond.ePC_attack)
		{
			//尝试执行
			m_curAttackIdx = 0;
			m_CurrentCmd = PlayerCommond.ePC_attack;

			if (m_Attacks != null && m_Attacks.Length > 0)
			{
				m_CurAttackSkill = m_Attacks[m_curAttackIdx];
			}
			
			m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_CurAttackSkill.m_nSkId);
			
			SendAttackEvent();
			BeginAction();
		}
		else
		{
			//加入命令队列
			m_lastCmdTime = m_Timer;
			
			// The queued attack is only consumed by AttackAniEnd or AToSAniEnd within
			// m_CmdCanDelay of m_lastCmdTime.
			if (m_NextCmd != PlayerCommond.ePC_attack)
			{
				m_NextCmd = PlayerCommond.ePC_attack;
			}
		}
	}

	public void MouseUp()
	{
	}

	/// <summary>
	/// For skills started past position selection with cancel type 2, releasing cancels the skill,
	/// removes its untimed buff (BuffTime -1) and tells the server.
	/// </summary>
	public void OnSkillsMouseUp()
	{
		if (m_SkillState > eSkillState.eSS_SelectPos && m_CurSkillData.m_CancleType == 2)
		{
			if (m_CurSkillData.m_BuffId > 0 && m_CurSkillData.m_BuffTime == -1f)
			{
				//清掉
				RemoveBuff();
			}
			
			CancleSkill();
			SendSkillCancleEvent();
		}
	}

	private bool CheckIfCoolDown(int nID, int nCoolTime)
	{
		return false;
	}

	public int GetFullCDTimeBySkillID(int nID)
	{
		return 0;
	}
	
	public int GetLeftCDTimeBySkillID(int nID)
	{
		return 0;
	}

	public void SkillNewCD(int nSkid)
	{
	}

	/// <summary>
	/// Checks every cost type CheckSkillCost knows, not only MP.
	/// </summary>
	public bool IsMPEnoughBySkillID(int skID)
	{
		SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(skID);
		return CheckSkillCost(sd);
	}

	/// <summary>
	/// Returns true for a null skill or an unknown cost type. Types 2 and 8 check HP, 1, 4, 10 and
	/// 11 check MP, 6 checks beads and 7 checks soul points.
	/// </summary>
	private bool CheckSkillCost(SkillData sd)
	{
		if (sd == null)
		{
			return true;
		}
		
		// Type 8 is a percent of max HP: a value of 20 with MaxHP 1500 needs 300 HP; type 2 uses
		// the value as is.
		if (sd.m_CostType == 2 || sd.m_CostType == 8)
		{
			//生命值
			int nValue = sd.m_CostValue;
			if (sd.m_CostType == 8)
			{
				nValue = nValue * Hero.MyHero.MaxHP / 100;
			}

			if (Hero.MyHero.HP < nValue)
			{
				return false;
			}
		}
		else if (sd.m_CostType == 1 || sd.m_CostType == 4 || sd.m_CostType == 10 || sd.m_CostType == 11)
		{
			//魔法值
			int nValue = sd.m_CostValue;
			// Types 10 and 11 are a percent of max MP, computed in integer arithmetic, so 15 with
			// MaxMP 250 needs 37.
			if (sd.m_CostType == 10 || sd.m_CostType == 11)
			{
				nValue = nValue * Hero.MyHero.MaxMP / 100;
			}

			if (Hero.MyHero.MP < nValue)
			{
				return false;
			}
		}
		else if (sd.m_CostType == 6)
		{
			// Bead skills need at least one bead; a cost of -1 accepts any positive count,
			// otherwise the count must reach the cost.
			if (m_BeadCtrl == null)
			{
				return false;
			}
			
			int nBeadNum = m_BeadCtrl.GetBeadCount();
			
			if (nBeadNum <= 0)
			{
				return false;
			}
			
			if (sd.m_CostValue == -1)
			{
				//魔核值都OK
				return true;
			}
			
			if (nBeadNum < sd.m_CostValue)
			{
				return false;
			}
		}
		else if(sd != null && sd.m_CostType == 7)
		{
			//骨灰不为零即可消耗
			if(Hero.MyHero.SoulPoint < sd.m_CostValue)
				return false;
		}
		
		return true;
	}

	
	/// <summary>
	/// Starts the current attack or skill: pays bead cost, plays the start animation, starts
	/// cooldown and continuous MP drain, sets up hold state, facing and auto-aim, sends the skill
	/// event and plays sounds. m_CurAttackSkill and m_CurSkillData must already describe the
	/// action.
	/// </summary>
	public void BeginAction()
	{
		if (m_CurSkillData == null)
		{
			return;
		}

		m_AttackUseDmgIdx = 0;
		m_AttackHitTarget = false;
		
		// With a cost of -1 UseBead decides how many beads are spent, and that count is
		// remembered; otherwise the fixed cost is remembered. SendSkillEvent and DoCastBead use
		// the remembered count.
		if (m_CurSkillData.m_CostType == 6)
		{
			//消耗魔核
			if (m_BeadCtrl == null)
			{
				return;
			}
			
			int nUsedNum = m_BeadCtrl.UseBead(m_CurSkillData.m_CostValue);
			if (m_CurSkillData.m_CostValue == -1)
			{
				m_CurrentCostBeadNum = nUsedNum;
			}
			else
			{
				m_CurrentCostBeadNum = m_CurSkillData.m_CostValue;
			}
		}
		

		// Normal attacks scale the start animation by the attack-speed rate; skills play at speed
		// 1.
		float fTime = 1f;

		if (m_CurrentCmd == PlayerCommond.ePC_attack)
		{
			fTime = GetNormalAttackSpeed();
		}

		SetAnimationId(m_CurAttackSkill.m_Ani0Id, true, true, fTime);
		
		// Talent 37 cuts the cooldown by a percent in integer arithmetic: if WaterRuleShowDigital
		// returns 20, a cooldown of 5000 becomes 4000.
		if (m_CurSkillData != null && m_CurSkillData.m_ColdDown > 0)
		{
			int nCD = m_CurSkillData.m_ColdDown;
			
			if(Hero.MyHero.TalentValue[37] !=0)
			{
				nCD -= nCD * Hero.WaterRuleShowDigital(Hero.MyHero.TalentValue[37])/100;
			}
			Hero.MyHero.CheckIfCoolDown(m_CurAttackSkill.m_nSkId, nCD);
		}
		
		// Continuous-cost skills drain MP through SkillMpContinueCost every second, starting after
		// one second; StopAction, CancleSkill, InteruptHoldSkill and DoDie cancel it.
		if (m_CurSkillData.m_CostType == 4 || m_CurSkillData.m_CostType == 11)
		{
			//持续消耗
			if (m_bIsMaster)
			{
				InvokeRepeating("SkillMpContinueCost", 1.0f, 1.0f);
			}
		}

		// Hold skills start in eSS_Begin; HoldAni0End moves them to eSS_Hold.
		if (m_CurSkillData.m_bHold)
		{
			m_SkillState = eSkillState.eSS_Begin;
		}

		// Movement stops for the action, but the character turns to the last input direction at
		// once.
		m_Motor.movementDirection = Vector3.zero;
		if (m_LastMoveDir != Vector3.zero)
		{
			m_Motor.SetFaceDir(m_LastMoveDir, true);
		}

		// Auto-targeting needs both the skill flag and the auto-aim setting equal to 1.
		if(m_CurSkillData.m_bAutoFace && GameUISettings.mAutoAim == 1){
			Auto_FaceTarget(m_CurSkillData.m_bAutoFace);
		}

		// Attacks were already reported by SendAttackEvent before this call, so only skills are
		// sent here.
		if (m_CurrentCmd == PlayerCommond.ePC_skill)
		{
			SendSkillEvent(m_CurSkillData.m_Id);
		}

		int nAudioID = m_CurSkillData.m_AudioID;
		if (nAudioID > 0)
		{
			PlaySound(nAudioID);
		}
		
		// A second, gendered voice line uses the local Hero's sex for every instance; sex 0 picks
		// the male clip.
		if (Hero.MyHero.Sex == 0)
		{
			nAudioID = m_CurSkillData.m_PlayerManAudioID;
		}
		else
		{
			nAudioID = m_CurSkillData.m_PlayerWomanAudioID;
		}		
		
		if (nAudioID > 0)
		{
			PlaySound(nAudioID);
		}

		// Casting a chance-triggered skill consumes its active window.
		ActiveSkillCheckOnUse(m_CurAttackSkill.m_nSkId);
	}

	/// <summary>
	/// Turns joystick input into movement, facing, run/stand animation and direction-state
	/// messages, and steers hold skills that allow it. Called every frame with Vector3.zero when no
	/// direction is held.
	/// </summary>
	public void SetMoveDirByInput(Vector3 dir)
	{
		if (!CanControl())
			return;

		// For one second after a path starts, input is ignored; the first call after that second
		// clears the window but still returns.
		if(m_FindWayTime >0){
			if(m_FindWayTime < Time.time)
				m_FindWayTime = 0;
			return;
		}


		// Any nonzero input during auto-pathing stops the path.
		if(m_bOnFindWay){
			if(dir != Vector3.zero)
				StopFindWay();
			return;
		}
		// A state change is sent immediately; otherwise m_SendDirCount counts the calls since the
		// last change.
		m_bSendDir = false;
		// A release is only accepted on the 11th consecutive zero call, so brief gaps in input do
		// not stop the run.
		if(m_bDirInput)
		{
			if(dir == Vector3.zero)
			{
				if(m_nStandPo<10)
				{
                    m_nStandPo++;
					return;
				}
				m_bDirInput = false;
				SendDirInput(m_bDirInput);
				m_bSendDir = true;
				m_SendDirCount = 0;
			}
			else
			{
				m_SendDirCount ++;
			}
		}
		else
		{
			if(dir != Vector3.zero)
			{
				m_bDirInput = true;
				SendDirInput(m_bDirInput);
				m_bSendDir = true;
				m_SendDirCount = 0;
			}
			else
			{
				m_SendDirCount ++;
			}
		}
		// Repeats the current state only during the first four calls after a change and at most
		// every 0.3 s, so usually one repeat follows the call after a change.
		if(!m_bSendDir && m_SendDirCount>0 && m_SendDirCount <5 && m_SendDirTime<m_Timer)
		{
			SendDirInput(m_bDirInput);
			m_SendDirTime = m_Timer + 0.3f;
		}
		
		// Reached only by non-debounced calls, so any nonzero input restarts the ten-call release
		// count.
		m_nStandPo = 0;

		// Moving during position selection abandons the pending skill.
		if (m_SkillState == eSkillState.eSS_SelectPos && dir != Vector3.zero)
		{
			CancleSkillPosSelect();
			return;
		}

		// While idle, running or attacking, a changed direction updates the animation, flattens
		// the direction to the XZ plane and drives the motor.
		if ((int)m_CurrentCmd <= (int)PlayerCommond.ePC_attack && dir != m_LastMoveDir)
		{
			if (!m_bDirInput)
			{
				if(m_UseStandAniId!=m_PlayerAni.GetAniState()) 
				{
					PlayStand();
				}
			}
			else
			{
				if(m_UseRunAniId != m_PlayerAni.GetAniState())
				{
					PlayRunAni();
				}
			}
			
			// The stored direction is normalised here, so m_LastMoveDir holds a unit vector after
			// this branch.
			dir.y = 0.0f;
			dir.Normalize();

			m_Motor.SetMoveDir(dir);

			if (m_bDirInput)
			{
				m_Motor.SetFaceDir(dir, false);
			}
		}
		else if (m_bDirInput)
		{
			// During any other command, holding a direction cancels a hold skill of cancel type 1.
			if ((int)m_SkillState >= (int)eSkillState.eSS_Hold && m_CurSkillData.m_CancleType == 1)
			{
				CancleSkill();
				return;
			}
			
			// Hold skills with HoldOperate 1 may only turn; with 2 they move and turn. Other
			// values ignore the input.
			if (m_SkillState == eSkillState.eSS_Hold)
			{
				//持续技能中的方向控制
				dir.y = 0.0f;
				dir.Normalize();
				
				if (m_CurSkillData.m_HoldOperate == 1) //只能转向
				{
					m_Motor.SetFaceDir(dir, false);
					return;
				}
				else if (m_CurSkillData.m_HoldOperate == 2) //只能移动
				{
					m_Motor.movementDirection = dir;
					m_Motor.SetFaceDir(dir, false);
					return;
				}
			}
		}
		
		// Stored even when not applied, so EndOfCmd can resume this direction later.
		m_LastMoveDir = dir;
	}

	
	/// <summary>
	/// Validates control, silence and the index before CmdSkills; a negative index counts from the
	/// end, so -1 with five skills selects index 4.
	/// </summary>
	public void CmdSkillsByIdx(int nIdx)
	{
		if (!CanControl())
		{
			return;
		}
		
		if (m_bSkillSilence)
		{
			return;
		}
		
		if (m_Skills.Length <= 0)
		{
			return;
		}
		
		if (nIdx < 0)
		{
			nIdx = m_Skills.Length + nIdx;
		}
		
		if (nIdx >= m_Skills.Length)
		{
			return;
		}
		
		CmdSkills(nIdx);
	}
	
	/// <summary>
	/// Casts the first skill in m_Skills whose id matches; unknown ids are ignored.
	/// </summary>
	public void CmdSkillsById(int nId)
	{
		if (!CanControl())
		{
			return;
		}
		
		if (m_bSkillSilence)
		{
			return;
		}
		
		bool bFoundId = false;
		int nIdx = -1;
		
		for (int i = 0; i < m_Skills.Length; ++i)
		{
			if (m_Skills[i].m_nSkId == nId)
			{
				bFoundId = true;
				nIdx = i;
				break;
			}
		}
		
		if (bFoundId)
		{
			CmdSkills(nIdx);
		}
	}
	
	/// <summary>
	/// Runs the cast checks in order: special type 1 skills are never cast, then cost, bead or
	/// trigger condition, then cooldown. A skill pressed while another skill runs is dropped, not
	/// queued.
	/// </summary>
	void CmdSkills(int nidx)
	{
		if (!CanControl())
		{
			return;
		}
		if (m_bSkillSilence)
		{
			return;
		}
		
		if (nidx >= m_Skills.Length)
		{
			return;
		}
		
		SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(m_Skills[nidx].m_nSkId);

		// Special type 1 skills are passive halos applied through SetSlotSkill.
		if (sd.m_SpecialType == 1)
		{
			return;
		}
		
		if (!CheckSkillCost(sd))
		{
			return;
		}

		// Cast condition 2 needs BeadController.CanBeadSpell; condition 3 needs the skill to be
		// enabled by a trigger or to be an ordinary skill, as IsEnableBySkillID decides.
		if (sd.m_CastCondition == 2)
		{
			//魔核技能
			if (m_BeadCtrl == null || !m_BeadCtrl.CanBeadSpell())
			{
				return;
			}
		}
		else if (sd.m_CastCondition == 3)
		{
			//发射触发技能
			if(!IsEnableBySkillID(sd.m_Id))
			{
				return ;
			}

		}

		// Cooldown is tracked by the local Hero.
		if (sd != null && sd.m_ColdDown > 0 && Hero.MyHero.GetLeftCDTimeBySkillID(m_Skills[nidx].m_nSkId) > 0)
		{
			return;
		}

		
		// Attack, idle and run states allow casting; a running skill does not.
		if ((int)m_CurrentCmd < (int)PlayerCommond.ePC_skill)
		{
			CastSkills(nidx);
		}
	}

	/// <summary>
	/// Makes the skill current and either enters position selection (m_nSelectPos &gt; 0) or starts
	/// the action directly.
	/// </summary>
	void CastSkills(int nIdx)
	{
		if (m_bSkillSilence)
		{
			return;
		}
		
		if (m_SkillState == eSkillState.eSS_SelectPos)
		{
			CancleSkillPosSelect();
		}
		
		m_curSkillIdx = nIdx;
		m_CurrentCmd = PlayerCommond.ePC_skill;
		m_CurAttackSkill = m_Skills[m_curSkillIdx];
		m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_CurAttackSkill.m_nSkId);
		
		if (m_CurSkillData.m_nSelectPos > 0)
		{
			BeginSkillPosSelect();
		}
		else
		{
			BeginAction();
		}
	}

	/// <summary>
	/// Finds every valid enemy Health hit by the current attack shape, applies OnHitTarget to each,
	/// then reports the role ids to the server and marks the attack as having hit. Targets whose
	/// m_mai is set add m_BodyR to the range.
	/// </summary>
	public void CheckHitted(int nType, float nDist, float nFanDegree)
	{
		int nTargetRadius = 0;
		List<int> taglist = new List<int>();

		// Type 1 is a circle cut by a cone whose minimum cosine is nFanDegree; type 2 is a full
		// circle; type 3 is a strip in front; any other type is a cone with minimum cosine 0.7,
		// about 45 degrees each side.
		if (nType == 1)
		{
			Vector3 vFwd = m_transform.forward;
			float fDot = 0.0f;
			Vector3 vDir = Vector3.zero;
			for(int i =0;i < Health.m_AllHealths.Count;++i)
			{
				//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
				if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
				{
					continue;
				}
				if(Health.m_AllHealths[i].m_mai!=null)
				{
					nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
				}
				else
				{
					nTargetRadius = 0;
				}
				if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position) <= nDist + nTargetRadius)
				{
					vDir = Health.m_AllHealths[i].transform.position - m_transform.position;
					fDot = Vector3.Dot(vFwd.normalized, vDir.normalized);
					if (fDot >= nFanDegree)
					{
						OnHitTarget(Health.m_AllHealths[i]);
						if (Health.m_AllHealths[i].m_myRoleData != null)
						{
							taglist.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
						}
					}
				}
			}
		}
		else if (nType == 2)
		{
			//不判断方向
			for(int i =0;i < Health.m_AllHealths.Count;++i)
			{
				//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
				if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
				{
					continue;
				}
				if(Health.m_AllHealths[i].m_mai!=null)
				{
					nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
				}
				else
				{
					nTargetRadius = 0;
				}
				if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position) <= nDist + nTargetRadius)
				{
					OnHitTarget(Health.m_AllHealths[i]);
					if (Health.m_AllHealths[i].m_myRoleData != null)
					{
						taglist.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
					}
				}
			}
		}
		else if (nType == 3)
		{
			//Fan
			Vector3 vFwd = m_transform.forward;
			// Type 3 reads its width from m_CurSkillData.m_FanCos rather than the nFanDegree
			// argument.
			vFwd.Normalize();
			
			float fDot = 0.0f;
			
			Vector3 vDir = Vector3.zero;
			
			for(int i =0;i < Health.m_AllHealths.Count;++i)
			{
				//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
				if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
				{
					continue;
				}
				if(Health.m_AllHealths[i].m_mai!=null)
				{
					nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
				}
				else
				{
					nTargetRadius = 0;
				}
				
				vDir = Health.m_AllHealths[i].transform.position - m_transform.position;
				vDir.Normalize();
				fDot = Vector3.Dot(vFwd, vDir);
				
				if (fDot < 0.0f)
				{
					//位于背后
					continue;
				}
				
				// Splits the target distance into a forward part and a sideways part: at distance
				// 5 with dot 0.8 the target is 4 ahead and 3 to the side.
				float Dist = DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position);
				
				//勾股定理
				float nLine = Dist * fDot;
				
				if(nLine > nDist+ nTargetRadius)
				{
					//超出扇形外部距离
					continue;
				}
				
				//距离
				float nC = Mathf.Sqrt(Dist*Dist-nLine*nLine);
				
				// The strip's full width is m_FanCos plus the body diameter, so in that example a
				// width of 6 or more hits when the body radius is 0.
				if(nC*2 <= m_CurSkillData.m_FanCos + nTargetRadius*2)
				{
					OnHitTarget(Health.m_AllHealths[i]);
					
					if (Health.m_AllHealths[i].m_myRoleData != null)
					{
						taglist.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
					}
				}
			}
		}
		else 
		{
			Vector3 vFwd = m_transform.forward;
			float fDot = 0.0f;
			Vector3 vDir = Vector3.zero;
			for(int i =0;i < Health.m_AllHealths.Count;++i)
			{
				//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
				if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
				{
					continue;
				}
				if(Health.m_AllHealths[i].m_mai!=null)
				{
					nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
				}
				else
				{
					nTargetRadius = 0;
				}
				
				if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position) <= nDist + nTargetRadius)
				{
					vDir = Health.m_AllHealths[i].transform.position - m_transform.position;
					fDot = Vector3.Dot(vFwd.normalized, vDir.normalized);
					if (fDot >= 0.7f)
					{
						OnHitTarget(Health.m_AllHealths[i]);
						if (Health.m_AllHealths[i].m_myRoleData != null)
						{
							taglist.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
						}
					}
				}
			}
		}
		
		// Only targets with RoleData are reported, though OnHitTarget has run for every target
		// hit.
		if (taglist.Count > 0)
		{
			//发送被击中事件
			
			int nSJEID = 0;
			
			// The hit effect defaults to the weapon's and is replaced by the skill's when a skill
			// is running.
			if (m_wpInf != null)
			{
				nSJEID = m_wpInf.m_ShoujiEffectID;
			}
			
			if (m_CurrentCmd == PlayerCommond.ePC_skill)
			{
				nSJEID = m_CurAttackSkill.m_ShoujiEffectID;
			}
			
			NetSendAttackEvent(taglist, m_CurAttackSkill.m_nSkId, nSJEID);
			
			// Read by AttackAniEnd to grant bead gain and hit credit for normal attacks.
			m_AttackHitTarget = true;
			
			if (m_CurSkillData.m_AudioHittedID > 0)
			{
				PlaySound(m_CurSkillData.m_AudioHittedID);
			}
		}
	}

	/// <summary>
	/// Moves along the facing during an attack, at the base speed scaled by the animation's walk
	/// factor; AttackWalkEnd restores speed and stops.
	/// </summary>
	public void AttackWalkStart()
	{
		float ff = m_PlayerAni.GetLastAniWalkSpeedFactor();
		m_Motor.walkingSpeed = GetSpeedBackUp() * ff;
		m_Motor.movementDirection = m_Motor.facingDirection;
		m_skillWalk = true;
	}
	
	public void AttackWalkEnd()
	{
		m_skillWalk = false;
		m_Motor.walkingSpeed = GetSpeedBackUp();
		m_Motor.ClearSpeed();
		m_Motor.movementDirection = Vector3.zero;
	}

	/// <summary>
	/// Runs a queued command: an attack plays step nCmdIdx of the combo, a skill goes through
	/// CastSkills. The queue is cleared either way.
	/// </summary>
	void PerformCmd(PlayerCommond eCmd, int nCmdIdx)
	{
		m_SkillState = eSkillState.eSS_None;
		m_CurrentCmd = eCmd;
		
		if (m_CurrentCmd == PlayerCommond.ePC_attack)
		{
			m_curAttackIdx = nCmdIdx;
			m_CurrentCmd = PlayerCommond.ePC_attack;
			m_CurAttackSkill = m_Attacks[m_curAttackIdx];
			m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_CurAttackSkill.m_nSkId);
			
			SendAttackEvent();
			BeginAction();
		}
		else if (m_CurrentCmd == PlayerCommond.ePC_skill)
		{
			m_nCmdSkillIdx = nCmdIdx;
			CastSkills(m_nCmdSkillIdx);
		}
		
		m_NextCmd = PlayerCommond.ePC_idle;
		m_lastCmdTime = 0.0f;
	}

	/// <summary>
	/// Returns to free movement after any action: applies the talent 59 buff after an uncharged
	/// master skill, clears targeting and range override, tells the server a master skill ended,
	/// and resumes the last direction with run or stand.
	/// </summary>
	public void EndOfCmd()
	{
		if(m_CurrentCmd == PlayerCommond.ePC_skill 
		   && m_CurSkillData.m_HoldEnoughTime <= 0f 
		   && m_bIsMaster
		   && Hero.MyHero.TalentValue[59]!=0
		   && m_buffCtrl)
		{
			m_buffCtrl.AddBuff(24, 4f, m_RoleData.RoleID, true);
		}

		m_AutoFaceTarget = null;

		m_SkillValidDist = -1f;
		m_SkillState = eSkillState.eSS_None;
		
		// Sends a fixed end-of-skill message to the server when the master's skill finishes.
		if (m_bIsMaster && m_CurrentCmd == PlayerCommond.ePC_skill)
		{
			Dictionary<byte, object> Dic= new Dictionary<byte, object>();
			Dic.Add((byte)244, (byte)23);
			Game.Instance.SendToServer(177, Dic);

		}
		
		// The command becomes ePC_run, which lets attacks and steering resume.
		m_CurrentCmd = PlayerCommond.ePC_run;
		m_Motor.movementDirection = m_LastMoveDir;
		m_Motor.walkingSpeed = GetSpeedBackUp();
		// Hurt or dead characters keep their current animation.
		if (m_bHurting || m_bDieing)
		{
			return;
		}

		if(!m_bDirInput)
		{
			if(m_PlayerAni.GetAniState() != m_UseStandAniId)
				PlayStand();
		}
		else
		{
			if(m_PlayerAni.GetAniState() != m_UseRunAniId)
				PlayRunAni();

			m_Motor.SetFaceDir(m_LastMoveDir, false);
		}
	}

	/// <summary>
	/// Aborts the current action unless dying or victorious, stopping MP drain and any hold before
	/// returning to free movement.
	/// </summary>
	public void StopAction()
	{
		if (m_bDieing || m_bVictory)
		{
			return;
		}
		
		if (m_CurSkillData.m_CostType == 4 || m_CurSkillData.m_CostType == 11)
		{
			//持续消耗结束
			if (m_bIsMaster)
			{
				CancelInvoke("SkillMpContinueCost");
			}
		}

		if (m_SkillState == eSkillState.eSS_Hold)
		{
			InteruptHoldSkill();
		}
		
		EndOfCmd();
	}

	/// <summary>
	/// Handles the end of an attack animation: credits a hit, chains to the next combo step, plays
	/// a recovery animation, or runs or drops the queued command before ending.
	/// </summary>
	public void AttackAniEnd()
	{
		if (m_bDieing || m_bVictory)
		{
			return;
		}

		// Bead gain and hit credit come only from normal attacks that hit; the flag is cleared
		// either way.
		if (m_AttackHitTarget)
		{
			if (m_CurrentCmd == PlayerCommond.ePC_attack)
			{
				// 加怒
				if (m_BeadCtrl)
				{
					m_BeadCtrl.NormalHit();
				}

				if(m_bIsMaster)
				{
					Hero.MyHero.HitEnemy();
					NetSendNormalHit();
				}
			}

			m_AttackHitTarget = false;
		}

		// With a queued attack and steps left, the next step plays at once: a three-step combo at
		// index 0 moves to 1, at index 2 it stops here.
		if (m_CurrentCmd == PlayerCommond.ePC_attack && m_NextCmd == PlayerCommond.ePC_attack && m_curAttackIdx < m_Attacks.Length-1)
		{
			//如果是连续attack直接播放下一个attack，没有连击效果
			
			PerformCmd(PlayerCommond.ePC_attack, m_curAttackIdx + 1);
			return;
		}
		else if(m_CurrentCmd == PlayerCommond.ePC_attack)
		{
			// A recovery animation (Ani1Id) postpones the ending to its own end.
			if (m_CurAttackSkill.m_Ani1Id > 0)
			{
				m_Motor.SetMoveDir(Vector3.zero);
				SetAnimationId(m_CurAttackSkill.m_Ani1Id, true, true, GetNormalAttackSpeed());
				return;
			}
		}
		// A queued command runs only if it was queued within m_CmdCanDelay; a queued attack
		// restarts the combo at step 0.
		if ((int)m_NextCmd > (int)PlayerCommond.ePC_idle)
		{
			if (m_Timer - m_lastCmdTime < m_CmdCanDelay)
			{
				if (m_NextCmd == PlayerCommond.ePC_attack)
				{
					PerformCmd(m_NextCmd,0);
					return;
				}
				else if (m_NextCmd == PlayerCommond.ePC_skill)
				{
					PerformCmd(m_NextCmd,m_nCmdSkillIdx);
					return;
				}
			}
			else
			{
				m_NextCmd = PlayerCommond.ePC_idle;
				m_lastCmdTime = 0.0f;
				EndOfCmd();
			}
		}
		
		EndOfCmd();
	}

	/// <summary>
	/// Queue handling after a recovery animation, the same as the tail of AttackAniEnd.
	/// </summary>
	public void AToSAniEnd()
	{
		if ((int)m_NextCmd > (int)PlayerCommond.ePC_idle)
		{
			if (m_Timer - m_lastCmdTime < m_CmdCanDelay)
			{
				if (m_NextCmd == PlayerCommond.ePC_attack)
				{
					PerformCmd(m_NextCmd,0);
					return;
				}
				else if (m_NextCmd == PlayerCommond.ePC_skill)
				{
					PerformCmd(m_NextCmd,m_nCmdSkillIdx);
					return;
				}
			}
			else
			{
				m_NextCmd = PlayerCommond.ePC_idle;
				m_lastCmdTime = 0.0f;
				EndOfCmd();
			}
		}

		EndOfCmd();
	}

	public void RightMouseDown()
	{
	}
	
	public void RightMouseUp()
	{
	}

	/// <summary>
	/// Ends the hurt state and returns control, unless dead or victorious.
	/// </summary>
	public void EndHurted()
	{
		if (m_bDieing || m_bVictory)
		{
			return;
		}
		
		m_bHurting = false;
		
		if (m_bIsMaster)
		{
			PlayerInput.ms_active = true;
		}
		EndOfCmd();
	}

	/// <summary>
	/// Damage from the first damage set of the current skill.
	/// </summary>
	public void DoAttackDmg()
	{
		m_AttackUseDmgIdx = 0;
		DoAttackDamage();
	}
	
	public void DoAttack2Dmg()
	{
		m_AttackUseDmgIdx = 1;
		DoAttackDamage();
	}
	
	public void DoAttackDamage()
	{
		if (!CanControl())
		{
			return;
		}
		
		// A positive m_SkillValidDist, set by position selection, replaces the skill's configured
		// range.
		if (m_SkillValidDist > 0.0f)
		{
			CheckHitted(m_CurSkillData.m_DmgRangeType, m_SkillValidDist, m_CurSkillData.m_FanCos);
		}
		else
		{
			CheckHitted(m_CurSkillData.m_DmgRangeType, m_CurSkillData.m_DmgRange, m_CurSkillData.m_FanCos);
		}
	}

	/// <summary>
	/// Sends the master's skill with its selected position, bead cost and locked target; SkillInput
	/// reads the same keys 8, 9, 21 and 2.
	/// </summary>
	void SendSkillEvent(int nSkillID)
	{
		if (m_NetGame && m_bIsMaster)
		{
			m_SelectPosData[0] = m_PosSelect.x;
			m_SelectPosData[1] = m_PosSelect.y;
			m_SelectPosData[2] = m_PosSelect.z;
			
			int nAutoTarget = 0;
			
			if (m_AutoFaceTarget != null)
			{
				RoleData rd = m_AutoFaceTarget.gameObject.GetComponent<RoleData>();
				
				if (rd != null)
				{
					nAutoTarget = rd.RoleID;
				}
			}


			// Key 244 holds the message code and key 4 the skill data.
			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = (byte)8;
			
			Hashtable htSkillData = new Hashtable();
			htSkillData[(byte)8] = nSkillID;
			htSkillData[(byte)9] = m_SelectPosData;
			htSkillData[(byte)21] = m_CurrentCostBeadNum;
			htSkillData[(byte)2] = nAutoTarget;

			opParams[(byte)4] = htSkillData;
			Game.Instance.SendToServer(177, opParams);
		}
	}

	/// <summary>
	/// Sends the master's normal attack and its locked target, and stamps m_LastAttackEvent.
	/// </summary>
	void SendAttackEvent()
	{
		if (m_NetGame && m_bIsMaster)
		{
			int nAutoTarget = 0;

			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = (byte)7;
			
			Hashtable htSkillData = new Hashtable();
			htSkillData[(byte)8] = m_CurAttackSkill.m_nSkId;

			if (m_AutoFaceTarget != null)
			{
				RoleData rd = m_AutoFaceTarget.gameObject.GetComponent<RoleData>();
				
				if (rd != null)
				{
					nAutoTarget = rd.RoleID;
				}
			}
			htSkillData[(byte)2] = nAutoTarget;
			
			opParams[(byte)4] = htSkillData;
			Game.Instance.SendToServer(177, opParams);
			
			m_LastAttackEvent = Time.time;
		}
	}

	/// <summary>
	/// NetDirInput receives this flag under key 76.
	/// </summary>
	void SendDirInput(bool bInput)
	{
		if (m_NetGame && m_bIsMaster)
		{
			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_DIRINPUT;
			opParams[(byte)254] = m_RoleData.RoleID;
			
			Hashtable htDirInput = new Hashtable();
			htDirInput[(byte)76] = bInput;
			opParams[(byte)245] = htDirInput;
			
			Game.Instance.SendToServer(253, opParams);
		}
	}


	//发射离散型技能 判断命中
	public void NetSendAttackEvent(List<int> taglist, int nskillid, int nshouji)
	{
		// Reports the master's hit list; each role id is a key mapped to its position.
		// Hashtable.Add throws on a repeated key, so callers must pass distinct ids.
		if (!m_bIsMaster)
		{
			return;
		}
		
		if (m_NetGame)
		{
			if (taglist.Count > 0)
			{
				Dictionary<byte, object> opParams = new Dictionary<byte, object>();
				opParams[(byte)244] = (byte)10;
				
				Hashtable htCastHit = new Hashtable();
				htCastHit[(byte)1] = m_RoleData.RoleID;
				htCastHit[(byte)2] = nskillid;
				htCastHit[(byte)5] = nshouji;
				
				Hashtable htTagList = new Hashtable();
				
				// An empty list sends nothing.
				for (int t = 0; t < taglist.Count; t++)
				{
					htTagList.Add(taglist[t], t);
				}
				
				htCastHit[(byte)3] = htTagList;
				
				opParams[(byte)245] = htCastHit;
				
				Game.Instance.SendToServer(177, opParams);
			}
		}
	}

	/// <summary>
	/// Single-target form of the hit report.
	/// </summary>
	public void NetSendAttackEvent(int ntarget, int nskillid, int nshouji)
	{
		if (!m_bIsMaster)
		{
			return;
		}
		
		if (m_NetGame)
		{
			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = (byte)10;
			
			Hashtable htCastHit = new Hashtable();
			htCastHit[(byte)1] = m_RoleData.RoleID;
			htCastHit[(byte)2] = nskillid;
			htCastHit[(byte)5] = nshouji;
			
			Hashtable htTagList = new Hashtable();

			htTagList.Add(ntarget, 0);

			htCastHit[(byte)3] = htTagList;
			
			opParams[(byte)245] = htCastHit;
			
			Game.Instance.SendToServer(177, opParams);
		}
	}
	
	/// <summary>
	/// Tells the server the master's channelled skill was cancelled.
	/// </summary>
	void SendSkillCancleEvent()
	{
		if (m_NetGame && m_bIsMaster)
		{
			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_CANCLELASER;
			opParams[(byte)254] = m_RoleData.RoleID;
			
			Game.Instance.SendToServer(253, opParams);
		}
	}

	public void GetNetCancleLaser()
	{
		CancleSkill();
	}

	/// <summary>
	/// Records this player as the attacker, lets the master apply the skill's on-hit buff, and
	/// knocks the target back when the skill has force.
	/// </summary>
	void OnHitTarget(Health AIhealth)
	{
		AIhealth.m_Attacker = gameObject;
		
		if (m_bIsMaster && m_CurSkillData.m_BuffOnAttack && m_CurSkillData.m_BuffId > 0)
		{
			BuffController bc = AIhealth.GetComponent<BuffController>();
			
			if (bc)
			{
				bc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime,m_RoleData.RoleID);
			}
		}
		// Monsters and players each have their own BeHitFly; targets with neither are not knocked
		// back.
		if (m_CurSkillData.m_HitFlyForce > 0)
		{
			if (AIhealth.m_mai != null)
			{
				AIhealth.m_mai.BeHitFly(gameObject,m_CurSkillData.m_HitFlyForce);
			}
			else if (AIhealth.m_plCtrl != null)
			{
				AIhealth.m_plCtrl.BeHitFly(gameObject,m_CurSkillData.m_HitFlyForce);
			}
		}
	}

	/// <summary>
	/// Rolls the damage of one hit: attack power times the damage percent, skill talent and rate, a
	/// random spread, the damage rate and the bead power bonus.
	/// </summary>
	float GetBaseAttackValue()
	{
		float value;
		int nDev;
		
		if (m_AttackUseDmgIdx == 0)
		{
			value = AttackPower * (m_CurSkillData.m_DmgValue / 100.0f);
			nDev = m_CurSkillData.m_RndDmgValue;
		}
		else
		{
			value = AttackPower * (m_CurSkillData.m_2DmgValue / 100.0f);
			nDev = m_CurSkillData.m_2RndDmgValue;
		}
		
		// Talent 38 and m_RateSkillDmg only apply to skills without a charge time.
		if(m_CurrentCmd == PlayerCommond.ePC_skill && m_CurSkillData.m_HoldEnoughTime <= 0f)
		{
			if(Hero.MyHero.TalentValue[38] != 0)
				value = Hero.WaterRule(value,Hero.MyHero.TalentValue[38]);
			
			value *= m_RateSkillDmg;
		}
		
		// The integer Random.Range excludes its maximum: with power 200, DmgValue 150 and
		// RndDmgValue 10 the base 300 becomes 270 to 327, then 324 to 392.4 with m_RateDmg 1.2.
		int nRndPer = UnityEngine.Random.Range(100-nDev, 100 + nDev);
		
		value = value * (nRndPer / 100.0f) * m_RateDmg;

		//怒气加成
		if (m_BeadCtrl)
		{
			// A positive power rate raises damage by that fraction, for example 0.5 gives ×1.5.
			float fPowUp = m_BeadCtrl.GetPowRate();
			
			if (fPowUp > 0f)
			{
				value *= (1f + fPowUp);
			}
		}

		return value;
	}

	/// <summary>
	/// Fires one bullet forward from the bullet mount, or 0.6 above the feet, carrying freshly
	/// rolled damage and crit.
	/// </summary>
	void ShootFireBall()
	{
		if (!CanControl())
		{
			return;
		}
		
		GameObject preBullet = null;

		int nBulletID = 0;

		// A weapon's bullet replaces the attack's own bullet.
		if (m_wpInf)
		{
			nBulletID = m_wpInf.m_BulletId;
		}
		else
		{
			nBulletID = m_CurAttackSkill.m_BulletId;
		}

		preBullet = GetBulletPre(nBulletID);
		
		if (preBullet != null)
		{
			Quaternion dir = Quaternion.LookRotation(transform.forward, Vector3.up);
			Vector3 pos;
			
			if (m_CurAttackSkill.m_BulletPos)
			{
				pos = m_CurAttackSkill.m_BulletPos.position;
			}
			else
			{
				pos = transform.position;
				pos.y += 0.6f;
			}
			
			GameObject goEmit = ObjectPool.poolHandle.CreateObject(preBullet, pos, dir, -1);
			
			FireThing fBullet = goEmit.GetComponent<FireThing>();
			if (fBullet)
			{
				float fvalue = GetBaseAttackValue();
				fBullet.AttackType = m_CurSkillData.m_AttackType;
				fBullet.m_pow = fvalue;
				fBullet.CriticalValue = CriticalValue;
				fBullet.m_bPlayer = true;
				fBullet.m_Shooter = gameObject;
				fBullet.m_AutoAim = m_CurSkillData.m_BulletAuto;
				fBullet.IsSkillAttack = false;
				
				fBullet.m_shootObjId = m_RoleData.RoleID;
				fBullet.m_skid = m_CurAttackSkill.m_nSkId;
				
				// The master's normal attack counts as a hit when the bullet is spawned.
				if (m_CurrentCmd == PlayerCommond.ePC_attack && m_bIsMaster)
				{
					Hero.MyHero.HitEnemy();
				}
				
				if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
				{
					fBullet.SetFaceTarget(m_AutoFaceTarget.gameObject);
				}
			}
		}
	}
	
	//SkillShoot + ShootBullet
	public void SkillShoot()
	{
		// Fires the current skill's bullet, either by enabling a persistent bullet object on the
		// skill or by spawning a pooled bullet, and remembers a hold skill's bullet for
		// cancelling.
		if (m_CurrentCmd != PlayerCommond.ePC_skill && m_CurrentCmd != PlayerCommond.ePC_attack)
		{
			return;
		}
		
		// A persistent bullet is reused, so its damage, shooter and target are refreshed on each
		// shot.
		if (m_CurAttackSkill.m_BulletIsObj)
		{
			if (m_CurAttackSkill.m_preBullet == null)
			{
				return;
			}
			
			m_CurAttackSkill.m_preBullet.SetActive(true);
			FireThing ft = m_CurAttackSkill.m_preBullet.GetComponent<FireThing>();
			
			if (ft)
			{
				//更新伤害值
				float fvalue = GetBaseAttackValue();
				
				ft.m_bPlayer = true;
				ft.m_Shooter = gameObject;
				ft.m_pow = fvalue;
				ft.CriticalValue = CriticalValue;
				
				ft.m_shootObjId = m_RoleData.RoleID;
				ft.m_skid = m_CurAttackSkill.m_nSkId;
				
				if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
				{
					//连续打一个目标
					ft.SetFaceTarget(m_AutoFaceTarget.gameObject);
				}
			}
			
			// Stretches the beam particles to the selected or obstacle-limited distance.
			if (m_SkillValidDist > 0.0f)
			{
				ParticleSystemRenderer psr = m_CurAttackSkill.m_preBullet.GetComponent<ParticleSystemRenderer>();
				
				if (psr)
				{
					psr.lengthScale = m_SkillValidDist;
				}
			}
		}
		else
		{
			GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
			
			if (preBullet == null)
			{
				return;
			}
			
			Quaternion dir;
			
			// Shoot mode 2 spawns with no rotation; others face forward.
			if (m_CurSkillData.m_nShoot == 2)
			{
				//导弹
				dir = Quaternion.identity;
			}
			else
			{
				dir = Quaternion.LookRotation(transform.forward, Vector3.up);
			}
			
			
			Vector3 pos;
			
			// Position-selected skills spawn at the chosen point.
			if (m_CurSkillData.m_nSelectPos > 0)
			{
				pos = m_PosSelect;
			}
			else if (m_CurAttackSkill.m_BulletPos)
			{
				pos = m_CurAttackSkill.m_BulletPos.position;
			}
			else
			{
				pos = transform.position;
				pos.y += 0.6f;
			}
			
			GameObject goEmit = ObjectPool.poolHandle.CreateObject(preBullet, pos, dir, -1);
			
			FireThing fBullet = goEmit.GetComponent<FireThing>();
			if (fBullet)
			{
				float fvalue = GetBaseAttackValue();
				
				fBullet.AttackType = m_CurSkillData.m_AttackType;
				fBullet.m_pow = fvalue;
				fBullet.CriticalValue = CriticalValue;
				fBullet.m_bPlayer = true;
				fBullet.m_Shooter = gameObject;
				fBullet.m_AutoAim = m_CurSkillData.m_BulletAuto;
				fBullet.m_AutoDestroy = false;
				
				fBullet.m_shootObjId = m_RoleData.RoleID;
				fBullet.m_skid = m_CurAttackSkill.m_nSkId;
				
				if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
				{
					fBullet.SetFaceTarget(m_AutoFaceTarget.gameObject);
				}
			}
			
			// A chaining bullet links to the locked target at the target's damage-effect transform
			// when one exists.
			LightLink ll = goEmit.GetComponent<LightLink>();
			
			if (ll && m_AutoFaceTarget != null)
			{
				Transform effpos = m_AutoFaceTarget;
				ObjComponent oc = ObjCahe.Instance.GetObjComponent(m_AutoFaceTarget.gameObject);
				Health hsAfc = oc.m_health;
				if(hsAfc  && hsAfc.damageEffectTransform)
				{
					effpos = hsAfc.damageEffectTransform;
				}

				ll.SetTarget(m_AutoFaceTarget.gameObject,effpos);
				ll.m_PreSender = null;
				ll.ResetCount();
			}
			
			
			//走到这了说明没取消技能
			if (m_SkillState == eSkillState.eSS_Hold)
			{
				// Reaching here during a hold means the skill was not cancelled, so the bullet is
				// tracked for later cleanup.
				m_BulletNewed = goEmit;
			}
		}
	}

	/// <summary>
	/// Creates a blizzard object at the selected point with the hold interval, plus an optional
	/// looping damage field one unit above it with integer damage.
	/// </summary>
	void FireBlizzard()
	{
		if (!CanControl())
		{
			return;
		}
		
		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet == null)
		{
			return;
		}
		
		GameObject goClone = (GameObject)Instantiate(preBullet, m_PosSelect, Quaternion.identity);
		
		Blizzard bl = goClone.GetComponent<Blizzard>();
		
		if (bl)
		{
			bl.m_Interval = m_CurSkillData.m_HoldInterval;
			bl.AdjustPosByEndPos(m_PosSelect);
			m_BulletNewed = goClone;
		}
		
		if (m_preLoopDamage)
		{
			Vector3 pos = m_PosSelect;
			pos.y ++;
			GameObject goEmit = (GameObject)Instantiate(m_preLoopDamage, pos, Quaternion.identity);
			LoopDamage ld = goEmit.GetComponent<LoopDamage>();
			
			if (ld)
			{
				ld.m_bPlayer = true;
				ld.m_Shooter = gameObject;
				ld.m_pow = (int)GetBaseAttackValue();
				ld.m_Interval = m_CurSkillData.m_HoldInterval;
			}
		}
	}
	
	void ShootThreeArrow()
	{
		DoScatter(3);
	}
	
	void ShootThreeArrowAim()
	{
		DoScatter(3);
	}

	public void ScatterShoot()
	{
		if (!CanControl())
		{
			return;
		}
		
		DoScatter(m_CurSkillData.m_ScatterNum);
	}

	/// <summary>
	/// Fires nNum bullets fanned evenly around forward; each bullet rolls its own damage.
	/// </summary>
	public void DoScatter(int nNum)
	{
		if (!CanControl())
		{
			return;
		}
		
		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet == null)
		{
			return;
		}
		
		// Start angle centres the fan: three bullets at 15 degrees start at -15, giving -15, 0 and
		// 15.
		float fStartRot = (nNum - 1) * m_CurSkillData.m_ScatterDegree * -0.5f;
		
		Vector3 pos;
		
		if (m_CurAttackSkill.m_BulletPos)
		{
			pos = m_CurAttackSkill.m_BulletPos.position;
		}
		else
		{
			pos = transform.position;
			pos.y += 0.6f;
		}
		
		Quaternion dir = Quaternion.LookRotation(transform.forward, Vector3.up);
		Quaternion realdir = dir;
		
		for (int i = 0; i < nNum; ++i)
		{
			realdir = dir * Quaternion.AngleAxis(m_CurSkillData.m_ScatterDegree * i + fStartRot, transform.up);
			GameObject goEmit = ObjectPool.poolHandle.CreateObject(preBullet, pos, realdir, -1);
			
			FireThing fBullet = goEmit.GetComponent<FireThing>();
			if (fBullet)
			{
				fBullet.m_AutoAim = m_CurSkillData.m_BulletAuto;
				fBullet.m_bPlayer = true;
				fBullet.m_Shooter = gameObject;
				
				float fvalue = GetBaseAttackValue();
				
				fBullet.AttackType = m_CurSkillData.m_AttackType;
				fBullet.m_pow = fvalue;
				fBullet.CriticalValue = CriticalValue;
				
				fBullet.m_shootObjId = m_RoleData.RoleID;
				fBullet.m_skid = m_CurAttackSkill.m_nSkId;
				
				if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
				{
					fBullet.SetFaceTarget(m_AutoFaceTarget.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// HitEffect, HitEffect2 and HitEffect3 show the current attack's three hit effects in slots 0,
	/// 1 and 2; a negative id skips.
	/// </summary>
	public void HitEffect()
	{
		if (m_CurAttackSkill.m_HitEId1 >= 0)
		{
			ShowHitEffect(m_CurAttackSkill.m_HitEId1, 0);
		}
	}
	
	public void HitEffect2()
	{
		if (m_CurAttackSkill.m_HitEId2 >= 0)
		{
			ShowHitEffect(m_CurAttackSkill.m_HitEId2, 1);
		}
	}
	
	public void HitEffect3()
	{
		if (m_CurAttackSkill.m_HitEId3 >= 0)
		{
			ShowHitEffect(m_CurAttackSkill.m_HitEId3, 2);
		}
	}

	public void PlaySound(int nID)
	{
		SoundManager.Instance.PlaySoundWithAS(m_SoundSource, nID);
	}

	/// <summary>
	/// Finds the first m_HitEffect entry with this id, resolves its prefab from the weapon or the
	/// effect store, spawns it at its mount and stores it in slot idx. A missing prefab ends the
	/// method.
	/// </summary>
	public void ShowHitEffect(int nId, int idx)
	{
		foreach(KeyParticleInfo pi in m_HitEffect)
		{
			if (pi == null)
			{
				continue;
			}
			
			if (pi.m_nId == nId)
			{
				GameObject prehit = null;
				
				// A positive m_wpEfid points into the weapon's effect names instead of the effect
				// store.
				if (pi.m_wpEfid > 0)
				{
					if (m_wpInf)
					{
						if (m_wpInf.m_EffectInfo != null)
						{
							// Gender 2 offsets by 5 to its own variants: m_wpEfid 2 uses index 6
							// when the list is long enough, else index 1.
							int nidx = pi.m_wpEfid - 1;

							#region 性别分类逻辑

							if (m_gender == 2)
							{
								nidx += 5;
							}

							if (nidx >= m_wpInf.m_EffectInfo.m_Names.Length)
							{
								nidx = pi.m_wpEfid - 1;
							}

							#endregion


							prehit = GetWpEffectPre(m_wpInf.m_EffectInfo.m_Names[nidx]);
						}
					}
				}
				else
				{
					prehit = GetESPre(pi.m_ESId);
				}
				if (prehit == null)
				{
					return;
				}
				
				GameObject inst = ObjectPool.poolHandle.CreateObject(prehit, Vector3.zero, Quaternion.identity, -2f);
				
				if (inst != null)
				{
					m_HitEffectObj[idx] = inst;

					if (pi.m_ShowPos != null)
					{
						inst.transform.position = pi.m_ShowPos.position;
						inst.transform.rotation = pi.m_ShowPos.rotation;
					}
					else
					{
						inst.transform.position = transform.position;
						inst.transform.rotation = transform.rotation;
					}

					// Object effects are parented to their mount so they follow it.
					if (pi.m_IsObj)
					{
						inst.transform.parent = pi.m_ShowPos;
					}

					inst.SetActive(true);
					
					ParticleSystem ps = inst.GetComponentInChildren<ParticleSystem>();

					if (ps)
					{
						ps.Play();
					}
				}
				
				break;
			}
		}
		
		return;
	}

	/// <summary>
	/// Maps an effect id back to its slot on the current attack; id 0 is ignored.
	/// </summary>
	public void HideHitEffect(int nId)
	{
		if (nId == 0)
		{
			return;
		}

		if (m_CurAttackSkill == null)
		{
			return;
		}

		if (m_CurAttackSkill.m_HitEId1 == nId)
		{
			HideHitEffectByIdx(0);
		}
		else if (m_CurAttackSkill.m_HitEId2 == nId)
		{
			HideHitEffectByIdx(1);
		}
		else if (m_CurAttackSkill.m_HitEId3 == nId)
		{
			HideHitEffectByIdx(2);
		}
	}

	/// <summary>
	/// Stops and clears the slot's particles and returns the instance to the pool; out-of-range
	/// indices are ignored.
	/// </summary>
	public void HideHitEffectByIdx(int idx)
	{
		if (idx < 0 || idx >= 3)
		{
			return;
		}
		
		if (m_HitEffectObj[idx] != null)
		{
			ParticleSystem ps = m_HitEffectObj[idx].GetComponentInChildren<ParticleSystem>();
			
			if (ps)
			{
				ps.Stop();
				ps.Clear();
			}
			
			ObjectPool.poolHandle.DestroyObject(m_HitEffectObj[idx]);
		}
	}

	//技能指向性
	void BeginSkillPosSelect()
	{
		// Enters position selection and shows the skill's target marker; Update then polls touches
		// and MouseDown takes clicks.
		mbPosSelectTime = false;
		m_SkillState = eSkillState.eSS_SelectPos;
		
		if (m_CurAttackSkill.m_ObjSelectShadow)
		{
			m_CurAttackSkill.m_ObjSelectShadow.SetActive(true);
		}
	}
	
	/// <summary>
	/// Leaves selection, hides the marker and drops the pending skill back to idle.
	/// </summary>
	void CancleSkillPosSelect()
	{
		m_SkillState = eSkillState.eSS_None;
		
		if (m_CurAttackSkill.m_ObjSelectShadow)
		{
			m_CurAttackSkill.m_ObjSelectShadow.SetActive(false);
		}
		
		m_curSkillIdx = -1;
		m_CurrentCmd = PlayerCommond.ePC_idle;
	}

	/// <summary>
	/// Projects the screen point onto the movement plane and, if it lies within the skill's radius,
	/// starts the skill at that point.
	/// </summary>
	void DoSkillPosSelect(Vector3 posSel)
	{
		Ray camray = Camera.main.ScreenPointToRay(posSel);
		float cnv;
		m_playerMovementPlane.Raycast(camray, out cnv);
		Vector3 worldPos = camray.GetPoint(cnv);
		
		Vector3 p1 = worldPos;
		Vector3 p2 = transform.position;
		
		p1.y = 0.0f;
		p2.y = 0.0f;
		
		
		// Points beyond m_SelectRadius on the XZ plane are ignored and selection stays open.
		if (DistOf2D(p1, transform.position) > m_CurSkillData.m_SelectRadius)
		{
			return;
		}
		
		m_SkillState = eSkillState.eSS_Begin;
		
		if (m_CurAttackSkill.m_ObjSelectShadow)
		{
			m_CurAttackSkill.m_ObjSelectShadow.SetActive(false);
		}
		
		// The stored point has y 0.
		m_PosSelect = p1;
		
		m_CurrentCmd = PlayerCommond.ePC_skill;
		m_CurAttackSkill = m_Skills[m_curSkillIdx];
		m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_CurAttackSkill.m_nSkId);
		
		if (m_CurSkillData.m_bAutoFace)
		{
			Vector3 vLook = p1 - transform.position;
			vLook.y = 0.0f;
			vLook.Normalize();
			m_Motor.SetFaceDir(vLook, true);
		}
		
		// Mode 2 limits the range to the chosen point, or to the first obstacle hit on layer mask
		// 2048 along the facing; this runs after the facing update because the ray uses
		// m_Motor.facingDirection.
		if (m_CurSkillData.m_nSelectPos == 2)
		{
			m_SkillValidDist = DistOf2D(p1, transform.position);

			RaycastHit hit;
			Physics.Raycast(transform.position, m_Motor.facingDirection, out hit, m_SkillValidDist, 2048);

			if(hit.collider)
				m_SkillValidDist = hit.distance;

		}
		
		BeginAction();
	}

	/// <summary>
	/// Ends a hold normally: plays the end animation or returns to idle, clears watched targets,
	/// speed, effects and untimed buffs, and undoes a pretend death.
	/// </summary>
	void HoldSkillEnd()
	{
		if (!CanControl())
		{
			return;
		}
		
		m_BulletNewed = null;
		
		// With an end animation the state becomes eSS_End; otherwise the player returns to
		// standing idle right away.
		if (m_CurAttackSkill.m_Ani2Id > 0)
		{
			m_SkillState = eSkillState.eSS_End;
			SetAnimationId(m_CurAttackSkill.m_Ani2Id, false, false, 1.0f);
		}
		else
		{
			m_SkillState = eSkillState.eSS_None;
			PlayStand();
			m_CurrentCmd = PlayerCommond.ePC_idle;
		}
		
		m_OnWatchTargetList.Clear();
		m_Motor.walkingSpeed = GetSpeedBackUp();
		
		HideHitEffectByIdx(0);
		HideHitEffectByIdx(1);
		HideHitEffectByIdx(2);
		
		// A buff time of -1 means the buff lasts only as long as the skill.
		if (m_CurSkillData.m_BuffId > 0 && m_CurSkillData.m_BuffTime == -1f)
		{
			//清掉
			RemoveBuff();
		}
		
		if (m_bPretendDieing)
		{
			m_bPretendDieing = false;
			gameObject.layer = 8;
		}

		m_Motor.SetMoveDir(Vector3.zero);
	}

	/// <summary>
	/// Cancels the current skill: removes its bullets, stops MP drain and skill turning, undoes a
	/// pretend death, hides slot 0, then plays the end animation or ends the command.
	/// </summary>
	void CancleSkill()
	{
		if (m_BulletNewed)
		{
			m_BulletNewed.SetActive(false);
			m_BulletNewed = null;
		}
		
		if (m_CurAttackSkill.m_BulletIsObj && m_CurAttackSkill.m_preBullet != null)
		{
			m_CurAttackSkill.m_preBullet.SetActive(false);
		}

		if (m_CurSkillData.m_CostType == 4 || m_CurSkillData.m_CostType == 11)
		{
			//持续消耗结束
			if (m_bIsMaster)
			{
				CancelInvoke("SkillMpContinueCost");
			}
		}

		if (m_CurSkillData.m_HoldOperate == 1)
		{
			m_Motor.m_bSkillTurnFace = false;
		}

		if (m_bPretendDieing)
		{
			m_bPretendDieing = false;
			gameObject.layer = 8;
		}

		HideHitEffectByIdx(0);
		
		// Only hold skills with an end animation postpone EndOfCmd.
		if (m_CurSkillData.m_bHold)
		{
			if (m_CurAttackSkill.m_Ani2Id > 0)
			{
				m_SkillState = eSkillState.eSS_End;
				SetAnimationId(m_CurAttackSkill.m_Ani2Id, false, false, 1.0f);
			}
			else
			{
				EndOfCmd();
			}
		}
		else
		{
			EndOfCmd();
		}
	}

	/// <summary>
	/// Applies a remote direction flag: cancels a type 1 hold and switches between run and stand
	/// animations, checking both base and alternate ids.
	/// </summary>
	public void NetDirInput(bool bInput)
	{
		// Stored even while dead or victorious so the flag stays in sync.
		m_bDirInput = bInput;
		
		if (m_bDieing || m_bVictory)
		{
			return;
		}

		if ((int)m_SkillState >= (int)eSkillState.eSS_Hold
		    && m_CurSkillData.m_CancleType == 1
		    && bInput)
		{
			CancleSkill();
			return;
		}
		
		int current_state = m_PlayerAni.GetAniState();
		
		if (m_bDirInput)
		{
			//when change to run, run loop
			if (current_state == m_nStandAniId2 || current_state == m_nStandAniId)
			{
				PlayRunAni();
			}
		}
		
		if (!m_bDirInput)
		{
			if (current_state == m_nRunAniId || current_state == m_nRunAniId2)
			{
				PlayStand();
			}
		}
	}

	/// <summary>
	/// Replays a remote player's skill from its message: resolves the skill, target, start
	/// animation, selected position, bead cost and valid range. It does not run BeginAction.
	/// </summary>
	public void SkillInput(Hashtable skilldata)
	{
		// A nonzero cancel tick swallows this message; see m_HoldCancleTick.
		if (m_HoldCancleTick > 0)
		{
			m_HoldCancleTick = 0;
			return;
		}

		int skId = (int)skilldata[(byte)8];
		int i = 0;

		for (i = 0; i < m_Skills.Length; ++i)
		{
			if (m_Skills[i].m_nSkId == skId)
			{
				m_curSkillIdx = i;
				break;
			}
		}
		
		// Unknown skill ids are ignored.
		if(i >= m_Skills.Length)
		{
			return;
		}

		int nRTTTargetId = 0;
		
		if (skilldata.ContainsKey((byte)2))
		{
			nRTTTargetId = (int)skilldata[(byte)2];
			
		}
		
		if (nRTTTargetId > 0)
		{
			GameObject targetObj = RoomObjectController.Instance.GetObjectGameObject(nRTTTargetId);
			
			if (targetObj != null)
			{
				m_AutoFaceTarget = targetObj.transform;
			}
		}

		m_CurrentCmd = PlayerCommond.ePC_skill;
		m_CurAttackSkill = m_Skills[m_curSkillIdx];
		m_CurSkillData = GameConfig.Instance.SkillDB.GetSkillByID(m_CurAttackSkill.m_nSkId);
		SetAnimationId(m_CurAttackSkill.m_Ani0Id, false, false, 1.0f);

		float[] fSelectPos = (float[])skilldata[(byte)9];
		m_PosSelect.x = fSelectPos[0];
		m_PosSelect.y = fSelectPos[1];
		m_PosSelect.z = fSelectPos[2];
		
		// The sender's bead count is spent here as well so bead counts stay in step.
		if (skilldata.ContainsKey((byte)21))
		{
			m_CurrentCostBeadNum = (int)skilldata[(byte)21];

			if (m_CurrentCostBeadNum != 0)
			{
				if (m_BeadCtrl != null)
				{
					m_BeadCtrl.UseBead(m_CurrentCostBeadNum);
				}
			}
		}

		if (m_CurSkillData.m_nSelectPos == 2)
		{
			m_SkillValidDist = DistOf2D(m_PosSelect, transform.position);

			RaycastHit hit;
			Physics.Raycast(transform.position, m_Motor.facingDirection, out hit, m_SkillValidDist, 2048);
			
			if(hit.collider)m_SkillValidDist = hit.distance;
		}
	}

	/// <summary>
	/// Knocks the player away from the attacker: interrupts holds, plays the hurt animation,
	/// disables master input and sets the push that UpdateHitFly applies.
	/// </summary>
	public void BeHitFly(GameObject Attacker,int nforce = 0)
	{
		if(m_bDieing){
			return;
		}

		if(m_disableBeHitFly)
			return;
		
		// A repeated hit restarts the 1.5 s StopHurting timer instead of stacking another one.
		if(m_bHurting)
		{
			CancelInvoke("StopHurting");
		}
		
		InteruptHoldSkill();
		m_bHurting = true;
		Invoke("StopHurting",1.5f);
		
		m_Motor.ClearSpeed();
		m_Motor.SetMoveDir(Vector3.zero);
		
		if (m_HurtedAniId != m_PlayerAni.GetAniState())
		{
			SetAnimationId(m_HurtedAniId, false, false, 1.0f);
		}
		m_CurrentCmd = PlayerCommond.ePC_idle;
		
		// The push is horizontal, away from the attacker, with length 1/8 per unit of force.
		m_HitFlyDir = transform.position - Attacker.transform.position;
		m_HitFlyDir.y = 0.0f;
		m_HitFlyDir.Normalize(); 
		m_HitFlyDir = m_HitFlyDir/8;
		
		// A force of 0 means the default 8.
		if(nforce ==0){
			m_HitFlyForce = 8;
		}
		else{
			m_HitFlyForce = nforce;
		}

		if (m_bIsMaster)
		{
			PlayerInput.ms_active = false;
		}
	}

	void StopHurting()
	{
		m_bHurting = false;
	}

	void PlayRunAni()
	{
		m_PlayerAni.SetAniState(m_UseRunAniId, false);
	}

	//--------------------------------------------------------------------------------
	void UpdateWatchTarget()
	{
		// While a watch skill holds, damages every enemy in range and adds it to the watched list;
		// targets already watched get their window extended.
		if (m_WatchingTick <= 0)
		{
			float fTargetRadius = 0.0f;
			List<Collider> Mylist = new List<Collider>();
			
			Mylist.Clear();
			
			for (int i = 0; i < Health.m_AllHealths.Count; ++i)
			{
				//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
				if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
				{
					continue;
				}
				if(Health.m_AllHealths[i].m_mai!=null)
				{
					fTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
				}
				else
				{
					fTargetRadius = 0.0f;
				}
				
				// Range uses m_DmgRange scaled by m_DistUnit plus the target's body radius.
				if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position)
				    <= m_CurSkillData.m_DmgRange * m_DistUnit + fTargetRadius)
				{
					OnHitTarget(Health.m_AllHealths[i]);
					
					
					// The collider list avoids adding the same target twice in one scan.
					if (Mylist.Contains(Health.m_AllHealths[i].transform.collider))
					{
						continue;
					}

					Mylist.Add(Health.m_AllHealths[i].transform.collider);
				}
			}
			
			for (int j = 0; j < Mylist.Count; ++j)
			{
				AddOnWatchTarget(Mylist[j].gameObject);
			}
		}
		else
		{
			m_WatchingTick ++;
			
			if (m_WatchingTick > 10)
			{
				m_WatchingTick = 0;
			}
		}
	}

	/// <summary>
	/// Extends the window of an existing target; a new target starts with DoHurtTime 0, so the next
	/// UpdateDamageWatchTarget hurts it at once.
	/// </summary>
	void AddOnWatchTarget(GameObject Obj)
	{
		foreach (OnWatchTarget owt in m_OnWatchTargetList)
		{
			if (owt.TargetObj == Obj)
			{
				owt.OnWatchTime = m_Timer + m_CurSkillData.m_HoldInterval;
				return;
			}
		}

		// With interval 0.5 at time 10 the window ends at 10.5, and it keeps extending while scans
		// still find the target.
		OnWatchTarget nowt = new OnWatchTarget();
		nowt.OnWatchTime = m_Timer + m_CurSkillData.m_HoldInterval;
		nowt.DoHurtTime = 0f;
		nowt.TargetObj = Obj;
		m_OnWatchTargetList.Add(nowt);
	}

	/// <summary>
	/// On the master, hurts each watched target once per m_HoldInterval until its window expires,
	/// then reports the hits.
	/// </summary>
	void UpdateDamageWatchTarget()
	{
		List<int> taglist = new List<int>();
		
		// Walks backward so removing entries does not skip any.
		for (mi = m_OnWatchTargetList.Count - 1; mi >= 0; --mi)
		{
			if (m_OnWatchTargetList[mi].OnWatchTime <= m_Timer)
			{
				m_OnWatchTargetList.Remove(m_OnWatchTargetList[mi]);
			}
			else if (m_OnWatchTargetList[mi].DoHurtTime <= m_Timer)
			{
				Health hl = m_OnWatchTargetList[mi].TargetObj.GetComponent<Health>();
				
				OnHitTarget(hl);
				
				if (hl.m_myRoleData != null)
				{
					taglist.Add(hl.m_myRoleData.RoleID);
				}
				
				// The next hit on this target is one interval later.
				m_OnWatchTargetList[mi].DoHurtTime = m_Timer + m_CurSkillData.m_HoldInterval;
			}
		}
		
		if (taglist.Count > 0)
		{
			//发送被击中事件
			
			int nSJEID = (m_wpInf != null) ? m_wpInf.m_ShoujiEffectID : 0;
			
			if (m_CurrentCmd == PlayerCommond.ePC_skill)
			{
				nSJEID = m_CurAttackSkill.m_ShoujiEffectID;
			}
			
			NetSendAttackEvent(taglist, m_CurAttackSkill.m_nSkId, nSJEID);
		}
	}

	/// <summary>
	/// On the master, hits every enemy in range and gives each the skill's buff through its own
	/// BuffController.
	/// </summary>
	public void BuffEnemy()
	{
		if (!CanControl())
		{
			return;
		}
		
		if (!m_bIsMaster)
		{
			return;
		}
		
		int nTargetRadius = 0;
		
		for (int i = 0; i < Health.m_AllHealths.Count; ++i)
		{
			//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
			if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[i]))
			{
				continue;
			}

			if(Health.m_AllHealths[i].m_mai!=null)
			{
				nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
			}
			else
			{
				nTargetRadius = 0;
			}
			
			if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position) <= m_CurSkillData.m_DmgRange + nTargetRadius)
			{
				OnHitTarget(Health.m_AllHealths[i]);
				
				if (Health.m_AllHealths[i].m_mai != null)
				{
					if(Health.m_AllHealths[i].m_mai.m_buffCtrl)
					{
                        Health.m_AllHealths[i].m_mai.m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID);
					}
				}
				else if (Health.m_AllHealths[i].m_plCtrl != null)
				{
					if(Health.m_AllHealths[i].m_plCtrl.m_buffCtrl)
					{
                        Health.m_AllHealths[i].m_plCtrl.m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID);
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Every animation change in this class passes through here; it does nothing once victory is
	/// set.
	/// </summary>
	public void SetAnimationId(int newid, bool bStop = false, bool bResetCurState = false, float speedrate = 1)
	{
		if (m_bVictory)
		{
			return ;
		}
		m_PlayerAni.SetAniState(newid, bStop, bResetCurState, speedrate);
	}

	/// <summary>
	/// Moves a skill from its start animation into the hold: loops Ani1, sets the hold and charge
	/// deadlines, and lets the motor turn for HoldOperate 1.
	/// </summary>
	public void HoldAni0End()
	{
		if (!CanControl())
		{
			return ;
		}
		
		if (m_CurrentCmd == PlayerCommond.ePC_skill)
		{
			m_SkillState = eSkillState.eSS_Hold;
			
			SetAnimationId(m_CurAttackSkill.m_Ani1Id, false, false, 1.0f);
			
			// Deadlines are set only for positive times; a zero hold time leaves the hold untimed.
			if (m_CurSkillData.m_HoldTime > 0.0f)
			{
				m_SkillHoldEnd = m_Timer + m_CurSkillData.m_HoldTime;
			}
			
			if (m_CurSkillData.m_HoldEnoughTime > 0.0f)
			{
				m_HoldEnoughEnd = m_Timer + m_CurSkillData.m_HoldEnoughTime;
			}
			
			if (m_CurSkillData.m_HoldOperate == 1)
			{
				m_Motor.m_bSkillTurnFace = true;
			}
		}
	}

	/// <summary>
	/// The charge threshold shows the first hit effect.
	/// </summary>
	public void HoldAttackEnough()
	{
		HitEffect();
	}

	/// <summary>
	/// Stores a new weapon, preloads its effects outside the public zone and its bullet; null is
	/// ignored.
	/// </summary>
	public void SetWeaponInf(WeaponInf wpInf)
	{
		if (wpInf != null)
		{
			m_wpInf = wpInf;

			if (PublicZoneController.Instance == null)
			{
				PrepareWeaponEffect();
			}
			//bullet
			if (m_wpInf.m_BulletId > 0)
			{
				AssetHolder.Instance.PrepareBulletAsset(m_wpInf.m_BulletId);
			}
		}
	}
	
	
	public void PlayStand()
	{
		SetAnimationId(m_UseStandAniId, false, false, 1.0f);
	}

	/// <summary>
	/// True when Ta lies in front of Tb within the cosine fdot: 0.707 is about 45 degrees each
	/// side, 0 the whole front half.
	/// </summary>
	bool AinfrontB(Transform Ta, Transform Tb, float fdot)
	{
		Vector3 pa = Ta.position - Tb.position;
		pa.Normalize();
		Vector3 pb = Tb.forward;
		pb.Normalize();
		float df = Vector3.Dot(pb, pa);
		
		if (df >= fdot)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// On the master, keeps the locked target if still valid or picks a new one, turns to face it
	/// and marks it as the current target.
	/// </summary>
	public void Auto_FaceTarget(bool bface)
	{
		if (!m_bIsMaster)
		{
			//Only look after master
			return;
		}
		
		bool bSelectNew = false;
		
		//1. check point
		//2. check dot
		float mincosdot = 0.0f;
		
		// Shooting skills accept the whole front half; others need about 45 degrees.
		if (m_CurSkillData.m_nShoot > 0)
		{
			mincosdot = 0.0f;
		}
		else
		{
			mincosdot = 0.707f;
		}
		
		// The lock is kept only if the target is active, within range, alive and in front.
		if (m_AutoFaceTarget != null)
		{
			if (m_AutoFaceTarget.gameObject.activeSelf == false)
			{
				bSelectNew = true;
			}
			else if (DistOf2D(m_AutoFaceTarget.position, transform.position) > m_CurSkillData.m_DmgRange)
			{
				bSelectNew = true;
			}
			else
			{
				Health ht = m_AutoFaceTarget.gameObject.GetComponent<Health>();
				if(ht != null && ht.isDead)
				{
					bSelectNew = true;
				}
				else if (AinfrontB(m_AutoFaceTarget, transform, mincosdot) == false)
				{
					//转到背面
					bSelectNew = true;
				}
			}
		}
		else
		{
			bSelectNew = true;
		}
		
		if (bSelectNew == false)
		{
			//keep current target
			Vector3 vLook = m_AutoFaceTarget.transform.position - transform.position;
			vLook.y = 0.0f;
			vLook.Normalize();
			m_Motor.SetFaceDir(vLook, true);
			return;
		}

		m_AutoFaceTarget = null;
		
		// Picks the nearest in-range enemy in front and records every in-range enemy.
		int nMaxCount = Health.m_AllHealths.Count;
		float mindist = 0.0f;
		int otherX = -1;
		m_InRangeList.Clear();
		
		for (int k = 0; k < nMaxCount; ++k)
		{
			//怪物到怪物不会造成任何伤害，怪物维持着固有的关系
			if(!AttackTargetCheck.PlayerCheckTarget(m_MainHealth,Health.m_AllHealths[k]))
			{
				continue;
			}
			
			float fDist = DistOf2D(Health.m_AllHealths[k].transform.position, transform.position);
			
			// Range here ignores body radius.
			if (fDist <= m_CurSkillData.m_DmgRange)
			{
				m_InRangeList.Add(k);
				//最近的一个，可以检查dot
				if (AinfrontB(Health.m_AllHealths[k].transform, transform, mincosdot))
				{
					if (otherX == -1)
					{
						otherX = k;
						mindist = fDist;
					}
					else if (fDist < mindist)
					{
						mindist = fDist;
						otherX = k;
					}
				}
			}
		}
		
		// Non-shooting skills with no enemy in front fall back to a random in-range enemy.
		if (m_CurSkillData.m_nShoot == 0 && otherX < 0 && m_InRangeList.Count > 0)
		{
			//指向性技能：查看范围内有没有敌人可以锁定
			otherX = m_InRangeList[UnityEngine.Random.Range(0, m_InRangeList.Count)];
		}

		if (otherX >= 0)
		{
			m_AutoFaceTarget = Health.m_AllHealths[otherX].transform;
			Vector3 vLook = m_AutoFaceTarget.transform.position - transform.position;
			vLook.y = 0.0f;
			vLook.Normalize();
			m_Motor.SetFaceDir(vLook, true);
			
			if (m_bIsMaster)
			{
				SetCurTarget(Health.m_AllHealths[otherX].gameObject);
			}
		}
	}

	/// <summary>
	/// Sends a buff applied to this player; NetGetAddBuff reads the same keys 97, 98, 103 and 118.
	/// </summary>
	public void NetSendAddBuff(int nid, float tm, int nVal,int nReleaser)
	{
		if (m_RoleData == null)
		{
			return;
		}
		
		Dictionary<byte, object> opParams = new Dictionary<byte, object>();
		
		opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_BUFF_ADD;
		
		Hashtable htBuff = new Hashtable();
		
		htBuff[(byte)99] = m_RoleData.RoleID;
		htBuff[(byte)97] = nid;
		htBuff[(byte)98] = tm;
		htBuff[(byte)103] = nVal;
        htBuff[(byte)118] = nReleaser;

		opParams[(byte)245] = htBuff;
		
		Game.Instance.SendToServer(253, opParams);
	}

	/// <summary>
	/// Unboxing needs the exact types sent: key 98 must hold a float and the others ints, or the
	/// cast throws.
	/// </summary>
	public void NetGetAddBuff(Hashtable ht)
	{
		int nBuffId = (int)ht[(byte)97];
		float ftime = (float)ht[(byte)98];
		int nValue = (int)ht[(byte)103];
        int nReleaser = (int)ht[(byte)118];
		
		if (m_buffCtrl)
		{
            m_buffCtrl.AddBuff(nBuffId, ftime, nReleaser, false, nValue);
		}
	}

	public void NetSendRemoveBuff(int nid)
	{
		Dictionary<byte, object> opParams = new Dictionary<byte, object>();
		
		opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_BUFF_REMOVE;
		
		Hashtable htBuff = new Hashtable();
		
		htBuff[(byte)99] = m_RoleData.RoleID;
		htBuff[(byte)97] = nid;
		
		opParams[(byte)245] = htBuff;
		
		Game.Instance.SendToServer(253, opParams);
	}

	/// <summary>
	/// Removes the buff without sending another message.
	/// </summary>
	public void NetGetRemoveBuff(Hashtable ht)
	{
		int nBuffId = (int)ht[(byte)97];
		
		if (m_buffCtrl)
		{
			m_buffCtrl.RemoveBuff(nBuffId, false);
		}
	}

	/// <summary>
	/// Shares the master's normal-attack hit so NetGetNormalHit can grant the same bead gain
	/// elsewhere.
	/// </summary>
	void NetSendNormalHit()
	{
		if (!m_NetGame)
		{
			return;
		}
		
		Dictionary<byte, object> opParams = new Dictionary<byte, object>();
		
		opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_NORMALHIT;
		
		Hashtable htNormalHit = new Hashtable();
		
		htNormalHit[(byte)99] = m_RoleData.RoleID;
		
		opParams[(byte)245] = htNormalHit;
		
		Game.Instance.SendToServer(253, opParams);
	}

	public void NetGetNormalHit()
	{
		if (m_BeadCtrl)
		{
			m_BeadCtrl.NormalHit();
		}
	}

	/// <summary>
	/// Kills the player once: cleans up effects, buffs and holds, plays the death animation,
	/// disables collision and input, and notifies the Hero on the master.
	/// </summary>
	public void DoDie()
	{
		if (m_bDieing)
		{
			return;
		}
		
		m_bDieing = true;

		// Cleanup only runs when an attack or skill was ever started.
		if ((m_curSkillIdx >= 0) || (m_curAttackIdx >= 0))
		{
			if (m_CurAttackSkill != null)
			{
				HideHitEffectByIdx(0);
				HideHitEffectByIdx(1);
				HideHitEffectByIdx(2);
				
				if (m_CurSkillData.m_BuffId > 0 && m_CurSkillData.m_BuffTime == -1f)
				{
					RemoveBuff();
				}
			}
			
			if (m_CurSkillData != null)
			{
				if (m_CurSkillData.m_CostType == 4 || m_CurSkillData.m_CostType == 11)
				{
					//持续消耗结束
					if (m_bIsMaster)
					{
						CancelInvoke("SkillMpContinueCost");
					}
				}
			}
		}

		if (m_SkillState == eSkillState.eSS_Hold)
		{
			//强行打断
			InteruptHoldSkill();
		}

		if (m_buffCtrl)
		{
			m_buffCtrl.ClearAll();
		}

		SetAnimationId(m_nDieAniId, false, false, 1.0f);
		m_Motor.SetMoveDir(Vector3.zero);
		// With the CharacterController disabled, knock-back stops moving the body.
		m_CCControl.enabled = false;

		if (m_bIsMaster)
		{
			PlayerInput.ms_active = false;
		}
		
		// Layer 0 takes the body out of the player layer that DoRevive restores.
		gameObject.layer = 0;
		
		if (m_bIsMaster)
		{
			Hero.MyHero.Die();
		}
	}

	/// <summary>
	/// Switches to the second death animation; the master also shows the death panel.
	/// </summary>
	void DieAniEnd()
	{
		SetAnimationId(m_nDieAniId2, false, false, 1.0f);
		if (m_bIsMaster)
		{
			GameUIHUD.Instance.DoDeathPanel();
		}
	}

	void SendReviveEvent()
	{
		if (m_NetGame && m_bIsMaster)
		{
			Dictionary<byte, object> opParams = new Dictionary<byte, object>();
			opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_DOREVIVE;
			opParams[(byte)254] = m_RoleData.RoleID;
			
			Game.Instance.SendToServer(253, opParams);
		}
	}

	/// <summary>
	/// Revives only a dead player: restores layer 8, flags, collision, speed and idle, revives
	/// health, and on the master restores input, reports the revive and clears cooldowns.
	/// </summary>
	public void DoRevive()
	{
		if (!m_bDieing)
		{
			return;
		}
		
		gameObject.layer = 8;
		
		m_bDieing = false;
		m_bHurting = false;
		m_Fainting = false;
		m_CCControl.enabled = true;
		m_skillWalk = false;
		
		// Only the master reports the revive, so remote copies do not echo it.
		if (m_bIsMaster)
		{
			PlayerInput.ms_active = true;
			SendReviveEvent();
			Hero.MyHero.ClearSkillCD();
		}

		m_Motor.SetMoveDir(Vector3.zero);
		m_Motor.walkingSpeed = GetSpeedBackUp();


		PlayStand();
		m_CurrentCmd = PlayerCommond.ePC_idle;
		m_SkillState = eSkillState.eSS_None;

		if (m_MainHealth)
		{
			m_MainHealth.Revive();
		}

		//Effect
		if (m_ReceiveEffect > 0)
		{
			ShowHitEffect(m_ReceiveEffect, 0);
		}
	}

	/// <summary>
	/// On the master, gives the player the skill's buff with the rolled damage as its integer
	/// value.
	/// </summary>
	public void PefromBuff()
	{
		if (!CanControl())
		{
			return;
		}
		
		if (!m_bIsMaster)
		{
			return;
		}
		
		if (m_buffCtrl)
		{
			float fvalue = GetBaseAttackValue();
			m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true, (int)fvalue);
		}
	}

	public void RemoveBuff()
	{
		if (m_buffCtrl)
		{
            m_buffCtrl.RemoveBuff(m_CurSkillData.m_BuffId, false);
		}
	}

	/// <summary>
	/// On the master, gives the skill's buff to every BuffController on layer 8 within the scaled
	/// range, the caster included.
	/// </summary>
	public void PerformBuffToTeam()
	{
		if (!CanControl())
		{
			return;
		}

		if (!m_bIsMaster)
		{
			return;
		}
		
		// Layer 8 is the layer DoRevive sets on players.
		Collider[] cols = Physics.OverlapSphere(m_transform.position, m_CurSkillData.m_DmgRange * m_DistUnit, 1 << 8);
		
		foreach (Collider tm in cols)
		{
			BuffController bc = tm.gameObject.GetComponent<BuffController>();
			
			if (bc)
			{
				bc.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime, m_RoleData.RoleID, true, 0);
			}
		}
	}

	/// <summary>
	/// Plays the victory animation before setting m_bVictory, since SetAnimationId refuses once it
	/// is set, then freezes movement, collision and master input.
	/// </summary>
	public void DoVictory()
	{
		if (m_nVicAniId > 0)
		{
			SetAnimationId(m_nVicAniId);
		}
		
		m_bVictory = true;
		m_Motor.movementDirection = Vector3.zero;
		m_CCControl.enabled = false;
		
		if (m_bIsMaster)
		{
			PlayerInput.ms_active = false;
		}
		
		gameObject.layer = 0;
	}
	
	public void VictoryAinEnd()
	{
		if (m_nVicAniId2 > 0)
		{
			SetAnimationId(m_nVicAniId2);
		}
	}

	/// <summary>
	/// Invoked repeatedly while a continuous-cost skill runs; only the master pays.
	/// </summary>
	public void SkillMpContinueCost()
	{
		if (!m_bIsMaster)
		{
			return ;
		}
		
		Hero.MyHero.HoldSkillCastMP();
	}

	/// <summary>
	/// Forcibly stops a hold: stops MP drain, hides the persistent bullet, pools the spawned one if
	/// active, hides all effect slots and clears the state.
	/// </summary>
	public void InteruptHoldSkill()
	{
		if (m_CurSkillData == null)
		{
			return ;
		}
		
		if (m_CurSkillData.m_CostType == 4 || m_CurSkillData.m_CostType == 11)
		{
			//持续消耗结束
			if (m_bIsMaster)
			{
				CancelInvoke("SkillMpContinueCost");
			}
		}

		if (m_CurAttackSkill.m_BulletIsObj && m_CurAttackSkill.m_preBullet != null)
		{
			m_CurAttackSkill.m_preBullet.SetActive(false);
		}
		
		if (m_BulletNewed)
		{
			if (m_BulletNewed.activeSelf)
			{
				ObjectPool.poolHandle.DestroyObject(m_BulletNewed);
			}
			
			m_BulletNewed = null;
		}

		HideHitEffectByIdx(0);
		HideHitEffectByIdx(1);
		HideHitEffectByIdx(2);

		m_SkillState = eSkillState.eSS_None;
		m_Motor.m_bSkillTurnFace = false;

		// Restores walking speed if an attack walk was active.
		if (m_skillWalk)
		{
			m_Motor.walkingSpeed = GetSpeedBackUp();
			m_Motor.ClearSpeed();
		}
	}
	

	/// <summary>
	/// Teleports forward by the skill's jump distance, stopping short of walls on layer mask 2048.
	/// </summary>
	public void JumpForward()
	{
		if (!CanControl())
		{
			return;
		}

		float distance = m_CurSkillData.m_JumpDist;

		RaycastHit hit;
		Physics.Raycast(transform.position, transform.forward, out hit, distance, 2048);
		
		if(hit.collider)
		{
			float radius = m_CCControl.radius * m_CCControl.transform.lossyScale.x;
			float dot = Vector3.Dot(transform.forward, -hit.normal) ;
			
			// Backs off by radius/dot so the capsule stays clear: a wall at 3 with radius 0.5
			// head-on gives 2.49, at dot 0.5 gives 1.99.
			if(dot != 0)
				distance = hit.distance - radius/dot - 0.01f;
			else
				distance = hit.distance;
		}
		
		
		if(distance >0.0f)
		{
			Vector3 vPos = transform.position + transform.forward * distance;
			transform.position = vPos;
		}
		return;
	}
	
	/// <summary>
	/// Same as JumpForward but backward.
	/// </summary>
	public void JumpBackward()
	{
		if (!CanControl())
		{
			return;
		}

		float distance = m_CurSkillData.m_JumpDist;
		
		RaycastHit hit;
		Physics.Raycast(transform.position, -transform.forward, out hit, distance, 2048);
		
		if(hit.collider)
		{
			float radius = m_CCControl.radius * m_CCControl.transform.lossyScale.x;
			float dot = Vector3.Dot(-transform.forward, -hit.normal) ;
			
			if(dot != 0)
				distance = hit.distance - radius/dot - 0.01f;
			else
				distance = hit.distance;
		}
		
		if(distance >0.0f)
		{
			Vector3 vPos = transform.position + -transform.forward * distance;
			transform.position = vPos;
		}

		return;
	}

	/// <summary>
	/// Jumps the skill's distance in a random horizontal direction with the same wall stop; only
	/// death blocks it.
	/// </summary>
	public void JumpRandom()
	{
		if (m_bDieing)
			return;

		float distance = m_CurSkillData.m_JumpDist;
		// The random angle covers 0 to 2×3.14 radians.
		float a= 2*3.14f;

		a = UnityEngine.Random.Range(0,a);

		Vector3 AimPos = transform.position;

		AimPos.x += m_CurSkillData.m_JumpDist*Mathf.Cos(a);
		AimPos.z += m_CurSkillData.m_JumpDist*Mathf.Sin(a);

		Vector3 dir = AimPos-transform.position;
		dir.Normalize();
		RaycastHit hit;
		Physics.Raycast(transform.position, dir, out hit, distance, 2048);
		
		if(hit.collider)
		{
			float radius = m_CCControl.radius * m_CCControl.transform.lossyScale.x;
			float dot = Vector3.Dot(dir, -hit.normal) ;
			
			if(dot != 0)
				distance = hit.distance - radius/dot - 0.01f;
			else
				distance = hit.distance;
		}
		
		if(distance >0.0f)
		{
			Vector3 vPos = transform.position + dir * distance;
			transform.position = vPos;
		}
		return;
	}

	/// <summary>
	/// Moves the body to layer 0 until the hold ends or is cancelled.
	/// </summary>
	public void PretendDie()
	{
		if (!CanControl())
		{
			return;
		}

		m_bPretendDieing = true;
		gameObject.layer = 0;
	}

	/// <summary>
	/// Pulls every active, living enemy of another group in range and gives it the skill's buff for
	/// the buff time.
	/// </summary>
	public void DoAttract()
	{
		if (!CanControl())
		{
			return;
		}
		
		//radious
		int nTargetRadius = 0;
		
		for (int i = 0; i < Health.m_AllHealths.Count; ++i)
		{
			if (!Health.m_AllHealths[i].gameObject.activeSelf || Health.m_AllHealths[i].isDead)
			{
				continue;
			}
			//友军不会收到伤害
			if(Health.m_AllHealths[i].m_Group ==m_MainHealth.m_Group )
			{
				continue;
			}

			if (Health.m_AllHealths[i].m_mai != null)
			{
				nTargetRadius = Health.m_AllHealths[i].m_mai.m_BodyR;
			}
			else
			{
				nTargetRadius = 0;
			}
			
			if (DistOf2D(m_transform.position, Health.m_AllHealths[i].transform.position) <= m_CurSkillData.m_DmgRange + nTargetRadius)
			{
				AttractTarget(Health.m_AllHealths[i], m_CurSkillData.m_BuffTime);
				
				if (Health.m_AllHealths[i].m_mai != null)
				{
					if(Health.m_AllHealths[i].m_mai.m_buffCtrl)
					{
						Health.m_AllHealths[i].m_mai.m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime,m_RoleData.RoleID, false, 0);
					}
				}
				else if (Health.m_AllHealths[i].m_plCtrl != null)
				{
					if(Health.m_AllHealths[i].m_plCtrl.m_buffCtrl)
					{
						Health.m_AllHealths[i].m_plCtrl.m_buffCtrl.AddBuff(m_CurSkillData.m_BuffId, m_CurSkillData.m_BuffTime,m_RoleData.RoleID, false, 0);
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Only monsters with a hate controller can be attracted.
	/// </summary>
	public void AttractTarget(Health hl, float tm)
	{
		if (hl.m_mai != null)
		{
			//怪物自动攻击
			if(hl.m_mai.m_hateControl)
			{
				hl.m_mai.m_hateControl.BeAttract(hl.gameObject, tm);
			}
		}
	}

	/// <summary>
	/// Percent steps add to the damage rate; 0 is ignored.
	/// </summary>
	public void ChageRateOfDmg(int nVal)
	{
		if (nVal == 0)
			return;

		m_RateDmg +=(nVal/100.0f);
	}
	
	public void ChangeRateOfSkillDmg(int nVal)
	{
		if (nVal == 0)
			return;
		
		m_RateSkillDmg +=(nVal/100.0f);
	}

	public void ChageRateOfMove(int nVal)
	{
	}

	/// <summary>
	/// With abs the percent replaces the rate (150 gives 1.5), otherwise it adds to it; 0 is
	/// ignored either way.
	/// </summary>
	public void ChageRateOfAtkspeed(int nVal,bool abs = false)
	{
		if(abs)
		{
			if (nVal == 0)
				return;
			
			m_RateAtkspeed = nVal/100.0f;
		}
		else
		{
			if (nVal == 0)
				return;

			m_RateAtkspeed += (nVal/100.0f);
		}
	}

	public void ResetRateOfAtkspeed()
	{
		m_RateAtkspeed = 1.0f;
	}
	
	/// <summary>
	/// Used as the animation speed for normal attacks.
	/// </summary>
	public float GetNormalAttackSpeed()
	{
		float ret = m_RateAtkspeed;
		return ret;
	}

	public void Silence(bool bVal)
	{
		m_bSkillSilence = bVal;
	}
	
	/// <summary>
	/// Dispatches a skill's main effect by priority: shooting first, then direct damage, self buff
	/// or bead spell, then team buff.
	/// </summary>
	public void DoCast()
	{
		if (!CanControl())
		{
			return;
		}
		
		if (m_CurSkillData.m_nShoot > 0)
		{
			SkillShoot();
		}
		else if (m_CurSkillData.m_TargetType == 1)
		{
			DoAttackDmg();
		}
		else if (m_CurSkillData.m_TargetType == 2)
		{
			if (m_CurSkillData.m_BuffId > 0)
			{
				PefromBuff();//对自己加buff
			}
			else if (m_CurSkillData.m_BuffId == m_BeadSpellBuffId) //魔核技能
			{
				DoBeadSpell();
				return;
			}
		}
		else if (m_CurSkillData.m_TargetType == 3)
		{
			if (m_CurSkillData.m_BuffId > 0)
			{
				PerformBuffToTeam();//对周围队友加buff
			}
		}
	}

	/// <summary>
	/// Fires three bullets at 0, +120 and -120 degrees around forward, without auto-aim.
	/// </summary>
	public void FireWinds()
	{
		if (!CanControl())
		{
			return;
		}
		
		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet != null)
		{
			Vector3 pos;
			
			if (m_CurAttackSkill.m_BulletPos)
			{
				pos = m_CurAttackSkill.m_BulletPos.position;
			}
			else
			{
				pos = transform.position;
				pos.y += 0.6f;
			}
			
			Quaternion dir = Quaternion.LookRotation(transform.forward, Vector3.up);
			Quaternion realdir = dir;
			
			for	 (int i = 0; i < 3; ++i)
			{
				if (i == 0)
				{
					realdir = dir;
				}
				
				if (i == 1)
				{
					Quaternion qt = Quaternion.AngleAxis(120, transform.up);
					realdir = dir * qt;
				}
				else if (i == 2)
				{
					Quaternion qt = Quaternion.AngleAxis(-120, transform.up);
					realdir = dir * qt;
				}
				
				GameObject goEmit = ObjectPool.poolHandle.CreateObject(preBullet, pos, realdir, -1);
				
				FireThing fBullet = goEmit.GetComponent<FireThing>();
				
				if (fBullet)
				{
					fBullet.m_AutoAim = false;
					fBullet.m_bPlayer = true;
					fBullet.m_Shooter = gameObject;
					
					float fvalue = GetBaseAttackValue();
					
					fBullet.AttackType = m_CurSkillData.m_AttackType;
					fBullet.m_pow = fvalue;
					fBullet.CriticalValue = CriticalValue;
					
					fBullet.m_shootObjId = m_RoleData.RoleID;
					fBullet.m_skid = m_CurAttackSkill.m_nSkId;
					
					if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
					{
						fBullet.SetFaceTarget(m_AutoFaceTarget.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a passive halo for a skill once; a repeated id is ignored. Team halos are those whose
	/// target type is not 1.
	/// </summary>
	public void ActiveHalo(int nSkid)
	{
		int mcount = m_haloList.Count;
		
		for (int i = 0; i < mcount; ++i)
		{
			if (m_haloList[i].m_SkId == nSkid)
			{
				return;
			}
		}
		
		SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(nSkid);
		
		if (sd != null)
		{
			halo nhalo = new halo();
			nhalo.m_SkId = nSkid;
			nhalo.m_bPlayer = true;
			nhalo.m_TargetTeam = (sd.m_TargetType == 1 ? false : true);
			nhalo.m_BuffId = sd.m_BuffId;
			
			nhalo.m_Radius = sd.m_DmgRange;
			nhalo.m_Trans = transform;
			
			nhalo.Init();
			
			m_haloList.Add(nhalo);
		}
		else
		{
			print("ActiveHalo but no skilldata of id " + nSkid);
		}
	}
	
	/// <summary>
	/// Removes the first halo with this skill id; the break keeps the foreach valid after Remove.
	/// </summary>
	public void UnActiveHalo(int nSkid)
	{
		foreach (halo nh in m_haloList)
		{
			if (nh.m_SkId == nSkid)
			{
				m_haloList.Remove(nh);
				break;
			}
		}
	}
	
	/// <summary>
	/// Lets each halo apply its effect; Update calls this on the master only.
	/// </summary>
	public void UpdateHalo()
	{
		int mcount = m_haloList.Count;
		
		if (mcount <= 0)
		{
			return;
		}
		
		for (int i = 0; i < mcount; ++i)
		{
			m_haloList[i].DoCheck();
		}
	}

	/// <summary>
	/// Swaps a slot's skill: the old skill's halo or trigger is removed before the new one's is
	/// added, and an unchanged id does nothing. Moving slot 2 from halo skill A to trigger skill B
	/// calls UnActiveHalo(A) then AddRateSkill(B).
	/// </summary>
	public void SetSlotSkill(int idx, int skid)
	{
		if (idx < 0 || idx >= 6)
		{
			return;
		}

		if (m_SlotSkill[idx] != skid)
		{
			SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(m_SlotSkill[idx]);
			if (sd != null)
			{
                //ActiveHalo后有个UnActiveHalo对应关系
				if (sd.m_SpecialType == 1)
				{
					UnActiveHalo(m_SlotSkill[idx]);
				}
				else if (sd.m_SpecialType == 2)
				{
					RemoveRateSkill(m_SlotSkill[idx]);
				}
			}
			
			SkillData nsd = GameConfig.Instance.SkillDB.GetSkillByID(skid);
			if (nsd != null)
			{
				if (nsd.m_SpecialType == 1)
				{
					ActiveHalo(skid);
				}
				else if (nsd.m_SpecialType == 2)
				{
					AddRateSkill(skid, nsd.m_CastRate);
				}
			}
			
			m_SlotSkill[idx] = skid;
		}
	}

	/// <summary>
	/// Adds a chance trigger once; a repeated id keeps the old rate.
	/// </summary>
	public void AddRateSkill(int nskid, int nRate)
	{
		foreach (SkillRate sr in m_RateSkills)
		{
			if (sr.m_SkId == nskid)
			{
				return;
			}
		}
		
		SkillRate sr2 = new SkillRate();
		sr2.m_SkId = nskid;
		sr2.m_Rate = nRate;
		m_RateSkills.Add(sr2);
	}
	
	public void RemoveRateSkill(int nskid)
	{
		foreach (SkillRate sr in m_RateSkills)
		{
			if (sr.m_SkId == nskid)
			{
				m_RateSkills.Remove(sr);
				break;
			}
		}
	}

	/// <summary>
	/// Rolls once per hit and activates every trigger whose rate reaches the roll.
	/// </summary>
	public void BeHitted()
	{
		if (m_RateSkills.Count <= 0)
		{
			return;
		}
		
		// Rolls 1 to 10000, so a rate of 500 is a 5% chance; one shared roll means a higher-rate
		// trigger always fires when a lower one does.
		int nRnd = UnityEngine.Random.Range(1, 10000 + 1);
		
		foreach (SkillRate sr in m_RateSkills)
		{
			if (nRnd <= sr.m_Rate)
			{
				AddActiveSkill(sr.m_SkId);
			}
		}
	}

	/// <summary>
	/// A repeat trigger only extends the expiry; only a new entry broadcasts the change.
	/// </summary>
	public void AddActiveSkill(int skid)
	{
		foreach (SkillAndTime sr in m_ActiveSkills)
		{
			if (sr.m_SkId == skid)
			{
				//add time
				sr.m_Time = m_Timer + CONST_ACTIVESKILL_LAST;
				return;
			}
		}
		
		SkillAndTime s = new SkillAndTime();
		s.m_SkId = skid;
		s.m_Time = m_Timer + CONST_ACTIVESKILL_LAST;
		m_ActiveSkills.Add(s);
		
		Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
	}

	/// <summary>
	/// Casting a triggered skill uses up its window.
	/// </summary>
	public void ActiveSkillCheckOnUse(int skid)
	{
		for (int i = 0; i < m_ActiveSkills.Count; ++i)
		{
			if (m_ActiveSkills[i].m_SkId == skid)
			{
				m_ActiveSkills.Remove(m_ActiveSkills[i]);
				
				Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
				
				break;
			}
		}
	}

	/// <summary>
	/// Expires triggered skills, walking backward so removal is safe.
	/// </summary>
	public void UpdateActiveSkill()
	{
		for (int i = m_ActiveSkills.Count - 1; i >= 0; --i)
		{
			if (m_ActiveSkills[i].m_Time <= m_Timer)
			{
				m_ActiveSkills.Remove(m_ActiveSkills[i]);
				Hero.MyHero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.SKILLENABLE);
			}
		}
	}

	/// <summary>
	/// Active triggered skills are enabled, trigger skills that are not active are disabled, and
	/// every other skill is enabled.
	/// </summary>
	public bool IsEnableBySkillID(int skID)
	{
		foreach (SkillAndTime st in m_ActiveSkills)
		{
			if (st.m_SkId == skID)
			{
				return true;
			}
		}
		foreach (SkillRate sr in m_RateSkills)
		{
			if (sr.m_SkId == skID)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Starts a repeating shot during a hold; the first shot comes on the next Update because the
	/// next time is set to now.
	/// </summary>
	public void FireDark()
	{
		if (!CanControl())
		{
			return;
		}
		if (m_CurrentCmd != PlayerCommond.ePC_skill && m_CurrentCmd != PlayerCommond.ePC_attack)
		{
			return;
		}
		
		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet == null)
		{
			return;
		}

		m_UpdateShoot = true;
		m_NextUpdateShootTime = m_Timer;
		m_IntervalShootDark = true;
	}
	
	/// <summary>
	/// Same as FireDark but shots come from the bullet mount facing forward.
	/// </summary>
	public void FireInterval()
	{
		if (!CanControl())
		{
			return;
		}
		if (m_CurrentCmd != PlayerCommond.ePC_skill && m_CurrentCmd != PlayerCommond.ePC_attack)
		{
			return;
		}
		
		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet == null)
		{
			return;
		}
		

		m_UpdateShoot = true;
		m_NextUpdateShootTime = m_Timer;
		m_IntervalShootDark = false;
	}

	/// <summary>
	/// Spawns one repeating shot: dark mode aims along the body's up axis from a jittered point,
	/// interval mode fires forward from the bullet mount.
	/// </summary>
	void DoFireDark()
	{
		Quaternion dir;
		Vector3 pos;
		
		if (m_IntervalShootDark)
		{
			dir = Quaternion.LookRotation(transform.up, Vector3.up);
			pos = transform.position;
			pos.y += 0.6f;
			// The integer Random.Range gives only -1 or 0 here.
			pos.x += UnityEngine.Random.Range(-1,1);
			pos.z += UnityEngine.Random.Range(-1,1);
		}
		else
		{
			dir = Quaternion.LookRotation(transform.forward, Vector3.up);
			if (m_CurAttackSkill.m_BulletPos)
			{
				pos = m_CurAttackSkill.m_BulletPos.position;
			}
			else
			{
				pos = transform.position;
				pos.y += 0.6f;
			}
		}

		GameObject preBullet = GetBulletPre(m_CurAttackSkill.m_BulletId);
		
		if (preBullet == null)
		{
			return;
		}

		GameObject goEmit = ObjectPool.poolHandle.CreateObject(preBullet, pos, dir, -1);
		
		FireThing fBullet = goEmit.GetComponent<FireThing>();
		
		if (fBullet)
		{
			float fvalue = GetBaseAttackValue();
			
			fBullet.AttackType = m_CurSkillData.m_AttackType;
			fBullet.m_pow = fvalue;
			fBullet.CriticalValue = CriticalValue;
			
			fBullet.m_bPlayer = true;
			fBullet.m_Shooter = gameObject;
			fBullet.m_AutoDestroy = false;
			
			fBullet.m_shootObjId = m_RoleData.RoleID;
			fBullet.m_skid = m_CurAttackSkill.m_nSkId;
			
			if (m_CurSkillData.m_bAutoFace && m_AutoFaceTarget != null)
			{
				fBullet.SetFaceTarget(m_AutoFaceTarget.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Stops repeating once the hold ends, otherwise fires every 0.15 s, about 20 shots over a 3 s
	/// hold at high frame rates.
	/// </summary>
	void UpdateShoot()
	{
		if (m_SkillState != eSkillState.eSS_Hold)
		{
			m_UpdateShoot = false;
			m_NextUpdateShootTime = 0f;
			return;
		}
		
		if (m_Timer >= m_NextUpdateShootTime)
		{
			m_NextUpdateShootTime = m_Timer + 0.15f;
			DoFireDark();
		}
	}

	void DoBeadSpell()
	{
		if (!CanControl())
		{
			return;
		}
		
		if (m_BeadCtrl)
		{
			m_BeadCtrl.BeadSpell();
		}
	}

	/// <summary>
	/// Passes the rolled damage, skill id and remembered bead count to the bead controller.
	/// </summary>
	void DoCastBead()
	{
		if (m_BeadCtrl)
		{
			float fvalue = GetBaseAttackValue();
			m_BeadCtrl.CastBead(fvalue, m_CurSkillData.m_Id, m_CurrentCostBeadNum);
		}
	}

	/// <summary>
	/// Stuns the player unless dead or invincible: clears hurt, plays the stun animation,
	/// interrupts holds and disables master input.
	/// </summary>
	public void BeginFaint(float tm)
	{
		if (m_bDieing)
		{
			return ;
		}
		//无敌状态无法被击晕
		if(m_MainHealth.Invincible)
		{
			return;
		}

		m_Fainting = true;

		if(m_bHurting){
			m_bHurting = false;
		}

		if(m_nStunAniId >0)
		{
			SetAnimationId(m_nStunAniId, false, false, 1.0f);
		}

		// A time of 0 or less makes the faint last until EndFaint is called.
		if(tm > 0f)m_FaintEnd = m_Timer + tm;
		else m_FaintEnd = -1f;

		InteruptHoldSkill();
		
		m_Motor.SetMoveDir(Vector3.zero);
		m_CurrentCmd = PlayerCommond.ePC_idle;
	
		if (m_bIsMaster)
		{
			PlayerInput.ms_active = false;
		}
	}

	/// <summary>
	/// Lifts the stun, returning to stand only if the stun animation is still playing, and restores
	/// collision and master input.
	/// </summary>
	public void EndFaint()
	{
		if (m_bDieing)
		{
			return ;
		}
		if(m_PlayerAni.GetAniState() == m_nStunAniId)
		{
			PlayStand();
		}

		m_Fainting = false;
		m_FaintEnd = 0f;

		if(m_CCControl)m_CCControl.enabled = true;
		
		if (m_bIsMaster)
		{
			PlayerInput.ms_active = true;
		}
	}

	/// <summary>
	/// Every action entry point checks this first; any of the four states blocks control.
	/// </summary>
	public bool CanControl()
	{

		if (m_bDieing || m_bHurting || m_bVictory || m_Fainting)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The master uses the Hero's move speed when it is nonzero; everyone else uses the motor's
	/// backup speed.
	/// </summary>
	public float GetSpeedBackUp()
	{
		if(m_bIsMaster)
		{
			if(Hero.MyHero.MoveSpeed!=0){
				return Hero.MyHero.MoveSpeed;
			}
		}

		return m_Motor.m_SpeedBackup;
	}

	/// <summary>
	/// The skill's damage value is used as the heal amount.
	/// </summary>
	public void AddHealth()
	{
		if (m_MainHealth)
		{
			m_MainHealth.AddHealth(m_CurSkillData.m_DmgValue);
		}
	}
	
	public void AddHealthByRate()
	{
		if (m_MainHealth)
		{
			m_MainHealth.AddHealthByRate(m_CurSkillData.m_DmgValue);
		}
	}

	/// <summary>
	/// Unmarks the old target, marks the new one and shows its type and name; only monsters get the
	/// mark and name.
	/// </summary>
	public void SetCurTarget(GameObject targ)
	{
		if (m_AttackTarget != targ)
		{
			if(m_AttackTarget != null)
			{
				ObjComponent oc = ObjCahe.Instance.GetObjComponent(m_AttackTarget);
				if(oc.m_mai) 
				{
					oc.m_mai.BeTarget(false);
				}
			}
			
			m_AttackTarget = targ;

			ObjComponent oc2 = ObjCahe.Instance.GetObjComponent(m_AttackTarget);

			if(oc2.m_mai)
			{
				oc2.m_mai.BeTarget(true);
				Hero.MyHero.AttackTargetName = GameConfig.GetMonsterTypeName(oc2.m_health.MonsterType) + GameConfig.Instance.MonsterNameDB.GetMonsterNameByID(oc2.m_mai.m_MonsterType);
			}
		}
	}
	
	/// <summary>
	/// Clears the shown name only when targ is the current target; m_AttackTarget itself is kept.
	/// </summary>
	public void ClearTarget(GameObject targ)
	{
		if (m_AttackTarget == targ)
		{
			Hero.MyHero.AttackTargetName = string.Empty;
		}
	}

	public delegate void OnFinishFind();

	public event OnFinishFind onFinishFind;

	public bool IsOnFindWay
	{
		get
		{
			return m_bOnFindWay;
		}
	}
	private GameObject m_AttackTarget;
	private Vector3 m_WayDest;
	private NavMeshAgent m_NavAgent;
	private bool m_bOnFindWay;
	private bool m_CheckRemain;
	/// <summary>
	/// Input-ignore deadline one second after a path starts; see SetMoveDirByInput.
	/// </summary>
	private float m_FindWayTime;
	/// <summary>
	/// The path stops once the remaining distance is at or below this value.
	/// </summary>
	private float m_FindRemainDistance;
	/// <summary>
	/// The destination keeps the current height; the vector's y becomes world z.
	/// </summary>
	public void SetWayDest(Vector2 pt)
	{
		m_WayDest = transform.position;
		
		m_WayDest.x = pt.x;
		
		m_WayDest.z = pt.y;
	}

	public void AutoWay()
	{
		StartCoroutine(FindWay());
	}
	
	/// <summary>
	/// Sets the destination and stop distance, then starts the path.
	/// </summary>
	public void AutoWay(Vector2 dest, float remainDistance = 0)
	{
		m_WayDest = transform.position;
		
		m_WayDest.x = dest.x;
		
		m_WayDest.z = dest.y;
		
		m_FindRemainDistance = remainDistance;

		AutoWay();
	}

	/// <summary>
	/// Creates and configures a NavMeshAgent on first use, then hands movement from the motor to
	/// the agent, plays run and reports the path on the master.
	/// </summary>
	private IEnumerator FindWay()
	{
		if (m_NavAgent == null)
		{
			m_NavAgent = gameObject.AddComponent("NavMeshAgent") as NavMeshAgent;
			
			m_NavAgent.speed = m_Motor.walkingSpeed;
			
			m_NavAgent.acceleration = 50f;
			
			m_NavAgent.angularSpeed = 400f;
			
			m_NavAgent.stoppingDistance = 0.5f;
			
			m_NavAgent.autoRepath = false;
			m_NavAgent.autoTraverseOffMeshLink = false;
			m_NavAgent.updateRotation = true;
			
			m_NavAgent.walkableMask = 1 << NavMesh.GetNavMeshLayerFromName("CanWalk");
		}
		
		m_bOnFindWay = true;
		
		m_CheckRemain = false;
		
		// Starts the one-second window in which joystick input is ignored.
		m_FindWayTime = Time.time + 1.0f;

		m_NavAgent.enabled = true;
		
		m_NavAgent.destination = m_WayDest;
		
		m_NavAgent.Resume();
		
		// The motor is disabled so it does not fight the agent.
		m_Motor.enabled = false;
		
		m_Motor.ClearSpeed();
		
		m_Motor.movementDirection = Vector3.zero;
		
		PlayRunAni();
		
		if (m_NetGame && m_bIsMaster)
		{
			NetSendFindWay(m_WayDest.x, m_WayDest.z, m_FindRemainDistance);
		}

		yield return null;
	}

	/// <summary>
	/// Skips the first Update after a path starts, then stops once within the stop distance.
	/// </summary>
	private void UpdateFindWay()
	{
		if (!m_CheckRemain)
		{
			m_CheckRemain = true;
			
			return;
		}
		
		if (!gameObject.activeSelf)
		{
			return;
		}
		// A remaining distance of exactly 0 does not count as arrival.
		if (m_NavAgent.remainingDistance <= m_FindRemainDistance && m_NavAgent.remainingDistance!=0)
		{
			StopFindWay();
		}
	}
	
	/// <summary>
	/// Gives movement back to the motor, raises onFinishFind, stands and reports the stop on the
	/// master.
	/// </summary>
	public void StopFindWay()
	{
		m_bOnFindWay = false;

		m_FindWayTime = 0;

		if (m_NavAgent != null && m_NavAgent.enabled)
		{
			m_NavAgent.Stop();
			
			m_NavAgent.enabled = false;
		}
		
		m_Motor.enabled = true;
		
		// Listeners run before the stand animation and the network message.
		if (onFinishFind != null)
		{
			onFinishFind();
		}
		
		//Idle
		PlayStand();
		
		if (m_NetGame && m_bIsMaster)
		{
			NetSendStopFindWay();
		}
	}
	
	/// <summary>
	/// NetGetFindWay reads the same keys 107, 109 and 110; the values must stay floats for its
	/// unboxing.
	/// </summary>
	public void NetSendFindWay(float posx, float posz, float remain)
	{
		if (!m_NetGame)
		{
			return;
		}
		
		Dictionary<byte, object> opParams = new Dictionary<byte, object>();
		
		opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_AUTOWAY;
		
		Hashtable htNavi = new Hashtable();
		
		htNavi[(byte)99] = m_RoleData.RoleID;
		htNavi[(byte)107] = posx;
		htNavi[(byte)109] = posz;
		htNavi[(byte)110] = remain;
		

		opParams[(byte)245] = htNavi;
		
		Game.Instance.SendToServer(253, opParams);
	}

	/// <summary>
	/// Rebuilds the destination from a remote path message.
	/// </summary>
	public void NetGetFindWay(Hashtable ht)
	{
		float fx = (float)ht[(byte)107];
		float fz = (float)ht[(byte)109];
		float remain = (float)ht[(byte)110];
		
		AutoWay(new Vector2(fx, fz), remain);
	}

	public void NetSendStopFindWay()
	{
		if (!m_NetGame)
		{
			return;
		}
		
		Dictionary<byte, object> opParams = new Dictionary<byte, object>();
		
		opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_AUTOWAYSTOP;
		
		Hashtable htNavi = new Hashtable();
		
		htNavi[(byte)99] = m_RoleData.RoleID;
		
		opParams[(byte)245] = htNavi;
		
		Game.Instance.SendToServer(253, opParams);
	}

	public void NetGetStopFindWay()
	{
		StopFindWay();
	}

	/// <summary>
	/// Drops direction input, stands and clears the remembered direction so EndOfCmd will not
	/// resume it.
	/// </summary>
	public void StopAndStand()
	{
		m_bDirInput = false;
		
		if (m_UseStandAniId != m_PlayerAni.GetAniState())
		{
			PlayStand();
		}
		
		m_CurrentCmd = PlayerCommond.ePC_idle;
		m_Motor.SetMoveDir(Vector3.zero);
		m_LastMoveDir = Vector3.zero;
	}

	/// <summary>
	/// Horizontal distance only: (0,5,0) and (3,0,4) are 5 apart.
	/// </summary>
	float DistOf2D(Vector3 p1, Vector3 p2)
	{
		float dx = p1.x - p2.x;
		float dy = p1.z - p2.z;
		
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Preloads bullets and effects for the weapon, every attack, the revive effect, effect 14 and
	/// the skills in the Hero's first five slots.
	/// </summary>
	public void PrepareBullet()
	{
		if (m_wpInf != null && m_wpInf.m_BulletId > 0)
		{
			AssetHolder.Instance.PrepareBulletAsset(m_wpInf.m_BulletId);

			if (m_wpInf.m_ShoujiEffectID > 0)
			{
				AssetHolder.Instance.PrepareESAsset(m_wpInf.m_ShoujiEffectID);
			}
		}
		
		for (int i = 0; i < m_Attacks.Length; ++i)
		{
			if (m_Attacks[i].m_BulletId > 0)
			{
				AssetHolder.Instance.PrepareBulletAsset(m_Attacks[i].m_BulletId);
			}
			
			if (m_Attacks[i].m_HitEId1 > 0)
			{
				PrepareESAsset(m_Attacks[i].m_HitEId1);
			}
			
			if (m_Attacks[i].m_HitEId2 > 0)
			{
				PrepareESAsset(m_Attacks[i].m_HitEId2);
			}
			
			if (m_Attacks[i].m_HitEId3 > 0)
			{
				PrepareESAsset(m_Attacks[i].m_HitEId3);
			}

			if (m_Attacks[i].m_ShoujiEffectID > 0)
			{
				AssetHolder.Instance.PrepareESAsset(m_Attacks[i].m_ShoujiEffectID);
			}
		}

		if (m_ReceiveEffect > 0)
		{
			PrepareESAsset(m_ReceiveEffect);
		}

		// Effect 14 is the one PlayUpLevelEffect uses.
		AssetHolder.Instance.PrepareESAsset(14);

		// Only the first five Hero slots are scanned, matching SetPlayerSkillSet.
		for (int i = 0; i < 5; ++i)
		{
			int nSkillId = Hero.MyHero.GetSlotSkillId(i);
			
			if (nSkillId > 0)
			{
				for (int j = 0; j < m_Skills.Length; ++j)
				{
					if (m_Skills[j].m_nSkId == nSkillId)
					{
						if (m_Skills[j].m_BulletId > 0)
						{
							AssetHolder.Instance.PrepareBulletAsset(m_Skills[j].m_BulletId);
						}
						
						if (m_Skills[j].m_HitEId1 > 0)
						{
							PrepareESAsset(m_Skills[j].m_HitEId1);
						}
						
						if (m_Skills[j].m_HitEId2 > 0)
						{
							PrepareESAsset(m_Skills[j].m_HitEId2);
						}
						
						if (m_Skills[j].m_HitEId3 > 0)
						{
							PrepareESAsset(m_Skills[j].m_HitEId3);
						}

						if (m_Skills[j].m_ShoujiEffectID > 0)
						{
							AssetHolder.Instance.PrepareESAsset(m_Skills[j].m_ShoujiEffectID);
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// Non-positive ids mean no bullet.
	/// </summary>
	GameObject GetBulletPre(int nid)
	{
		if (nid <= 0)
		{
			return null;
		}

		return AssetHolder.Instance.GetBulletPre(nid);
	}

	/// <summary>
	/// Preloads each named weapon effect up to the configured count.
	/// </summary>
	void PrepareWeaponEffect()
	{	
		if (m_wpInf != null && m_wpInf.m_EffectConfigId > 0 && m_wpInf.m_EffectInfo != null)
		{
			for (int i = 0; i < m_wpInf.m_EffectInfo.m_Count; ++i)
			{
				AssetHolder.Instance.PrepareWpEffect(m_wpInf.m_EffectInfo.m_Names[i]);
			}
		}
	}

	GameObject GetWpEffectPre(string nn)
	{
		return AssetHolder.Instance.GetWpEffectPre(nn);
	}

	GameObject GetESPre(int nid)
	{
		return AssetHolder.Instance.GetESPre(nid);
	}

	/// <summary>
	/// Maps a local hit-effect id to its effect-store id through m_HitEffect and preloads that.
	/// </summary>
	void PrepareESAsset(int nid)
	{
		foreach (KeyParticleInfo pi in m_HitEffect)
		{
			if (pi == null)
			{
				continue;
			}
			
			if (pi.m_nId == nid)
			{
				if (pi.m_ESId > 0)
				{
					AssetHolder.Instance.PrepareESAsset(pi.m_ESId);
				}
			}
		}
	}

	/// <summary>
	/// Starts the run animation for a remote move when the character is, or is about to be,
	/// standing, or has no state (-1).
	/// </summary>
	public void NetGetMovePos()
	{
		if (!CanControl())
			return;
		if (m_nStandAniId == m_PlayerAni.GetAniState() || m_nStandAniId2 == m_PlayerAni.GetAniState()
		    || m_PlayerAni.GetAniState() == -1)
		{
			if (m_nStandAniId == m_PlayerAni.m_newState || m_nStandAniId2 == m_PlayerAni.m_newState)
			{
				PlayRunAni();
			}
		}
	}

	void RemoveBadBuff()
	{
		if (m_CurSkillData == null)
		{
			return;
		}
		
		m_buffCtrl.RemoveAllBadBuff();
	}

	/// <summary>
	/// Clears bad buffs on every active, living player in range, the caster included.
	/// </summary>
	void RemoveArroundBadBuff()
	{
		if (m_CurSkillData == null)
		{
			return;
		}
		
		for (int i = 0; i < m_Players.Count; ++i)
		{

			if (m_Players[i] == null) continue;

			if(!m_Players[i].gameObject.activeSelf)continue;

			if(m_Players[i].m_MainHealth.realHealth <=0)continue;

			if (DistOf2D(m_Players[i].transform.position, transform.position) <= m_CurSkillData.m_DmgRange)
			{
				if (m_Players[i].m_buffCtrl != null)
				{
					m_Players[i].m_buffCtrl.RemoveAllBadBuff();
				}
			}
		}
	}

	/// <summary>
	/// Preloads at most the first five skill ids.
	/// </summary>
	public void SetPlayerSkillSet(params int[] nIDs)
	{
		for (int i = 0; i < nIDs.Length; ++i)
		{
			if (i >= 5)
			{
				break;
			}
			
			SetPlayerSkillSetEX(nIDs[i]);
		}
	}

	public void SetPlayerSkillSetEX(int nID)
	{
		for (int j = 0; j < m_Skills.Length; ++j)
		{
			if (m_Skills[j].m_nSkId == nID)
			{
				if (m_Skills[j].m_BulletId > 0)
				{
					AssetHolder.Instance.PrepareBulletAsset(m_Skills[j].m_BulletId);
				}
				
				if (m_Skills[j].m_HitEId1 > 0)
				{
					PrepareESAsset(m_Skills[j].m_HitEId1);
				}
				
				if (m_Skills[j].m_HitEId2 > 0)
				{
					PrepareESAsset(m_Skills[j].m_HitEId2);
				}
				
				if (m_Skills[j].m_HitEId3 > 0)
				{
					PrepareESAsset(m_Skills[j].m_HitEId3);
				}
				
				if (m_Skills[j].m_ShoujiEffectID > 0)
				{
					AssetHolder.Instance.PrepareESAsset(m_Skills[j].m_ShoujiEffectID);
				}
			}
		}
	}

	/// <summary>
	/// Count of outstanding hold requests; the motor stays held while it is positive.
	/// </summary>
	int m_MoveHoldTick = 0;
	bool m_bHolded = false;

	/// <summary>
	/// Two holds followed by one release leave the motor held; the count never goes below 0.
	/// </summary>
	public void MoveHolded(bool bhold)
	{
		if(bhold)
		{
			m_MoveHoldTick ++;
		}
		else
		{
			m_MoveHoldTick --;
			if(m_MoveHoldTick <0)m_MoveHoldTick=0;
		}

		if(m_bHolded && m_MoveHoldTick <=0)
		{
			m_bHolded = false;
			m_Motor.Holded(false);
		}
		else if(!m_bHolded && m_MoveHoldTick >0)
		{
			m_bHolded = true;
			m_Motor.Holded(true);
		}
	}
}
