/*
 * Spawns and tracks the monsters and NPCs of a level's regions. Start gathers the RegionNode
 * children, sets up network triggers or a local list of activated regions, prepares assets and
 * shows only the nodes of the hero's current section. ActiveRegion, CreateMonster, CreateNPC and
 * the summon methods record each id in shared lists to block duplicates. They then start
 * coroutines that wait for the prefab, take an object from the pool, set its AI and Health from
 * MonsterAttrCalc and register it with RoomObjectController. ProcMonsterNetMsg routes network
 * messages by message id to the MonsterAI, Health or HateControl of a registered, active monster,
 * and summons get ids counted up from m_SummonIdBegin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// With ExecuteInEditMode, Unity also runs Awake, Start and OnDestroy in the editor, so the static
/// Instance is set while a scene is being edited.
/// </summary>
[ExecuteInEditMode]
public class RegionManager : MonoBehaviour
{
    /// <summary>
    /// First id given to a summoned monster; m_SummonIdTick starts here and moves up by one for
    /// each summon.
    /// </summary>
    public const int m_SummonIdBegin = 150001; 

    /// <summary>
    /// RegionNode components found under this object in Start; null until Start runs, which
    /// SetRegionSectionID checks for.
    /// </summary>
    private RegionNode[] m_RegionNodes;
    /// <summary>
    /// Node found by the latest ActiveRegion call; the private CreateMonster reads its spawn
    /// points, so this must be set first.
    /// </summary>
    private RegionNode m_ActiveNode;
    public BossTrigger m_BossTrigger;
    public int[] m_AssetID;
    /// <summary>
    /// Ids of regions already activated, filled from index 0 up to m_ActiveNum - 1; Start allocates
    /// it only in a local game, with one slot per node.
    /// </summary>
    private int[] m_ActiveIdList;
    private int m_ActiveNum;
    /// <summary>
    /// Ids of monsters being created or alive, checked before each creation so the same id is not
    /// spawned twice, and freed by OnDie or OnMonsterRemove; entries are boxed ints cast back to
    /// int on read.
    /// </summary>
    private ArrayList m_AllMonsterID = new ArrayList();
    /// <summary>
    /// NPC ids in the same role as m_AllMonsterID; freed only by OnNPCRemove.
    /// </summary>
    private List<int> m_AllNPCID = new List<int>();
    /// <summary>
    /// Holds the monster id read by the most recent ProcMonsterNetMsg case.
    /// </summary>
    private int m_nTmpId = -1;

    /// <summary>
    /// Next summon id. Local summons use the current value and then increment it, while
    /// NetGetSummonMonster increments it first and then uses it. The current value is also sent to
    /// the server as SMP_MAXTICK.
    /// </summary>
    private int m_SummonIdTick = m_SummonIdBegin;

    /// <summary>
    /// Set by Awake and cleared by OnDestroy; the Awake of a later RegionManager replaces an
    /// earlier one.
    /// </summary>
    static private RegionManager mInstance;
    /// <summary>
    /// Child named "TreasurePos" whose own children, named by monster id, give the facing of
    /// treasure monsters.
    /// </summary>
    private Transform m_TreasurePos;
    /// <summary>
    /// Once true, ActiveRegion spawns nothing and RealCreateMonster stops before taking an object
    /// from the pool.
    /// </summary>
    private bool m_IsBossDead;
    /// <summary>
    /// Counts summons requested in CreateSummonMonster and summons accepted in NetGetSummonMonster;
    /// read through GetSummonCount.
    /// </summary>
    private int m_SummonCount;
    /// <summary>
    /// Pooled summon effect set by LoadSummonEffect; it stays null until that coroutine finishes,
    /// and summon visuals are skipped while it is null.
    /// </summary>
    private GameObject m_EffectSummon;

    public static RegionManager Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    /// <summary>
    /// 挑战 boss死亡标记
    /// </summary>
    public bool BossDead
    {
        get
        {
            return m_IsBossDead;
        }
        set
        {
            m_IsBossDead = value;        
        }
    }

    // Use this for initialization
    void Start()
    {
        // Only direct children are searched, and the first one named "TreasurePos" wins.
        for (int i = 0, imax = transform.childCount; i < imax; ++i)
        {
            Transform child = transform.GetChild(i);
            if (string.Equals(child.gameObject.name, "TreasurePos"))
            {
                m_TreasurePos = child;
                break;
            }
        }

        // This overload skips inactive objects, so nodes whose GameObject is inactive at Start are
        // not collected and SetRegionSectionID cannot switch them on later.
        m_RegionNodes = GetComponentsInChildren<RegionNode>();
        foreach (RegionNode node in m_RegionNodes)
        {

            // In a local game the loop skips every node and leaves it enabled. In a net game each
            // node gets a TriggerClientActive carrying its region id, and its own RegionNode
            // component is disabled.
            if (!Game.Instance.IsNetGame)
            {
                continue;
            }
            TriggerClientActive ss = node.gameObject.GetComponent(typeof(TriggerClientActive)) as TriggerClientActive;
            if (ss == null)
            {
                ss = node.gameObject.AddComponent(typeof(TriggerClientActive)) as TriggerClientActive;
            }
            ss.nConfigEventID = node.m_RegionID;
            node.enabled = false;
        }

        //只能本机使用
        if (!Game.Instance.IsNetGame)
        {
            // One slot per node lets AddActiveRegionNode record each region once; with zero nodes
            // the array stays null.
            int nNodeCount = m_RegionNodes.Length;
            if (nNodeCount > 0)
            {
                m_ActiveIdList = new int[nNodeCount];
            }
            m_ActiveNum = 0;
            m_ActiveNode = null;
        }

        // Without an AssetHolder no assets are prepared, the summon effect never loads and the
        // section filter below is not applied.
        if (AssetHolder.Instance == null)
        {
            return;
        }

        // Each monster asset listed in the inspector is prepared so that RealCreateMonster can
        // later fetch its prefab.
        for (int i = 0; i < m_AssetID.Length; i++)
        {
            AssetHolder.Instance.PrepareMonsterAsset(m_AssetID[i]);
        }

        // Asset 49 is the effect LoadSummonEffect waits for; 423 is the one CreateSoulPointEffect
        // reads.
        AssetHolder.Instance.PrepareESAsset(49);
        AssetHolder.Instance.PrepareESAsset(423);
        StartCoroutine(LoadSummonEffect());

        // Shows only the region nodes that belong to the hero's current section.
        SetRegionSectionID(Hero.MyHero.CurRegionSectionID);
    }

    /// <summary>
    /// Spawns the monsters of one region once. If the region id is already recorded, the node is
    /// only closed again. Otherwise one spawn is queued per spawn point, then the node is closed
    /// and the id recorded. Example: a node with 3 points spawns 3 monsters on the first call and
    /// only closes on the second. An unknown id does nothing.
    /// </summary>
    public void ActiveRegion(int nRegionID, bool bMaster)
    {
        if (m_IsBossDead)
        {
            return;
        }
        // Reset first, so a region id that matches no node leaves it null rather than pointing at
        // an older node.
        m_ActiveNode = null;
        foreach (RegionNode node in m_RegionNodes)
        {
            if (node.m_RegionID == nRegionID)
            {
                m_ActiveNode = node;
                break;
            }
        }

        
        if (m_ActiveNode != null)
        {
            for (int i = 0;i < m_ActiveNum;i++)
            {
                if (m_ActiveIdList[i] ==  nRegionID)
                {
                    m_ActiveNode.CloseRegion();
                    return;
                }
            }

            // The private CreateMonster indexes m_ActiveNode.m_PointData with i, so the loop must
            // stay within that array.
            int nCount = m_ActiveNode.m_PointData.Length;
            for (int i = 0; i < nCount; i++)
            {
                CreateMonster(i, bMaster);
            }

            m_ActiveNode.CloseRegion();
            AddActiveRegionNode(nRegionID);
        }
    }

    /// <summary>
    /// Queues the monster of spawn point nid unless its id is already listed. The id is added
    /// before the coroutine starts, so a second call in the same frame is also blocked. It spawns
    /// at full level-based HP with no summon owner.
    /// </summary>
    private void CreateMonster(int nid,bool bMaster)
    {
        RebornPointData rp = m_ActiveNode.m_PointData[nid];
        foreach (int nId in m_AllMonsterID)
        {
            if (nId == rp.m_MonsterID)
            {
                return ;
            }
        }
        m_AllMonsterID.Add(rp.m_MonsterID);
        StartCoroutine(RealCreateMonster( rp.m_MonsterID, rp.m_AssetID, rp.m_EndBoss, bMaster, rp.m_MonsterLevel, rp.m_MonsterType, rp.m_DropID, rp.m_RebornPosTrans.position, 0, 0, 0, 0));
    }

    /// <summary>
    /// Public overload used for monsters described by network data, with the same duplicate check
    /// by monster id. A maxhp of 0 makes RealCreateMonster take max HP from the level, and any
    /// other value restores both max and current HP.
    /// </summary>
    public void CreateMonster(bool bMaster, int monsterID, int assetID,bool endBoss, int monsterLevel, int monsterType,int dropID, Vector3 vecPos, int curhp, int maxhp, int nsk = 0, int summonOwner = 0)
    {
        foreach (int nId in m_AllMonsterID)
        {
            if (nId == monsterID)
            {
                return;
            }
        }
        m_AllMonsterID.Add(monsterID);
        StartCoroutine(RealCreateMonster(monsterID, assetID, endBoss, bMaster, monsterLevel, monsterType, dropID, vecPos, curhp, maxhp, nsk, summonOwner));
    }

    /// <summary>
    /// Repeated requests for an NPC id are ignored until OnNPCRemove frees it.
    /// </summary>
    public void CreateNPC(int npcID, int assetID, int level, int npcType, Vector3 vecPos, int curhp, int maxhp)
    {
        if (m_AllNPCID.Contains(npcID))
        {
            return;
        }
        m_AllNPCID.Add(npcID);
        StartCoroutine(RealCreateNPC(npcID, assetID, level, npcType, vecPos, curhp, maxhp));
    }

    public void OnNPCRemove(int npcId)
    {
        // List.Remove drops the first match and does nothing if the id is absent; CreateNPC keeps
        // at most one entry per id.
        m_AllNPCID.Remove(npcId);
    }

    /// <summary>
    /// Frees a monster id so that CreateMonster accepts it again.
    /// </summary>
    public void OnMonsterRemove(int monsterId)
    {
        for (int i = 0; i < m_AllMonsterID.Count; i++)
        {
            if ((int)m_AllMonsterID[i] == monsterId)
            {
                m_AllMonsterID.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Subscribed to each spawned MonsterAI's onDie in RealCreateMonster; frees the dead monster's
    /// RoleID in the same way as OnMonsterRemove.
    /// </summary>
    public void OnDie(MonsterAI ai)
    {
        int nMonsterId = ai.m_RoleData.RoleID;
        for (int i = 0; i < m_AllMonsterID.Count; i++)
        {
            if ((int)m_AllMonsterID[i] == nMonsterId)
            {
                m_AllMonsterID.RemoveAt(i);
            }
        }
    }

    //处理来自网络的怪物相关消息    
    public void ProcMonsterNetMsg(byte Msgid, PlayerController sender, Hashtable hsData)
    {
        // Most cases read the monster id under byte key 85, look the monster up with TryGetMonster
        // and forward the data only when its GameObject is active, so messages for unregistered or
        // inactive monsters are dropped. Message ids not listed are ignored. The casts unbox
        // directly, so a missing key or a value of another type throws.
        switch (Msgid)
        {
            case 111:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    int nAniID = (int)hsData[(byte)80];
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetNewAni(nAniID);
                        }
                    }
                }
                break;
            case 112:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    int nAniID = (int)hsData[(byte)81];
                    int nHitPos = (int)hsData[(byte)87];
                    int nDamagePro = (int)hsData[(byte)88];

                    Health heal = null;
                    if (TryGetMonster(m_nTmpId, out heal))
                    {
                        if (heal.gameObject.activeSelf)
                        {
                            // The sending player is set as attacker before OnDamage, so the damage
                            // is applied with that player as its source.
                            heal.m_Attacker = sender.gameObject;
                            heal.OnDamage(nAniID, nHitPos, nDamagePro, true);
                        }
                    }
                }
                break;
            case 113:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    int nAniID = (int)hsData[(byte)81];
                    int heroHp = (int)hsData[(byte)115];
                    Health heal = null;
                    if (TryGetMonster(m_nTmpId, out heal))
                    {
                        if (heal.gameObject.activeSelf)
                        {
                            heal.NetGetHp(nAniID, heroHp);
                        }
                    }
                }
                break;
            case 115:
                {
                    // Case 115 sends the monster id as the first element of a float array under
                    // key 83; the cast truncates it, so 42.0f becomes 42.
                    float[] fData = (float[])hsData[(byte)83];
                    m_nTmpId = (int)fData[0];//monsterid               
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.ShootBullet();
                        }
                    }
                }
                break;
            case 119:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.SyncMonsterPatrol(hsData);
                        }
                    }
                }
                break;
            case 118:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.SyncMonsterAI(hsData);
                        }
                    }
                }
                break;
            case 133: // skillIdx
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    int nSkillIdx = (int)hsData[(byte)89];
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            int skillId = 0;
                            // Key 86 is optional in this message; when it is missing, skillId
                            // stays 0.
                            if (hsData.ContainsKey((byte)86))
                            {
                                skillId = (int)hsData[(byte)86]; 
                            }
                            mAi.NetGetSkillIdx(nSkillIdx, skillId);
                        }
                    }
                }
                break;
            case 135:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    int newTarget = (int)hsData[(byte)86];
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi) == true)
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetNewTarget(newTarget);
                        }
                    }
                }
                break;
            case 137:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetPos(hsData);
                        }
                    }
                }
                break;
            case 138:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetNavDest(hsData);
                        }
                    }
                }
                break;
            case 139:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetNavStop(hsData);
                        }
                    }
                }
                break;
            case 146:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetAddBuff(hsData);
                        }
                    }
                }
                break;
            case 147:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetRemoveBuff(hsData);
                        }
                    }
                }
                break;
            case 160:
                {
                    NetGetSummonMonster(hsData);
                }
                break;
            case 162:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetHoldSkillEnd();
                        }
                    }
                }
                break;
            case 163:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetZRun(hsData);
                        }
                    }
                }
                break;
            case 164:
                {
                    m_nTmpId = (int)hsData[(byte)85];//monsterid
                    MonsterAI mAi = null;
                    if (TryGetMonster(m_nTmpId, out mAi))
                    {
                        if (mAi.gameObject.activeSelf)
                        {
                            mAi.NetGetRunZRun(hsData);
                        }
                    }
                }
                break;
            case 169://New Create Monster
                {
                    // This case uses plain int keys 1 to 8 instead of byte keys; in a Hashtable a
                    // boxed int 1 and a boxed byte 1 are different keys. The monster is placed at
                    // height 0, and the master flag comes from MultiplayManager rather than from
                    // the message.
                    bool bMaster = MultiplayManager.Instance.IsRoomMaster;
                    int monsterID = (int)hsData[1];
                    int assetID = (int)hsData[2];
                    bool endBoss =(bool)hsData[3];
                    int monsterLevel = (int)hsData[4];
                    int monsterType = (int)hsData[5];
                    int dropID = (int)hsData[6];
                    float posX = (float)hsData[7];
                    float posZ = (float)hsData[8];

                    CreateMonster(bMaster, monsterID, assetID, endBoss, monsterLevel, monsterType, dropID, new Vector3(posX, 0, posZ), 0, 0, 0, 0);
                }
                break;
            case 179:
                {
                    int nSrcMId = (int)hsData[(byte)0];
                    int nAniId = (int)hsData[(byte)1];
                    int nHateId = (int)hsData[(byte)2];
                    MonsterAI monsterai = null;
                    // The return value is ignored and the out value checked instead; this is
                    // equivalent because TryGetMonster leaves it null whenever it returns false.
                    TryGetMonster(nSrcMId, out monsterai);
                    if (monsterai != null)
                    {
                        //MonsterAI,mst 销毁后延迟统计才到
                        if (!monsterai.gameObject.activeSelf)
                            return;
                        // Hate is added only when the monster carries a HateControl.
                        var hateControl = monsterai.gameObject.GetComponent<HateControl>();
                        if (hateControl)
                        {
                            hateControl.NetGetAddHate(nHateId, nAniId);
                        }
                    }
                }
                break;
        }
    }

    public void BossTriggerActive()
    {
        // Nothing happens when no BossTrigger is assigned in the inspector.
        if (m_BossTrigger)
        {
            m_BossTrigger.ActiveTrigger();
        }
    }

    /// <summary>
    /// 区域触发ID是否已经激活
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
	public bool IsRegionNodeActive(int nId)
    {
        // Linear search over only the filled part of m_ActiveIdList.
        for (int i = 0; i < m_ActiveNum; i++)
        {
            if (m_ActiveIdList[i] == nId)
            {
                return true;
            }
        }
        return false;
    }

	public void AddActiveRegionNode(int nId)
    {
        // Once every slot is used, further ids are dropped without notice.
        if (m_ActiveNum >= m_ActiveIdList.Length) return;
        
        m_ActiveIdList[m_ActiveNum] = nId;
        m_ActiveNum += 1;
    }

    /// <summary>
    /// Waits for the prefab and pools an instance turned 180 degrees about Y. It then sets the id
    /// and master flag, applies level-based stats, hooks onDie, plays the summon effect for summons
    /// and registers the object with RoomObjectController. An early exit leaves the id in
    /// m_AllMonsterID, so later requests for it are still ignored until OnMonsterRemove.
    /// </summary>
    private IEnumerator RealCreateMonster(int nMonsterId,int nAssetId,bool bEndBoss,bool bMaster, int nLevel,int nMonsterType, int nDropId, Vector3 pos, int curhp, int maxhp = 0, int nsk = 0, int summonOwner = 0)
    {     
        // If AssetHolder reports that this asset cannot be waited for, nothing is spawned.
        if (!AssetHolder.Instance.CanWaitMonsterPre(nAssetId))
        {
            yield break;
        }

		short aError = 0;     
        // aError is raised before the check, so the loop gives up at 181 after 180 waits of 0.2 s,
        // which is about 36 seconds.
        while (AssetHolder.Instance.GetMonsterPre(nAssetId) == null)
		{
			++aError;
			if(aError > 180){
				yield break;
			}
			yield return new WaitForSeconds( 0.2f );
		}
        GameObject assetObj = AssetHolder.Instance.GetMonsterPre(nAssetId);

        // Checked after loading, so a boss death during the wait still cancels spawns already
        // queued.
        if (m_IsBossDead)
        {
            yield break;
        }

	    GameObject goMonster = ObjectPool.poolHandle.CreateObject(assetObj, pos, Quaternion.Euler(0,180,0), -1.0f);

        MonsterAI m_rgAi = goMonster.GetComponent<MonsterAI>();

        TreasureMonster trm = goMonster.GetComponent<TreasureMonster>();
        // Treasure monsters take their facing from the TreasurePos child named by their id.
        if ( trm != null )
        {
            RefreshTreasureDir(nMonsterId, goMonster);
        }

        // A positive type from the caller overrides the prefab's m_MonsterType; 0 keeps the
        // prefab's own value, which is then used for the config lookup.
        if (nMonsterType > 0)
        {
            m_rgAi.m_MonsterType = nMonsterType;
        }

		m_rgAi.SetMasterMonster(bMaster, nMonsterId);
        RoleData rd = goMonster.GetComponent<RoleData>();
        rd.RoleID = nMonsterId;
        rd.IsMaster = bMaster;

        m_rgAi.NetGetSkillIdx(nsk, 0);

        Health m_hl = goMonster.GetComponent<Health>();
        // The MonsterAttrCalc getters that take no type argument are called only after this lookup
        // succeeds.
        if (MonsterAttrCalc.GetDataFromConfig(m_rgAi.m_MonsterType))
        {

            // A maxhp of 0 means a new spawn at the level's full HP. Otherwise the given values
            // are restored, for example max 1200 with current 500.
            if (maxhp == 0)
            {
                m_hl.MaxHP = MonsterAttrCalc.GetMonsterMaxHp(nLevel);
            }
            else
            {
                m_hl.MaxHP = maxhp;
                m_hl.realHealth = curhp;
            }

            // Level-based stats are recomputed only when the level differs from the one the pooled
            // object already carries.
            if (m_hl.MonsterLevel != nLevel)
            {
                m_hl.MonsterLevel = nLevel;
                m_hl.MonsterExp = MonsterAttrCalc.GetMonsterDropExp(nLevel);
                m_hl.DefPower = MonsterAttrCalc.GetMonsterDefPower(nLevel);
                m_hl.DodgeRate = MonsterAttrCalc.GetMonsterDodgeRate(nLevel);
                m_rgAi.m_AttackPow = MonsterAttrCalc.GetMonsterAttackPower(nLevel);
                m_rgAi.CriticalValue = MonsterAttrCalc.GetMonsterCriticalValue();
            }
            if (SurvivalController.Instance != null || SurvivalController.Instance != null)
            {
                m_rgAi.m_ViewRang = int.MaxValue;
            }
            m_hl.DropID = nDropId;
            m_hl.IsEndMonster = bEndBoss;
            m_hl.MonsterType = MonsterAttrCalc.GetMonsterType();
            m_rgAi.m_BodyR = MonsterAttrCalc.GetMonsterBodyR();
        }
        else
        {
            print("error MonsterType " + m_rgAi.m_MonsterType);
        }
        // Lets OnDie free this id from m_AllMonsterID when the monster dies.
        m_rgAi.onDie += OnDie;
        // Only summons, which have a summonOwner above 0, get the effect, and only after
        // LoadSummonEffect has finished.
        if (summonOwner > 0 && m_EffectSummon != null)
        {
            GameObject objSummon = ObjectPool.poolHandle.CreateObject(m_EffectSummon, pos, Quaternion.identity, -1.0f);
            if (objSummon != null)
            {
                objSummon.SetActive(true);
            }
            
            ParticleSystem p = objSummon.GetComponentInChildren<ParticleSystem>();
            if (p)
            {
                p.Play();
            }
        }
        // Registration makes the monster reachable through TryGetMonster and therefore by network
        // messages.
        RoomObjectController.Instance.ObjectGameObject(nMonsterId, goMonster, ROOMOBJ_TYPE.OBJ_TYPE_MONSTER);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same wait and pooling as RealCreateMonster, but there is no boss-dead check and no AI setup.
    /// NPCs are never master, carry drop id 0, are never end monsters and are registered as
    /// OBJ_TYPE_NPC.
    /// </summary>
    private IEnumerator RealCreateNPC(int nNpcID, int nAssetId, int nLevel, int nNpcType, Vector3 pos, int curhp, int maxhp = 0)
    {
        if (!AssetHolder.Instance.CanWaitMonsterPre(nAssetId))
        {
            yield break;
        }

        short aError = 0;
        while (AssetHolder.Instance.GetMonsterPre(nAssetId) == null)
        {
            ++aError;
            if (aError > 180)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        GameObject assetObj = AssetHolder.Instance.GetMonsterPre(nAssetId);

        GameObject goNPC = ObjectPool.poolHandle.CreateObject(assetObj, pos, Quaternion.Euler(0, 180, 0), -1.0f);

        TreasureMonster trm = goNPC.GetComponent<TreasureMonster>();
        if (trm != null)
        {
            RefreshTreasureDir(nNpcID, goNPC);
        }

        RoleData rd = goNPC.GetComponent<RoleData>();
        rd.RoleID = nNpcID;
        rd.IsMaster = false;

        Health m_hl = goNPC.GetComponent<Health>();
        if (MonsterAttrCalc.GetDataFromConfig(nNpcType))
        {
            if (maxhp == 0)
            {
                m_hl.MaxHP = MonsterAttrCalc.GetMonsterMaxHp(nLevel);
            }
            else
            {
                m_hl.MaxHP = maxhp;
                m_hl.realHealth = curhp;
            }
            if (m_hl.MonsterLevel != nLevel)
            {
                m_hl.MonsterLevel = nLevel;
                m_hl.MonsterExp = MonsterAttrCalc.GetMonsterDropExp(nLevel);
                m_hl.DefPower = MonsterAttrCalc.GetMonsterDefPower(nLevel);
                m_hl.DodgeRate = MonsterAttrCalc.GetMonsterDodgeRate(nLevel);

            }
            m_hl.DropID = 0;
            m_hl.IsEndMonster = false;
            m_hl.MonsterType = MonsterAttrCalc.GetMonsterType();
        }
        else
        {
            print("error MonsterType " + nNpcType);
        }
        RoomObjectController.Instance.ObjectGameObject(nNpcID, goNPC, ROOMOBJ_TYPE.OBJ_TYPE_NPC);
        yield return new WaitForSeconds(0.1f);
    }

    public void CreateSummonMonster(Vector3 pos, int summonidx, bool bNetGame, int monsterLevel, int summonerId, int maxActiveCount)
    {
        // An unknown summon index returns before m_SummonCount is raised.
        SummonData sd = GameConfig.Instance.SummonDB.GetDataByID(summonidx);
        if (sd == null)
        {
            return;
        }

        ++m_SummonCount;
        // In a net game nothing spawns here; NetGetSummonMonster, reached through message 160,
        // does the spawning.
        if (bNetGame)
        {
            NetSendSummonMonster(summonidx, summonerId, pos, monsterLevel, sd, maxActiveCount);
        }
        else
        {
			// The first local summon gets 150001 and leaves the tick at 150002. It is registered
			// with RoomObjectController using asset id 0 before its coroutine starts.
			int nTmpID = m_SummonIdTick;
			++m_SummonIdTick;
			// m_SummonCount has already been raised, so a summon skipped here as a duplicate is
			// still counted.
			foreach (int nId in m_AllMonsterID)
			{
				if (nId == nTmpID)
				{
					return ;
				}
			}
			m_AllMonsterID.Add(nTmpID);
            RoomObjectController.Instance.Add(nTmpID, 0, true);
			StartCoroutine(RealCreateMonster( nTmpID, sd.m_AssetId, false, true, monsterLevel, sd.m_MonsterType, sd.m_DropId, pos, 0, 0, 0, 0));
        }
    }

    private void NetSendSummonMonster(int smIdx, int summonerId, Vector3 pos, int monsterLevel, SummonData smData, int maxActiveCount)
    {
        // The summon data goes in a Hashtable under key 245, with the event type under key 244,
        // and is sent with code 253.
        Dictionary<byte, object> dicSend = new Dictionary<byte, object>();
        dicSend.Add((byte)244, E_EV_TYPE.EV_SUMMON);

		Hashtable hsMsg = new Hashtable();
        hsMsg.Add(SummonMonsterParam.SMP_SUMMONID, smIdx);
        hsMsg.Add(SummonMonsterParam.SMP_MONSTERID, summonerId);
        hsMsg.Add(SummonMonsterParam.SMP_MAXTICK, m_SummonIdTick);
        hsMsg.Add(SummonMonsterParam.SMP_POSX, pos.x);
        hsMsg.Add(SummonMonsterParam.SMP_POSY, pos.y);
        hsMsg.Add(SummonMonsterParam.SMP_POSZ, pos.z);
        hsMsg.Add(SummonMonsterParam.SMP_LEVEL, monsterLevel);
        hsMsg.Add(SummonMonsterParam.SMP_ASSETID, smData.m_AssetId);
        hsMsg.Add(SummonMonsterParam.SMP_DROPID, smData.m_DropId);
        hsMsg.Add(SummonMonsterParam.SMP_MONSTERTYPE, smData.m_MonsterType);
        hsMsg.Add(SummonMonsterParam.SMP_MAXACTIVECOUNT, maxActiveCount);

        dicSend.Add((byte)245, hsMsg);
        Game.Instance.SendToServer(253, dicSend, true);
    }

    public void NetGetSummonMonster(Hashtable hsData)
    {
        // The position is read from byte keys 3 to 5. The effect plays before the summon index is
        // checked, so it shows even when the summon is then refused.
        Vector3 pos = Vector3.zero;
        pos.x = (float)hsData[(byte)3];
        pos.y = (float)hsData[(byte)4];
        pos.z = (float)hsData[(byte)5];

       
        if (m_EffectSummon != null)
        {
            GameObject obj = ObjectPool.poolHandle.CreateObject(m_EffectSummon, pos, Quaternion.identity, -1.0f);
            if (obj != null)
            {
                obj.SetActive(true);
                ParticleSystem p = obj.GetComponentInChildren<ParticleSystem>();
                if (p)
                {
                    p.Play();
                }
            } 
        }


        int nID = (int)hsData[(byte)0];
        int summonidx = (int)hsData[(byte)2];
        int monsterLevel = (int)hsData[(byte)1];
        SummonData sd = GameConfig.Instance.SummonDB.GetDataByID(summonidx);
        if (sd == null)
        {
            return;
        }

   
        int maxActiveCount = (int)hsData[(byte)6];
        int currentActiveCount = RoomObjectController.Instance.GetSummonCount(sd.m_AssetId);

        // Spawns only while RoomObjectController's count for this asset is below the limit in the
        // message; with a limit of 3 and 3 present, the summon is refused.
        if (currentActiveCount < maxActiveCount)
        {
            Debug.Log("Summon a monster for summoner " + nID);

            ++m_SummonCount;
            // The tick is raised before use, so with the tick at 150001 this monster gets 150002.
            // Unlike the local path, there is no duplicate check here.
            m_SummonIdTick++;
            m_AllMonsterID.Add(m_SummonIdTick);
            // Registered with the summon's asset id, the same key that GetSummonCount is queried
            // with above.
            RoomObjectController.Instance.Add(m_SummonIdTick, sd.m_AssetId, true);
            StartCoroutine(RealCreateMonster(m_SummonIdTick, sd.m_AssetId, false, true, monsterLevel, sd.m_MonsterType, sd.m_DropId, pos, 0, 0, 0, nID));
        }
        else
        {
            Debug.Log("Summon a monster Failed, because activecount " + currentActiveCount);
        }
    }
    public int GetSummonCount()
    {
        return m_SummonCount;
    }

    /// <summary>
    /// Waits 0.2 s, then polls every 0.2 s with no limit for effect asset 49, which Start prepares,
    /// and keeps a pre-created pooled copy in m_EffectSummon.
    /// </summary>
    IEnumerator LoadSummonEffect()
    {
        yield return new WaitForSeconds(0.2f);

        while (AssetHolder.Instance.GetESPre(49) == null)
        {
            yield return new WaitForSeconds(0.2f);
        }
        GameObject assetObj = AssetHolder.Instance.GetESPre(49);
        m_EffectSummon = ObjectPool.poolHandle.PreCreateObject(assetObj, Vector3.zero);
        yield return null;
    }


    public void SetRegionSectionID(int nID)
    {
        // Before Start has collected the nodes, this only logs.
        if (m_RegionNodes == null)
        {
            Debug.Log("Monster Region disabled ! please check");
            return;
        }

        foreach (RegionNode node in m_RegionNodes)
        {
           
            // Activates only the nodes whose section matches nID and deactivates all others.
            node.gameObject.SetActive(node.m_RegionSectionID == nID);
        }
    }

    /// <summary>
    /// Resolves a room-object id to its MonsterAI. Returns false when the id is not registered, is
    /// marked inactive, has no GameObject or lacks the component.
    /// </summary>
    private bool TryGetMonster(int nMonsterID, out MonsterAI mai)
    {
        mai = null;
        RoomObject ro = RoomObjectController.Instance.GetRoomObject(nMonsterID);
        if (ro == null)
        {
            return false;
        }
        if (!ro.m_Active)
        {
            return false;
        }
        if (ro.m_gameObject == null)
        {
            return false;
        }
        mai = ro.m_gameObject.GetComponent<MonsterAI>();
        if (mai != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Health overload of the lookup, used by the damage and HP messages.
    /// </summary>
    private bool TryGetMonster(int nMonsterID, out Health heal)
    {
        heal = null;
        RoomObject ro = RoomObjectController.Instance.GetRoomObject(nMonsterID);
        if (ro == null)
        {
            return false;
        }
        if (!ro.m_Active)
        {
            return false;
        }
        if (ro.m_gameObject == null)
        {
            return false;
        }
        heal = ro.m_gameObject.GetComponent<Health>();
        if (heal != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches a child whose name is the decimal id, so id 1003 matches "1003", and turns the
    /// monster toward that child's forward direction; only the first match is used.
    /// </summary>
    private void RefreshTreasureDir(int nId, GameObject Mst)
    {
        if ( m_TreasurePos == null )
        {
            return;
        }
        string sTag = nId.ToString();
        for (int i = 0, imax = m_TreasurePos.childCount; i < imax; ++i)
        {
            Transform child = m_TreasurePos.GetChild(i);
            if (string.Equals(child.gameObject.name, sTag))
            {
                Mst.transform.rotation = Quaternion.LookRotation(child.forward);
                break;
            }
        }
    }

    //龙魂争霸用于支线任务更新
    public void CreateSoulPointEffect(float x, float y, float z)
    {
        // The effect is shown only after this task is complete and once effect 423 has loaded, 2
        // units above the given point.
        if (Hero.MyHero.IsCompleteTask(110141) == true)
        {
            GameObject effectObje = AssetHolder.Instance.GetESPre(423);
            if (effectObje != null)
            {
                Vector3 endpos = new Vector3(x, y + 2, z);
                ObjectPool.poolHandle.CreateObject(effectObje, endpos, transform.rotation, -1.0f);
            }
        }
    }
}
